/*
 * Speed trap between two posts: after touching Check Post1, the car's RCCCarControllerV2 speed
 * must stay at or above targetspeed each frame or the level fails, and reaching Check Post2 after
 * Post1 gives success.
 */
using UnityEngine;

 public class Speedlevel : MonoBehaviour {

    public bool post1;
    public bool post2;
    public float targetspeed = 35.0f;
	// Use this for initialization
	void Start () {
        post1 = post2 = false;
	}
	// Update is called once per frame
	void Update () {
        if (post1 && this.gameObject.GetComponent<RCCCarControllerV2>().speed < targetspeed)
        {
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Failed();
        }
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Check Post1")
        {
            post1 = true;
        }
        if (other.gameObject.tag == "Check Post2" && post1)
        {
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Success();
        }

            
    }
	
}
