/*
 * A collectible coin: when an object whose name contains "ammu_ball" hits it, it turns off its
 * collider, plays sounds and staggered sparkles, then each frame moves its parent toward
 * targetCoin. On arrival it adds coinValue to the coins fund, spawns a vanish effect, refreshes
 * the coin display and destroys the parent.
 */
using UnityEngine;
using System.Collections;

public class CoinScript : MonoBehaviour {
    public bool activated = false;
    public static string COIN_PREFS = "coins";
    public GameObject targetCoin;
    public GameObject coinVanish;
    public GameObject coinVanishSparkle;
    float maxDistanceDelta = 0.85f;
    private float minimumDistanceDelta = 0.45f;
    private float maxDistanceDeltaDecrease = 0.002f;
    public int coinValue = 1;

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update () {
        if (activated) {
            // The step shrinks by 0.002 per frame from 0.85 down to about 0.45, which takes about
            // 200 frames.
            gameObject.transform.parent.position = Vector3.MoveTowards(gameObject.transform.parent.position, targetCoin.transform.position, maxDistanceDelta);
            if (maxDistanceDelta > minimumDistanceDelta) {
                maxDistanceDelta -= maxDistanceDeltaDecrease;
            }
            // MoveTowards returns the target once it is within one step, so this test holds only
            // when the parent already sits on the target.
            if (gameObject.transform.parent.position == Vector3.MoveTowards(gameObject.transform.parent.position, targetCoin.transform.position, maxDistanceDelta)) {
                GameObject.Find("CoinCamera").GetComponent<Animation>().Play();
                GameObject.Find("CoinSparkle").GetComponent<Animation>().Play();
                SIS.DBManager.IncreaseFunds(CoinScript.COIN_PREFS, coinValue);
                    Instantiate(coinVanish, gameObject.transform.parent.position, Quaternion.identity);

                Score.refreshCoinAmount();
                Destroy(gameObject.transform.parent.gameObject);
            }
        }
	}
    void OnCollisionEnter2D(Collision2D other){
        if(other.gameObject.name.Contains("ammu_ball")){
            // The activated flag and the disabled collider keep later hits from repeating the
            // reward.
            if (!activated) {
                activated = true;
                GetComponent<PolygonCollider2D>().enabled = false;
                SoundGenerator.playSound(SoundGenerator.BUBBLE);
                SoundGenerator.playSound(SoundGenerator.COINKH);
                coinVanishSparkle.transform.position = gameObject.transform.position;
                for (int h = 0; h < coinVanishSparkle.transform.childCount; h++) {
                    StartCoroutine(SingleSparkle(coinVanishSparkle.transform.GetChild(h)));
                }
            }
        }

    }

    /// <summary>
    /// Each sparkle child starts after its own random delay of 0 to 0.15 s.
    /// </summary>
    IEnumerator SingleSparkle(Transform go){
        yield return new WaitForSeconds(Random.Range(0, 0.15f));
        go.GetComponent<Animation>().Play();
    }
}
