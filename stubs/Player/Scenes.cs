// A stand-in for the scenes and prefabs made in Unity's editor (no .unity files): each scene is a
// builder that makes the objects the scripts find, with their public fields wired, and blank art.
using System;
using UnityEngine;

public static class Scenes
{
	static readonly Vector3 MenuButton = new Vector3(2, 0.8f, 0.2f), DialogButton = new Vector3(1.4f, 0.6f, 0.2f);

	public static void Register()
	{
		Engine.Register("splash", Splash);
		Engine.Register("mainmenu", MainMenu);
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
}
