using UnityEngine;

public class CoinRotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 60 degrees per second around Y, at any frame rate.
        gameObject.transform.Rotate(0, 60 * Time.deltaTime, 0);
	}
}
