// The three scenes the game loads by name, built in code as Unity would load them from the saved
// scenes: objects, tags, components, inspector fields, prefabs, button listeners and animation
// events. Art is blank placeholders. World units: the camera at (5, 5) shows x -0.6..10.6, y -5..15.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Com.LuisPedroFonseca.ProCamera2D;
using PathologicalGames;
using SIS;

/// <summary>
/// Each builder creates objects in a fixed order, and later steps depend on it: Player and Coin
/// look up "ScoreText" and "CoinCamera" with GameObject.Find, so Hud must have run before them in
/// GamePlay.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each scene name maps to the method that builds it; Program loads "MainMenuScene" by this
	/// name, and the shop's back button loads it again through UIButtonScene.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenuScene", MainMenu);
		Engine.RegisterScene("GamePlayScene", GamePlay);
		Engine.RegisterScene("VerticalTabs", Shop);
		// The project's layer collision matrix: balls pass the warn trigger, and it passes the top cleaner.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Background"));
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Background"), LayerMask.NameToLayer("ObjectCleaner"));
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are offsets from the parent, or world
	/// coordinates when there is none. For example, RingTo at (1, 0) under the aim ring sits one
	/// unit to the ring's right.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Returns the same object so a constructor call can be wrapped inline. Children made before
	/// the call become inactive in the hierarchy too, and Unity's GameObject.Find skips inactive
	/// objects.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Program's click action finds the object by name and invokes this onClick, so a button only
	/// works from the script if its object is active and uniquely named.
	/// </summary>
	static Button Click(GameObject go, UnityAction call)
	{
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(call);
		return button;
	}

	/// <summary>
	/// The offset is relative to the object's origin. For example, the player's foot box at offset
	/// (0, -5.1) sits 5.1 units below the player's position.
	/// </summary>
	static T Box<T>(GameObject go, float w, float h, float x = 0, float y = 0, bool trigger = false) where T : Collider2D
	{
		T c = go.AddComponent<T>();
		c.size = new Vector2(w, h);
		c.offset = new Vector2(x, y);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// A gravity scale of 0 keeps a body from falling. Every moving trigger in Bricks uses this and
	/// is then driven by its velocity alone.
	/// </summary>
	static Rigidbody2D Body(GameObject go, float gravityScale = 1, bool kinematic = false)
	{
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = gravityScale;
		body.isKinematic = kinematic;
		return body;
	}

	static GameObject Animated(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<Animator>();
		return go;
	}

	/// <summary>
	/// Callers hide a label's text by disabling this MeshRenderer, as PauseText and PowerUpNameText
	/// do.
	/// </summary>
	static GameObject Label(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// The fade lasts the given number of seconds, and destroy is set so the faded copy removes
	/// itself. The caller gets whatever MakePrefab returns, not the object built here.
	/// </summary>
	static GameObject Fading(string name, float seconds)
	{
		GameObject go = Obj(name);
		go.AddComponent<SpriteRenderer>();
		OpacityFadeOutOnly fade = go.AddComponent<OpacityFadeOutOnly>();
		fade.selfDestructTime = seconds;
		fade.destroy = true;
		return Engine.MakePrefab(go);
	}

	/// <summary>First in every scene, so its Start runs before the scripts that play sounds.</summary>
	static void Sounds()
	{
		GameObject go = Obj("SoundGenerator");
		go.AddComponent<SoundGenerator>();
		// The loop runs from 0 through FLAP inclusive, so it adds FLAP + 1 sources: one for each
		// sound index up to SoundGenerator.FLAP.
		for (int i = 0; i <= SoundGenerator.FLAP; i++) go.AddComponent<AudioSource>();
	}

	static GameObject MainCamera()
	{
		// The camera sits at (5, 5), which the world layout below is measured against. It carries
		// the tag that Unity's main-camera lookup uses.
		GameObject go = Obj("MainCamera", null, 5, 5);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<MKGlowSystem.MKGlow>();
		return go;
	}

	/// <summary>
	/// The pages and dots are index-aligned arrays of three. The navigation buttons call the
	/// script's own methods, and the canvas is returned hidden, so it shows only when a turn-on
	/// listener activates it.
	/// </summary>
	static GameObject TutorialCanvas()
	{
		GameObject canvas = Obj("TutorialCanvas");
		canvas.AddComponent<RectTransform>();
		TutorialCanvasScript tutorial = canvas.AddComponent<TutorialCanvasScript>();
		tutorial.pages = new GameObject[3];
		tutorial.buttons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			tutorial.pages[i] = Animated("TutorialPage" + i, canvas);
			tutorial.buttons[i] = Obj("TutorialDot" + i, canvas);
			tutorial.buttons[i].AddComponent<Button>();
			// The dots get a Button and an Animation but no listener here.
			tutorial.buttons[i].AddComponent<Animation>();
		}
		tutorial.previousButton = Animated("PreviousButton", canvas);
		Click(tutorial.previousButton, tutorial.previousPage);
		tutorial.nextButton = Animated("NextButton", canvas);
		Click(tutorial.nextButton, tutorial.nextPage);
		tutorial.xButton = Animated("CloseTutorialButton", canvas);
		Click(tutorial.xButton, tutorial.turnOffTutorialCanvas);
		// The show-at-start button is not stored on the script. Only its listener links it, while
		// the check mark is kept in checkShowStart.
		Click(Obj("ShowAtStartButton", canvas), tutorial.toggleShowTutorialAtStart);
		tutorial.checkShowStart = Obj("ShowAtStartCheck", canvas);
		tutorial.bgTut = Animated("TutorialBG", canvas);
		return Hidden(canvas);
	}

	/// <summary>
	/// The sprites are named from the object, for example "Sound_on" and "Sound_off". prefsString
	/// is the PlayerPrefs key the toggle reads and writes.
	/// </summary>
	static ToggleButtonScript Toggle(string name, string prefs)
	{
		GameObject go = Animated(name);
		go.AddComponent<Image>();
		ToggleButtonScript toggle = go.AddComponent<ToggleButtonScript>();
		toggle.prefsString = prefs;
		toggle.on = new Sprite(name + "_on");
		toggle.off = new Sprite(name + "_off");
		Click(go, toggle.buttonPressed);
		return toggle;
	}

	static void MainMenu()
	{
		Sounds();
		// MainMenuScript lives on the camera object, and every menu button's listener points at
		// it.
		MainMenuScript menu = MainCamera().AddComponent<MainMenuScript>();
		menu.infoScreen = Obj("InfoScreen");
		menu.infoObjects = new[] { Animated("InfoText", menu.infoScreen), Animated("InfoClose", menu.infoScreen) };
		// The info children are created first, so hiding the screen hides them with it.
		Hidden(menu.infoScreen);
		menu.fadingBlack = Obj("FadingBlack");
		menu.fadingBlack.AddComponent<MeshRenderer>();
		menu.fadingBlack.AddComponent<TransitionFade>().fadeIn = false;
		Hidden(menu.fadingBlack);
		menu.tutorialCanvas = TutorialCanvas();

		GameObject play = Animated("Play");
		play.AddComponent<PlayButtonScript>();
		// The animator starts in playbutton_arrive, and the events table pairs that state with the
		// playButtonArrived method.
		play.GetComponent<Animator>().entryState = "playbutton_arrive";
		play.GetComponent<Animator>().events["playbutton_arrive"] = "playButtonArrived";
		Click(play, menu.openGame);
		Toggle("Sound", AudioMuteScript.SOUND_ON);
		Toggle("Music", AudioMuteScript.MUSIC_ON);
		ToggleButtonScript hq = Toggle("HQ", "HQ");
		// The HQ button now holds two listeners. They run in the order added, so buttonPressed
		// runs before OnlyHQButton.
		hq.GetComponent<Button>().onClick.AddListener(hq.OnlyHQButton);
		Click(Animated("Info"), menu.infoPressed);
		Animated("brickhittext");
		Click(Animated("ButtonShopMenu"), menu.OpenShop);
		Click(Animated("XButton"), menu.startExitCoroutine);
		Click(Obj("Rate"), menu.rateButtonClick);
		Click(Obj("Leaderboard"), menu.openLeaderboard);
		Click(Obj("Tutorial"), menu.turnOnTutorialCanvas);

		// The logo starts at y 300, far above the view's top at 15, and SlideMeIn targets y 11,
		// inside the view.
		GameObject logo = Obj("Logo", null, 5, 300);
		logo.AddComponent<MenuLevitateScript>();
		SlideMeIn slide = logo.AddComponent<SlideMeIn>();
		slide.toY = 11;
		Obj("Globe", null, 5, 2).AddComponent<MK_RotateObject>().speed = 2;
	}

	/// <summary>
	/// Unlike the other two scenes, this one builds no SoundGenerator.
	/// </summary>
	static void Shop()
	{
		MainCamera();
		Obj("DBManager").AddComponent<DBManager>();
		GameObject label = Obj("CoinsLabel");
		UpdateFunds funds = label.AddComponent<UpdateFunds>();
		funds.label = label.AddComponent<Text>();
		// The label reads the same coin pref key that CoinScript uses.
		funds.currency = CoinScript.COIN_PREFS;
		Obj("ShopIcon").AddComponent<Spin>();
		UIButtonScene back = Obj("BackButton").AddComponent<UIButtonScene>();
		// The lambda captures the UIButtonScene component, so the click loads the menu through it.
		Click(back.gameObject, () => back.LoadScene("MainMenuScene"));
	}

	static void GamePlay()
	{
		Sounds();
		Obj("DBManager").AddComponent<DBManager>();
		// These pool names must match the names used for despawning: balls despawn to POOL_AMMU,
		// and the brick muzzle to PARTICLE_POOL.
		Obj("AmmuPool").AddComponent<SpawnPool>().poolName = DestroyMe.POOL_AMMU;
		Obj("ParticlePool").AddComponent<SpawnPool>().poolName = ObstacleScript.PARTICLE_POOL;
		GameObject camera = MainCamera();
		camera.AddComponent<GoogleMobileAdsDemoScript>();
		camera.AddComponent<ProCamera2DShake>();

		// The build order matters here. Hud creates ScoreText and CoinCamera before Player and
		// Coin find them, GameOverScreen needs the bird's listeners, and Shooting's powerup
		// prefabs are passed into Bricks.
		BirdMovement bird = Obj("GameController").AddComponent<BirdMovement>();
		Hud(bird);
		Player();
		bird.gameover = GameOverScreen(bird);
		Bricks(Shooting());
	}

	static void Hud(BirdMovement bird)
	{
		Obj("BrickHitTitleText", Obj("BrickHitTitle")).AddComponent<Animation>();
		Obj("PauseButton");
		Obj("coinbg");
		Obj("CoinCamera").AddComponent<Animation>();
		Label("CoinText");
		Obj("CoinSparkle").AddComponent<Animation>();
		GameObject score = Label("ScoreText");
		score.AddComponent<Score>();
		score.AddComponent<Animation>();
		Obj("BG_FadeIn").AddComponent<SpriteRenderer>().enabled = false;
		Animated("PauseBG");
		Label("PauseText").GetComponent<MeshRenderer>().enabled = false;
		bird.pauseCanvas = Obj("PauseCanvas");
		Click(Animated("ButtonShopPause", bird.pauseCanvas), bird.OpenShop);
		Click(Animated("ButtonBackPause", bird.pauseCanvas), bird.ToMainMenu);
		// The pause buttons are parented first, so hiding the canvas hides them too.
		Hidden(bird.pauseCanvas);
		bird.tutorialCanvas = TutorialCanvas();
		bird.speedstartParticle = Hidden(Obj("SpeedstartParticle"));
		// bird.flashIn receives the prefab that Fading returns, with a 0.1-second fade.
		bird.flashIn = Fading("BirdFlash", 0.1f);
	}

	/// <summary>The flipper stands left of the view: its foot on the ground, its body 5 units above.
	/// Each flip takes it further left, so the ground runs far that way.</summary>
	static void Player()
	{
		// x -30 is far left of the view's -0.6 edge. The foot box ends up at world y -3.6 and
		// spans -3.8 to -3.4, while the ground spans -4.5 to -3.5, so the foot starts 0.1 units
		// into the ground.
		GameObject player = Obj("Global_CTRL", null, -30, 1.5f);
		Rigidbody2D body = Body(player, 0.5f);
		body.mass = 2;
		// The events table pairs the testjump2 state with the jump method.
		player.AddComponent<Animator>().events["testjump2"] = "jump";
		Box<BoxCollider2D>(player, 0.6f, 0.4f, 0, -5.1f);
		Box<PolygonCollider2D>(player, 1, 2, 0, 1);
		// Local y -5 puts this point at world y -3.5, the top of the ground box.
		Obj("footRGroundPoint", player, 0, -5);
		TestJumpscript jump = player.AddComponent<TestJumpscript>();
		jump.footL = Animated("footL", player, -0.3f, -5);
		jump.trailObjFast = Obj("TrailFast", player);
		jump.trailObjFast.AddComponent<TrailRenderer>();
		jump.trailObjSlow = Obj("TrailSlow", player);
		jump.trailObjSlow.AddComponent<TrailRenderer>();
		// This finds the object only if Hud has already created ScoreText and it is active;
		// otherwise the field is null.
		jump.score = GameObject.Find("ScoreText");
		jump.tuckButton = Animated("TuckButton", null, 9, -3);
		jump.plusPointSign = Label("PlusPointSign", null, 5, 8);
		jump.plusPointSign.AddComponent<Animator>();
		jump.newHighscoreText = Hidden(Label("NewHighscoreText", null, 5, 12));
		jump.newHighscoreText.AddComponent<RenderWOW>();
		jump.confetti = Hidden(Obj("Confetti"));
		Obj("GroundPoint", null, -30, -2.5f);

		GameObject ground = Obj("Ground", null, -30, -4);
		// The box is 20000 wide and centred at x -30, so it runs from about -10030 to 9970.
		Box<BoxCollider2D>(ground, 20000, 1);
		GroundScript groundScript = ground.AddComponent<GroundScript>();
		groundScript.global_ctrl = player;
		groundScript.collisionPoint = Animated("CollisionPoint");
		groundScript.ragdoll_setup = Ragdoll("Ragdoll_setup");
		groundScript.ragdoll_jump = Ragdoll("Ragdoll_jump");
		groundScript.ragdoll_tuck = Ragdoll("Ragdoll_tuck");
	}

	/// <summary>
	/// Unlike the 2D colliders and bodies used elsewhere, these parts carry 3D Rigidbody
	/// components. The whole ragdoll is returned inactive.
	/// </summary>
	static GameObject Ragdoll(string name)
	{
		GameObject rag = Obj(name);
		Obj("hip", rag).AddComponent<Rigidbody>();
		Obj("torso", rag).AddComponent<Rigidbody>();
		return Hidden(rag);
	}

	static GameObject GameOverScreen(BirdMovement bird)
	{
		GameObject screen = Obj("GameOverScreen");
		screen.AddComponent<RectTransform>();
		// The tags on ButtonPlay, ButtonBack and ButtonLeaderboard give other code a lookup key;
		// ButtonShop gets no tag.
		Animated("ButtonPlay", screen, 3, 2).tag = "ButtonPlay";
		Animated("ButtonBack", screen, 1, 2).tag = "ButtonMenu";
		Obj("ButtonLeaderboard", screen, 5, 2).tag = "ButtonLeaderboard";
		Animated("ButtonShop", screen, 9, 12);
		// FindChild searches the direct children by name, so these buttons must be created above
		// before this loop runs.
		foreach (string name in new[] { "ButtonPlay", "ButtonBack", "ButtonLeaderboard", "ButtonShop" })
			screen.transform.FindChild(name).gameObject.AddComponent<Button>();
		Obj("ButtonShare", screen, 7, 2).AddComponent<Button>();
		Obj("ButtonTuto", screen, 9, 2).AddComponent<Button>();
		Click(Obj("ButtonWatchAd", screen, 3, 4), bird.OpenWatchAd);
		Click(Obj("ButtonRemoveAds", screen, 7, 4), bird.RemoveAds);
		GameObject daily = Obj("DailyChallenge", screen, 5, 6);
		GameObject dailyButton = Obj("ButtonDailyChallenge", daily);
		dailyButton.AddComponent<Button>();
		dailyButton.AddComponent<Animation>();
		foreach (string name in new[] { "BonusText", "CoinVerificationText" })
		{
			Obj(name, screen).AddComponent<Text>();
			screen.transform.FindChild(name).gameObject.AddComponent<Animation>();
		}
		Obj("ShopNoti", screen);
		Obj("ShopNotiBg", screen);
		Animated("bg_bar_challenge_completed", screen);
		Animated("bg_bar_challenge", screen);
		foreach (string name in new[] { "ChallengeAddText", "ChallengeNote", "ChallengeRemaining" })
			Obj(name, screen).AddComponent<Text>();
		Obj("Wow", screen);
		Obj("SpinningBG", screen);
		Animated("HighScore", screen);
		Obj("UICoins", screen).AddComponent<RectTransform>();
		GameObject coin = Obj("uiCoin", screen, 5, 6);
		coin.AddComponent<RectTransform>();
		// The coin's body is kinematic with gravity scale 1, and its ThrowMe starts disabled, with
		// a throw speed range of 100 to 200.
		Body(coin, 1, true);
		ThrowMe throwMe = coin.AddComponent<ThrowMe>();
		throwMe.minThrowSpeed = 100;
		throwMe.maxThrowSpeed = 200;
		throwMe.enabled = false;
		coin.AddComponent<CoinFollow>();
		// The bird keeps the prefab that MakePrefab returns, not the screen object built here.
		return Engine.MakePrefab(screen);
	}

	static GameObject[] Shooting()
	{
		SwipeInput swipe = Obj("SwipeController").AddComponent<SwipeInput>();
		// Index 0 is the single ball and index 1 is the pair.
		swipe.thrownObjects = new[] { BallPrefab(), DoubleBallPrefab() };
		swipe.aimAssist = Ring("AimRing", false);
		Obj("RingFrom", swipe.aimAssist);
		Obj("RingTo", swipe.aimAssist, 1, 0);
		Engine.MakePrefab(swipe.aimAssist);
		swipe.flashIn = Fading("PowerUpFlash", 0.1f);
		swipe.too_close_sign = Fading("TooCloseSign", 0.5f);
		swipe.muzzle = Fading("ShotMuzzle", 0.1f);
		swipe.skins = new Sprite[15];
		for (int i = 0; i < 15; i++) swipe.skins[i] = new Sprite("ball_skin_" + i);
		// Entry 0 is empty, so each index equals its powerup mode number from 1 to 6. The
		// descriptions array has seven null entries.
		swipe.powerup_names = new[] { "", "DOUBLE BALL", "DETONATION", "GIANT BALL", "FOLLOW BALL", "SUPER AIM", "SPEED BALL" };
		swipe.powerup_short_descriptions = new string[7];
		GameObject bulls = Obj("Bulls");
		swipe.bullets = new GameObject[10];
		// The bullets are spaced 0.5 units apart, so bullet (9) sits at local x 4.5.
		for (int i = 0; i < 10; i++) swipe.bullets[i] = Animated("bullet (" + i + ")", bulls, i * 0.5f, 0);
		swipe.reloadingText = Animated("ReloadingText", null, 5, 4);
		swipe.reloadingText.AddComponent<ReloadingTextScript>().nextAnimName = "reloading_pulse";
		swipe.reloadingText.GetComponent<Animator>().events["fade_in"] = "startAnimationReloadingText";
		swipe.reloadingWarning = Animated("ReloadingWarning", null, 5, 3);
		swipe.tooCloseLine = Obj("TooCloseLine", null, 5, -4);
		Obj("powerup_middle_position", null, 5, 5);
		GameObject bar = Obj("PowerUpBar", null, 5, 14);
		bar.AddComponent<SpriteRenderer>().enabled = false;
		GameObject barText = Label("PowerUpNameText", null, 5, 13.5f);
		barText.GetComponent<MeshRenderer>().enabled = false;
		barText.AddComponent<Animator>();

		GameObject hint = Obj("HoldTapHint");
		HoldTapGreen green = hint.AddComponent<HoldTapGreen>();
		green.holdTap = Label("HoldText", hint);
		green.releaseTap = Label("ReleaseText", hint);
		green.finger = Obj("Finger", hint);
		Label("Tip", null, 5, 1).AddComponent<TipsScript>();
		Obj("Touch");
		GameObject trail = Obj("TouchTrail");
		trail.AddComponent<TrailRenderer>();
		trail.AddComponent<TrailRendererOnly>();
		Obj("Level").AddComponent<LevelScript>();

		// Powerups, as the level stream drops them; touching one switches it on.
		GameObject[] powerups = new GameObject[6];
		for (int mode = 1; mode <= 6; mode++)
		{
			// The copy gives each lambda its own value. Capturing the shared loop variable instead
			// would leave every button calling setPowerUpMode(7).
			int chosen = mode;
			// The object's name comes from the mode's entry in powerup_names. For example, mode
			// 1's "DOUBLE BALL" gives "powerup_double_ball".
			GameObject powerup = Obj("powerup_" + swipe.powerup_names[mode].ToLower().Replace(' ', '_'));
			powerup.AddComponent<SpriteRenderer>();
			Click(powerup, () => swipe.setPowerUpMode(chosen));
			// Mode numbers start at 1, so mode 1 goes into slot 0.
			powerups[mode - 1] = Engine.MakePrefab(powerup);
		}
		return powerups;
	}

	static GameObject BallPrefab()
	{
		GameObject ball = Obj("ammu_ball");
		ball.AddComponent<SpriteRenderer>();
		// A gravity scale of 0 lets a shot keep its velocity without falling.
		Body(ball, 0);
		Box<BoxCollider2D>(ball, 0.5f, 0.5f);
		ball.AddComponent<AmmuBall>();
		WaitAndDespawn despawn = ball.AddComponent<WaitAndDespawn>();
		despawn.poolName = DestroyMe.POOL_AMMU;
		// Four seconds after spawning, the ball is returned to the ammo pool registered under
		// POOL_AMMU.
		despawn.despawnTime = 4;
		Obj("clean_collider_upperscreen", ball);
		Obj("collider", ball);
		Hidden(Obj("trail", ball)).AddComponent<TrailRenderer>();
		return Engine.MakePrefab(ball);
	}

	static GameObject DoubleBallPrefab()
	{
		GameObject pair = Obj("double_ammu");
		// The balls sit at x ±0.4, 0.8 units apart between centres. Each box is 0.5 wide, which
		// leaves a 0.3-unit gap between them. The pair gets no WaitAndDespawn.
		foreach (float x in new[] { -0.4f, 0.4f })
		{
			GameObject ball = Obj("ammu_ball_double", pair, x, 0);
			ball.AddComponent<SpriteRenderer>();
			Body(ball, 0);
			Box<BoxCollider2D>(ball, 0.5f, 0.5f);
			ball.AddComponent<AmmuBall>();
		}
		return Engine.MakePrefab(pair);
	}

	static GameObject Ring(string name, bool enabled)
	{
		GameObject ring = Obj(name);
		ring.AddComponent<SpriteRenderer>();
		RingScript script = ring.AddComponent<RingScript>();
		script.waitBeforeVanish = false;
		script.enabled = enabled;
		return ring;
	}

	/// <summary>Bricks, coins and challenges, and the level stream: a rising spawner meets each
	/// piece's trigger, a rising warn trigger meets its bricks and a trailing cleaner takes old
	/// pieces away.</summary>
	static void Bricks(GameObject[] powerups)
	{
		// (-50, -50) is well outside the view, which spans x -0.6 to 10.6. The other templates
		// parked at x -40 or -50 are placed outside the view the same way.
		Ring("BrickExplosion", false).transform.position = new Vector3(-50, -50, 0);
		GameObject muzzle = Ring("BrickMuzzle", true);
		muzzle.GetComponent<RingScript>().despawn = true;
		muzzle.GetComponent<RingScript>().poolName = ObstacleScript.PARTICLE_POOL;
		muzzle.AddComponent<MuzzleScript>();
		for (int i = 0; i < 2; i++)
		{
			GameObject particle = Ring("MuzzleParticle", true);
			particle.transform.parent = muzzle.transform;
			// The two particles are children of the muzzle, so they are built with it and thrown
			// at 20 to 40.
			particle.GetComponent<RingScript>().doNotDestroy = true;
			Body(particle);
			ThrowMe throwMe = particle.AddComponent<ThrowMe>();
			throwMe.minThrowSpeed = 20;
			throwMe.maxThrowSpeed = 40;
		}
		// Brick receives the muzzle object itself as its muzzleObject, not the value MakePrefab
		// returns.
		Engine.MakePrefab(muzzle);
		GameObject mark = Engine.MakePrefab(Ring("DoorMark", true));

		GameObject vanish = Fading("CoinVanish", 0.2f);
		GameObject sparkle = Obj("CoinVanishSparkle", null, -50, 0);
		for (int i = 0; i < 3; i++) Obj("Sparkle" + i, sparkle).AddComponent<Animation>();
		Coin("Coin", -40, 30, vanish, sparkle);
		// The "Coin" template sits off screen at (-40, 30), while FieldCoin sits in view at (5,
		// 11).
		Coin("FieldCoin", 5, 11, vanish, sparkle);

		GameObject oneUp = Label("ChallengeOneUp", null, -50, 5);
		oneUp.AddComponent<ChallengeScript>();
		oneUp.AddComponent<DestroyMeFadeOutText>().enabled = false;
		GameObject completed = Label("ChallengeCompletedText", null, -50, 8);
		completed.AddComponent<Animator>().enabled = false;
		completed.AddComponent<DestroyMe>().enabled = false;
		Animated("CompletedGlow", completed).GetComponent<Animator>().enabled = false;
		Label("LongShotText", null, -50, 10);
		Label("NoWallShotText", null, -50, 12);
		Obj("Tutorial_break", null, -50, 14);
		GameObject hitHint = Obj("Tutorial_hitbutton", null, 8.5f, 16);

		GameObject[] barriers = new GameObject[6];
		for (int i = 0; i < barriers.Length; i++)
		{
			GameObject piece = Obj("Level" + i);
			// The trigger's centre lands at (-8, 10) relative to the piece. That is the column of
			// the spawner at x -8, so the spawner meets it as it rises.
			Box<BoxCollider2D>(Obj("NewLevelIndicatorTrigger", piece, -8, 0), 1, 1, 0, 10, true);
			Obj("NewLevelPosition", piece, 0, 25);
			// x -12 is the column of the BottomCleaner trigger.
			GameObject cleaner = Obj("LevelCleaner", piece, -12, 0);
			Box<BoxCollider2D>(cleaner, 1, 1, 0, 0, true);
			cleaner.AddComponent<LevelCleanerScript>();
			Brick(piece, 5, 2, muzzle);
			// The second brick's x moves with the piece index, from 1 on piece 0 to 6 on piece 5.
			Brick(piece, 1 + i, 8, muzzle);
			// Only piece 1 gets a door.
			if (i == 1) Door(piece, 8.5f, 12, hitHint, mark);
			GameObject light = Obj("PieceLight", piece, 0, 12);
			light.tag = "Light";
			light.AddComponent<DynamicLight>();
			light.AddComponent<TurnOnGameObjectRandomly>();
			barriers[i] = Engine.MakePrefab(piece);
		}

		// In reach of a shot from the screen: a brick and a door.
		Brick(null, 1.5f, 12, muzzle);
		// This door sits at (8.5, 12), the same spot as piece 1's door relative to its piece.
		Door(null, 8.5f, 12, hitHint, mark);

		GameObject spawner = Obj("LevelSpawner", null, -8, 30);
		// The spawner rises at 3 units per second from y 30, and the bottom cleaner rises at the
		// same speed from y -20, so they stay 50 units apart.
		Body(spawner, 0).velocity = new Vector2(0, 3);
		Box<BoxCollider2D>(spawner, 1, 1, 0, 0, true);
		NewLevelScript level = spawner.AddComponent<NewLevelScript>();
		level.barriers = barriers;
		level.powerups = powerups;
		level.lightSource = Obj("LightSource", null, 5, 10);
		level.lightSource.tag = "Light";
		level.lightSource.AddComponent<DynamicLight>();
		GameObject bottom = Obj("BottomCleaner", null, -12, -20);
		Body(bottom, 0).velocity = new Vector2(0, 3);
		Box<BoxCollider2D>(bottom, 1, 1, 0, 0, true);
		GameObject warn = Obj("WarnTrigger", null, 5, 16);
		warn.layer = LayerMask.NameToLayer("Background");
		Body(warn, 0).velocity = new Vector2(0, 3);
		// The warn trigger starts at y 16, just above the view's top at 15. Being 12 wide at x 5,
		// it spans -1 to 11, which covers the view's full width.
		Box<BoxCollider2D>(warn, 12, 1, 0, 0, true);
		warn.AddComponent<WarnScript>().warnSign = Fading("WarnSign", 0.5f);
		GameObject top = Obj("TopCleaner", null, 5, 60);
		// The top cleaner does not move. With the collision matrix set in Register, the warn
		// trigger passes through it.
		Box<BoxCollider2D>(top, 10, 1, 0, 0, true);
		top.AddComponent<ObjectCleaner>();
		top.layer = LayerMask.NameToLayer("ObjectCleaner");
		// The -1 turns the mode number into the zero-based index of the powerups array.
		Object.Instantiate(powerups[SwipeInput.POWERUP_GIANTBALL - 1], new Vector3(9, 3, 0), Quaternion.identity);
	}

	/// <summary>
	/// A null piece makes the brick a top-level object. The Obstacle tag keeps AmmuBall from
	/// counting a hit on it as a wall touch.
	/// </summary>
	static void Brick(GameObject piece, float x, float y, GameObject muzzle)
	{
		GameObject brick = Obj("Brick", piece, x, y);
		brick.tag = "Obstacle";
		brick.AddComponent<SpriteRenderer>();
		Body(brick, 0, true);
		brick.AddComponent<ObstacleScript>().muzzleObject = muzzle;
		Box<PolygonCollider2D>(Obj("BrickShape", brick), 2, 1);
	}

	static void Door(GameObject parent, float x, float y, GameObject hitHint, GameObject mark)
	{
		// The Door object takes the given position, and the button is its child at the Door's
		// origin.
		GameObject button = Obj("DoorButton", Obj("Door", parent, x, y));
		button.AddComponent<SpriteRenderer>();
		Box<PolygonCollider2D>(button, 1, 1);
		ObstacleDoorButtonScript door = button.AddComponent<ObstacleDoorButtonScript>();
		door.tutorial_hitbutton = hitHint;
		door.markObj = mark;
	}

	static void Coin(string name, float x, float y, GameObject vanish, GameObject sparkle)
	{
		GameObject body = Obj("CoinBody", Obj(name, null, x, y));
		body.AddComponent<SpriteRenderer>();
		Box<PolygonCollider2D>(body, 1, 1);
		CoinScript coin = body.AddComponent<CoinScript>();
		// This finds CoinCamera only if Hud has already created it.
		coin.targetCoin = GameObject.Find("CoinCamera");
		coin.coinVanish = vanish;
		coin.coinVanishSparkle = sparkle;
	}
}
