using UnityEngine;

public class SoundManagerGame : MonoBehaviour {
    public static SoundManagerGame instance;
    public bool isPersistant;
	// Use this for initialization
	void Awake () {
        // If the tag isPersistant is true, do not destroy this script 
        // when a new scene has loaded.
        if (isPersistant)
        {
            // Get the instance to reference in other scripts
            if (instance == null) { instance = this; }
            // There is an instance. Destroy this script
            else { DestroyObject(gameObject); }

            // Do not destroy this script during scene change
            DontDestroyOnLoad(gameObject);
        }
        else { instance = this; }
	}
    void Start()
    {

    }
	// Update is called once per frame
	void Update () {
        // Follows the main camera so the sound plays at the listener's position.
        if (GameObject.FindWithTag("MainCamera"))
        {
            transform.position = GameObject.FindWithTag("MainCamera").transform.position;
        }

        // Scenes with build index below 3 play at 0.6 volume and the rest at 0.3.
        if (Application.loadedLevel < 3)
        {
            this.GetComponent<AudioSource>().volume = 0.6f;
        }
        else
        {
            this.GetComponent<AudioSource>().volume = 0.3f;
        }

	}
}
