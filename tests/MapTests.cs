/*
 * Tests the map scene, reached from the main menu's play button. ToMap enters it and waits for it
 * to load, Shows reports whether a named child of a stage is active, and TapTower taps tiles by
 * their name prefixes and then waits long enough for each removal to finish. The tests follow
 * stages into the game and back through the win, lose and exit dialogs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
	static string ToMap(string data = null)
	{
		data = Play.ToMenu(data);
		Player.Tap("mainmenu_playbutton");
		Player.Wait(0.5f);
		return data;
	}

	static bool Shows(string stage, string part) { return GameObject.Find(stage).transform.FindChild(part).gameObject.activeSelf; }

	static void TapTower(params string[] cells)
	{
		foreach (string cell in cells) Player.Tap(Play.Tiles().First(t => t.name.StartsWith(cell)).name);
		Player.Wait(0.6f);
	}

	[Fact]
	public void TheStagesShowTheirNumbersAndTheProgress()
	{
		string data = ScriptTests.FreshData();
		// With one level completed, Level1 shows as completed, Level2 as opened and scaled to 0.7,
		// and Level3 as closed and scaled to 0.5.
		PlayerPrefs.SetInt("CompletedLevels", 1);
		ToMap(data);
		Assert.Equal("Map", Engine.scene);
		Assert.Equal("3", GameObject.Find("Level3").transform.FindChild("Text").GetComponent<Text>().text);
		Assert.True(Shows("Level1", "LevelCompleted"));
		Assert.False(Shows("Level1", "LevelClosed"));
		Assert.True(Shows("Level2", "LevelOpened"));
		Assert.Equal(0.7f, GameObject.Find("Level2").transform.localScale.x);
		Assert.True(Shows("Level3", "LevelClosed"));
		Assert.False(Shows("Level3", "LevelOpened"));
		Assert.Equal(0.5f, GameObject.Find("Level3").transform.localScale.x);
	}

	[Fact]
	public void AStagePlaysTheLevelOfItsIndexWithItsTypeSkinAndSize()
	{
		ToMap();
		Player.Tap("Level3");
		Assert.Equal("dualSideGame", Engine.scene);
		Player.Wait(0.1f);
		Assert.Equal(12, Play.Tiles().Length);
		// Level3 opens DualLevels[1], a 12-tile level whose size sets the pyramid's scale.
		Assert.Equal(GameSettings.CurrentState.levels.DualLevels[1].size, GameObject.Find("pyramid").transform.localScale.x);
		Assert.NotNull(GameObject.Find("Gestures"));
		Assert.Equal("texture", GameObject.Find("skyBox").renderer.material.mainTexture.name);
	}

	[Fact]
	public void WinningAStageRecordsItAndTheDialogReplaysOrPlaysTheNext()
	{
		ToMap();
		Player.Tap("Level1");
		Player.Wait(0.1f);
		Play.Clear();
		Assert.NotNull(GameObject.Find("winOnMapMessage(Clone)"));
		Assert.StartsWith(Syladex.Localization.GetString("pyramidSolvedFor") + " 00:00:0", Play.Text("timeTextOutput"));
		Assert.Equal(1, PlayerPrefs.GetInt("CompletedLevels"));
		Player.Tap("messageReplayButton");
		Player.Wait(0.1f);
		Assert.Equal(4, Play.Tiles().Length);
		Play.Clear();
		Player.Tap("messageNextButton");
		Player.Wait(0.1f);
		Assert.Equal(34, Play.Tiles().Length);
		Assert.Equal("texture2", GameObject.Find("skyBox").renderer.material.mainTexture.name);
	}

	[Fact]
	public void TheLastStageOffersNoNextAndTheMapKeepsItsScroll()
	{
		ToMap();
		// A scroll position set before playing must survive the trip into the game and back; only
		// y is checked afterwards.
		GameObject.Find("Map").GetComponent<RectTransform>().anchoredPosition = new Vector2(-3, 2); // the player scrolls
		// Seed 6 deals Level4 so that these two pairs of taps clear it. Level4 is the last stage,
		// so the win dialog has no Next button.
		UnityEngine.Random.seed = 6;
		Player.Tap("Level4");
		Player.Wait(0.1f);
		TapTower("y_0_z_0_x_2_", "y_1_z_0_x_1_");
		TapTower("y_0_z_0_x_0_", "y_0_z_0_x_1_");
		Assert.NotNull(GameObject.Find("winOnMapMessage(Clone)"));
		Assert.Null(GameObject.Find("messageNextButton"));
		Player.Tap("messageMapButton");
		Assert.Equal("Map", Engine.scene);
		Player.Wait(0.1f);
		Assert.Equal(2, GameObject.Find("Map").GetComponent<RectTransform>().anchoredPosition.y);
	}

	[Fact]
	public void LeavingOrLosingAStageGoesBackToTheMap()
	{
		ToMap();
		Player.Tap("Level3");
		Player.Tap("menu_button");
		Player.Tap("messageOkButton");
		Assert.Equal("Map", Engine.scene);

		Player.Wait(0.1f);
		// Seed 5 deals Level4 so that removing its two end tiles leaves a loss.
		UnityEngine.Random.seed = 5;
		Player.Tap("Level4");
		Player.Wait(0.1f);
		TapTower("y_0_z_0_x_0_", "y_0_z_0_x_2_");
		Assert.NotNull(GameObject.Find("youLooseMessage(Clone)"));
		Player.Tap("messageNoButton");
		Assert.Equal("Map", Engine.scene);
	}

	[Fact]
	public void TheBackButtonAndEscapeLeadToTheMainMenu()
	{
		ToMap();
		Player.Tap("MapBackButton");
		Player.Wait(0.4f);
		Assert.Equal("mainmenu", Engine.scene);
		Player.Tap("mainmenu_playbutton");
		Player.Wait(0.5f);
		// Escape on the map leads back to the main menu, just as the back button does.
		Player.Key(KeyCode.Escape);
		Assert.Equal("mainmenu", Engine.scene);
	}
}
