/*
 * Turns taps into a jump cycle. A press plays the setup animation, a release plays the jump
 * animation, and jump() applies force, torque and score only when the foot is below the ground
 * point. When the "dub_front" PlayerPrefs value is nonzero, pressing near the tuck button in the
 * air adds a push and extra spin, and the next successful jump scores three points instead of one.
 * The static ACT_POS records the current phase.
 */
using System.Collections;
using UnityEngine;

public class TestJumpscript : MonoBehaviour {

	//boolsetter
	private bool jumpDone = false;
	private bool scoreDone = false;

	//subs
	public GameObject trailObjFast;
	public GameObject trailObjSlow;
	public GameObject score;
	public GameObject tuckButton;

	//foot
	public GameObject footL;

	//point sign
	public GameObject plusPointSign;

	//Highscore
	public GameObject newHighscoreText;

	//confetti
	public GameObject confetti;

	///////////////////////////////

	//statemark
	public static int POS_SETUP = 0;
	public static int POS_JUMP = 1;
	public static int POS_TUCK = 2;
	public static int ACT_POS;

	//Dub Back
	private bool dub_back = false;
	/// <summary>
	/// Stays true from a tuck until jump() consumes it, which blocks a second tuck in the same
	/// jump.
	/// </summary>
	private bool tuck = false;

	void Start () { //hier werden die FSMs initialisiert
		ACT_POS = POS_SETUP;

		// A value of 0 hides TuckButton and leaves dub_back false, so every press just runs setup.
		if (PlayerPrefs.GetInt("dub_front",0)==0) {
			GameObject.Find("TuckButton").SetActive(false);
		} else {
			dub_back=true;
		}
	}

	/// <summary>
	/// Marks the release that follows a tuck press, so that release does not restart the jump
	/// animation while still airborne.
	/// </summary>
	private bool justTuck;

	void Update () {

		if (BirdMovement.gameOver) {
			return;
		}

		if(Input.GetMouseButtonDown (0)){

			if(dub_back){ //Check if dub_back was bought

				Vector2 touchPosWorld = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				touchPosWorld = Camera.main.ScreenToWorldPoint (touchPosWorld);

				Vector2 tuckButtonPos = tuckButton.transform.position;
				// Counts as a tuck only within 2.25 world units of the tuck button.
				if((touchPosWorld-tuckButtonPos).magnitude<2.25){ //dF_tuckposition
					if(tuck){
						return;
					}
					//TUCK!
					GetComponent<Rigidbody2D> ().AddForce(new Vector2(-100.0f,330.0f));

					tuckButton.GetComponent<Animator>().Play("tuckbutton", -1, 0f);

					tuck=true;
					// Spin is multiplied by 4 and clamped to [-200, 1050]; for example, 300
					// becomes 1200 and is clamped to 1050.
					GetComponent<Rigidbody2D> ().angularVelocity = Mathf.Clamp(GetComponent<Rigidbody2D> ().angularVelocity*4, -200, 1050);

					Debug.Log("TUCK");
					ACT_POS = POS_TUCK;

					SoundGenerator.playSound(SoundGenerator.FLAP);

					justTuck=true;

				}else if(tuck){ //if tucked, reset to setup
					setup("testsetup");
				} else { //tap on screen to do a new setup, because finger is up
					setup("testsetup");
				}

			} else {
				//setup on tap
				setup ("testsetup");
			}
		}

		//Decrease rotationspeed during hold
		if (Input.GetMouseButton (0)) {
			// Damping is applied per frame, so it depends on frame rate: after 10 frames the spin
			// is about 0.48 of its start value.
			GetComponent<Rigidbody2D> ().angularVelocity*=0.93f;
		}

		// jumpDone ignores releases for 0.1 seconds after a jump.
		if(Input.GetMouseButtonUp(0) && jumpDone ==false){
			Debug.Log ("Release");

			//Start Throw Animation!
			if(justTuck==false || checkFootOnFloor()){
				// A release after a tuck starts the jump only if the foot is already down;
				// otherwise it just clears justTuck so the next release works normally.
				ACT_POS = POS_JUMP;
				GetComponent<Animator>().Play("testjump2", -1, 0f);
			} else {
				justTuck=false;
			}
		}
	}





	//Changes apply instantly!
	public bool checkFootOnFloor(){

		// The foot counts as on the floor when footRGroundPoint's y is below GroundPoint's y.
		if(GameObject.Find("footRGroundPoint").transform.position.y<GameObject.Find("GroundPoint").transform.position.y){
			return true;
		}

		return false;

	}

	public void setup(string animationName){
		GetComponent<Animator>().Play(animationName, -1, 0f);
		trailObjSlow.GetComponent<TrailRenderer>().sortingOrder=10;

		ACT_POS = POS_SETUP;
	}

	public void jump(){

		if (checkFootOnFloor()) {

			SoundGenerator.playSound(SoundGenerator.JUMP);

			//Changes apply in sequence!
			GetComponent<Rigidbody2D> ().AddForce(new Vector2(-300.0f,750.0f));
			GetComponent<Rigidbody2D> ().AddTorque(2250f);

			footL.GetComponent<Animator> ().Play("foot_bend", -1, 0f);

			// One point is scored always, and two more if the jump follows a tuck.
			Score.AddPoint ();
			if(tuck == true){
				Score.AddPoint();
				Score.AddPoint();
				tuck=false; //nur hier ist tuck wirklich false, denn hier endet der sprung
				plusPointSign.GetComponent<TextMesh>().text="+3";
				plusPointSign.GetComponent<Animator>().Play("pluspointsignBig", -1, 0f);
			} else {
				plusPointSign.GetComponent<TextMesh>().text="+1";
				plusPointSign.GetComponent<Animator>().Play("pluspointsign", -1, 0f);
			}

			//Animation EInblenden
			score.GetComponent<Animation>().Play("coin_50_bigger");
			
			StartCoroutine (ScoreWait());

			StartCoroutine (JumpWait());

			trailObjSlow.GetComponent<TrailRenderer>().sortingOrder=-1;

			Debug.Log ("JUMP");
		}
	}


	IEnumerator JumpWait(){
		jumpDone = true;

		yield return new WaitForSeconds (0.1f);

		jumpDone = false;
	}

	IEnumerator ScoreWait(){
		scoreDone = true;

		yield return new WaitForSeconds (0.1f);

		scoreDone = false;
	}

	public void highscoreShower(){
		confetti.SetActive (true);
		newHighscoreText.SetActive (true);

		SoundGenerator.playSound(SoundGenerator.RANDOM_BONUS);
	}
	
}
