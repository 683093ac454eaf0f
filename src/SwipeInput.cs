/*
 * Turns presses into thrown balls. A press spawns a ball at the finger, either pooled or
 * instantiated depending on the shared static POWERUP_STATUS, together with an aim ring; dragging
 * stretches the ring, and release pushes the ball along the ring's direction. Start reads the
 * selected skin and ball-count items from SIS.DBManager to choose the ball sprite, the magazine
 * size and which bullet icons stay visible. Each release spends one bullet, and at zero the Reload
 * coroutine refills the magazine after reloadWaitingTime. setPowerUpMode sets a powerup, and
 * Update counts it down and clears it when poweruptime runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using PathologicalGames;
using System.Collections.Generic;
using System.Collections;
using System;

public class SwipeInput : MonoBehaviour {

	/// <summary>
	/// Reset from numberOfBallsStart in Start; addBalls raises it without limit and removeBalls
	/// lowers it but clamps at zero.
	/// </summary>
	public static int numberOfBalls = 15;

	//index of prefaps arrays
	public static int POWERUP_DOUBLEBALL = 1;
	public static int POWERUP_DETONATION = 2;
	public static int POWERUP_GIANTBALL = 3;
	public static int POWERUP_FOLLOWBALL = 4;
	public static int POWERUP_SUPERAIM = 5;
	public static int POWERUP_SPEEDBALL = 6;

	//SKINS
	public static string SKIN_NORMALBALL = "skin_normalball";
	/// <summary>
	/// Start tests these ids in the listed order and uses the first match, mapping SKIN_SPECIALBALL
	/// to skins[1] through SKIN_BOOMERANG to skins[14]; SKIN_NORMALBALL is never tested and falls
	/// through to skins[0].
	/// </summary>
	public static string SKIN_SPECIALBALL = "skin_specialball";
	public static string SKIN_FOOTBALL = "skin_football";
	public static string SKIN_BASKETBALL = "skin_basketball";
	public static string SKIN_POOLBALL = "skin_poolball";
	public static string SKIN_FOURSTARBALL = "skin_fourstarball";
	public static string SKIN_STARSHIELD = "skin_starshield";
	public static string SKIN_CD = "skin_cd";
	public static string SKIN_CLOCK = "skin_clock";
	public static string SKIN_GERMANY = "skin_germany";
	public static string SKIN_VIETNAM = "skin_vietnam";
	public static string SKIN_SOUTHKOREA = "skin_southkorea";
	public static string SKIN_SWEDEN = "skin_sweden";
	public static string SKIN_CRESCENTMOON = "skin_crescentmoon";
	public static string SKIN_BOOMERANG = "skin_boomerang";

	/// <summary>
	/// Matched against the "Balls" selection in Start; BALLS_7_BALLS is never tested, because the
	/// 7-ball setup is the fallback when none of the others is selected.
	/// </summary>
	public static string BALLS_7_BALLS = "7_balls";
	public static string BALLS_8_BALLS = "8_balls";
	public static string BALLS_9_BALLS = "9_balls";
	public static string BALLS_10_BALLS = "10_balls";
	public static string BALLS_INFINITE_BALLS = "infinite_balls";

	//ball_powerup
	public GameObject[] thrownObjects;
	private Vector3 fingerPosDown;
	private Vector3 fingerPosUp;
	/// <summary>
	/// Set only after a press passes the too-close check; the drag and release blocks both require
	/// it, so a rejected press is ignored until the next press.
	/// </summary>
	private bool mouseDown = false;
	public int numberOfBallsStart = 10;
	private float swipeDuration = 0;
	public float magnitudeInfluencer = 80f;
	public float durationInfluencer = 30f;
	public float minSpeed = 0.1f;
	public float maxSpeed = 10f;
	/// <summary>
	/// Static, so it is shared by every instance and survives scene reloads; Start clears it to
	/// POWERUP_NOPOWERUP.
	/// </summary>
	public static int POWERUP_STATUS;
	/// <summary>
	/// Zero also serves as the plain ball's index into thrownObjects, so the normal spawn path and
	/// setBallSprites use it as an array index.
	/// </summary>
	public static int POWERUP_NOPOWERUP = 0;
	public string[] powerup_names;
	public string[] powerup_short_descriptions;

	//aim_assist
	public GameObject aimAssist;
	private GameObject tempAimAssist = null;
	/// <summary>
	/// Under POWERUP_SUPERAIM the ring's x scale runs between these two values instead of 0.5 and
	/// 1.6.
	/// </summary>
	private float aim_length_powerup_min = 2f;
	private float aim_length_powerup = 5;
	/// <summary>
	/// The ball from the latest press: a pooled instance for the plain, detonation, superaim, speed
	/// and giant states, otherwise a fresh instance.
	/// </summary>
	private GameObject thrown;

	//flash
	public GameObject flashIn;

	//speed_ball
	private float speed_ball_value = 2;

	//throw_speed = how fast the ball is going after throw
	public int throw_speed = 350;
	public GameObject too_close_sign;
	public GameObject muzzle;

	public float POWERUP_TIME = 10f;
	/// <summary>
	/// Counts down only while a powerup is active, and is put back to POWERUP_TIME on expiry or
	/// when one powerup replaces another.
	/// </summary>
	private float poweruptime = 10f;

	//bullet
	public GameObject[] bullets;
	/// <summary>
	/// Decremented before it is used as an index into bullets, so bullets needs at least
	/// ballAmountMAX entries.
	/// </summary>
	private int ballAmountCurrent = 7;
	private int ballAmountMAX = 7;

	//reload
	public GameObject reloadingText;
	public GameObject reloadingWarning;
	private float reloadWaitingTime = 1.4f;
	private float reloadWaitingTimeMAX = 1.4f;
	/// <summary>
	/// Minimum time between two reload-warning taps while the magazine is empty.
	/// </summary>
	private float tappedTime = 0.7f;
	/// <summary>
	/// Set when the magazine empties; an empty-magazine tap clears it and ReloadTapped restores it,
	/// which stops rapid taps from replaying the warning.
	/// </summary>
	private bool tapped = false;

	//skin_background
	public Sprite[] skins;

	//too close
	public GameObject tooCloseLine;

	private int act_ball_state;
	public static int BALL_STATE_8_BALLS = 1;
	public static int BALL_STATE_9_BALLS = 2;
	public static int BALL_STATE_10_BALLS = 3;
	public static int BALL_STATE_INFINITE_BALLS = 4;
	public static int BALL_STATE_7_BALLS = 0;

	void Start(){

		// Restores the inspector start value, because the static count would otherwise carry over
		// from an earlier scene.
		numberOfBalls = numberOfBallsStart;

		POWERUP_STATUS = POWERUP_NOPOWERUP;

		try {
			//Key does not exist
			var all = SIS.DBManager.GetAllSelected();
			// A missing "Skins" key is handled by the KeyNotFoundException catch below, which
			// falls back to the basic sprite.
			List<string> skins_selected = all["Skins"];
			// The first matching id wins, so if football and basketball are both selected,
			// football (skins[2]) is used.
			if (skins_selected.Contains(SKIN_SPECIALBALL)) {
				setBallSprites(1);
			} else if(skins_selected.Contains(SKIN_FOOTBALL)){
				setBallSprites(2);
			} else if(skins_selected.Contains(SKIN_BASKETBALL)){
				setBallSprites(3);
			} else if(skins_selected.Contains(SKIN_POOLBALL)){
				setBallSprites(4);
			} else if(skins_selected.Contains(SKIN_FOURSTARBALL)){
				setBallSprites(5);
			} else if(skins_selected.Contains(SKIN_STARSHIELD)){
				setBallSprites(6);
			} else if(skins_selected.Contains(SKIN_CD)){
				setBallSprites(7);
			} else if(skins_selected.Contains(SKIN_CLOCK)){
				setBallSprites(8);
			} else if(skins_selected.Contains(SKIN_GERMANY)){
				setBallSprites(9);
			} else if(skins_selected.Contains(SKIN_VIETNAM)){
				setBallSprites(10);
			} else if(skins_selected.Contains(SKIN_SOUTHKOREA)){
				setBallSprites(11);
			} else if(skins_selected.Contains(SKIN_SWEDEN)){
				setBallSprites(12);
			} else if(skins_selected.Contains(SKIN_CRESCENTMOON)){
				setBallSprites(13);
			} else if(skins_selected.Contains(SKIN_BOOMERANG)){
				setBallSprites(14);
			} else { //basic skin
				setBallSprites(0);
			}
		} catch (KeyNotFoundException e) {
			Debug.LogError("Dev:"+e.Message);
			// This fallback sets only the plain ball's sprite; the double-ball prefab keeps
			// whatever sprites it already has.
			thrownObjects[POWERUP_NOPOWERUP].GetComponent<SpriteRenderer>().sprite=skins[0];
		}

		try {
			//Key does not exist
			var all = SIS.DBManager.GetAllSelected();
			List<string> balls_selected = all["Balls"];
			if (balls_selected.Contains(BALLS_8_BALLS)) {
				act_ball_state=BALL_STATE_8_BALLS;
				// Current and maximum start equal, and the surplus bullet icons are hidden by name
				// so the visible icons match the count.
				ballAmountCurrent=8;
				ballAmountMAX=8;

				GameObject.Find("bullet (8)").SetActive(false);
				GameObject.Find("bullet (9)").SetActive(false);

			} else if(balls_selected.Contains(BALLS_9_BALLS)){
				act_ball_state=BALL_STATE_9_BALLS;
				ballAmountCurrent=9;
				ballAmountMAX=9;
				GameObject.Find("bullet (9)").SetActive(false);

			} else if(balls_selected.Contains(BALLS_10_BALLS)){
				
				act_ball_state=BALL_STATE_10_BALLS;
				ballAmountCurrent=10;
				ballAmountMAX=10;

			} else if(balls_selected.Contains(BALLS_INFINITE_BALLS)){
				act_ball_state=BALL_STATE_INFINITE_BALLS;

				// Keeps a 10-ball magazine but shortens the reload wait from 1.4 to 0.75 seconds.
				reloadWaitingTime=0.75f;
				reloadWaitingTimeMAX=0.75f;

				ballAmountCurrent=10;
				ballAmountMAX=10;

			} else { //basic 7_balls
				
				// The 7-ball fallback keeps the field initializer values of 7 for
				// ballAmountCurrent and ballAmountMAX.
				act_ball_state=BALL_STATE_7_BALLS;

				GameObject.Find("bullet (7)").SetActive(false);
				GameObject.Find("bullet (8)").SetActive(false);
				GameObject.Find("bullet (9)").SetActive(false);

			}
		} catch (KeyNotFoundException e) {
			Debug.LogError("Dev: "+e.Message);
			//Basic 7_balls

			act_ball_state=BALL_STATE_7_BALLS;

			// Same 7-ball setup as the else branch above, used when the "Balls" key is missing.
			GameObject.Find("bullet (7)").SetActive(false);
			GameObject.Find("bullet (8)").SetActive(false);
			GameObject.Find("bullet (9)").SetActive(false);

		}

		//SET POSITION OF BULLS
		GameObject.Find("Bulls").transform.position= Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f,Screen.height*0.95f,10));



	}

	//Set ballsprites
	private void setBallSprites(int skinNo){
		// thrownObjects[POWERUP_DOUBLEBALL] must have at least two children with SpriteRenderers,
		// one for each ball of the double-ball prefab.
		thrownObjects[POWERUP_NOPOWERUP].GetComponent<SpriteRenderer>().sprite=skins[skinNo];
		// skinNo comes from Start in the range 0 to 14, so skins must hold at least 15 sprites.
		thrownObjects[POWERUP_DOUBLEBALL].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=skins[skinNo];
		thrownObjects[POWERUP_DOUBLEBALL].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite=skins[skinNo];
	}

	private void Update(){


		// BirdMovement's static flags freeze all input handling and the powerup countdown while
		// the game is over or paused.
		if(!BirdMovement.gameOver && !BirdMovement.paused){

			//###########SWIPE_POINT############
			if(Input.GetMouseButtonDown(0) && tapped==true && ballAmountCurrent==0){
				// Taps while the magazine is empty only replay the warning, and only once per
				// tappedTime, because tapped stays false until ReloadTapped resets it.
				reloadingWarning.GetComponent<Animator>().Play("reloading_warning_tap");
				tapped=false;
				StartCoroutine(ReloadTapped());
			}
			if(Input.GetMouseButtonDown(0) && ballAmountCurrent > 0){
				fingerPosDown= Input.mousePosition;
				// Giving z a value of 1 places the converted point one unit in front of the
				// camera; z is then zeroed to put the ball on the 2D plane.
				fingerPosDown.z = 1;

				Vector3 spawn = Camera.main.ScreenToWorldPoint(fingerPosDown);
				spawn.z=0;

				//Check if too close to obstacles, so ball is not stuck in object at spawntime
				if(fingerPosDown.y>tooCloseLine.transform.position.y && FindClosestObstacleAndCheckIfTooClose(spawn)==true){
					return;
				}
				mouseDown=true;

				// These four states share the plain ball prefab; speed, detonation and superaim
				// differ only in ring size, force and effects applied later.
				if(POWERUP_STATUS==POWERUP_NOPOWERUP || POWERUP_STATUS==POWERUP_DETONATION || POWERUP_STATUS==POWERUP_SUPERAIM || POWERUP_STATUS==POWERUP_SPEEDBALL){
					// A pooled instance can carry state from an earlier throw, so position,
					// rotation, layers, scale and resetAmmuBall are all reapplied after each
					// spawn.
					Transform spawned = PoolManager.Pools[DestroyMe.POOL_AMMU].Spawn(thrownObjects[POWERUP_NOPOWERUP].transform);
					spawned.position = spawn;
					spawned.rotation = Quaternion.identity;
					spawned.gameObject.layer = LayerMask.NameToLayer("Player");

					try{

						// If these children are missing, the catch only logs the problem and the
						// ball is still thrown.
						spawned.FindChild("clean_collider_upperscreen").gameObject.layer=LayerMask.NameToLayer("ObjectCleaner");
						spawned.FindChild("collider").gameObject.layer=LayerMask.NameToLayer("Background");
					}catch{ //Probably partikel
						Debug.LogError("Dev: No clean_collider_upperscreen found probably.");
					}

					thrown=spawned.gameObject; //!! Types are not equal

					// 0.75 is the normal size. Giant ball uses 1.35 on the same prefab, so the
					// visible size depends on how the prefab is scaled.
					thrown.transform.localScale=new Vector3(0.75f,0.75f,0);


				} else if(POWERUP_STATUS==POWERUP_DOUBLEBALL){ //DOUBLEBALL
					//POOLING HAS NO OPTION FOR INSTANTIATING MULTIPLY THINGS
					thrown = Instantiate(thrownObjects[POWERUP_DOUBLEBALL],spawn,Quaternion.identity);
				} else if(POWERUP_STATUS==POWERUP_GIANTBALL){ //GIANTBALL
					// Same pooled prefab as the plain ball, but here the child lookups are not
					// wrapped in a try, so missing children throw.
					Transform spawned = PoolManager.Pools[DestroyMe.POOL_AMMU].Spawn(thrownObjects[POWERUP_NOPOWERUP].transform);
					spawned.position = spawn;
					spawned.rotation = Quaternion.identity;
					spawned.gameObject.layer = LayerMask.NameToLayer("Player");

					spawned.FindChild("clean_collider_upperscreen").gameObject.layer=LayerMask.NameToLayer("ObjectCleaner");
					spawned.FindChild("collider").gameObject.layer=LayerMask.NameToLayer("Background");

					thrown=spawned.gameObject; //!! Types are not equal

					thrown.transform.localScale=new Vector3(1.35f,1.35f,0);
				} else if(POWERUP_STATUS==POWERUP_FOLLOWBALL){ //FOLLOWBALL
					//POOLING HAS NO OPTION FOR INSTANTIATING MULTIPLY THINGS
					thrown = Instantiate(thrownObjects[POWERUP_NOPOWERUP],spawn,Quaternion.identity);

					// Follow ball gets its force immediately at spawn and has no aim ring. If no
					// Obstacle exists, it goes straight up.
					GameObject target = FindClosestObstacle(spawn);
					// With a target at offset (3,4), the normalized aim is (0.6,0.8), giving a
					// force of (210,280) at throw_speed 350.
					Vector3 aim = target==null ? new Vector3(0,1,0) : target.transform.position-thrown.transform.position;
					thrown.GetComponent<Rigidbody2D>().AddForce(aim.normalized*throw_speed);

				}

				//SHOW AIM_ASSIST RING
				if(POWERUP_STATUS!=POWERUP_FOLLOWBALL){
					// The ring is rotated 90 degrees about z, and its first two children set the
					// release direction later.
					tempAimAssist = Instantiate(aimAssist,spawn,Quaternion.identity);
					tempAimAssist.transform.rotation= Quaternion.Euler(new Vector3(0,0,90));
				}
					
				//Set ball to initial state
				if(POWERUP_STATUS!=POWERUP_DOUBLEBALL){
					// The double-ball parent is instantiated fresh each time and skips this reset;
					// every other state's ball needs an AmmuBall component here.
					thrown.GetComponent<AmmuBall>().resetAmmuBall();
				}
			}


			//Influence the magnitude of the ball to shoot - only if not follow mode
			if(mouseDown==true){
				// A missing ball enables the ring and then returns, which also skips the release
				// and the powerup countdown for this frame.
				if(thrown==null){
					if(tempAimAssist!=null){
						tempAimAssist.GetComponent<RingScript>().enabled=true;
					}
					return;
				}

				if(tempAimAssist!=null){
					// This is the squared world distance from the ball to the pointer, which is
					// divided by 40 squared to get the lerp factor.
					float influence = (Camera.main.ScreenToWorldPoint(Input.mousePosition)-thrown.transform.position).sqrMagnitude;
					Vector3 newScale = tempAimAssist.transform.localScale;
					float val1=0.5f;
					float val2=1.6f;

					if(POWERUP_STATUS==POWERUP_SUPERAIM){
						val1=aim_length_powerup_min;
						val2=aim_length_powerup;
					}

					// At a distance of 20 units: 400/1600 = 0.25, so x = 0.5 + 0.25 × 1.1 = 0.775
					// (or 2.75 under superaim). Mathf.Lerp clamps the factor, so beyond 40 units
					// the scale stays at its maximum.
					newScale.x = Mathf.Lerp(val1, val2, influence/40/40);//40
					tempAimAssist.transform.localScale=newScale;
				}
			}

			//#############SWIPE_END###############
			if(Input.GetMouseButtonUp(0) && mouseDown==true && ballAmountCurrent > 0){
				if(thrown==null){//if thrown has been destroyed, because to close to sight
					return;
				}

				// Straight up is the default for follow balls, for missing rings and for releases
				// close to the ball.
				Vector3 swipeDir = new Vector3(0,1,0);

				if(POWERUP_STATUS!=POWERUP_FOLLOWBALL){
					if(tempAimAssist!=null){
						fingerPosUp = Input.mousePosition;
						Vector3 upVector = Camera.main.ScreenToWorldPoint(fingerPosUp);
						upVector.z = 0;
						// The squared threshold of 0.4 is about 0.63 world units; the direction
						// runs from the ring's first child to its second child.
						if((upVector-tempAimAssist.transform.position).sqrMagnitude>=0.4f){ //if too close to ball, keep shooting straight up
							swipeDir = (tempAimAssist.transform.GetChild(1).position-tempAimAssist.transform.GetChild(0).position).normalized;
						}
					}
				}

				if(POWERUP_STATUS==POWERUP_NOPOWERUP || POWERUP_STATUS==POWERUP_DETONATION || POWERUP_STATUS==POWERUP_SUPERAIM || POWERUP_STATUS==POWERUP_SPEEDBALL){ //NORMALPOWERUP
					//#normalpowerup
					addForceToBall(swipeDir);

					if(POWERUP_STATUS==POWERUP_NOPOWERUP){
						SoundGenerator.playSound(SoundGenerator.BALLSHOOT);
					} else {//PLAY_POWERUP_SOUND!
						SoundGenerator.playSound(SoundGenerator.BALLSHOOTPOWERUP);
						//only for speedball
						try{
							// Child 2 is switched on for every powered state in this group; balls
							// without that child only log.
							thrown.transform.GetChild(2).gameObject.SetActive(true);
						}catch{
							Debug.Log("Dev: Out of bounds error, SwipeInput 514");
						}
					}

				} else if(POWERUP_STATUS==POWERUP_DOUBLEBALL){

					// Each ball of the pair receives the full throw_speed; the speedball
					// multiplier does not apply here.
					Rigidbody2D[] balls = thrown.transform.GetComponentsInChildren<Rigidbody2D>();

					foreach(Rigidbody2D ball in balls){
						//Add Force!
						ball.GetComponent<Rigidbody2D>().AddForce(swipeDir*throw_speed);
					}

					SoundGenerator.playSound(SoundGenerator.BALLSHOOTPOWERUP);

				} else if(POWERUP_STATUS==POWERUP_GIANTBALL){
					addForceToBall(swipeDir);
					thrown.transform.GetChild(2).gameObject.SetActive(true);
					SoundGenerator.playSound(SoundGenerator.BALLSHOOTPOWERUP);
				} else if(POWERUP_STATUS==POWERUP_FOLLOWBALL){

				}


				if(tempAimAssist!=null){
					// Powered throws set RingScript's increaseValue to 0.22, while plain throws
					// keep whatever value RingScript already has.
					if(POWERUP_STATUS!=POWERUP_FOLLOWBALL && POWERUP_STATUS!=POWERUP_NOPOWERUP){
						tempAimAssist.GetComponent<RingScript>().increaseValue=0.22f;
					}
					tempAimAssist.GetComponent<RingScript>().enabled=true;
				}

				// With 7 balls, the first throw fades bullets[6] and the seventh fades bullets[0],
				// after which the reload starts.
				ballAmountCurrent--;
				bullets[ballAmountCurrent].GetComponent<Animator>().Play("bullet_fade_out");

				if(ballAmountCurrent==0){
					reloadingText.GetComponent<Animator>().Play("fade_in");
					reloadingWarning.GetComponent<Animator>().Play("fade_in");
					StartCoroutine(Reload());
					// Enables the empty-magazine tap warning while Reload runs.
					tapped=true;
				}

				mouseDown=false;
				// Clears the press state so the next throw needs a new press.
				swipeDuration=0f;	
			}

			//#####SWIPE_END######

			if(POWERUP_STATUS!=POWERUP_NOPOWERUP){
				// The countdown runs only on frames that reach this point, so it pauses during the
				// early returns above.
				poweruptime -= Time.deltaTime;
				GameObject powerbar = GameObject.Find("PowerUpBar");
				// The bar width goes from 20 to 0; with 4 of 10 seconds left, the width is 8.
				powerbar.transform.localScale= new Vector3(Mathf.Lerp(0,20,poweruptime/POWERUP_TIME),2f,1);

				if(poweruptime <= 0){
					// On expiry the powerup is cleared and the timer refilled, which leaves
					// poweruptime ready for the next setPowerUpMode.
					POWERUP_STATUS=POWERUP_NOPOWERUP;
					poweruptime=POWERUP_TIME;
					SoundGenerator.playSound(SoundGenerator.ZISCHAUS);

					powerbar.GetComponent<SpriteRenderer>().enabled=false;
					GameObject.Find("PowerUpNameText").GetComponent<MeshRenderer>().enabled=false;
					GameObject.Find("PowerUpNameText").GetComponent<Animator>().enabled=true;
				}
			}

		}
	}

	/// <summary>
	/// Restores tapped after tappedTime; the warning fades out only if a reload has already
	/// refilled the magazine.
	/// </summary>
	IEnumerator ReloadTapped(){
		SoundGenerator.playSound(SoundGenerator.RELOAD_TAP);
		yield return new WaitForSeconds(tappedTime);
		tapped=true;
		if(ballAmountCurrent>0){
			reloadingWarning.GetComponent<Animator>().Play("fade_out");
		}
	}

	/// <summary>
	/// After the wait, all bullet icons fade back in and the count returns to ballAmountMAX,
	/// regardless of how many balls remain.
	/// </summary>
	IEnumerator Reload(){
		yield return new WaitForSeconds(reloadWaitingTime);
		foreach(GameObject bullet in bullets){
			bullet.GetComponent<Animator>().Play("bullet_fade_in");
		}
		ballAmountCurrent=ballAmountMAX;
		reloadingText.GetComponent<Animator>().Play("fade_out");
		reloadingWarning.GetComponent<Animator>().Play("fade_out");
	}

	/// <summary>
	/// Applies throw_speed along throwDir, doubled for speedball (350 becomes 700), and does
	/// nothing if the ball or its Rigidbody2D is absent.
	/// </summary>
	void addForceToBall(Vector3 throwDir){
		if(thrown!=null && thrown.GetComponent<Rigidbody2D>()!=null){
			//BALL SPEED WITH POWERUP
			if(POWERUP_STATUS==POWERUP_SPEEDBALL){
				speed_ball_value = 2;
			} else {
				speed_ball_value=1;
			}

			thrown.GetComponent<Rigidbody2D>().AddForce(throwDir*throw_speed*speed_ball_value);
		}
	}

	//ObstacleFinder with gameobjects origin
	GameObject FindClosestObstacle(Vector3 ballOrigin) {
		// A linear scan of every "Obstacle"-tagged object by squared distance, returning null when
		// none exist; Debug.Log prints each new closest distance.
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Obstacle");
		GameObject closest = null;
		float distance = Mathf.Infinity;

		foreach (GameObject go in gos){
			Vector3 diff = go.transform.position - ballOrigin;
			float curDistance = diff.sqrMagnitude;
			if (curDistance < distance) {
				Debug.Log(curDistance);
				closest = go;
				distance = curDistance;
			}
		}
		return closest;    
	}

	//ObstacleFinder with td ballOrigin. If ball origin is too close, return true for not spawning the ball (because infinit loop in add force)
	bool FindClosestObstacleAndCheckIfTooClose(Vector3 ballOrigin) {
		// Measures to the closest point of the first child's PolygonCollider2D bounds when there
		// is one, otherwise to the object's position; each non-"glow" obstacle needs at least one
		// child.
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Obstacle");
		GameObject closest = null;
		float distance = Mathf.Infinity;

		foreach (GameObject go in gos){

			if(go.name.Contains("glow")){ //catch glow obstacles (for example), because they have just a polygoncollider as second child
				continue;
			}

			Vector3 diff= new Vector3(0,0,0);

			if(go.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>()==null){
				diff = go.transform.position - ballOrigin;
			} else {
				diff= go.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().bounds.ClosestPoint(ballOrigin)-ballOrigin;
			}
			float curDistance = diff.sqrMagnitude;
			if (curDistance < distance) {
				closest = go;
				distance = curDistance;
			}
		}

		// The limit of 6.5 is squared, about 2.55 units: a closest point 2 units away gives 4 and
		// returns true, and with no obstacles the distance stays infinite and the method returns
		// false.
		if(distance < 6.5){
			// The sound, sign and muzzle appear only when the closest obstacle has a polygon
			// collider, but the press is rejected either way.
			if(closest!=null && closest.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>()!=null){
				SoundGenerator.playSound(SoundGenerator.RELOAD_TAP);

				Instantiate(too_close_sign, closest.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().bounds.ClosestPoint(ballOrigin), Quaternion.identity);
				Instantiate(muzzle, closest.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().bounds.ClosestPoint(ballOrigin), Quaternion.identity);
			}

			return true;
		}
		return false;    
	}


	/// <summary>
	/// mode is used directly as an index into powerup_names, so that array must cover every powerup
	/// code.
	/// </summary>
	public void setPowerUpMode(int mode){
		GameObject powerbar = GameObject.Find("PowerUpBar");
		powerbar.GetComponent<SpriteRenderer>().enabled=true;


		//Instantiate flash
		Instantiate(flashIn,GameObject.Find("powerup_middle_position").transform.position,Quaternion.identity);

		// Only a replaced powerup gets its timer restarted here; from no powerup, poweruptime is
		// already full from the last expiry reset or the initializer.
		if(POWERUP_STATUS!=POWERUP_NOPOWERUP){
			poweruptime=POWERUP_TIME;
		}
		POWERUP_STATUS=mode;

		GameObject.Find("PowerUpNameText").GetComponent<TextMesh>().text=powerup_names[POWERUP_STATUS];
		GameObject.Find("PowerUpNameText").GetComponent<MeshRenderer>().enabled=true;
		GameObject.Find("PowerUpNameText").GetComponent<Animator>().enabled=true;
	}




	/// <summary>
	/// There is no upper bound on the added count.
	/// </summary>
	public static void addBalls(int num){
		numberOfBalls+=num;
	}

	/// <summary>
	/// The count is clamped at zero before checkGameOver runs.
	/// </summary>
	public static void removeBalls(int num){
		numberOfBalls-=num;
		if(numberOfBalls<0){
			numberOfBalls=0;
		}
		checkGameOver();
	}

	public static void checkGameOver(){
		if(numberOfBalls<=0){
		}
	}

}
