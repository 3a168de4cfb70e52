/*
 * Shows the language-matched logo and loads the mainmenu scene after two seconds.
 */
using UnityEngine;
using System.Collections;

public class splashes : MonoBehaviour {
	public GameObject splashMesh;
	public Texture gameLogo;
	public GameObject LogoEN;
	public GameObject LogoRU;
	// Use this for initialization
	void Start () {
		StartCoroutine(goToMainMenu());
		// Makes Mono's serializer use reflection. It is set before goToMainMenu's wait ends, so
		// before mainmenu creates the SettingsEditor.
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		if (Syladex.Localization.DetectLanguage() == "Russian")
		{ LogoRU.SetActive(true); } else { LogoEN.SetActive(true); }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator goToMainMenu(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel("mainmenu");
	}

}
