using System;
using System.Collections.Generic;
using System.Linq;
using GameSettings;
using UnityEngine;

/// <summary>Starts of the player for the tests, with what it prints kept.</summary>
public static class Play
{
	public static readonly List<string> Events = new List<string>();

	/// <summary>A new start of the player, with the static fields as a new process has them, on the
	/// saves of the folder given, or of a new install.</summary>
	public static string Start(string data = null)
	{
		if (data == null) data = ScriptTests.FreshData();
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		Events.Clear();
		Engine.Output = Events.Add;
		Engine.quit = false;
		CurrentState.SelectedDualLevelNumber = CurrentState.SelectedSingleLevelNumber = 0;
		CurrentState.SelectedDualLevelFile = CurrentState.SelectedSingleLevelFile = null;
		CurrentState.gui_switcher1 = CurrentState.gui_switcher2 = false;
		CurrentState.levels = null;
		CurrentState.editor = null;
		StaticSettingsForMap.CurrentLevelNumber = 0;
		StaticSettingsForMap.SelectedDualLevelFile = StaticSettingsForMap.SelectedSingleLevelFile = null;
		StaticSettingsForMap.MapGame = false;
		StaticSettingsForMap.MapLevelsArr = null;
		StaticSettingsForMap.size = 0;
		Player.Start();
		return data;
	}

	/// <summary>A start that waits through the splash into the main menu.</summary>
	public static string ToMenu(string data = null)
	{
		data = Start(data);
		Player.Wait(2.1f);
		return data;
	}

	public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	/// <summary>From a new start, the level picker.</summary>
	public static string ToPicker(string data = null)
	{
		data = ToMenu(data);
		Player.Tap("mainmenu_playbutton2");
		Player.Wait(0.5f);
		return data;
	}

	/// <summary>From the picker, the level that many steps right in that list, on a deal of that seed.</summary>
	public static void ToGame(bool single, int right, int seed)
	{
		ToPicker();
		if (single)
		{
			Player.Tap("gui_switcher2");
			Player.Wait(0.5f);
		}
		for (int i = 0; i < right; i++)
		{
			Player.Tap("gui_arrow_right");
			Player.Wait(1.5f);
		}
		UnityEngine.Random.seed = seed;
		Player.Tap("gui_pushGameButton");
		Player.Wait(0.5f);
	}

	public static GameObject[] Tiles() { return GameObject.FindGameObjectsWithTag("block"); }
	public static int Layer(GameObject tile) { return int.Parse(tile.name.Split('_')[1]); }
	public static int Type(GameObject tile) { return int.Parse(tile.name.Split('_')[6]); }
	public static bool Marked(GameObject tile) { return tile.transform.FindChild("mark") != null; }

	/// <summary>Two marked tiles of one type on that layer.</summary>
	public static GameObject[] Pair(int layer)
	{
		return Tiles().Where(t => Marked(t) && Layer(t) == layer).GroupBy(Type).First(g => g.Count() > 1).Take(2).ToArray();
	}

	/// <summary>Taps every pair of a one-layer level away.</summary>
	public static void Clear()
	{
		while (Tiles().Length > 0)
		{
			foreach (GameObject tile in Pair(0)) Player.Tap(tile.name);
			Player.Wait(0.6f);
		}
	}
}
