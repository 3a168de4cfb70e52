/*
 * Runs the new game setup scene, where two switches choose the skin text and the game mode text.
 * Start reads both switch states from CurrentState and shows them without animation. Clicking
 * switcher1 flips the skin and saves at once, while clicking switcher2 flips the mode, saves and
 * reloads this scene after a short wait. The play, back and Escape inputs leave through the
 * Loading screen to dualSideGame or mainmenu, and every save goes through CurrentState.editor,
 * which mainMenu creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameSettings;

public class startNewGame : MonoBehaviour
{
	public GameObject Loading;
	public TextMesh backText;
	public TextMesh playText;
	private Camera myCamera;
	/// <summary>
	/// Local copies of CurrentState.gui_switcher1 and gui_switcher2, loaded in Start and flipped on
	/// each click.
	/// </summary>
	private bool switcher1 = false;
	private bool switcher2 = false;
	private GameObject gui_switcher1;
	private GameObject gui_switcher2;
	private GameObject gui_pushBackButton;
	private GameObject gui_pushGameButton;
	private TextMesh gameModeText;
	private TextMesh skinNameText;
	public TextMesh newGameText;
	public TextMesh loadingText;
	public GameObject ButtonClickSound;
	public GameObject StartNewGameSound;
	
	// Use this for initialization
	void Start ()
	{
		// Работаем на стандартной игре на двух сторонах
		StaticSettingsForMap.MapGame = false;
		if (PlayerPrefs.GetInt("Sound") == 1)
		{ StartNewGameSound.audio.Play(); }
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		myCamera = FindObjectOfType (typeof(Camera)) as Camera;
		gui_switcher1 = GameObject.Find ("gui_switcher1");
		gui_switcher2 = GameObject.Find ("gui_switcher2");
		gui_pushBackButton = GameObject.Find ("gui_pushBackButton");
		gui_pushGameButton = GameObject.Find ("gui_pushGameButton");
		gameModeText = GameObject.Find ("gameModeText").GetComponent<TextMesh>();
		skinNameText = GameObject.Find ("skinNameText").GetComponent<TextMesh>();
		
		skinNameText.text = Syladex.Localization.GetString("bambooWoods");
		newGameText.text = Syladex.Localization.GetString("newGame");
		gameModeText.text = Syladex.Localization.GetString("doubleSide");
		loadingText.text = Syladex.Localization.GetString("loading");
		
		// The default texts set above are overridden below when a stored switch is on, so a reload
		// shows the state saved by reloadScene.
		switcher2 = CurrentState.gui_switcher2;
		switcher1 = CurrentState.gui_switcher1;
		
		if (switcher2) { 
			// Moves the switch child straight to its on position instead of playing switchOn, so
			// the restored state appears without animating.
			gui_switcher2.transform.FindChild("switch").transform.localPosition = new Vector3(0.432847f, -0.005324871f, -0.1413922f);
			gameModeText.text = Syladex.Localization.GetString("singleSide");
		}
		if (switcher1) { 
			gui_switcher1.transform.FindChild("switch").transform.localPosition = new Vector3(0.432847f, -0.005324871f, -0.1413922f);
			skinNameText.text = Syladex.Localization.GetString("summerNignt");
		}
		
		
		backText.text = Syladex.Localization.GetString("backText");
		playText.text = Syladex.Localization.GetString("playText");
		
		
	}
	
	
	public void LevelToContainer(GameObject container, string levelName, int LevelNumber, string LevelType) {
		showLevel level = new showLevel(container);
		level.readLevelFromAssets(levelName);
		level.buildLevel(LevelNumber, LevelType);
	}
	
	//Что происходит при нажатии на кнопку Играем
	public IEnumerator startDualGame() {
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("content").SetActive(false);
		Loading.SetActive(true);
		// Settings are saved before the scene change, and dualSideGame is loaded whatever
		// switcher2 holds.
		CurrentState.editor.SaveSettingsToDisk();
		Application.LoadLevel("dualSideGame");
	}
	//Что происходит при нажатии на кнопку Назад
	public IEnumerator goToMainMenu() {
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("content").SetActive(false);
		Loading.SetActive(true);
		Application.LoadLevel("mainmenu");
	}
	
	void Update ()
	{
		//выход в меню по кнопке/клавише назад
		if (Input.GetKeyDown(KeyCode.Escape)){
			GameObject.Find("content").SetActive(false);
			Loading.SetActive(true);
			Application.LoadLevel("mainmenu");
		}
		
		if (Input.GetMouseButtonDown(0)){
			
			Ray myRay = myCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(myRay, out hit)){
				// The arrows only play the click sound.
				if (hit.collider.gameObject.name == "gui_arrow_left"){
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
				}
				if (hit.collider.gameObject.name == "gui_arrow_right"){
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
				}
				
				if (hit.collider.gameObject.name == "gui_switcher1"){
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					if (!switcher1) {
						gui_switcher1.animation.Play("switchOn");
						switcher1 = true;
						skinNameText.text = Syladex.Localization.GetString("summerNignt");
						// switcher1 is written to CurrentState and saved immediately, without
						// reloading the scene.
						CurrentState.gui_switcher1 = switcher1;
						CurrentState.editor.SaveSettingsToDisk();
					} else {
						gui_switcher1.animation.Play("switchOff");
						switcher1 = false;
						skinNameText.text = Syladex.Localization.GetString("bambooWoods");
						CurrentState.gui_switcher1 = switcher1;
						CurrentState.editor.SaveSettingsToDisk();
						
					}
				}
//Управление switch на странице выбора уровня
				if (hit.collider.gameObject.name == "gui_switcher2")
				{
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					if (!switcher2)
					{
						gui_switcher2.animation.Play("switchOn");
						switcher2 = true; 
						gameModeText.text = Syladex.Localization.GetString("singleSide");
						// The mode is not written to CurrentState here; reloadScene stores it
						// after its delay and rebuilds the scene.
						StartCoroutine(reloadScene(switcher2));
					}
					else
					{
						gui_switcher2.animation.Play("switchOff");
						switcher2 = false; 
						gameModeText.text = Syladex.Localization.GetString("doubleSide");
						StartCoroutine(reloadScene(switcher2));
					}
				}
				//Кнопка назад по клику
				if (hit.collider.gameObject.name == "gui_pushBackButton"){
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					gui_pushBackButton.animation.Play("push");
					StartCoroutine(goToMainMenu());
				}
				//Начать игру по клику
				if (hit.collider.gameObject.name == "gui_pushGameButton"){
					if (PlayerPrefs.GetInt("Sound") == 1)
					{ ButtonClickSound.audio.Play(); }
					gui_pushGameButton.animation.Play("push");
					StartCoroutine(startDualGame());
				}
			}
		}
	}

    /// <summary>
    /// The parameter shadows the field of the same name and carries the new mode. Content is hidden
    /// and Loading shown before the save and LoadLevel, and Start in the reloaded scene reads
    /// CurrentState.gui_switcher2 back to restore the switch.
    /// </summary>
    private IEnumerator reloadScene(bool switcher2)
    {
        yield return new WaitForSeconds(.4f);
		GameObject.Find("content").SetActive(false);
		Loading.SetActive(true);

		CurrentState.gui_switcher2 = switcher2;
		CurrentState.editor.SaveSettingsToDisk();
    
        Application.LoadLevel("newGame");
    }  
}
