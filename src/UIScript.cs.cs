/*
 * Runs a level's game state and dialogs. The static flags isGameStart, isGameOver and isGamePuased
 * are shared with other scripts such as Petrol. Every end or pause dialog acts only while the game
 * is started, not paused and not over, so repeated calls after the first are ignored. Start
 * freezes time behind the objective panel until BtnOk starts play, and Update ends the level in
 * success once the coin count reaches target. The button handlers restore time scale and volume
 * before loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScript : MonoBehaviour
{
    public int score = 0;
    public int target = 0;
    public int coin = 0;
    private int gameTime;
    public Text timeText;
    public Text ScoreText;
    public Text mainTimeText;
    public GameObject objective;
    public Text coins;
    public GameObject dia_pause, dia_success, dia_failed,loading,timebar;
    public GameObject btn_pause;
    public GameObject[] hideAll;
    public static bool isGameStart, isGameOver, isGamePuased, isBulletHit = false;
    public bool checktotalscore;
    public GameObject[] activeVehicle;
    public bool chkactive;
    void Start()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        AdsTest._HideAdMobBanner(true);
        chkactive = false;
        isBulletHit = false;
        // With timeScale 0, Time.deltaTime is 0, so nothing driven by it moves until BtnOk sets it
        // back to 1.
        Time.timeScale = 0;
        isGamePuased = false;
        isGameOver = false;
        isGameStart = false;
        if(Application.loadedLevelName == "Truck bonus" || Application.loadedLevelName == "Truck bonus2")
        { chkactive = true; }
        objective.SetActive(true);
        checktotalscore = false;
        // Only the vehicle whose index equals the saved SelectedTruck is switched on, and none in
        // the two bonus scenes; the others are left as they are.
        for (int i = 0; i < activeVehicle.Length; i++)
        {
            if(i == PlayerPrefs.GetInt("SelectedTruck") && !chkactive)
            {
                activeVehicle[i].SetActive(true);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Checked every frame; with target left at 0 the level succeeds on the first frame after
        // BtnOk.
        if ((target == coin) && !isGamePuased && !isGameOver && isGameStart)
        {
            Dia_Success();
        }
        timeText.text = coin.ToString();
        ScoreText.text = score.ToString();
        coins.text = coin.ToString();
    }

    public void Dia_Success()
    {
        if (!isGamePuased && !isGameOver && isGameStart)
        {
            // Unlocked levels are counted from build index 2 up; at build index 5 the saved value
            // is raised to 3, never lowered.
            if (PlayerPrefs.GetInt("unlockedLevels") < (Application.loadedLevel - 2))
            { PlayerPrefs.SetInt("unlockedLevels", (Application.loadedLevel - 2)); }
            AdsTest._ShowAdmobIntertitial();
            AdsTest._HideAdMobBanner(false);
        
            Time.timeScale = 0;
            dia_success.SetActive(true);
            isGameOver = true;
            DeactiveActiveAll(false);
            // The level's score is added to a running total kept in PlayerPrefs across sessions.
            PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") + score);
            AudioListener.volume = 0;
        }
    }
    public void Dia_Failed()
    {
        if (!isGamePuased && !isGameOver && isGameStart)
        {
            AdsTest._ShowAdmobIntertitial();
            AdsTest._HideAdMobBanner(false);    
            Time.timeScale = 0;
            AudioListener.volume = 0;
            isGameOver = true;
            dia_failed.SetActive(true);
            DeactiveActiveAll(false);
        }
    }
    public void Dia_Paused()
    {
        if (!isGamePuased && !isGameOver && isGameStart)
        {
            AudioListener.volume = 0;
            isGamePuased = true;
            Time.timeScale = 0;
            
            dia_pause.SetActive(true);
            DeactiveActiveAll(false);
        }
    }
    public void Btn_MainMenu()
    {
        // timeScale and the listener volume are global and outlive a scene load, so they are reset
        // before leaving a frozen, muted dialog.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        loading.SetActive(true);
        Application.LoadLevel(1);
    }
    public void Btn_Paused()
    {
        Dia_Paused();
        AdsTest._ShowChartboostIntertitial();
        AdsTest._HideAdMobBanner(false);
    }
    public void Btn_Restart()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        AudioListener.volume = 1;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Btn_Resume()
    {
        isGamePuased = false;
        AdsTest._HideAdMobBanner(true);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        dia_pause.SetActive(false);
        DeactiveActiveAll(true);
    }
    public void Btn_Next()
    {
        loading.SetActive(true);
        AudioListener.volume = 1 ;
        Time.timeScale = 1;
        
        // The next level is simply the following scene in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    void DeactiveActiveAll(bool a)
    {
        foreach (GameObject g in hideAll)
        { g.SetActive(a); }
    }
    public void SetScore()
    {
        // Each pickup is worth 10 points and one coin.
        score = score + 10;
        coin = coin + 1;
    }
    public void BtnOk()
    {
        objective.SetActive(false);
        isGameStart = true;
        DeactiveActiveAll(true);
        Time.timeScale = 1;
    }
    public void BtnLevels()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        loading.SetActive(true);
        Application.LoadLevel(2); 
    }
}
