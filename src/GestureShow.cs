/*
 * Plays the "GesturesShow" animation at start, then hides this object on the first tap, left or
 * right gesture that touchControl on the Main Camera reports.
 */
using UnityEngine;

public class GestureShow : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Animator>().Play("GesturesShow");
	}
	
	// Update is called once per frame
	void Update () {
		if (GameObject.Find("Main Camera").GetComponent<touchControl>().touchDetected() == "tap") {
			gameObject.SetActive(false);
		}		
					
		if (GameObject.Find("Main Camera").GetComponent<touchControl>().touchDetected() == "left") {
			gameObject.SetActive(false);
		}		
			
		if (GameObject.Find("Main Camera").GetComponent<touchControl>().touchDetected() == "right")	
		{
			gameObject.SetActive(false);
		}
	}
}
