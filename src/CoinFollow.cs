/*
 * Moves a thrown coin onto the shop button: once its ThrowMe reports triggered, it waits
 * delayTime, makes its body kinematic and steps toward ButtonShop each frame. Within 0.01 units it
 * replays the button's pound animation, plays a sound and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class CoinFollow : MonoBehaviour {
    private bool startFollowing;
    private float delayTime;
    private GameObject target;

	void Start () {
        target = GameObject.Find("ButtonShop");
	}
	
	void Update () {
        if (!startFollowing && GetComponent<ThrowMe>().triggered) {
            StartCoroutine(startFollow());
        }
        if (startFollowing) {
            // A 30-unit step per frame makes the coin reach the button almost at once.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 30f);
            if ((transform.position - target.transform.position).magnitude <= 0.01) {
                target.GetComponent<Animator>().Play("shop_pound", -1, 0);
                SoundGenerator.playSound(SoundGenerator.BUBBLE);
                gameObject.SetActive(false);
            }
        }
	}

    IEnumerator startFollow() {
        yield return new WaitForSeconds(delayTime);
        startFollowing = true;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
}
