/*
 * Fuel gauge on a UI Slider: it starts full at 25 and, while play is running, drops by one per
 * second of scaled time, failing the level when it reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Petrol : MonoBehaviour {
    public GameObject sli;
	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Slider>().maxValue = 25;
        gameObject.GetComponent<Slider>().value = 25;
	}
	
	// Update is called once per frame
	void Update () {
        if (!UIScript.isGamePuased && !UIScript.isGameOver && UIScript.isGameStart)
        {
            gameObject.GetComponent<Slider>().value = (gameObject.GetComponent<Slider>().value - Time.deltaTime);
            if (gameObject.GetComponent<Slider>().value <= 0)
            {
                GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Failed();
            }
        }
	}
    public void AddPetrol()
    {
        // Slider clamps value to maxValue, so a refill at 20 stops at 25.
        gameObject.GetComponent<Slider>().value = gameObject.GetComponent<Slider>().value + 15;
    }
}
