// A stand-in for Unity's player (not Unity's code): it loads the first scene, runs the frames and
// plays the finger, the keys and the clock from typed commands, one a line:
//   tap NAME, swipe left|right, key NAME, wait SECONDS, show
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Engine.Output = Console.WriteLine;
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error " + e); }
		}
	}

	/// <summary>The scenes and assets registered, and the first scene loaded.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.Load("splash");
	}

	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap": Tap(rest); break;
			case "swipe": Swipe(rest == "left" ? -200 : 200); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
			case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "show": Console.Write(Show()); break;
			case "": break;
			default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	static void Touch(TouchPhase phase, Vector2 at)
	{
		Input.touches = new[] { new Touch { phase = phase, position = at } };
		Input.mouseDown = phase == TouchPhase.Began;
		Input.mousePosition = at;
		Engine.Frame();
		Input.touches = new Touch[0];
		Input.mouseDown = false;
	}

	/// <summary>One finger on the active object NAME at its screen point: Began on one frame, Ended on the next.</summary>
	public static void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Engine.Output("no " + name);
			return;
		}
		Tap(target.transform.position, target.GetComponent<Button>());
	}

	/// <summary>One finger on the screen point of that world point; a UI button there is pressed too.</summary>
	public static void Tap(Vector3 position, Button button = null)
	{
		Vector2 at = ((Camera)UnityEngine.Object.FindObjectOfType(typeof(Camera))).WorldToScreenPoint(position);
		Touch(TouchPhase.Began, at);
		button?.onClick();
		Touch(TouchPhase.Ended, at);
	}

	/// <summary>One finger drawn from the middle of the screen that many pixels sideways, a little off the level.</summary>
	public static void Swipe(float dx)
	{
		var middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Touch(TouchPhase.Began, middle);
		Touch(TouchPhase.Ended, middle + new Vector2(dx, 10));
	}

	public static void Key(KeyCode key)
	{
		Input.keys.Add(key);
		Engine.Frame();
		Input.keys.Clear();
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.frameTime) && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>The scene's name, then each active object indented under its parent.</summary>
	public static string Show()
	{
		var text = new StringBuilder("scene " + Engine.scene + "\n");
		foreach (GameObject root in Engine.roots) Show(root, "", text);
		return text.ToString();
	}

	static void Show(GameObject g, string indent, StringBuilder text)
	{
		if (!g.activeSelf) return;
		text.Append(indent + g.name);
		if (g.tag != "Untagged") text.Append(" #" + g.tag);
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			text.Append(" " + c.GetType().Name);
			if (c is TextMesh mesh) text.Append(" \"" + mesh.text.Replace("\n", "\\n") + "\"");
			if (c is Text label) text.Append(" \"" + label.text + "\"");
			if (c is Renderer r && r.material.mainTexture != null) text.Append(" texture=" + r.material.mainTexture.name);
			if (c is Light l) text.Append(" intensity=" + l.intensity.ToString(CultureInfo.InvariantCulture));
		}
		text.Append("\n");
		for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ", text);
	}
}
