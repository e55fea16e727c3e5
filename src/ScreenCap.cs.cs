/*
 * Return saves a screenshot at three times screen resolution, numbered by a counter kept in
 * PlayerPrefs under Screen.
 */
using UnityEngine;

public class ScreenCap : MonoBehaviour {
    int m = 0;
	void Start () {
	}
	// Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.CaptureScreenshot("transport" + PlayerPrefs.GetInt("Screen") + ".png",3);
            PlayerPrefs.SetInt("Screen", PlayerPrefs.GetInt("Screen") + 1);
        }
    }
}
