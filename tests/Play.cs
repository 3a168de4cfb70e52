using System;
using System.Collections.Generic;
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
}
