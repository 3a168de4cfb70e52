// A stand-in for the scenes and prefabs made in Unity's editor (no .unity files): each scene is a
// builder that makes the objects the scripts find, with their public fields wired, and blank art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly Vector3 MenuButton = new Vector3(2, 0.8f, 0.2f), DialogButton = new Vector3(1.4f, 0.6f, 0.2f);

	public static void Register()
	{
		Engine.Register("splash", Splash);
		Engine.Register("mainmenu", MainMenu);
		Engine.Register("newGame", NewGame);
		Engine.Register("dualSideGame", DualSideGame);
		Engine.Register("Map", Map);
		for (int i = 1; i <= 39; i++)
		{
			string type = i.ToString();
			Resources.Register("blocks/" + type, GameObject.Prefab(type, () =>
			{
				GameObject tile = Button(type, null, 0, 0, 0, new Vector3(0.669f, 0.306f, 0.937f));
				tile.tag = "block";
				return tile;
			}));
		}
		Resources.Register("blocks/mark", GameObject.Prefab("mark", () => new GameObject("mark")));
		Resources.Register("blocks/select", GameObject.Prefab("select", () => new GameObject("select")));
		Resources.Register("textures/texture", new Texture("texture"));
		Resources.Register("textures/texture2", new Texture("texture2"));
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z, params Type[] types)
	{
		var g = new GameObject(name, types);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>An object that taps can hit: a box collider of that size.</summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float z, Vector3 size, params Type[] types)
	{
		GameObject g = Make(name, parent, x, y, z, types);
		g.AddComponent<BoxCollider>().size = size;
		return g;
	}

	static TextMesh Label(string name, GameObject parent, float x, float y, float z)
	{
		return Make(name, parent, x, y, z, typeof(TextMesh)).GetComponent<TextMesh>();
	}

	static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static GameObject Sound(string name) { return Make(name, null, 0, 0, 0, typeof(AudioSource)); }

	/// <summary>The menus' camera: at z = -10, looking along +z.</summary>
	static GameObject MenuCamera(params Type[] scripts)
	{
		GameObject camera = Make("Main Camera", null, 0, 0, -10, typeof(Camera));
		foreach (Type script in scripts) camera.AddComponent(script);
		return camera;
	}

	/// <summary>A dialog prefab: its script on the root, a header, and a No and an Ok button laid out in its own plane.</summary>
	static GameObject Dialog<T>(string name, Action<T, GameObject> wire) where T : Component
	{
		return GameObject.Prefab(name, () =>
		{
			var root = new GameObject(name, typeof(T));
			Button("messageNoButton", root, -1, -1.5f, 0, DialogButton);
			Button("messageOkButton", root, 1, -1.5f, 0, DialogButton);
			wire(root.GetComponent<T>(), root);
			return root;
		});
	}

	static void Splash()
	{
		splashes splash = MenuCamera(typeof(splashes)).GetComponent<splashes>();
		splash.splashMesh = Make("splashMesh", null, 0, 0, 0, typeof(Renderer));
		splash.gameLogo = new Texture("gameLogo");
		splash.LogoEN = Off(Make("LogoEN", null, 0, 2, 0));
		splash.LogoRU = Off(Make("LogoRU", null, 0, 2, 0));
	}

	static void MainMenu()
	{
		mainMenu menu = MenuCamera(typeof(mainMenu)).GetComponent<mainMenu>();
		menu.AllPyramidsText = Label("AllPyramidsText", null, 0, 2.2f, 0);
		menu.LogoEN = Off(Make("LogoEN", null, 0, 3.5f, 0));
		menu.LogoRU = Off(Make("LogoRU", null, 0, 3.5f, 0));
		menu.ButtonClickSound = Sound("ButtonClickSound");
		menu.MainMenuThemeSound = Sound("MainMenuThemeSound");
		menu.Loading = Off(Make("Loading", null, 0, 0, -1));
		menu.transparentLock = Off(Button("transparentLock", null, 0, 0, -4, new Vector3(20, 20, 0.1f)));

		GameObject content = Make("content", null, 0, 0, 0);
		Button("mainmenu_playbutton", content, 0, 1, 0, MenuButton, typeof(Animation));
		Button("mainmenu_playbutton2", content, 0, 0, 0, MenuButton, typeof(Animation));
		Button("mainmenu_soundbutton", content, -1.5f, -2, 0, MenuButton, typeof(Animation));
		Button("mainmenu_helpbutton", content, 1.5f, -2, 0, MenuButton, typeof(Animation));
		Make("mainmenu_disablesound", content, -1.5f, -2, 0, typeof(Animation));

		menu.helpScreen = Off(Make("helpScreen", null, 0, 0, -1, typeof(help)));
		Label("helpHeader", menu.helpScreen, 0, 3, 0);
		Label("helpText1", menu.helpScreen, 0, 1, 0);
		Label("helpText2", menu.helpScreen, 0, -1, 0);
		Button("helpCloseButton", menu.helpScreen, 0, -4, 0, MenuButton);

		menu.exitGameMessage = Dialog<gameExitMessage>("exitGameMessage", (script, root) =>
			script.headerText = Label("headerText", root, 0, 1, 0));
		menu.rateGameMessage = Dialog<rateMessage>("rateGameMessage", (script, root) =>
		{
			script.headerText = Label("headerText", root, 0, 1, 0);
			script.rateAppPleaseText = Label("rateAppPleaseText", root, 0, 0, 0);
		});
	}

	static void NewGame()
	{
		// LevelSelect comes before startNewGame in the script order: its Start loads the saved picks
		// that startNewGame's Start shows.
		GameObject camera = MenuCamera(typeof(touchControl), typeof(LevelSelect), typeof(startNewGame));
		startNewGame start = camera.GetComponent<startNewGame>();
		LevelSelect picker = camera.GetComponent<LevelSelect>();
		start.Loading = Off(Make("Loading", null, 0, 0, -1));
		start.loadingText = Label("loadingText", start.Loading, 0, 0, 0);
		start.newGameText = Label("newGameText", null, 0, 4.5f, 0);
		start.ButtonClickSound = Sound("ButtonClickSound");
		start.StartNewGameSound = Sound("StartNewGameSound");
		picker.CurrentLevelNumberMesh = Label("CurrentLevelNumberMesh", null, 0, 3.8f, 0).gameObject;
		picker.CurrentLevelName = Label("CurrentLevelName", null, 0, 3.3f, 0).gameObject;
		picker.LeftPlusContainerPosition = new Vector3(-12, 0.5f, 0);
		picker.LeftContainerPosition = new Vector3(-6, 0.5f, 0);
		picker.CentralContainerPosition = new Vector3(0, 0.5f, 0);
		picker.RightContainerPosition = new Vector3(6, 0.5f, 0);
		picker.RightPlusContainerPosition = new Vector3(12, 0.5f, 0);
		picker.SwipeSpeed = 5;

		GameObject content = Make("content", null, 0, 0, 0);
		Make("switch", Button("gui_switcher1", content, -1.5f, -3, 0, MenuButton, typeof(Animation)), 0, 0, 0);
		Make("switch", Button("gui_switcher2", content, 1.5f, -3, 0, MenuButton, typeof(Animation)), 0, 0, 0);
		start.backText = Label("backText", Button("gui_pushBackButton", content, -1.5f, -4.2f, 0, MenuButton, typeof(Animation)), 0, 0, 0);
		start.playText = Label("playText", Button("gui_pushGameButton", content, 1.5f, -4.2f, 0, MenuButton, typeof(Animation)), 0, 0, 0);
		Button("gui_arrow_left", content, -2.6f, 0.5f, 0, new Vector3(0.7f, 0.7f, 0.2f), typeof(Animation));
		Button("gui_arrow_right", content, 2.6f, 0.5f, 0, new Vector3(0.7f, 0.7f, 0.2f), typeof(Animation));
		Make("gui_checkbox", content, 0, 2.7f, 0, typeof(Animation));
		Label("skinNameText", content, -1.5f, -2.3f, 0);
		Label("gameModeText", content, 1.5f, -2.3f, 0);
		Button("TouchZone", content, 0, 0.5f, -1, new Vector3(4, 4, 0.1f));
	}

	static void DualSideGame()
	{
		// The camera looks down on the pyramid; the dialogs come at y = 4.2, above the lock at y = 4.
		GameObject camera = Make("Main Camera", null, 0, 10, 0, typeof(Camera), typeof(touchControl), typeof(levelBuild));
		camera.transform.localEulerAngles = new Vector3(90, 0, 0);
		levelBuild game = camera.GetComponent<levelBuild>();
		game.ButtonClickSound = Sound("ButtonClickSound");
		game.BlockSelectSound = Sound("BlockSelectSound");
		game.RotateSound = Sound("RotateSound");
		game.RemoveSound = Sound("RemoveSound");
		game.transparentLock = Off(Button("transparentLock", null, 0, 4, 0, new Vector3(20, 0.1f, 20)));
		game.shuffleIcon = Off(Make("shuffleIcon", null, 0, 4.5f, 0));
		game.Gestures = Off(Button("Gestures", null, 0, 3, 4, new Vector3(3, 0.1f, 1), typeof(GestureShow), typeof(Animator)));
		Make("skyBox", null, 0, -5, 0, typeof(Renderer));
		Make("Directional light", null, 0, 6, 0, typeof(Light));
		Make("Point light", null, 0, 6, 2, typeof(Light));

		GameObject container = Make("LevelContainer", null, 0, 0, 0, typeof(Animation));
		// Clips finish at once in this stub: Play sets the container straight to these end
		// rotations. A Unity Animation clip instead turns the container over the clip's length.
		var poses = container.GetComponent<Animation>().endPoses;
		poses["rotateToBackLeft"] = poses["rotateToBackRight"] = new Vector3(0, 0, 180);
		poses["rotateToFrontLeft"] = poses["rotateToFrontRight"] = Vector3.zero;
		Make("pyramid", container, 0, 0, 0);

		Label("freePairText", null, -2, 1, 4.7f);
		Label("blockCountText", null, -0.7f, 1, 4.7f);
		Label("shuffleCountText", null, 0.7f, 1, 4.7f);
		Label("time", null, 2, 1, 4.7f);
		GameObject buttons = Make("buttons", null, 0, 1, -4.3f, typeof(Animation));
		foreach (string name in new[] { "menu_button", "shuffle_button", "help_button" })
			Button(name, buttons, buttons.transform.childCount * 2 - 2, 0, 0, new Vector3(1.2f, 0.2f, 0.6f));

		game.youWinMessage = Dialog<winMessage>("youWinMessage", (script, root) =>
		{
			script.headerText = Label("headerText", root, 0, 1.5f, 0);
			script.timeTextOutput = Label("timeTextOutput", root, 0, 0.7f, 0);
			script.playAgainText = Label("playAgainText", root, 0, 0, 0);
		});
		game.youLooseMessage = Dialog<looseMessage>("youLooseMessage", (script, root) =>
		{
			script.headerText = Label("headerText", root, 0, 1.5f, 0);
			script.playAgainText = Label("playAgainText", root, 0, 0, 0);
		});
		game.levelExitMessage = Dialog<levelExitMessage>("levelExitMessage", (script, root) =>
		{
			script.headerText = Label("headerText", root, 0, 1.5f, 0);
			script.ifYouStopGameText = Label("ifYouStopGameText", root, 0, 0, 0);
		});
		game.winOnMapMessage = GameObject.Prefab("winOnMapMessage", () =>
		{
			var root = new GameObject("winOnMapMessage", typeof(winOnMapMessage));
			winOnMapMessage script = root.GetComponent<winOnMapMessage>();
			script.headerText = Label("headerText", root, 0, 1.5f, 0);
			script.timeTextOutput = Label("timeTextOutput", root, 0, 0.7f, 0);
			Button("messageMapButton", root, -1.8f, -1.5f, 0, DialogButton);
			Button("messageReplayButton", root, 0, -1.5f, 0, DialogButton);
			script.NextLevelButton = Make("NextLevelButton", root, 1.8f, -1.5f, 0);
			Button("messageNextButton", script.NextLevelButton, 0, 0, 0, DialogButton);
			return root;
		});
	}

	static void Map()
	{
		MenuCamera();
		Sound("ButtonClickSound");
		GameObject loading = Off(Make("Loading", null, 0, 0, -1));
		GameObject content = Make("Content", null, 0, 0, 0, typeof(RectTransform));
		GameObject map = Make("Map", content, -3, 0, 0, typeof(RectTransform), typeof(InitLevelsForMap), typeof(MapLevelManager));
		GameObject back = Button("MapBackButton", content, -2.2f, 4.3f, 0, new Vector3(1.2f, 0.6f, 0.2f),
			typeof(RectTransform), typeof(Animation), typeof(MapBackButton), typeof(Button));
		// Here onClick is a plain delegate set outright, replacing whatever was there. Unity's
		// Button.onClick is a UnityEvent that gathers listeners through AddListener.
		back.GetComponent<Button>().onClick = back.GetComponent<MapBackButton>().GoToMainMenu;

		var stages = new[] { (LevelTypes.Singleside, 0, MapSkins.Outside), (LevelTypes.Dualside, 0, MapSkins.Inside),
			(LevelTypes.Dualside, 1, MapSkins.Outside), (LevelTypes.Singleside, 2, MapSkins.Inside) };
		map.GetComponent<MapLevelManager>().MapLevels = stages.Select((stage, i) =>
		{
			GameObject button = Button("Level" + (i + 1), map, 1.5f + i % 2 * 3, i * 1.8f - 3, 0, new Vector3(1.6f, 1.6f, 0.2f),
				typeof(RectTransform), typeof(Level), typeof(Button));
			button.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			Level level = button.GetComponent<Level>();
			(level.LevelType, level.LevelName, level.MapSkin) = stage;
			level.Loading = loading;
			level.Map = map;
			level.LevelClosed = Make("LevelClosed", button, 0, 0, 0, typeof(RectTransform));
			level.LevelOpened = Off(Make("LevelOpened", button, 0, 0, 0, typeof(RectTransform)));
			level.LevelCompleted = Off(Make("LevelCompleted", button, 0, 0, 0, typeof(RectTransform)));
			level.Text = Make("Text", button, 0, 0, 0, typeof(RectTransform), typeof(Text));
			button.GetComponent<Button>().onClick = level.StartLevel;
			return button;
		}).ToArray();
	}
}
