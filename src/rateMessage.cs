/*
 * Controls the rate prompt that mainMenu spawns. At start it fills both texts from localization.
 * On a click, the No button closes the prompt through mainMenu, while OK opens the store page and
 * leaves the prompt open.
 */
using UnityEngine;

public class rateMessage : MonoBehaviour {
	
	private Camera myCamera;
	private GameObject camera;
	
	public TextMesh headerText;
	public TextMesh rateAppPleaseText;
	
	// Use this for initialization
	void Start () {
		myCamera = FindObjectOfType(typeof(Camera)) as Camera;
		camera = GameObject.Find("Main Camera");
		headerText.text = Syladex.Localization.GetString("likeApp");
		rateAppPleaseText.text = Syladex.Localization.GetString("rateAppPleaseText");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			Ray myRay = myCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(myRay, out hit)){
				if (hit.collider.gameObject.name == "messageNoButton") {
					// Expects the mainMenu component on the object named Main Camera.
					camera.GetComponent<mainMenu>().closeGameRateMessage();
				}
				if (hit.collider.gameObject.name == "messageOkButton") {
					Application.OpenURL("market://details?id=com.Selretor.DoublesideMahjongCleopatra");
				}
			}
		}
	}
}
