// Does Unity's part for the game's scripts: builds the scenes they expect (no scene files are written), runs frames
// and turns typed player actions into button clicks, keys and triggers.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public class Host
{
    public UIScript ui;
    public VehicleSelection selection;
    public Slider fuel;
    public bool ended;
    bool built;

    // A fresh run: empty saved values, starting at vehicle selection as a player arrives from the main menu.
    public Host()
    {
        Engine.Reset();
        SoundManagerGame.instance = null;
        Engine.buildScene = Build;
        Application.LoadLevel(2);
        Step();
    }

    // One frame, and after a scene load the new scene's first frame too, so that it shows its state.
    void Step()
    {
        Engine.Frame();
        if (built)
        {
            built = false;
            Engine.Frame();
        }
    }

    /// <summary>
    /// One action, then one frame (a key by one more with the key released, a scene load by the new scene's first
    /// frame): a public method of the scene's UI script that takes nothing (a button click), "key NAME", "touch TAG"
    /// (the enabled truck enters that object's trigger), "speed N" (the truck's speed) or "wait S" (S seconds of
    /// frames).
    /// </summary>
    public void Do(string line)
    {
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        MonoBehaviour screen = ui ? ui : selection;
        GameObject truck = ui ? ui.activeVehicle.FirstOrDefault(t => t.activeSelf) : null;
        GameObject other = GameObject.FindGameObjectWithTag(arg);
        if (words[0] == "key" && Enum.TryParse(arg, out Input.pressed))
        {
        }
        else if (words[0] == "touch" && truck && other)
        {
            truck.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        }
        else if (words[0] == "speed" && truck && float.TryParse(arg, out float speed))
        {
            truck.GetComponent<RCCCarControllerV2>().speed = speed;
        }
        else if (words[0] == "wait" && float.TryParse(arg, out float seconds))
        {
            for (int i = 1; i < Math.Round(seconds / Time.unscaledDeltaTime); i++)
            {
                Engine.Frame();
            }
        }
        else if (screen && screen.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)?.GetParameters().Length == 0)
        {
            screen.gameObject.SendMessage(line);
        }
        else
        {
            Console.WriteLine("Nothing done for: " + line);
        }
        Step();
        // After a key, one more frame with it released, so that the screen shows what follows the key.
        if (Input.pressed != KeyCode.None)
        {
            Input.pressed = KeyCode.None;
            Engine.Frame();
        }
    }

    public string Screen()
    {
        string saved = " | totalScore " + PlayerPrefs.GetInt("totalScore") + ", unlockedLevels " + PlayerPrefs.GetInt("unlockedLevels") + ", SelectedTruck " + PlayerPrefs.GetInt("SelectedTruck");
        if (ui)
        {
            GameObject open = new[] { ui.loading, ui.dia_success, ui.dia_failed, ui.dia_pause, ui.objective }.FirstOrDefault(d => d.activeSelf);
            return "Score " + ui.ScoreText.text + ", coins " + ui.coins.text + ", fuel " + fuel.value.ToString("0.0") + ", dialog " + (open ? open.name : "none") + ", music " + SoundManagerGame.instance.GetComponent<AudioSource>().volume + ", sound " + AudioListener.volume + saved;
        }
        if (selection)
        {
            return "Vehicle " + Array.FindIndex(selection.GOList, g => g.activeSelf) + ": handling " + selection.handling.text + ", suspension " + selection.suspension.text + ", top speed " + selection.topSpeed.text + ", price " + selection.price.text + ", cash " + selection.totalCash.text + ", locked " + selection.lockedBuses[0].activeSelf + ", locked dialog " + selection.diaBusLocked.activeSelf + saved;
        }
        return "No scene" + saved;
    }

    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.SetActive(active);
        return g;
    }

    static Text Label(string name)
    {
        return Make(name).AddComponent<Text>();
    }

    // Build indices: 0 and 1 are not part of this project, 2 is vehicle selection, 3 and up are levels.
    void Build(int index)
    {
        ui = null;
        selection = null;
        built = true;
        if (index < 2)
        {
            Console.WriteLine("Scene " + index + " (splash or main menu) is not part of this project.");
            ended = true;
            return;
        }
        Application.loadedLevelName = index == 2 ? "Vehicle selection" : index == 5 ? "Truck bonus" : "Level " + (index - 2);
        Console.WriteLine("Scene " + index + ": " + Application.loadedLevelName);
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundManagerGame>().isPersistant = true;
        if (index == 2)
        {
            Make("Sound", "Soundi").AddComponent<AudioSource>();
            selection = Make("Vehicle selection").AddComponent<VehicleSelection>();
            selection.GOList = new[] { Make("Vehicle 0"), Make("Vehicle 1"), Make("Vehicle 2"), Make("Vehicle 3") };
            selection.totalCash = Label("Cash");
            selection.handling = Label("Handling");
            selection.suspension = Label("Suspension");
            selection.topSpeed = Label("Top speed");
            selection.price = Label("Price");
            selection.lockedInfo = Make("Locked info", "Untagged", false);
            selection.lockedBuses = new[] { Make("Lock overlay", "Untagged", false) };
            selection.diaBusLocked = Make("Locked dialog", "Untagged", false);
            selection.bus2Price = 30;
            selection.bus3Price = 100;
            selection.bus4Price = 200;
            selection.aclip = new AudioClip { name = "click" };
            return;
        }
        Camera camera = Make("Camera", "MainCamera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 5, -10);
        camera.gameObject.AddComponent<ScreenCap>();
        Make("Coin target", "Cointarget");
        Make("Petrol target", "Petroltarget").transform.position = new Vector3(-8, 4, 0);
        fuel = Make("Fuel", "slider").AddComponent<Slider>();
        fuel.gameObject.AddComponent<Petrol>();
        GameObject coinAnimation = Make("Coin animation", "Untagged", false);
        GameObject petrolAnimation = Make("Petrol animation", "Untagged", false);
        GameObject[] trucks = new GameObject[4];
        for (int i = 0; i < trucks.Length; i++)
        {
            trucks[i] = Make("Truck " + i, "Player", false);
            CoinCollect collect = trucks[i].AddComponent<CoinCollect>();
            collect.coinsAnimation = coinAnimation;
            collect.petrolAnimation = petrolAnimation;
            trucks[i].AddComponent<Damage>();
            trucks[i].AddComponent<Speedlevel>();
            trucks[i].AddComponent<RCCCarControllerV2>();
        }
        foreach (string tag in new[] { "Coin", "Coin", "Coin", "Petrol", "Damaged", "Check Post1", "Check Post2" })
        {
            GameObject g = Make(tag, tag);
            g.AddComponent<BoxCollider>();
            if (tag == "Coin")
            {
                g.AddComponent<CoinRotate>();
            }
        }
        GameObject water = Make("Water");
        water.AddComponent<PlanarReflection>();
        water.AddComponent<WaterBase>();
        Make("Water tile").AddComponent<WaterTile>().transform.parent = water.transform;
        Make("Terrain").AddComponent<EasyRoads3DTerrainID>().terrainid = "Terrain " + index;
        ui = Make("Canvas", "Canvas").AddComponent<UIScript>();
        ui.target = 4;
        ui.timeText = Label("Time");
        ui.ScoreText = Label("Score");
        ui.coins = Label("Coins");
        ui.objective = Make("objective", "Untagged", false);
        ui.dia_pause = Make("pause", "Untagged", false);
        ui.dia_success = Make("success", "Untagged", false);
        ui.dia_failed = Make("failed", "Untagged", false);
        ui.loading = Make("loading", "Untagged", false);
        ui.hideAll = new[] { Make("HUD", "Untagged", false) };
        ui.activeVehicle = trucks;
    }
}
