/*
 * Rearms a pooled muzzle effect: it makes the sprite fully opaque and, for each child, moves it to
 * local (0,0,10), throws it again and restarts its RingScript coroutine.
 */
using UnityEngine;

public class MuzzleScript : MonoBehaviour {

	public void reset(){
		for (int i = 0; i<transform.childCount; i++) {
			transform.GetChild(i).localPosition = new Vector3(0.0f, 0.0f, 10.0f);
			Color col = gameObject.GetComponent<SpriteRenderer>().color;
			col.a = 1.0f;
			gameObject.GetComponent<SpriteRenderer>().color = col;
			transform.GetChild(i).GetComponent<ThrowMe>().throwObject();
			transform.GetChild(i).GetComponent<RingScript>().startCoroutine();
		}
	}
}
