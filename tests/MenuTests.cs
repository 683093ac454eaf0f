/*
 * Drives the main menu and shop scenes from a fresh install: it clicks buttons by name, steps
 * frames, and then checks animator states, saved prefs, the log and the active scene. Each test
 * begins with Play.Load, which resets the engine, prefs, shop database and static flags and opens
 * a new log. A wait of 0.1 s follows, so the scene's Start has run before the first click. Frames
 * run at 60 per second unless the scene sets a rate.
 */
using MKGlowSystem;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstLaunchTriesSignInAndTheButtonsLoadTheirScenesAfterTheFade()
	{
		Play.Load("MainMenuScene");
		Play.Wait(0.1f);
		// With no platform activated, the stub's local social platform answers every Authenticate
		// with false. The pref records that the first-launch attempt was made.
		Assert.Contains("Sign-in refused", Play.Log.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("AuthenticatedOnceTried", 0));
		Assert.True(Play.Find("MainCamera").GetComponent<MKGlow>().enabled);
		Assert.Equal("playbutton", Play.State("Play"));
		Play.Click("Rate");
		// The stub's OpenURL only prints the address, so the log is where the link shows up.
		Assert.Contains("[Application] OpenURL https://play.google.com/", Play.Log.ToString());

		Play.Click("ButtonShopMenu");
		Play.Wait(0.6f);
		Assert.Equal("VerticalTabs", Engine.ActiveScene);
		Play.Click("BackButton");
		Play.Click("Play");
		Assert.Equal("sound_anim", Play.State("Play"));
		// The menu is still active 0.5 s after the click, but the game is active 0.1 s later, so
		// the fade holds the load back by between 0.5 and 0.6 s.
		Play.Wait(0.5f);
		Assert.Equal("MainMenuScene", Engine.ActiveScene);
		Play.Wait(0.1f);
		Assert.Equal("GamePlayScene", Engine.ActiveScene);
	}

	[Fact]
	public void TheInfoScreenBlocksPlayAndClosesOnATapWhileEscapeQuits()
	{
		Play.Load("MainMenuScene");
		Play.Wait(0.1f);
		Play.Click("Info");
		Play.Click("Play");
		Play.Wait(1);
		Assert.Equal("MainMenuScene", Engine.ActiveScene);
		int clicks = SoundGenerator.sounds[SoundGenerator.MENU].plays;
		// World point (5, 5) becomes screen point ((5 + 0.625) * 96, (5 + 5) * 96) = (540, 960),
		// the middle of the 1080 by 1920 stub screen.
		Play.Press(5, 5);
		Play.Wait(0.2f);
		Play.Release();
		Assert.Equal("out", Play.State("InfoText"));
		Assert.Equal(clicks + 1, SoundGenerator.sounds[SoundGenerator.MENU].plays);
		Play.Wait(0.6f);
		Assert.False(Play.Find("InfoScreen").activeSelf);
		Play.Escape();
		// The quit has to land between 0.4 and 0.5 s after Escape, and the stub's Quit only prints
		// a line, so the log is checked.
		Play.Wait(0.4f);
		Assert.DoesNotContain("Quit", Play.Log.ToString());
		Play.Wait(0.1f);
		Assert.Contains("[Application] Quit", Play.Log.ToString());
		Assert.Equal("sound_anim2", Play.State("XButton"));
	}

	[Fact]
	public void TheTogglesFlipTheirPrefsAndTheNextSceneObeysThem()
	{
		Play.Load("MainMenuScene");
		Play.Wait(0.1f);
		Play.Click("Music");
		Play.Click("Sound");
		Play.Click("HQ");
		Assert.Equal("Music_off", Play.Find("Music").GetComponent<Image>().sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt(AudioMuteScript.SOUND_ON, 1));
		Assert.False(Play.Find("MainCamera").GetComponent<MKGlow>().enabled);
		Play.Click("Music");
		Assert.Equal("Music_on", Play.Find("Music").GetComponent<Image>().sprite.name);
		// The third click turns the music off again, so the next scene starts with both music and
		// sound off.
		Play.Click("Music");

		Play.Click("Play");
		Play.Wait(0.7f);
		Assert.Equal(0, SoundGenerator.sounds[SoundGenerator.TRACK].plays);
		Assert.Equal(0, SoundGenerator.sounds[SoundGenerator.STARTGAME2].plays);
	}

	[Fact]
	public void TutorialPagesWrapRoundAndTheCheckboxAndCloseWork()
	{
		Play.Load("MainMenuScene");
		Play.Wait(0.1f);
		Play.Click("Tutorial");
		Assert.Equal("previous_tut_leave", Play.State("PreviousButton"));
		// Going back from the first page shows TutorialPage2, and going forward from there returns
		// to TutorialPage0.
		Play.Click("PreviousButton");
		Assert.True(Play.Find("TutorialPage2").activeSelf);
		Assert.False(Play.Find("TutorialPage0").activeSelf);
		Assert.Equal("previous_tut", Play.State("PreviousButton"));
		Play.Click("NextButton");
		Assert.True(Play.Find("TutorialPage0").activeSelf);
		Assert.Equal("previous_tut_leave", Play.State("PreviousButton"));

		Play.Click("ShowAtStartButton");
		Assert.Equal(0, PlayerPrefs.GetInt("ShowTutorial", 1));
		Assert.False(Play.Find("ShowAtStartCheck").activeSelf);
		Play.Click("CloseTutorialButton");
		Assert.Equal("page_slide_out", Play.State("TutorialPage0"));
		Play.Wait(0.5f);
		Assert.False(Play.Find("TutorialCanvas").activeSelf);
	}

	[Fact]
	public void TheShopLabelCountsToTheFundsAndOnlyKnownScenesLoad()
	{
		Play.Load("VerticalTabs");
		Play.Wait(0.1f);
		DBManager.IncreaseFunds("coins", 100);
		Play.Wait(1);
		int shown = int.Parse(Play.Text("CoinsLabel"));
		Assert.InRange(shown, 30, 70);
		Play.Wait(1.1f);
		Assert.Equal("100", Play.Text("CoinsLabel"));
		Assert.InRange(Play.Find("ShopIcon").transform.localEulerAngles.z, 270, 290);

		UIButtonScene buttons = Play.Find("BackButton").GetComponent<UIButtonScene>();
		// Neither an empty name nor an unknown one changes the scene. The stub applies scene
		// requests at the end of a frame, which is why a frame runs before the check.
		buttons.LoadScene("");
		buttons.LoadScene("Nowhere");
		Engine.Frame();
		Assert.Equal("VerticalTabs", Engine.ActiveScene);
		Assert.Contains("Scene 'Nowhere' couldn't be loaded", Play.Log.ToString());
		Play.Click("BackButton");
		Assert.Equal("MainMenuScene", Engine.ActiveScene);
	}
}
