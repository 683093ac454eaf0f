/*
 * Handles a brick obstacle. On start it may tint itself from the shared palette and caches scene
 * objects used as templates; the first brick of a session also moves the break tutorial next to
 * itself. On its first hit by an object whose name contains "ammu", it spawns an explosion and, in
 * high quality mode, a pooled particle burst in its own color. It also counts long-shot and
 * no-wall-shot progress through ChallengeScript and awards coins once the goal is met.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ObstacleScript : MonoBehaviour {

	public GameObject detonationObject;
	public GameObject muzzleObject;
	public bool setRandomColorOnInstantiation = true;
	public static string PARTICLE_POOL = "Particle";
	private bool detonationActivated = false;
	private GameObject explosion;
	public bool mesh = false;
	private static float c = 255f;

	/// <summary>
	/// Eight colors; Random.Range with an int upper bound excludes it, so every entry can be
	/// picked.
	/// </summary>
	public static Color[] colors = {new Color(255f / c, 110f / c, 0f / c, 1.0f), new Color(255f / c, 255f / c, 0f / c, 1.0f), new Color(0f / c, 120f / c, 0f / c, 1.0f), new Color(0f / c, 255f / c, 0f / c, 1.0f), new Color(14f / c, 80f / c, 255f / c, 1.0f), new Color(190f / c, 0f / c, 255f / c, 1.0f), new Color(255f / c, 84f / c, 255f / c, 1.0f), new Color(212f / c, 84f / c, 30f / c, 1.0f)};
	
	public bool explosionDone = false;
	public static bool firstBrick = true;
	private bool longShotChecked = false;
	private GameObject longShotText;
	private GameObject noWallShotText;
	private GameObject challengeOneUp;
	private GameObject coin;
	private GameObject textBiggerAndFadeOut;

	void Start(){
		if (setRandomColorOnInstantiation) {
			if(mesh){
                gameObject.GetComponent<Destructible2D.D2dDestructible>().Color = colors[Random.Range(0, colors.Length)];
			}
			else{
				GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
			}
		}
		// The scene's BrickExplosion, found by name, is the template cloned on each hit.
		explosion = GameObject.Find("BrickExplosion");

		if (firstBrick) {
			Debug.Log("FIRST BRICK");
			GameObject tut = GameObject.Find("Tutorial_break");
			Vector3 tutPos = gameObject.transform.position;
			// Clamped so the tutorial hint stays within x 0.3–8.8, one unit above the brick.
			tutPos.x = Mathf.Clamp(tutPos.x, 0.3f, 8.8f);
			tutPos.y = tutPos.y+1.0f;
			tut.transform.position = tutPos;
			firstBrick = false;
		}
		longShotText = GameObject.Find("LongShotText");
		noWallShotText = GameObject.Find("NoWallShotText");
		challengeOneUp = GameObject.Find("ChallengeOneUp");
		textBiggerAndFadeOut = GameObject.Find("ChallengeCompletedText");

		coin = GameObject.Find("Coin");
	}

	/// <summary>
	/// Rebuilds every DynamicLight on objects tagged Light; tagged objects without the component
	/// are skipped.
	/// </summary>
	public static void updateLight(){
		GameObject[] lights = GameObject.FindGameObjectsWithTag("Light");
		for(int i = 0; i<lights.Length; i++){
			if(lights[i].GetComponent<DynamicLight>() != null){
				lights[i].GetComponent<DynamicLight>().Rebuild();
			}
		}
	}
 
 	void OnCollisionEnter2D(Collision2D coll){
		// explosionDone limits the explosion and particles to the first qualifying hit on this
		// brick.
		if (!explosionDone && coll.gameObject.name.Contains("ammu")) {
			GameObject g = Instantiate(explosion, coll.gameObject.transform.position, Quaternion.identity);
			Color col = Color.white;
			if(mesh){
				col = gameObject.GetComponent<Destructible2D.D2dDestructible>().Color;
			}
			else{
				col = GetComponent<SpriteRenderer>().color;
			}
			g.GetComponent<SpriteRenderer>().color = col;
			g.GetComponent<RingScript>().enabled = true;
			explosionDone = true;
            if (PlayerPrefs.GetInt("HQ", 1) == 1){ 
                // Particles come from the PoolManager pool named by PARTICLE_POOL, so reset and
                // startCoroutine replay a recycled instance before its children are tinted to the
                // brick color.
                Transform t = PoolManager.Pools[PARTICLE_POOL].Spawn(muzzleObject.transform);
                t.position = coll.gameObject.transform.position;
                t.rotation = Quaternion.identity;
                t.gameObject.layer = LayerMask.NameToLayer("Default");
                t.gameObject.GetComponent<MuzzleScript>().reset();
                t.gameObject.GetComponent<RingScript>().startCoroutine();
                foreach (SpriteRenderer sr in t.gameObject.transform.GetComponentsInChildren<SpriteRenderer>()) {
                    sr.color = col;
                }
            }
		}
		if (SwipeInput.POWERUP_STATUS == SwipeInput.POWERUP_DETONATION && !detonationActivated) {
			SoundGenerator.playSound(SoundGenerator.RANDOM_BONUS);
			detonationActivated = true;
				}
		// Any exception in the challenge checks, for example from a missing AmmuBall component, is
		// caught and logged, so the component is still disabled below.
		try{
		// Runs once per brick, on its first ammu hit, whether or not that shot qualifies; it
		// counts only while challenge 2 is active.
		if (!longShotChecked && coll.gameObject.name.Contains("ammu")){
			if(coll.gameObject.GetComponent<AmmuBall>().longShotDone() && ChallengeScript.ACT_CHALLENGE_NUMBER == 2){
				executeChallengeCheck();
				spawnShotText(DestroyMe.POOL_AMMU, coll.gameObject.transform.position, longShotText.transform);
			}
			longShotChecked = true;
		}
		
		// This check has no once-only flag; it counts for challenge 3, and the text appears 0.1 s
		// later at the brick's position, not the ball's.
		if (coll.gameObject.name.Contains("ammu") && coll.gameObject.GetComponent<AmmuBall>().noWallShotDone()){
			float spawnShotTextLaterDelay = 0.1f;
			if(ChallengeScript.ACT_CHALLENGE_NUMBER == 3){
				executeChallengeCheck();
				StartCoroutine(SpawnShotTextLater(spawnShotTextLaterDelay, coll));
			}
		}
		}
		catch{
			Debug.LogError("Sam: ObstacleScript Line 158, NullPointerException");
		}
		this.enabled = false;
	}

	IEnumerator SpawnShotTextLater(float delay, Collision2D coll) {
		yield return new WaitForSeconds(delay);
		spawnShotText(DestroyMe.POOL_AMMU, gameObject.transform.position, noWallShotText.transform);
	}

	private void spawnShotText(string poolName, Vector3 position, Transform textObj){
		Transform t = PoolManager.Pools[poolName].Spawn(textObj);
		t.position = position;
		t.rotation = Quaternion.identity;
		t.gameObject.layer = LayerMask.NameToLayer("Player");
	}

	/// <summary>
	/// Adds one to the active challenge and shows an "n/max" popup 1.5 units above the brick, using
	/// a copy of ChallengeOneUp with its ChallengeScript removed. When ACT_AMOUNT reaches
	/// ACT_MAX_AMOUNT, it ends the challenge and pays out.
	/// </summary>
	private void executeChallengeCheck(){
		ChallengeScript.addAmount();
		Vector3 pos = transform.position;
		pos.y += 1.5f;
		GameObject oneUp = Instantiate(challengeOneUp, pos, Quaternion.identity);
		Destroy(oneUp.GetComponent<ChallengeScript>());
		oneUp.GetComponent<TextMesh>().text = ChallengeScript.ACT_AMOUNT+"/"+ChallengeScript.ACT_MAX_AMOUNT;
		oneUp.GetComponent<DestroyMeFadeOutText>().enabled = true;
		if (ChallengeScript.ACT_AMOUNT >= ChallengeScript.ACT_MAX_AMOUNT) {
			ChallengeScript.switchOffChallenge();
			BirdMovement.challengeCompleted = true;
			SoundGenerator.playSound(SoundGenerator.KH1);

			Vector3 pos2 = transform.position;
			// Centers the completion text horizontally on screen, 9 units above the brick.
			pos2.x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.5f, 0, 0)).x;
			pos2.y += 9.0f;
			GameObject completedText = Instantiate(textBiggerAndFadeOut, pos2, Quaternion.identity);
			completedText.GetComponent<Animator>().enabled = true;
			completedText.GetComponent<DestroyMe>().enabled = true;
			completedText.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
			// The int upper bound is exclusive, so the reward is 20–41 coins.
			int amount = Random.Range(20, 42);
			completedText.GetComponent<TextMesh>().text = "CHALLENGE\nCOMPLETED\n"+amount+" COINS";
			// Five coins burst around the brick, each offset by -1 to 3 on both axes; only the
			// last carries the reward, the rest are worth 0, and their colliders are disabled.
			for(int i = 0; i<5; i++){
				Vector3 pos_ = transform.position;
				pos_.x = pos_.x+Random.value-Random.value+Random.value*2.0f;
				pos_.y = pos_.y+Random.value-Random.value+Random.value*2.0f;
				GameObject newCoin = Instantiate(coin, pos_ , Quaternion.identity);
				newCoin.transform.GetChild(0).GetComponent<CoinScript>().coinValue = 0;
				if(i == 4){
					newCoin.transform.GetChild(0).GetComponent<CoinScript>().coinValue = amount;
				}
				newCoin.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
				newCoin.transform.GetChild(0).GetComponent<CoinScript>().activated = true;
				newCoin.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false; 
			}
		}
	}
}
