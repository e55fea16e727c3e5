using UnityEngine;

public class Damage : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnTriggerEnter(Collider other)
	{
        // Touching anything tagged Damaged fails the level while play is running.
        if (other.gameObject.tag == "Damaged")
        {
            GameObject.FindGameObjectWithTag("Canvas").GetComponent<UIScript>().Dia_Failed();
        }
	}
}
