/*
 * Plays the game's levels and checks what each sequence of steps leaves behind: which dialogs and
 * panels are shown, Time.timeScale and AudioListener.volume, fuel, score and saved values such as
 * unlockedLevels and totalScore. Most tests take the "Play" step and then "BtnOk" to leave the
 * frozen objective screen before they act. The scene numbers checked through
 * Application.loadedLevel are 1 for the main menu, 2 for vehicle selection, and 3 and 4 for the
 * first two levels.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LevelStartsFrozenWithTheSelectedTruckUntilBtnOk()
    {
        // Before BtnOk, timeScale is 0, so Time.deltaTime is 0.1 × 0 = 0: the damage touch does
        // not fail and the tank stays at the full 25.
        Do("Play", "touch Damaged", "wait 1");
        Assert.True(host.ui.objective.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { true, false, false, false }, host.ui.activeVehicle.Select(t => t.activeSelf));
        Assert.False(host.ui.dia_failed.activeSelf);
        Assert.Equal(25, host.fuel.value);
        Do("BtnOk");
        Assert.False(host.ui.objective.activeSelf);
        Assert.True(host.ui.hideAll[0].activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BonusLevelEnablesNoTruck()
    {
        // Two Btn_Next steps from the first level reach the bonus level, where no truck in
        // activeVehicle is on.
        Do("Play", "Btn_Next", "Btn_Next");
        Assert.Equal("Truck bonus", Application.loadedLevelName);
        Assert.DoesNotContain(host.ui.activeVehicle, t => t.activeSelf);
    }

    [Fact]
    public void CoinPickupScoresAndGoes()
    {
        Do("Play", "BtnOk");
        // The coin is fetched before the touch because, once destroyed, it leaves GameObject.all
        // and can no longer be found by tag.
        GameObject coin = GameObject.FindWithTag("Coin");
        Do("touch Coin");
        // One coin is worth 10 points and counts as 1 in the coins text; the implicit bool turns
        // false when the coin is marked destroyed at the end of the frame.
        Assert.Equal("10", host.ui.ScoreText.text);
        Assert.Equal("1", host.ui.coins.text);
        Assert.Contains("Sound: Currency_Collection", log.ToString());
        Assert.False(coin.GetComponent<BoxCollider>().enabled);
        Assert.False(coin);
        Assert.Contains(GameObject.all, g => g.name == "Coin animation(Clone)");
    }

    [Fact]
    public void PetrolPickupScoresFillsAndFliesToTheGauge()
    {
        // The 15-second wait drains the tank first, so the refill has room to show, ending near
        // 24.8.
        Do("Play", "BtnOk", "wait 15");
        GameObject can = GameObject.FindWithTag("Petrol");
        Do("touch Petrol");
        Assert.Equal("10", host.ui.ScoreText.text);
        Assert.Equal("1", host.ui.coins.text);
        Assert.Equal(24.8f, host.fuel.value, 0.01f);
        Assert.Contains("Sound: petrol sound", log.ToString());
        // The can sits on the Petroltarget marker right after the pickup and is gone only a second
        // later.
        Assert.Equal(GameObject.FindWithTag("Petroltarget").transform.position, can.transform.position);
        Do("wait 1");
        Assert.False(can);
        Assert.Contains(GameObject.all, g => g.name == "Petrol animation(Clone)");
    }

    [Fact]
    public void PetrolNeverFillsAboveTheFullTank()
    {
        // Without BtnOk, time stays frozen and the tank stays full at 25, so the pickup cannot
        // push it higher.
        Do("Play", "touch Petrol");
        Assert.Equal(25, host.fuel.value);
    }

    [Fact]
    public void FuelDrainsInPlayAndAnEmptyTankFails()
    {
        Do("Play", "BtnOk", "wait 5");
        // 25 less 19.9 is 5.1 drained by the wait, about one unit a second, so 21 more seconds
        // empty the tank and show dia_failed.
        Assert.Equal(19.9f, host.fuel.value, 0.01f);
        Do("wait 21");
        Assert.True(host.ui.dia_failed.activeSelf);
    }

    [Fact]
    public void AllPickupsWinOnceAndNothingFollows()
    {
        // The saved 40 is four pickups at 10 each; the later damage touch must not turn the
        // success into a failure.
        Win();
        Do("wait 1", "touch Damaged");
        Assert.True(host.ui.dia_success.activeSelf);
        Assert.False(host.ui.dia_failed.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, Saved("unlockedLevels"));
        Assert.Equal(40, Saved("totalScore"));
    }

    [Fact]
    public void UnlockedLevelsNeverFall()
    {
        // Winning the second level (Btn_Next first) raises unlockedLevels to 2; winning the first
        // level afterwards keeps 2 and adds its 40 to the 40 already saved, giving 80.
        Do("Play", "Btn_Next", "BtnOk", "touch Coin", "touch Coin", "touch Coin", "touch Petrol", "BtnLevels");
        Assert.Equal(2, Saved("unlockedLevels"));
        Win();
        Assert.Equal(2, Saved("unlockedLevels"));
        Assert.Equal(80, Saved("totalScore"));
    }

    [Fact]
    public void DamageFailsFirstAndBlocksTheWin()
    {
        // Damage fails the level before the pickups are done, so finishing them later brings no
        // success.
        Do("Play", "BtnOk", "touch Damaged", "touch Coin", "touch Coin", "touch Coin", "touch Petrol");
        Assert.True(host.ui.dia_failed.activeSelf);
        Assert.False(host.ui.dia_success.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void SpeedRunWinsAtCheckPost2OnlyAfterCheckPost1()
    {
        // Speed 40 is above the target and 20 is below it; reaching Check Post2 before Check Post1
        // does not win.
        Do("Play", "BtnOk", "speed 40", "touch Check Post2");
        Assert.False(host.ui.dia_success.activeSelf);
        Do("touch Check Post1", "wait 1", "touch Check Post2");
        Assert.False(host.ui.dia_failed.activeSelf);
        Assert.True(host.ui.dia_success.activeSelf);
    }

    [Fact]
    public void SpeedRunFailsBelowTargetSpeedAfterCheckPost1()
    {
        Do("Play", "BtnOk", "speed 40", "touch Check Post1", "speed 20");
        Assert.True(host.ui.dia_failed.activeSelf);
    }

    [Fact]
    public void PauseStopsPlayAndResumeRestoresIt()
    {
        // While paused, damage is ignored and hideAll[0] is hidden until Btn_Resume restores
        // timeScale and volume to 1.
        Do("Play", "BtnOk", "Btn_Paused", "touch Damaged");
        Assert.True(host.ui.dia_pause.activeSelf);
        Assert.False(host.ui.dia_failed.activeSelf);
        Assert.False(host.ui.hideAll[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Do("Btn_Resume");
        Assert.False(host.ui.dia_pause.activeSelf);
        Assert.True(host.ui.hideAll[0].activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void LeavingShowsLoadingAndLoadsTheScene()
    {
        Do("Play", "BtnOk", "touch Coin", "touch Damaged");
        GameObject loading = host.ui.loading;
        // The loading panel is read before Btn_Restart, which must show it while reloading level 3
        // with score 0 and sound back on.
        Do("Btn_Restart");
        Assert.True(loading.activeSelf);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(0, host.ui.score);
        Assert.Equal(1, AudioListener.volume);
        Do("Btn_Next");
        Assert.Equal(4, Application.loadedLevel);
        // Leaving from the pause dialog goes to vehicle selection and must undo the pause's
        // timeScale and volume of 0.
        Do("BtnOk", "Btn_Paused", "BtnLevels");
        Assert.NotNull(host.selection);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Btn_MainMenu after a failure loads scene 1 and also restores time and sound.
        Do("Play", "BtnOk", "touch Damaged", "Btn_MainMenu");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(host.ended);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void CoinsSpinInGameTime()
    {
        // Before BtnOk the coin does not turn, because its rotation follows game time and
        // timeScale is 0; one second of play after BtnOk turns it 66 degrees.
        Do("Play", "wait 1");
        Transform coin = GameObject.FindWithTag("Coin").transform;
        Assert.Equal(0, coin.eulerAngles.y);
        Do("BtnOk", "wait 1");
        Assert.Equal(66, coin.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void ReturnKeySavesNumberedScreenshots()
    {
        // Each Return press writes transport<n>.png numbered by the Screen value, so two presses
        // leave files 0 and 1 and Screen at 2; the files are deleted afterwards.
        Do("Play", "key Return", "key Return");
        Assert.True(File.Exists("transport0.png") && File.Exists("transport1.png"));
        Assert.Equal(2, Saved("Screen"));
        File.Delete("transport0.png");
        File.Delete("transport1.png");
    }

    [Fact]
    public void OneMusicManagerFollowsTheCameraAcrossScenes()
    {
        // The music manager made in the menu at volume 0.6 survives the level load as the only
        // one, drops to 0.3 and sits at the main camera's position.
        SoundManagerGame music = SoundManagerGame.instance;
        Assert.Equal(0.6f, music.GetComponent<AudioSource>().volume);
        Do("Play");
        Assert.Same(music, SoundManagerGame.instance);
        Assert.Single(GameObject.all, g => g.GetComponent<SoundManagerGame>());
        Assert.Equal(0.3f, music.GetComponent<AudioSource>().volume);
        Assert.Equal(Camera.main.transform.position, music.transform.position);
    }

    [Fact]
    public void WaterTileHandsItselfAndTheCameraToTheParentsParts()
    {
        // Both water parts on the tile's parent must hold that tile and Camera.main.
        Do("Play");
        Transform tile = GameObject.all.First(g => g.name == "Water tile").transform;
        PlanarReflection reflection = tile.parent.GetComponent<PlanarReflection>();
        WaterBase waterBase = tile.parent.GetComponent<WaterBase>();
        Assert.Same(tile, reflection.tile);
        Assert.Same(Camera.main, reflection.camera);
        Assert.Same(tile, waterBase.tile);
        Assert.Same(Camera.main, waterBase.camera);
    }
}
