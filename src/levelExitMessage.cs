/*
 * Shows a localized exit-to-menu confirmation and turns left clicks on its two buttons into
 * actions: closing the message or leaving for a menu scene.
 */
using UnityEngine;
using Syladex;

public class levelExitMessage : MonoBehaviour {
	Camera myCamera;
	GameObject camera;

	public TextMesh headerText;
	public TextMesh ifYouStopGameText;
	
	// Use this for initialization
	void Start () {
		myCamera =(Camera) FindObjectOfType(typeof(Camera));
		camera = GameObject.Find("Main Camera");

		headerText.text = Syladex.Localization.GetString ("exitToMenu");
		ifYouStopGameText.text = Syladex.Localization.GetString ("ifYouStopGameText");

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			Ray ray;
			RaycastHit hit;
			ray = myCamera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)){
				// Buttons are recognised only by the hit object's name, so renaming them in the
				// scene breaks this; No asks levelBuild on Main Camera to close the message.
				if (hit.collider.gameObject.name == "messageNoButton") {
					camera.GetComponent<levelBuild>().closeLevelExitMessage();
				}
				if (hit.collider.gameObject.name == "messageOkButton") {
					if (StaticSettingsForMap.MapGame){
						Application.LoadLevel("Map");
					}
					if (!StaticSettingsForMap.MapGame){
						Application.LoadLevel("newGame");
					}
				}
			}
		}
		
	}
}
