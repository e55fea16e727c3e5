/*
 * Handles the player's pickups through trigger contacts. Start adds its own AudioSource, loads the
 * coin and petrol clips from Resources and finds the objects tagged Cointarget and Petroltarget.
 * Touching a Coin or Petrol trigger scores through the UIScript on the Canvas-tagged object,
 * spawns an animation prefab and plays a clip. A petrol can also flies toward the petrol target
 * and refills the Petrol gauge on the slider-tagged object.
 */
using UnityEngine;

public class CoinCollect : MonoBehaviour {
    GameObject target;
    GameObject target2;
    public bool chk;
    public bool chk2;
    AudioClip clip;
    AudioClip clip2;
    public AudioSource audioSource;
    public Vector3 wantedPos;
    public GameObject coinsAnimation;
    public GameObject petrolAnimation;
	void Start () {
        // The source is created at runtime, so whatever was assigned to audioSource in the
        // Inspector is replaced.
        audioSource = gameObject.AddComponent<AudioSource>();
        clip = Resources.Load("Currency_Collection") as AudioClip;
        clip2 = Resources.Load("petrol sound") as AudioClip;
        target = GameObject.FindGameObjectWithTag("Cointarget");
        target2 = GameObject.FindGameObjectWithTag("Petroltarget");
        chk2 = chk = false;
	}
	// Update is called once per frame
	void Update () {
        wantedPos = Camera.main.ScreenToWorldPoint(target.transform.position);
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Coin")
        {
            GameObject b = other.gameObject;

            Vector3 wantedPos = Camera.main.WorldToScreenPoint(b.transform.position);
            // Turning the collider off first stops a second trigger from the same coin before
            // Destroy takes effect at the end of the frame.
            b.GetComponent<BoxCollider>().enabled = false;
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().SetScore();
            Instantiate(coinsAnimation); 
            audioSource.PlayOneShot(clip);
            Destroy(b);
        }

        if (other.gameObject.tag == "Petrol")
        {
            GameObject b = other.gameObject;
            b.GetComponent<BoxCollider>().enabled = false;
            // Petrol also goes through SetScore, so each can adds 10 points and 1 to the coin
            // count that UIScript compares with its target.
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().SetScore();


            iTween.MoveTo(b, iTween.Hash(
                "position", target2.transform.position,
                "delay", 0.05f));

            
            audioSource.PlayOneShot(clip2);
            // The can goes once the tween has run: its 0.05 s delay and iTween's default 1 s move.
            Destroy(b, 1.05f);
            Instantiate(petrolAnimation);
            GameObject.FindGameObjectWithTag("slider").GetComponent<Petrol>().AddPetrol();
        }
    }
    void OnTriggerExit(Collider other)
    {
    }
}
