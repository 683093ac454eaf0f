/*
 * Plays whole rounds of the game scene by tapping world points, clicking buttons and stepping
 * frames, then checks pausing, the flipper's body, the score, prefs, funds and the log. Play.Round
 * starts a round with the tutorial turned off and runs one frame. Tests that need the first-time
 * tutorial or extra prefs call Play.Load with their own setup instead.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using SIS;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static Rigidbody2D Flipper() { return Play.Find("Global_CTRL").GetComponent<Rigidbody2D>(); }

	[Fact]
	public void TheFirstRoundPlacesTheHudAndOpensTheTutorialPausedOnlyOnce()
	{
		Play.Load("GamePlayScene");
		// Funds are added before any frame runs, so once Start has run the label is expected to
		// read 42.
		DBManager.IncreaseFunds("coins", 42);
		Play.Wait(0.1f);
		Assert.Equal("42", Play.Text("CoinText"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_TIMES_PLAYED", 0));
		Vector3 pause = Play.Find("PauseButton").transform.position;
		Assert.Equal(0.275f, pause.x, 3);
		Assert.Equal(14f, pause.y, 3);
		Assert.False(Play.Find("TuckButton").activeSelf);
		Assert.False(Play.Find("bullet (7)").activeSelf);
		Assert.True(Play.Find("bullet (6)").activeSelf);
		Assert.Contains("[Ads] interstitial requested", Play.Log.ToString());

		// About 0.9 s in, the round has paused behind the tutorial. A tap does nothing until the
		// tutorial's close button is clicked.
		Play.Wait(0.8f);
		Assert.True(BirdMovement.paused);
		Assert.True(Play.Find("TutorialCanvas").activeSelf);
		Assert.False(Play.Find("PauseText").GetComponent<MeshRenderer>().enabled);
		Play.Tap(5, 5);
		Assert.True(BirdMovement.paused);
		Play.Click("CloseTutorialButton");
		Play.Tap(5, 5);
		Assert.False(BirdMovement.paused);

		// Unlike Play.Load, Engine.LoadScene keeps prefs and statics, so this round counts as the
		// second play and the tutorial stays closed.
		Engine.LoadScene("GamePlayScene");
		Play.Wait(1);
		Assert.False(Play.Find("TutorialCanvas").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_TIMES_PLAYED", 0));
	}

	[Fact]
	public void TheShopSelectionSetsTheMagazineAndTheBallSkin()
	{
		// The setup runs before the scene is built, so the chosen magazine and skin are already in
		// the database when the scene starts.
		Play.Round(() =>
		{
			DBManager.SetToSelected("Balls", SwipeInput.BALLS_8_BALLS);
			DBManager.SetToSelected("Skins", SwipeInput.SKIN_FOOTBALL);
		});
		Assert.True(Play.Find("bullet (7)").activeSelf);
		Assert.False(Play.Find("bullet (8)").activeSelf);
		SwipeInput swipe = Play.Find("SwipeController").GetComponent<SwipeInput>();
		Assert.Equal("ball_skin_2", swipe.thrownObjects[0].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("ball_skin_2", swipe.thrownObjects[1].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void EscapeAndThePauseButtonPauseAndAReleaseResumesAfterTheDebounce()
	{
		Play.Round();
		Play.Escape();
		Assert.True(BirdMovement.paused);
		Assert.True(Flipper().isKinematic);
		Assert.True(Play.Find("PauseCanvas").activeSelf);
		Assert.True(Play.Find("PauseText").GetComponent<MeshRenderer>().enabled);
		Assert.Equal("pause_bg_anim", Play.State("PauseBG"));
		Play.Escape();
		Assert.False(BirdMovement.paused);
		Assert.False(Flipper().isKinematic);
		Assert.Equal("pause_bg_anim_2", Play.State("PauseBG"));

		// This taps just beside the pause button, which the first test found at (0.275, 14).
		Play.Tap(0.3f, 13.8f);
		Assert.True(BirdMovement.paused);
		// Each tap takes two frames. A release 17 frames after the pausing one (0.28 s) does not
		// resume, but one 25 frames after it (0.42 s) does, so the debounce ends between those two
		// times.
		Play.Wait(0.25f);
		Play.Tap(5, 5);
		Assert.True(BirdMovement.paused);
		Play.Wait(0.1f);
		Play.Tap(5, 5);
		Assert.False(BirdMovement.paused);
		Assert.False(Play.Find("PauseCanvas").activeSelf);
	}

	[Fact]
	public void AFlipScoresOneAndATuckedFlipThreeWithTheLevelRisingEveryTen()
	{
		// No tutorial, dub_front set, and a highscore of 3, so the score of 4 reached later beats
		// it.
		Play.Load("GamePlayScene", () =>
		{
			PlayerPrefs.SetInt("ShowTutorial", 0);
			PlayerPrefs.SetInt("dub_front", 1);
			PlayerPrefs.SetInt("highscore", 3);
		});
		Play.Wait(0.1f);
		Play.Press(5, 5);
		Assert.Equal("testsetup", Play.State("Global_CTRL"));
		Play.Release();
		Assert.Equal("testjump2", Play.State("Global_CTRL"));
		Assert.Equal(1, Score.score);
		Assert.Equal("+1", Play.Text("PlusPointSign"));
		Assert.True(Flipper().velocity.y > 0);

		Play.Wait(0.2f);
		// A tap at (9, -3) during flight sets the tuck pose without scoring. The landing tap then
		// adds 3, taking the score from 1 to 4.
		Play.Tap(9, -3);
		Assert.Equal(TestJumpscript.POS_TUCK, TestJumpscript.ACT_POS);
		Assert.Equal(1, Score.score);
		// Runs at most 600 frames, until the flipper is falling with its right foot below -2.6.
		Play.Until(() => Flipper().velocity.y < 0 && Play.Find("footRGroundPoint").transform.position.y < -2.6f);
		Play.Tap(5, 5);
		Assert.Equal(4, Score.score);
		Assert.Equal("+3", Play.Text("PlusPointSign"));
		Assert.True(Play.Find("NewHighscoreText").activeSelf);
		Assert.Equal(4, Score.highscore);

		for (int i = 0; i < 6; i++) Score.AddPoint();
		Assert.Equal(2, Score.LEVEL);
	}

	[Fact]
	public void TheFlipperStandsOnTheGroundAndAFlipHeldAgainstTheTurnLandsOnItsFoot()
	{
		Play.Round();
		// For 600 frames with no tap, the flipper must stay standing, its height holding at 1.8 to
		// two decimals.
		Play.Wait(10);
		Assert.False(BirdMovement.gameOver);
		Assert.Equal(1.8f, Play.Find("Global_CTRL").transform.position.y, 2);
		Play.Tap(5, 5);
		Assert.Equal(1, Score.score);
		Play.Press(5, 5);
		// The press is held until the foot_bend_back state, then three more seconds run; the
		// flipper must land within 20 degrees of level.
		Play.Until(() => Play.State("Global_CTRL") == "foot_bend_back");
		Play.Wait(3);
		Assert.False(BirdMovement.gameOver);
		Assert.InRange(Play.Find("Global_CTRL").transform.localEulerAngles.z, 0, 20);
	}

	[Fact]
	public void ACrashSwapsInTheRagdollAndTheGameOverScreenSavesReportsAndPays()
	{
		Play.Load("GamePlayScene", () => PlayerPrefs.SetInt("ShowTutorial", 0));
		Play.Wait(0.1f);
		Assert.Equal("foot_bend_back", Play.State("Global_CTRL"));
		// From the starting stance, a tap at (-3, 5) ends in a crash: the flipper is hidden and
		// the jump ragdoll is shown.
		Play.Tap(-3, 5);
		Play.Until(() => !Play.Find("Global_CTRL").activeSelf);
		Assert.True(Play.Find("Ragdoll_jump").activeSelf);
		Assert.False(Play.Find("Ragdoll_setup").activeSelf);
		Assert.Equal(1, Play.Find("MainCamera").GetComponent<ProCamera2DShake>().shakes);
		Play.Wait(0.35f);
		Assert.NotNull(GameObject.Find("GameOverScreen(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("highscore", 0));
		Assert.Equal(1, PlayerPrefs.GetInt(Score.PREFS_LASTSCORE, 0));
		// The stub's local social platform refuses every score report and logs this line.
		Assert.Contains("Score 1 not reported", Play.Log.ToString());
		Assert.Equal("HIGHSCORE BONUS", Play.Text("BonusText"));
		int act = ChallengeScript.ACT_CHALLENGE_NUMBER;
		Assert.Equal(ChallengeScript.CHALLENGE_NAMES[act] + "    0/5", Play.Text("ChallengeNote"));
		Assert.Equal("5 shots until reward.", Play.Text("ChallengeRemaining"));

		// The score is set to 9 before the button is clicked, and the coins paid out match it.
		Score.score = 9;
		Play.Click("ButtonDailyChallenge");
		Assert.Equal(9, DBManager.GetFunds("coins"));
		Assert.Equal("9", Play.Text("CoinText"));
		Assert.Equal(2, Play.Count("uiCoin(Clone)"));
		Play.Wait(1.6f);
		Assert.Equal(0, Play.Count("uiCoin(Clone)"));
		Assert.Equal("shop_pound", Play.State("ButtonShop"));

		Play.Click("ButtonShare");
		Assert.Contains("[Share] Can you beat 1 in #BACKFLIP?", Play.Log.ToString());
		Play.Click("ButtonPlay");
		Assert.Equal("fade_out_rect", Play.State("ButtonPlay"));
		Play.Wait(0.5f);
		Assert.Null(GameObject.Find("GameOverScreen(Clone)"));
		Assert.True(GameObject.Find("Global_CTRL").activeSelf);
	}

	[Fact]
	public void TheInterstitialIsOfferedAtGameOverUnlessRemovingAdsIsBought()
	{
		// Runs two rounds in one test, without and then with the ads-removal purchase. Each Round
		// opens a fresh log, so the second pass cannot see the first pass's output.
		foreach (bool bought in new[] { false, true })
		{
			Play.Round();
			if (bought) DBManager.SetToPurchased("removing_ads");
			BirdMovement.showGameOverScreen = true;
			Play.Wait(2);
			Assert.Equal(!bought, Play.Log.ToString().Contains("WERBUNG"));
			Assert.False(Play.Find("DailyChallenge").activeInHierarchy);
			Assert.False(Play.Find("Wow").activeInHierarchy);
			Assert.False(Play.Find("HighScore").GetComponent<Animator>().enabled);
			Play.Click("ButtonRemoveAds");
			Assert.Contains("Remove Ads button pressed", Play.Log.ToString());
			Assert.Equal(bought, DBManager.isPurchased("removing_ads"));
			Play.Click("ButtonWatchAd");
			// The two lines must sit next to each other in the log: the interstitial is destroyed
			// just before the watch-ad button's message.
			Assert.Contains("[Ads] interstitial destroyed\nOpen WatchAd button pressed", Play.Log.ToString());
			Assert.Equal("fade_out_rect", Play.State("ButtonBack"));
		}
	}
}
