/*
 * Drives the main menu scene. On start it picks the logo by detected language, restores the sound
 * toggle from PlayerPrefs, creates the shared SettingsEditor in CurrentState and counts launches
 * to show a rate prompt. Each frame, Escape closes help or opens the exit prompt, and a click
 * becomes a raycast whose hit object's name selects the button. Scene-changing buttons start a
 * coroutine that waits briefly, hides the content object, shows Loading and loads the target
 * scene. The exit and rate prompts are spawned from prefabs and removed through the public close
 * methods.
 */
using System.Collections.Generic;
using System.Collections;
using GameSettings;
using UnityEngine;
using System.Text;

public class mainMenu : MonoBehaviour {
	private Camera myCamera;
	private GameObject mainmenu_playbutton;
	private GameObject mainmenu_playbutton2;
	private GameObject mainmenu_soundbutton;
	private GameObject mainmenu_disablesound;
	private GameObject mainmenu_helpbutton;
	public TextMesh AllPyramidsText;
	public GameObject helpScreen;
	public GameObject Loading;
	public GameObject exitGameMessage;
	public GameObject rateGameMessage;
	public GameObject transparentLock;
	public GameObject LogoEN;
	public GameObject LogoRU;
	public GameObject ButtonClickSound;
	public GameObject MainMenuThemeSound;
	
	/// <summary>
	/// Each flag stops a second copy of its prompt from being spawned until the matching close
	/// method clears it.
	/// </summary>
	private bool gameExitMessageShowed = false;
	private bool gameRateMessageShowed = false;
	private bool soundDisabled = false;
	public GameObject Interstitial2;
	
	// Use this for initialization
	void Start () {
		AllPyramidsText.text = Syladex.Localization.GetString("allpyramid");
		if (Syladex.Localization.DetectLanguage() == "Russian")
		{ LogoRU.SetActive(true); } else { LogoEN.SetActive(true); }
		// Keeps the device screen from dimming while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		myCamera = FindObjectOfType(typeof(Camera)) as Camera;
		mainmenu_playbutton = GameObject.Find("mainmenu_playbutton");
		mainmenu_playbutton2 = GameObject.Find("mainmenu_playbutton2");
		mainmenu_soundbutton = GameObject.Find("mainmenu_soundbutton");
		mainmenu_disablesound = GameObject.Find("mainmenu_disablesound");
		mainmenu_helpbutton = GameObject.Find("mainmenu_helpbutton");
		// startNewGame calls CurrentState.editor.SaveSettingsToDisk, so this scene has to run
		// first to create the editor.
		CurrentState.editor = new SettingsEditor();
		if (!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 1); // 0 - выключен звук, 1 - включен звук
		}
		// PlayerPrefs Sound is 1 for on and 0 for off; an off value plays showSoundDisable and
		// skips the theme music.
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			mainmenu_disablesound.animation.Play("showSoundDisable");
			soundDisabled = true;
		}
		if (soundDisabled == false) { MainMenuThemeSound.audio.Play(); }
		rateSystem();
	}
	
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so GameLaunch starts at 0. Launch 1 goes
	/// from 0 to 2 and launch 2 from 2 to 4. Launch 3 reaches 5, shows the prompt and ends at 7.
	/// Later launches add 1 until launch 16 reaches 20, shows it again and leaves 21, after which
	/// nothing changes.
	/// </summary>
	private void rateSystem(){
		// Загрузил игру еще раз - показать сообщение
		if (PlayerPrefs.GetInt("GameLaunch") < 5) {
			PlayerPrefs.SetInt("GameLaunch", PlayerPrefs.GetInt("GameLaunch") + 1);
		}
		
		if (PlayerPrefs.GetInt("GameLaunch") == 5) {
			showRateMessage();
			PlayerPrefs.SetInt("GameLaunch", PlayerPrefs.GetInt("GameLaunch") + 1);
		}
		
		if (PlayerPrefs.GetInt("GameLaunch") < 20) {
			PlayerPrefs.SetInt("GameLaunch", PlayerPrefs.GetInt("GameLaunch") + 1);
		}
		
		if (PlayerPrefs.GetInt("GameLaunch") == 20) {
			showRateMessage();
			PlayerPrefs.SetInt("GameLaunch", PlayerPrefs.GetInt("GameLaunch") + 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape closes the help screen first if it is showing, and only otherwise opens the
			// exit prompt.
			if (helpScreen.activeSelf) {
				helpScreen.SetActive(false);
			} else {
				showGameExitMessage();
			}
		}
		
		
		if (Input.GetMouseButtonDown(0)){
			// Clicks are matched by the name of the object the ray hits, so renaming a button
			// object in the scene breaks its handler.
			Ray myRay = myCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(myRay, out hit)) {
				if (hit.collider.gameObject.name == "mainmenu_playbutton") {
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					mainmenu_playbutton.animation.Play("clickNewGameButton");
					StartCoroutine(OpenMap());
				}
				
				if (hit.collider.gameObject.name == "mainmenu_playbutton2") {
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					mainmenu_playbutton2.animation.Play("clickNewGameButton");
					StartCoroutine(newGame());
				}
				
				if (hit.collider.gameObject.name == "mainmenu_soundbutton") {
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					mainmenu_soundbutton.animation.Play("clickSoundButton");
					// The local flag, PlayerPrefs and the theme music are changed together so they
					// stay in step.
					if (!soundDisabled) {
						mainmenu_disablesound.animation.Play("showSoundDisable");
						soundDisabled = true;
						PlayerPrefs.SetInt("Sound", 0);
						MainMenuThemeSound.audio.Stop();
					} else {
						mainmenu_disablesound.animation.Play("hideSoundDisable");
						soundDisabled = false;
						PlayerPrefs.SetInt("Sound", 1);
						MainMenuThemeSound.audio.Play();
					}
				}
				
				if (hit.collider.gameObject.name == "mainmenu_helpbutton") {
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					mainmenu_helpbutton.animation.Play("clickHelpButton");
					StartCoroutine(showHelpScreen());
				}
				
				if (hit.collider.gameObject.name == "helpCloseButton") {
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					helpScreen.SetActive(false);
				}
			}
		}
	}
	
	private void showGameExitMessage(){
		if (!gameExitMessageShowed) {
			// Spawned at z -5, in front of the menu. The name set next is what
			// closeGameExitMessage looks up to destroy it.
			GameObject messageWindow = Instantiate(exitGameMessage, new Vector3(0, 0, -5), Quaternion.Euler(0, 0, 0)) as GameObject;
			messageWindow.name = "gameExitMessage";
			transparentLock.SetActive(true);
			gameExitMessageShowed = true;
		}
	}
	
	private void showRateMessage(){
		if (!gameRateMessageShowed) {
			GameObject messageWindow = Instantiate(rateGameMessage, new Vector3(0, 0, -5), Quaternion.Euler(0, 0, 0)) as GameObject;
			messageWindow.name = "gameRateMessage";
			transparentLock.SetActive(true);
			gameRateMessageShowed = true;
		}
	}
	
	public void closeGameExitMessage() {
		Destroy(GameObject.Find("gameExitMessage"));
		transparentLock.SetActive(false);
		gameExitMessageShowed = false;
	}
	
	public void closeGameRateMessage() {
		Destroy(GameObject.Find("gameRateMessage"));
		transparentLock.SetActive(false);
		gameRateMessageShowed = false;
	}
	
	/// <summary>
	/// The 0.3 second wait lets the click animation started in Update play before content is hidden
	/// and newGame loads.
	/// </summary>
	public IEnumerator newGame() {
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("content").SetActive(false);
		Loading.SetActive(true);
		Application.LoadLevel("newGame");
	}
	
	public IEnumerator OpenMap() {
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("content").SetActive(false);
		Loading.SetActive(true);
		Application.LoadLevel("Map");
	}
	
	public IEnumerator showHelpScreen() {
		yield return new WaitForSeconds(0.3f);
		helpScreen.SetActive(true);
	}

}
