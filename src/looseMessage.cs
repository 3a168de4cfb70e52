/*
 * Shows a localized loss message and, on a left click raycast from the first camera found, leaves
 * the level: No returns to Map in map mode or newGame otherwise, Ok reloads dualSideGame.
 */
using UnityEngine;
using Syladex;

public class looseMessage : MonoBehaviour {
	Camera myCamera;

	public TextMesh headerText;
	public TextMesh playAgainText;
	
	// Use this for initialization
	void Start () {
		myCamera =(Camera) FindObjectOfType(typeof(Camera));

		headerText.text = Syladex.Localization.GetString ("youLoose");
		playAgainText.text = Syladex.Localization.GetString ("wantPlayAgain");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			Ray ray;
			RaycastHit hit;
			ray = myCamera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit)){
				if (hit.collider.gameObject.name == "messageNoButton") {
					// The two checks test opposite values of MapGame, so exactly one scene load is
					// requested.
					if (!StaticSettingsForMap.MapGame){
						Application.LoadLevel("newGame");
					}
					if (StaticSettingsForMap.MapGame){
						Application.LoadLevel("Map");

					}
				}
				if (hit.collider.gameObject.name == "messageOkButton") {
					Application.LoadLevel("dualSideGame");
				}
			}
		}
		
	}
}
