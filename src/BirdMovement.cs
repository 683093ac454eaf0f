/*
 * Runs one gameplay session: Start counts plays, schedules the one-time tutorial, pins HUD objects
 * to screen fractions, resets the static session flags and requests an interstitial ad. Each
 * frame, Update watches the static showGameOverScreen flag, which other scripts can set; once it
 * is set, it latches gameOver and starts a coroutine that builds the game-over screen, wires its
 * buttons, pays bonuses, saves scores and may show the ad. PauseGame and ResumeGame freeze and
 * unfreeze the Global_CTRL rigidbody and toggle the pause canvas. A short countdown keeps the
 * release of the tap that paused from resuming at once. The menu actions set fadeOutMode, fade a
 * button, destroy the interstitial and load a scene after half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using SIS;

public class BirdMovement : MonoBehaviour {
    public bool godmode = false;
    /// <summary>
    /// Guards StartGameOverScreen so the screen is built once per session; reset to false in Start.
    /// </summary>
    public static bool dead = false;
    public GameObject gameover;
    public GameObject tap_keep;
    private  Vector2 mousePosDown;
    private  Vector2 mousePosUp;
    /// <summary>
    /// Request flag: Update clears it in the same frame it sets gameOver, so the game-over
    /// coroutine starts only once.
    /// </summary>
    public static bool showGameOverScreen = false;
    /// <summary>
    /// Once true, Escape and holding on the pause button no longer pause.
    /// </summary>
    public static bool gameOver = false;
    public static bool paused;
    public static string PREFS_ADSSHOWN = "ADS_SHOWN";
    public static string speedstartmode = String.Empty;
    public GameObject flashIn;
    private RuntimePlatform platform = Application.platform;
    /// <summary>
    /// Countdown after pausing: buttonPressedCurrent starts at 0.4 and drops 0.03 per frame, so
    /// after 14 frames it goes below zero (0.4 - 14*0.03 = -0.02), about 0.35 s at the 40 fps
    /// target set in Start.
    /// </summary>
    private bool buttonPressed;
    private float buttonPressedCurrent;
    private float buttonPressedMAX = 0.4f;
    public GameObject speedlines;
    public GameObject muzzleUI;
    public GameObject tutorialCanvas;
    public GameObject speedstartParticle;
    public static bool challengeCompleted = false;
    public GameObject pauseCanvas;
    /// <summary>
    /// Rigidbody motion captured by PauseGame and reapplied by ResumeGame.
    /// </summary>
    private Vector3 savedVelocity;
    private float savedAngularVelocity;
    /// <summary>
    /// While true, a tap does not resume a paused game, so the tutorial can be read over the pause
    /// screen.
    /// </summary>
    public static bool tutorialCanvas_on = false;

    /// <summary>
    /// Looks up the object by name, so a missing object makes GetComponent throw; order -1 draws
    /// the trail below Foreground renderers at the default order 0.
    /// </summary>
    void setSortOrder(string gameObjectName){
        GameObject line = GameObject.Find(gameObjectName);
        TrailRenderer trailrend = line.GetComponent<TrailRenderer>();
        trailrend.sortingLayerName = "Foreground";			// The name of the sorting layer and the sorting order
        trailrend.sortingOrder = -1;
    }
    /// <summary>
    /// Waits 0.8 s of scaled time, then pauses without the pause text and opens the tutorial page
    /// 0.
    /// </summary>
    IEnumerator StartTutorial(){
        yield return new WaitForSeconds(0.8f);
        PauseGame(false);
        turnOnTutorialCanvas();
    }
    
    /// <summary>
    /// The HQ preference defaults to 1, so glow is on until the setting is stored as something
    /// else.
    /// </summary>
    public static void turnOnOffGlow(){
        if (PlayerPrefs.GetInt("HQ", 1) == 1) {
            GameObject.Find("MainCamera").GetComponent<MKGlowSystem.MKGlow>().enabled = true;
        } else {
            GameObject.Find("MainCamera").GetComponent<MKGlowSystem.MKGlow>().enabled = false;
        }
    }
    
    void Start () {
        PlayerPrefs.SetInt("TOTAL_TIMES_PLAYED",PlayerPrefs.GetInt("TOTAL_TIMES_PLAYED", 0) + 1);
        challengeCompleted = false;
        
        // ShowTutorial defaults to 1 and is cleared right away, so the tutorial starts by itself
        // only on the first run.
        if (PlayerPrefs.GetInt("ShowTutorial", 1) == 1) {
            PlayerPrefs.SetInt("ShowTutorial", 0);
            StartCoroutine(StartTutorial());
        }
        SoundGenerator.playSound(SoundGenerator.TRACK);
        SoundGenerator.playSound(SoundGenerator.STARTGAME2);
        // The frame rate also paces the per-frame pause countdown in Update.
        Application.targetFrameRate = 40;

        int randomTitle = UnityEngine.Random.Range(0,2);
        if(randomTitle==0){
            GameObject title = GameObject.Find("BrickHitTitle").transform.GetChild(0).gameObject;
            title.GetComponent<Animation>().Play();
        }else{
            GameObject title = GameObject.Find("BrickHitTitle").transform.GetChild(0).gameObject;
            title.GetComponent<Animation>().Play();
        }

        
        // HUD items are placed by screen fraction at 10 units in front of the camera, e.g. 8% from
        // the left and 95% up for the pause button; the coin background at 1.05 of the width sits
        // past the right edge.
        GameObject PauseButton = GameObject.Find("PauseButton");
        PauseButton.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.08f,Screen.height*0.95f,10.0f));
        
        GameObject CoinIcon = GameObject.Find("coinbg");
        CoinIcon.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*1.05f,Screen.height*0.95f,10.0f));
        
        GameObject CoinIconCam = GameObject.Find("CoinCamera");
        CoinIconCam.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.76f,Screen.height*0.95f,10.0f));
        
        GameObject CoinText = GameObject.Find("CoinText");
        CoinText.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.81f,Screen.height*0.95f,10.0f));
        
        GameObject CoinSparkle = GameObject.Find("CoinSparkle");
        CoinSparkle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.748f,Screen.height*0.957f,10.0f));
        
        GameObject ScoreText = GameObject.Find("ScoreText");
        ScoreText.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,Screen.height*0.155f,10.0f));
        
        SpriteRenderer flashIn = GameObject.Find("BG_FadeIn").GetComponent<SpriteRenderer>();
        flashIn.enabled = true;
        // Static fields keep their values across scene loads, so a restart has to clear the time
        // scale and the game-over flags here.
        Time.timeScale = 1;
        gameOver = false;
        showGameOverScreen = false;
        dead = false;
        
        // Without a tagged main camera, Start returns before requesting an interstitial.
        GameObject thecamera = GameObject.FindGameObjectWithTag("MainCamera");
        if(thecamera == null) {
            Debug.Log("No camera found in BirdMovement");
            return;
        }
        GoogleMobileAdsDemoScript script = thecamera.GetComponent<GoogleMobileAdsDemoScript>();
        script.requestInterstitial();
        
    }
    private void OnPlayerConnected() {
        Debug.Log("Player connected Birdmovement.");
    }
    private void OnPlayerDisconnected() {
        Debug.Log("Player disconnected Birdmovement.");
    }

    /// <summary>
    /// Only the Global_CTRL body is stopped by making it kinematic; Time.timeScale is left
    /// unchanged. textOn decides whether PauseText is shown.
    /// </summary>
    void PauseGame(bool textOn){
        GameObject Global_CTRL = GameObject.Find("Global_CTRL");
        savedVelocity = Global_CTRL.GetComponent<Rigidbody2D>().velocity;
        savedAngularVelocity = Global_CTRL.GetComponent<Rigidbody2D>().angularVelocity;
        Global_CTRL.GetComponent<Rigidbody2D>().isKinematic = true;
        paused = true;
        pauseCanvas.SetActive(true);
        GameObject pauseBG = GameObject.Find("PauseBG");
        pauseBG.GetComponent<Animator>().Play("pause_bg_anim");
        if (textOn) {
             GameObject.Find("PauseText").GetComponent<MeshRenderer>().enabled = true;
        }

        SoundGenerator.playSound(SoundGenerator.MENU);
    }
    IEnumerator StopTime(){
        yield return new WaitForSeconds(0.22f);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Makes the body dynamic again and applies the saved velocity as a force and the saved angular
    /// velocity as torque, then closes the pause canvas and hides PauseText.
    /// </summary>
    void ResumeGame(){
        GameObject Global_CTRL = GameObject.Find("Global_CTRL");
        Global_CTRL.GetComponent<Rigidbody2D>().isKinematic = false;
        Global_CTRL.GetComponent<Rigidbody2D>().AddForce(savedVelocity);
        Global_CTRL.GetComponent<Rigidbody2D>().AddTorque(savedAngularVelocity);
        paused = false;
        pauseCanvas.SetActive(false);
        Time.timeScale = 1;
        GameObject pauseBG = GameObject.Find("PauseBG");
        pauseBG.GetComponent<Animator>().Play("pause_bg_anim_2");
        GameObject.Find("PauseText").GetComponent<MeshRenderer>().enabled = false;
    }
    

    /// <summary>
    /// Sets RequiredDamage to 1000 on each Obstacle-tagged object that has a D2dQuadFracturer;
    /// objects without one are left as they are.
    /// </summary>
    void makeObstaclesStiff(){
        GameObject[] obs = GameObject.FindGameObjectsWithTag("Obstacle");
        for (int z = 0; z < obs.Length; z++) {
                if (obs[z].GetComponent<Destructible2D.D2dQuadFracturer>()!=null) {
                    obs[z].GetComponent<Destructible2D.D2dQuadFracturer>().RequiredDamage = 1000;
                }
        }
    }

    /// <summary>
    /// Steps run in order: game-over latch, pause countdown, tap-to-resume, Escape toggle, then
    /// pause on hold. The early return after resuming keeps the later checks from pausing again in
    /// the same frame.
    /// </summary>
    void Update () {

        if (showGameOverScreen && !gameOver) {
            gameOver = true;
            showGameOverScreen = false;
            SoundGenerator.playSound(SoundGenerator.GAMEOVER);
            StartCoroutine(StartGameOverScreen());
            // Stores the current act count, which the game-over screen later reads as the reached
            // challenge number.
            PlayerPrefs.SetInt("PREFS_ACT_REACHED_NUMBER",ChallengeScript.ACT_AMOUNT);
        }
        
        if (buttonPressed) {
            if (buttonPressedCurrent > 0) {
                buttonPressedCurrent -= 0.03f;
                if (buttonPressedCurrent < 0) {
                    buttonPressed = false;
                }
            }
        }

        // A tap release resumes only after the countdown has run out and while no tutorial is
        // open.
        if (Input.GetMouseButtonUp(0)) {
            if (paused) {
                if (!buttonPressed && !tutorialCanvas_on) {
                    ResumeGame ();
                    return;
                }
            }
        }

        if (Input.GetKeyDown (KeyCode.Escape) && !gameOver) {
            if (paused) {
                Time.timeScale = 1;
                ResumeGame ();
            } else {
                PauseGame (true);
                pauseInstantContinueDelay ();
            }
        }
        
        // Holding within 1 world unit of the pause button pauses; the countdown then stops the
        // release of that same press from resuming.
        if(Input.GetMouseButton(0) && !paused && !gameOver){
            Vector2 mouse = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
            mouse = Camera.main.ScreenToWorldPoint (mouse);
            Vector2 pauseButtonPos = GameObject.Find ("PauseButton").transform.position;
            if ((mouse - pauseButtonPos).magnitude < 1.0f) {
                PauseGame (true);
                pauseInstantContinueDelay ();
            }
        }
    }

    void checkSpeedstartInput(Vector2 actPos, string playerPrefs, string icon, string stext, int stopScore, Color speedColor){
    }

    public void setSpeedstartParticle(bool mode){
        speedstartParticle.SetActive(mode);
    }

    /// <summary>
    /// Uses WaitForSeconds, so the delay runs on scaled time; the public wrapper below lets other
    /// scripts start it on this component.
    /// </summary>
    IEnumerator delaySetSpeedstartParticle(bool mode, float delay){
        yield return new WaitForSeconds(delay);
        setSpeedstartParticle(mode);
    }

    public void StartCoroutineSetSpeedstartParticle(bool mode, float delay){
        StartCoroutine(delaySetSpeedstartParticle(mode,delay));
    }

    void pauseInstantContinueDelay(){
        buttonPressed = true;
        buttonPressedCurrent = buttonPressedMAX;
    }




    /// <summary>
    /// Waits 0.3 s before building the screen; the dead check keeps it from being built twice.
    /// </summary>
    IEnumerator StartGameOverScreen(){
        yield return new WaitForSeconds(0.3f);
        if (!dead) {
            dead = true;
            GameObject thecamera = GameObject.FindGameObjectWithTag("MainCamera");
            if(thecamera == null) {
                Debug.LogError("No camera found in BirdMovement");
            }
            // Frees unused assets and forces a collection before the game-over prefab is
            // instantiated.
            Resources.UnloadUnusedAssets();
            GC.Collect();
            Vector3 pos = thecamera.transform.position;
            pos.x = 0.0f;
            pos.y = 0.0f;
            pos.z = 0.0f;

            // The prefab is placed at the world origin, because every component of pos was set to
            // zero.
            GameObject myGameover = Instantiate (gameover, pos, Quaternion.identity);
            Vector3 pos2 = thecamera.transform.position;
            if (Score.ShowWOW()) {
                pos2.y = 2.99f;
                pos2.z = 0.0f;
            }
            // Each button is found by tag or name, so a missing one makes GetComponent throw and
            // stops the rest of the coroutine.
            GameObject buttonplay = GameObject.FindGameObjectWithTag("ButtonPlay");
            Button btp = buttonplay.GetComponent<Button> ();
            btp.onClick.AddListener (() => {
                StartGame ();
            });
            
            GameObject buttonleaderboard = GameObject.FindGameObjectWithTag("ButtonLeaderboard");
            Button btlead = buttonleaderboard.GetComponent<Button> ();
            btlead.onClick.AddListener (() => {
                OpenLeaderboard ();
            });
            
            GameObject buttonMenu = GameObject.FindGameObjectWithTag("ButtonMenu");
            Button btm = buttonMenu.GetComponent<Button> ();
            btm.onClick.AddListener (() => {
                ToMainMenu ();
            });
            
            GameObject buttonshare = GameObject.Find("ButtonShare");
            Button btnshare = buttonshare.GetComponent<Button> ();
            btnshare.onClick.AddListener (() => {
                ShareHighscore ();
            });
            
            GameObject buttonshop = GameObject.Find("ButtonShop");
            Button btnshop = buttonshop.GetComponent<Button> ();
            btnshop.onClick.AddListener (() => {
                OpenShop ();
            });

            GameObject buttonTuto = GameObject.Find("ButtonTuto");
            Button btnTuto = buttonTuto.GetComponent<Button> ();
            btnTuto.onClick.AddListener (() => {
                turnOnTutorialCanvas ();
            });

            float randomize = UnityEngine.Random.value;
            // With a score of at least 1 or a new highscore, the daily-challenge button is wired
            // and the text reads e.g. "BONUS\n+5" for score 5, replaced by "HIGHSCORE BONUS" on a
            // new highscore; otherwise those three objects are hidden.
            if (Score.score>=1 || Score.ShowWOW()) {
                GameObject buttondailyChallenge = GameObject.Find("ButtonDailyChallenge");
                Button butChal = buttondailyChallenge.GetComponent<Button> ();
                butChal.onClick.AddListener (() => {
                    OpenDailyChallenge ();
                });
                GameObject.Find("BonusText").GetComponent<Text> ().text = "BONUS\n+"+Score.score;
                if (Score.ShowWOW()) {
                    GameObject.Find("BonusText").GetComponent<Text> ().text = "HIGHSCORE BONUS";
                }
            } else {
                GameObject.Find("DailyChallenge").SetActive(false);
                GameObject.Find("CoinVerificationText").SetActive(false);
                GameObject.Find("BonusText").SetActive(false);
            }





            // Hides the shop notice when coins are under 400 or dub_front is set; any exception
            // here is only logged, so the rest of the screen still builds.
            try {
                if (SIS.DBManager.GetFunds ("coins") < 400 || PlayerPrefs.GetInt ("dub_front", 0) == 1) {
                    GameObject.Find ("ShopNoti").SetActive (false);
                    GameObject.Find ("ShopNotiBg").SetActive (false);
                }
            }catch{
                Debug.Log("Robin: BirdMovement Line 490, DBManager.GetFunds()");
            }

            // Saves and reports the score and stores it as the last score before the challenge
            // panels read their values.
            Score.saveHighscore();
            Score.reportScore();
            PlayerPrefs.SetInt(Score.PREFS_LASTSCORE,Score.score);
          
            if (challengeCompleted) {
                Debug.Log("CHALLENGE COMPL");
                GameObject.Find("bg_bar_challenge_completed").GetComponent<Animator>().Play("bg_bar_challenge_completed",-1,0);
                // Random.Range with int bounds excludes the maximum, so the reward is 20 to 41
                // coins.
                int coin = UnityEngine.Random.Range(20,42);
                GameObject.Find("ChallengeAddText").GetComponent<Text>().text = "You get "+coin+" Coins!";
                SIS.DBManager.IncreaseFunds(CoinScript.COIN_PREFS,coin);
                SoundGenerator.playSound(SoundGenerator.RANDOM_BONUS);
                SoundGenerator.playSound(SoundGenerator.COINKH);
                SoundGenerator.playSound(SoundGenerator.KH1);
            }
            // act indexes the challenge tables; e.g. amounts[act] = 10 and reached = 4 show "4/10"
            // and "6 shots until reward."
            if (PlayerPrefs.GetInt("PREFS_CHALLENGE_ON",0)==1) {
                GameObject.Find("bg_bar_challenge").GetComponent<Animator>().Play("bg_bar_rect",-1,0);
                int act = PlayerPrefs.GetInt("PREFS_ACT_CHALLENGE_NUMBER",-1);
                int reached = PlayerPrefs.GetInt("PREFS_ACT_REACHED_NUMBER",-1);
                GameObject.Find("ChallengeNote").GetComponent<Text>().text = ChallengeScript.CHALLENGE_NAMES[act]+"    " +reached +"/" +ChallengeScript.amounts[act];
                GameObject.Find("ChallengeRemaining").GetComponent<Text>().text = ChallengeScript.amounts[act]-reached +" "+"shots until reward.";
            }

            if (!Score.ShowWOW()) {
                GameObject.Find("Wow").SetActive(false);
                GameObject.Find("SpinningBG").SetActive(false);
                GameObject.Find("HighScore").GetComponent<Animator>().enabled = false;
            }

            GoogleMobileAdsDemoScript script = thecamera.GetComponent<GoogleMobileAdsDemoScript>();
            StartCoroutine(WaitAndOpenAd(script));
        }
    }
    /// <summary>
    /// Spawns score minus 7 coin clones, never fewer than zero; e.g. score 12 spawns 5. Then every
    /// child of UICoins, including coins already there, is made dynamic and thrown. Funds rise by
    /// the full run score (12 here), not by the number of coins shown.
    /// </summary>
    public void OpenDailyChallenge() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        SoundGenerator.playSound(SoundGenerator.BUBBLEMULTIPLE);
        SoundGenerator.playSound(SoundGenerator.RANDOM_BONUS);
        GameObject challengeButton = GameObject.Find("ButtonDailyChallenge");
        GameObject coinContainer = GameObject.Find("UICoins");
        challengeButton.GetComponent<Animation>().Play();
        int runScore = Score.score;
        int daily_coin_amount = runScore-7;
        if (daily_coin_amount < 0) {
            daily_coin_amount = 0;
        }
        for (int z = 0; z < daily_coin_amount; z++) {
            // Each clone copies uiCoin at its position; the scale is reset to 1 after reparenting
            // under UICoins.
            GameObject newCoin = Instantiate(GameObject.Find("uiCoin"),GameObject.Find("uiCoin").transform.position,Quaternion.identity);
            newCoin.transform.parent = coinContainer.transform;
            newCoin.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        }
        for (int k = 0; k < coinContainer.transform.childCount; k++) {
            coinContainer.transform.GetChild(k).GetComponent<Rigidbody2D>().isKinematic = false;
            coinContainer.transform.GetChild(k).GetComponent<ThrowMe>().enabled = true;
            coinContainer.transform.GetChild(k).GetComponent<ThrowMe>().throwObject();
        }
        GameObject.Find("CoinVerificationText").GetComponent<Text>().text = "+" + runScore;
        GameObject.Find("CoinVerificationText").GetComponent<Animation>().Play();
        GameObject.Find("BonusText").GetComponent<Animation>().Play();
        Debug.Log("Open Daily Challenge button pressed");
        DBManager.IncreaseFunds(CoinScript.COIN_PREFS,runScore);
        Score.refreshCoinAmount();
    }

    public void turnOnTutorialCanvas() {
        tutorialCanvas_on = true;
        tutorialCanvas.SetActive(true);
        tutorialCanvas.GetComponent<TutorialCanvasScript>().activatePage(0);
    }

    /// <summary>
    /// Mode 1 makes the fade act on ButtonBack.
    /// </summary>
    public void OpenWatchAd() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        fadeOutMode = 1;
        turnOffAds();
        doFadeOutGameOverAnimations();
        Debug.Log("Open WatchAd button pressed");
    }
    /// <summary>
    /// When paused, the pause-menu shop button is animated instead of the game-over fade; the scene
    /// loads after the 0.5 s wait either way.
    /// </summary>
    public void OpenShop() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        fadeOutMode = 2;
        if (paused) {
            GameObject button_shop_pause = GameObject.Find("ButtonShopPause");
            button_shop_pause.GetComponent<Animator>().Play("button_shop_bigger");
        } else {
            doFadeOutGameOverAnimations();
        }
        turnOffAds();
        StartCoroutine(WaitAndOpenScene("VerticalTabs"));
        Debug.Log("Open Shop button pressed");
    }
    public void RemoveAds() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        Debug.Log("Remove Ads button pressed");
    }
    public void ShareHighscore() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        Debug.Log("Share highscore button pressed");
        UM_ShareUtility.FacebookShare("Can you beat "+ Score.highscore +" in #BACKFLIP?");
    }

    private void OnInterstitialAdLoaded() {
        Debug.Log("Interstitial loaded");
        GoogleMobileAd.ShowInterstitialAd();

    }

    IEnumerator WaitAndOpenAd(){
        yield return new WaitForSeconds(1.5f);
        UM_AdManager.StartInterstitialAd();
        if (GoogleMobileAd.IsInterstitialReady) {
            Debug.Log("SHOW INTERSTITIAL");
        } else {
            Debug.Log("ID: "+GoogleMobileAd.InterstisialUnitId);
            Debug.Log ("INTER NOT READY");
        }
    }

    /// <summary>
    /// After 1.5 s, if the removing_ads purchase is absent, the interstitial opens with a
    /// probability of 0.47.
    /// </summary>
    IEnumerator WaitAndOpenAd(GoogleMobileAdsDemoScript adScript){
        yield return new WaitForSeconds(1.5f);
        if (!DBManager.isPurchased ("removing_ads")) {
            Debug.Log("WERBUNG");
            float adProbability = UnityEngine.Random.value;
            if (adProbability < 0.47f) {
                Debug.Log("Open normal interstitial Ad");
                adScript.openInterstitial();
            }
        }
    }

    /// <summary>
    /// Destroys the requested interstitial before leaving the screen; without a tagged camera it
    /// only logs an error.
    /// </summary>
    void turnOffAds(){
        GameObject thecamera = GameObject.FindGameObjectWithTag("MainCamera");
        if(thecamera == null) {
            Debug.LogError("No camera found in BirdMovement");
            return;
        }
        GoogleMobileAdsDemoScript script = thecamera.GetComponent<GoogleMobileAdsDemoScript>();
        script.destroyInterstitial();
    }
    /// <summary>
    /// Selects which button doFadeOutGameOverAnimations fades: 0 ButtonPlay, 1 ButtonBack, 2
    /// ButtonShop; any other value fades nothing. Callers set it before calling the fade.
    /// </summary>
    int fadeOutMode;

    /// <summary>
    /// A missing button or Animator is caught and logged, so the scene change that follows still
    /// runs.
    /// </summary>
    public void doFadeOutGameOverAnimations() {
        try {
            if (fadeOutMode == 0) {
                GameObject playb = GameObject.Find("ButtonPlay");
                playb.GetComponent<Animator>().Play("fade_out_rect");
            }
            if (fadeOutMode == 1) {
                GameObject backb = GameObject.Find("ButtonBack");
                backb.GetComponent<Animator>().Play("fade_out_rect");
            }
            if (fadeOutMode == 2) {
                GameObject shopb = GameObject.Find("ButtonShop");
                shopb.GetComponent<Animator>().Play("fade_out_rect");
            }
        } catch {
            Debug.Log ("BirdMovement DoFadeOutAnimations Line 440 EXCEPTION");
        }
    }
    
    public void ToMainMenu() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        fadeOutMode = 1;
        turnOffAds();
        if (paused) {
            GameObject button_back_pause = GameObject.Find("ButtonBackPause");
            button_back_pause.GetComponent<Animator>().Play("button_shop_bigger");
        } else {
            doFadeOutGameOverAnimations();
        }
        StartCoroutine(WaitAndOpenScene("MainMenuScene"));
    }

    public void StartGame() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        fadeOutMode = 0;
        doFadeOutGameOverAnimations();
        turnOffAds();
        StartCoroutine(WaitAndOpenScene("GamePlayScene"));
    }


    
    /// <summary>
    /// The 0.5 s delay on scaled time gives the fade time to play before the named scene replaces
    /// this one.
    /// </summary>
    IEnumerator WaitAndOpenScene(String scene){
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(scene);
    }
    /// <summary>
    /// Activates the Play Games platform and signs in; on success the stored highscore is reported
    /// and the leaderboard opens in the report callback.
    /// </summary>
    public void OpenLeaderboard() {
        SoundGenerator.playSound(SoundGenerator.MENU);
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
            Debug.Log(success+" -- Login status");
            if (success) {
                Social.ReportScore(PlayerPrefs.GetInt("highscore",0),Score.LEADERBOARD_GOOGLE_ID,ret => {
                    Social.ShowLeaderboardUI();
                });
            }

        }); 
        Social.ShowLeaderboardUI();
        Debug.Log("openleaderboard!");
        
        turnOffAds();

    }
}
