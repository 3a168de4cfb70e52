/*
 * Checks the level picker, a carousel of three previews held in the left, central and right
 * containers, along with its "n / m" label. It also covers the skin and mode switches, the check
 * shown on a solved level, the Play button and the ways back. Each test reaches the picker through
 * Play.ToPicker and gives every carousel turn 1.5 s before asserting. Saved choices are checked
 * two ways: by reloading through CurrentState.editor, and by a new start on the same data folder.
 */
using GameSettings;
using Syladex;
using UnityEngine;
using Xunit;

public class PickerTests
{
	/// <summary>
	/// Counts the tile objects under a preview's LevelContainer, which is how the tests tell which
	/// level each container shows.
	/// </summary>
	static int Tiles(string container)
	{
		return GameObject.Find(container).transform.FindChild("LevelContainer").childCount;
	}

	[Fact]
	public void ThePickerShowsThreePreviewsTheFirstLabelAndItsTexts()
	{
		Play.ToPicker();
		Assert.Equal("newGame", Engine.scene);
		// On a fresh start the double-sided list has two levels: the middle one has 34 tiles and
		// both side previews show the other, 12-tile level.
		Assert.Equal(12, Tiles("LeftContainer"));
		Assert.Equal(34, Tiles("CentralContainer"));
		Assert.Equal(12, Tiles("RightContainer"));
		Assert.Equal("1 / 2", Play.Text("CurrentLevelNumberMesh"));
		Assert.Equal(Localization.GetString("newGame"), Play.Text("newGameText"));
		Assert.Equal(Localization.GetString("doubleSide"), Play.Text("gameModeText"));
		Assert.Equal(Localization.GetString("bambooWoods"), Play.Text("skinNameText"));
		Assert.Equal(Localization.GetString("playText"), Play.Text("playText"));
	}

	[Fact]
	public void ArrowsKeysAndSwipesOnTheZoneTurnTheCarouselBothWaysAndWrap()
	{
		Play.ToPicker();
		Player.Tap("gui_arrow_right");
		Player.Wait(1.5f);
		Assert.Equal("2 / 2", Play.Text("CurrentLevelNumberMesh"));
		// After one turn right, the 34-tile level has moved into the left container.
		Assert.Equal(34, Tiles("LeftContainer"));
		// With two levels every move wraps. The right arrow, the right key and a leftward swipe
		// (-200) each step forward. The left arrow, the left key and a rightward swipe (200) each
		// step back.
		Player.Key(KeyCode.RightArrow);
		Player.Wait(1.5f);
		Assert.Equal("1 / 2", Play.Text("CurrentLevelNumberMesh"));
		Player.Swipe(-200);
		Player.Wait(1.5f);
		Assert.Equal("2 / 2", Play.Text("CurrentLevelNumberMesh"));
		Player.Tap("gui_arrow_left");
		Player.Wait(1.5f);
		Assert.Equal("1 / 2", Play.Text("CurrentLevelNumberMesh"));
		Player.Key(KeyCode.LeftArrow);
		Player.Wait(1.5f);
		Assert.Equal("2 / 2", Play.Text("CurrentLevelNumberMesh"));
		Player.Swipe(200);
		Player.Wait(1.5f);
		Assert.Equal("1 / 2", Play.Text("CurrentLevelNumberMesh"));

		// a finger that starts on a preview's edge, off the zone, moves nothing
		Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		// The world point (0, 2.8, 0) is projected to the screen, and the raycast confirms it
		// lands on a tile tagged "block". The touch therefore begins on a preview rather than in
		// the swipe zone.
		Vector2 start = camera.WorldToScreenPoint(new Vector3(0, 2.8f, 0));
		Assert.True(Physics.Raycast(camera.ScreenPointToRay(start), out RaycastHit hit));
		Assert.Equal("block", hit.collider.gameObject.tag);
		// Touches are set directly, with one Engine.Frame per phase, so the control sees Began and
		// then Ended. They are emptied afterwards so that no touch lingers into later frames.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = start } };
		Engine.Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = start + new Vector2(-200, 10) } };
		Engine.Frame();
		Input.touches = new Touch[0];
		Player.Wait(1.5f);
		Assert.Equal("1 / 2", Play.Text("CurrentLevelNumberMesh"));
	}

	[Fact]
	public void TheSkinSwitchSavesTheSkin()
	{
		Play.ToPicker();
		Player.Tap("gui_switcher1");
		Assert.Equal(Localization.GetString("summerNignt"), Play.Text("skinNameText"));
		// The static is cleared before reloading, so a true value can only come from the saved
		// settings.
		CurrentState.gui_switcher1 = false;
		CurrentState.editor.LoadSettingsFromDisk();
		Assert.True(CurrentState.gui_switcher1);
	}

	[Fact]
	public void TheModeSwitchReopensThePickerOnTheOtherList()
	{
		Play.ToPicker();
		Player.Tap("gui_switcher2");
		Player.Wait(0.5f);
		// The mode switch reloads the picker scene, so the log holds two "scene newGame" entries,
		// one from ToPicker and one from the switch. The single-sided list has three levels, and
		// its first level has 4 tiles.
		Assert.Equal(2, Play.Events.FindAll(e => e == "scene newGame").Count);
		Assert.Equal("1 / 3", Play.Text("CurrentLevelNumberMesh"));
		Assert.Equal(Localization.GetString("singleSide"), Play.Text("gameModeText"));
		Assert.Equal(4, Tiles("CentralContainer"));
	}

	[Fact]
	public void ASolvedLevelShowsItsCheckInTheMiddle()
	{
		string data = Play.ToPicker();
		// The second double-sided level is marked solved and saved; leaving and re-entering
		// rebuilds the picker from that state, so the check appears only once that level is in the
		// middle.
		CurrentState.levels.DualLevels[1].solved = true;
		CurrentState.editor.SaveSettingsToDisk();
		Player.Key(KeyCode.Escape);
		Player.Tap("mainmenu_playbutton2");
		Player.Wait(0.5f);
		Assert.Null(GameObject.Find("gui_checkbox"));
		Player.Tap("gui_arrow_right");
		Player.Wait(1.5f);
		Assert.NotNull(GameObject.Find("gui_checkbox"));
	}

	[Fact]
	public void PlayStartsTheLevelInTheMiddle()
	{
		Play.ToPicker();
		Player.Tap("gui_arrow_right");
		Player.Wait(1.5f);
		Player.Tap("gui_pushGameButton");
		Player.Wait(0.5f);
		Assert.Equal("dualSideGame", Engine.scene);
		// After one turn right the middle level is the one whose preview had 12 tiles, and the
		// game that Play starts has the same 12 tiles.
		Assert.Equal(12, Play.Tiles().Length);
	}

	[Fact]
	public void BackAndEscapeLeadToTheMainMenu()
	{
		Play.ToPicker();
		Player.Tap("gui_pushBackButton");
		Player.Wait(0.4f);
		Assert.Equal("mainmenu", Engine.scene);
		Player.Tap("mainmenu_playbutton2");
		Player.Wait(0.5f);
		Player.Key(KeyCode.Escape);
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void TheLevelSkinAndModePickedStayAfterGoingBackAndAfterANewStart()
	{
		// The skin, the mode and a step right are all chosen here; they must survive going back to
		// the menu and also a new start on the same folder.
		string data = Play.ToPicker();
		Player.Tap("gui_switcher1");
		Player.Tap("gui_switcher2");
		Player.Wait(0.5f);
		Player.Tap("gui_arrow_right");
		Player.Wait(1.5f);
		Player.Key(KeyCode.Escape);
		Player.Tap("mainmenu_playbutton2");
		Player.Wait(0.5f);
		Assert.Equal("2 / 3", Play.Text("CurrentLevelNumberMesh"));

		PlayerPrefs.SetInt("GameLaunch", 6); // past the rate prompt of the third start
		Play.ToPicker(data);
		Assert.Equal("2 / 3", Play.Text("CurrentLevelNumberMesh"));
		Assert.Equal(Localization.GetString("summerNignt"), Play.Text("skinNameText"));
		Assert.Equal(Localization.GetString("singleSide"), Play.Text("gameModeText"));
	}
}
