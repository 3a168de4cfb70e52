/*
 * Unit tests of pieces outside the scene flow: language detection, swipe and tap classification,
 * the tile size calculation, the settings file and the completed-stage count. FreshData also lives
 * here; Play.Start uses it whenever no folder is given. The assembly attribute turns off parallel
 * runs for every test class in the assembly.
 */
using System;
using System.Globalization;
using System.IO;
using GameSettings;
using Syladex;
using UnityEngine;
using Xunit;

// The game keeps its state in static fields and in PlayerPrefs, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	/// <summary>A save folder of the test's own, empty.</summary>
	public static string FreshData()
	{
		// A new GUID folder under the temp path gives each call a save location no earlier test
		// has used.
		string dir = Path.Combine(Path.GetTempPath(), "mahjong-tests", Guid.NewGuid().ToString());
		// Pointing the variable at the folder makes the game's saves go there; Play.Start sets it
		// again for the player it starts.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		return dir;
	}

	[Fact]
	public void LocalizationFollowsTheSystemLanguage()
	{
		CultureInfo saved = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
			Assert.Equal("Russian", Localization.DetectLanguage());
			Assert.Equal("Новая игра", Localization.GetString("newGame"));
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Assert.Equal("English", Localization.DetectLanguage());
			Assert.Equal("New game", Localization.GetString("newGame"));
		}
		finally { CultureInfo.CurrentCulture = saved; }
	}

	[Fact]
	public void SwipesGoTheLargerAxisWayAndShortMovesAreTaps()
	{
		// An empty scene is registered and loaded so that the camera with touchControl runs alone;
		// one Engine.Frame starts it.
		Engine.Register("empty", () => { });
		Engine.Load("empty");
		var control = new GameObject("Main Camera", typeof(Camera), typeof(touchControl)).GetComponent<touchControl>();
		Engine.Frame();
		// The direction follows the larger component: (200, 10) is right and (10, -200) is down.
		Assert.Equal("right", control.calcDirection(new Vector2(200, 10)));
		Assert.Equal("left", control.calcDirection(new Vector2(-200, -10)));
		Assert.Equal("up", control.calcDirection(new Vector2(10, 200)));
		Assert.Equal("down", control.calcDirection(new Vector2(10, -200)));

		// A touch that begins reports "notDetect"; one that ends 50 by 60 pixels from its start
		// reports "tap".
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100, 100) } };
		Assert.Equal("notDetect", control.touchDetected());
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(150, 160) } };
		Assert.Equal("tap", control.touchDetected());
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TileSizeFollowsTheLargerSideAndShrinksWithLayers()
	{
		var levels = new levels.MahjongLevels();
		// currentSize is private, so it is read through reflection after each call, and each value
		// is compared to three decimal places.
		var size = typeof(levels.MahjongLevels).GetField("currentSize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		levels.calcCurrentSize(3, 2, 4);
		Assert.Equal(1.42f, (float)size.GetValue(levels), 3);
		levels.calcCurrentSize(1, 9, 9);
		Assert.Equal(0.68f, (float)size.GetValue(levels), 3);
		Assert.Throws<IndexOutOfRangeException>(() => levels.calcCurrentSize(1, 10, 2));
	}

	[Fact]
	public void SettingsComeBackFromDisk()
	{
		// The save path is set before the editor is made, and the file is expected as
		// "game.settings" in that folder.
		string dir = FreshData();
		CurrentState.editor = new SettingsEditor();
		CurrentState.levels = new levels.MahjongLevels { DualLevels = new System.Collections.Generic.List<levels.DualLevel> { new levels.DualLevel { fileName = "d1", solved = true } } };
		CurrentState.SelectedDualLevelNumber = 2;
		CurrentState.SelectedSingleLevelFile = "s3";
		CurrentState.gui_switcher1 = true;
		CurrentState.editor.SaveSettingsToDisk();
		Assert.True(File.Exists(Path.Combine(dir, "game.settings")));

		// The statics are reset before loading, so every value asserted afterwards must have come
		// from the file.
		CurrentState.levels = null;
		CurrentState.SelectedDualLevelNumber = 0;
		CurrentState.SelectedSingleLevelFile = null;
		CurrentState.gui_switcher1 = false;
		CurrentState.editor.LoadSettingsFromDisk();
		Assert.True(CurrentState.levels.DualLevels[0].solved);
		Assert.Equal(2, CurrentState.SelectedDualLevelNumber);
		Assert.Equal("s3", CurrentState.SelectedSingleLevelFile);
		Assert.True(CurrentState.gui_switcher1);
	}

	[Fact]
	public void FinishingAStageRaisesTheCompletedCountButNeverLowersIt()
	{
		FreshData();
		// With 2 completed, finishing stage 3 raises the count to 3. Finishing stage 1 afterwards
		// leaves it at 3.
		PlayerPrefs.SetInt("CompletedLevels", 2);
		StaticSettingsForMap.CurrentLevelNumber = 3;
		StaticSettingsForMap.CheckNewLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("CompletedLevels"));
		StaticSettingsForMap.CurrentLevelNumber = 1;
		StaticSettingsForMap.CheckNewLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("CompletedLevels"));
	}
}
