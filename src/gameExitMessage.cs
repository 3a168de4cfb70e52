/*
 * Handles clicks on an exit confirmation. A raycast from the first Camera found can hit
 * "messageNoButton", which asks mainMenu on the Main Camera to close the message, or
 * "messageOkButton", which quits the application. The header text comes from localization.
 */
using UnityEngine;

public class gameExitMessage : MonoBehaviour {
	private Camera myCamera;
	private	GameObject camera;
	public 	TextMesh headerText;
	// Use this for initialization
	void Start () {
		myCamera = FindObjectOfType(typeof(Camera)) as Camera;		
		camera = GameObject.Find("Main Camera");
		
		headerText.text = Syladex.Localization.GetString("exitFromGame");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			 Ray mouseRay = myCamera.ScreenPointToRay(Input.mousePosition);
			 RaycastHit hit; 
			 if(Physics.Raycast(mouseRay, out hit))
				{
					if (hit.collider.gameObject.name == "messageNoButton")	
					{
						camera.GetComponent<mainMenu>().closeGameExitMessage();
					}
					
					if (hit.collider.gameObject.name == "messageOkButton")	
					{
						Application.Quit();
					}
				}
		}
	}
}
