/*
 * Once at Start, fills three text meshes found by name with the localized rules header and the two
 * rules parts; Update does nothing.
 */
using UnityEngine;

public class help : MonoBehaviour {
 	TextMesh helpHeader;
	TextMesh helpText1;
	TextMesh helpText2;

	// Use this for initialization
	void Start () {
	
		helpHeader = GameObject.Find("helpHeader").GetComponent<TextMesh>();
		helpText1 = GameObject.Find("helpText1").GetComponent<TextMesh>();
		helpText2 = GameObject.Find("helpText2").GetComponent<TextMesh>();
		
		helpHeader.text = Syladex.Localization.GetString("gameRules");
		helpText1.text = Syladex.Localization.GetString("rulesPart1");
		helpText2.text = Syladex.Localization.GetString("rulesPart2");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
