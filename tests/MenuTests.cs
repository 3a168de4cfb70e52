/*
 * Drives the game through the Play and Player helpers to check the splash, the main menu, the
 * sound button, the rules screen, the exit dialog and the rating prompt. Each test starts the
 * player anew, taps named objects, presses keys and advances time with Player.Wait. It then checks
 * scene objects, TextMesh texts, PlayerPrefs and the Events log. Passing the data folder returned
 * by one start into the next makes a later start see the same saves, which is how the saved sound
 * choice and the launch count are exercised.
 */
using System.Globalization;
using Syladex;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheSplashShowsTheLogoOfTheSystemLanguageThenTheMenuInIt()
	{
		// The culture is put back in the finally block, so tests that run after this one on the
		// same thread see the original language.
		CultureInfo saved = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
			Play.Start();
			// One second in, only the Russian logo shows; after 1 + 1.1 = 2.1 s the menu is
			// loaded, the same wait Play.ToMenu uses.
			Player.Wait(1);
			Assert.NotNull(GameObject.Find("LogoRU"));
			Assert.Null(GameObject.Find("LogoEN"));
			Player.Wait(1.1f);
			Assert.Equal("mainmenu", Engine.scene);
			Assert.Equal("Все пирамиды", Play.Text("AllPyramidsText"));
			Assert.NotNull(GameObject.Find("LogoRU"));
		}
		finally { CultureInfo.CurrentCulture = saved; }
	}

	[Fact]
	public void TheSoundButtonTurnsTheSoundOffAndOnAndTheChoiceStands()
	{
		// The folder is kept so that the second start, further down, reads the sound choice saved
		// here.
		string data = Play.ToMenu();
		Assert.True(GameObject.Find("MainMenuThemeSound").audio.isPlaying);
		Player.Tap("mainmenu_soundbutton");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.False(GameObject.Find("MainMenuThemeSound").audio.isPlaying);
		// Clearing the log first means the check below sees only what the help tap produced, so
		// any click sound would have to come from that tap.
		Play.Events.Clear();
		Player.Tap("mainmenu_helpbutton");
		Assert.DoesNotContain("sound ButtonClickSound", Play.Events);

		// This is a new start on the same saves: the theme stays silent until the button turns the
		// sound back on.
		Play.ToMenu(data);
		Assert.False(GameObject.Find("MainMenuThemeSound").audio.isPlaying);
		Player.Tap("mainmenu_soundbutton");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(GameObject.Find("MainMenuThemeSound").audio.isPlaying);
	}

	[Fact]
	public void TheRulesOpenFilledAndCloseByTheirButtonOrEscape()
	{
		Play.ToMenu();
		Player.Tap("mainmenu_helpbutton");
		// The 0.4 s wait lets the rules screen appear before its texts are read.
		Player.Wait(0.4f);
		Assert.Equal(Localization.GetString("gameRules"), Play.Text("helpHeader"));
		Assert.Equal(Localization.GetString("rulesPart1"), Play.Text("helpText1"));
		Assert.Equal(Localization.GetString("rulesPart2"), Play.Text("helpText2"));
		Player.Tap("helpCloseButton");
		Assert.Null(GameObject.Find("helpScreen"));

		Player.Tap("mainmenu_helpbutton");
		Player.Wait(0.4f);
		Player.Key(KeyCode.Escape);
		// Escape closes only the rules here; it must not also open the exit dialog.
		Assert.Null(GameObject.Find("helpScreen"));
		Assert.Null(GameObject.Find("gameExitMessage"));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Play.ToMenu();
		Player.Key(KeyCode.Escape);
		Player.Wait(0.1f);
		Assert.Equal(Localization.GetString("exitFromGame"), Play.Text("headerText"));
		Player.Tap("messageNoButton");
		Assert.Null(GameObject.Find("gameExitMessage"));
		Assert.False(Engine.quit);

		Player.Key(KeyCode.Escape);
		Player.Tap("messageOkButton");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheThirdStartAsksForARatingAndTheExitDialogStillOpensAfterIt()
	{
		// Three starts on one folder: the second start shows no rating prompt and the third shows
		// it.
		string data = Play.ToMenu();
		Play.ToMenu(data);
		Assert.Null(GameObject.Find("gameRateMessage"));
		Play.ToMenu(data);
		Assert.Equal(Localization.GetString("likeApp"), Play.Text("headerText"));
		Assert.Equal(Localization.GetString("rateAppPleaseText"), Play.Text("rateAppPleaseText"));
		Player.Tap("messageNoButton");
		Assert.Null(GameObject.Find("gameRateMessage"));
		// After the rating prompt is dismissed, Escape must still open the exit dialog.
		Player.Key(KeyCode.Escape);
		Assert.NotNull(GameObject.Find("gameExitMessage"));

		data = Play.Start();
		PlayerPrefs.SetInt("GameLaunch", 4);
		Player.Wait(2.1f);
		Player.Tap("messageOkButton");
		Assert.Contains(Play.Events, e => e.StartsWith("url market://"));
	}
}
