/*
 * Places a warning sign at the center of any obstacle whose parent touches this trigger.
 */
using UnityEngine;
using System.Collections;

public class WarnScript : MonoBehaviour {

	public GameObject warnSign;
	public static GameObject bottomObstacle;
	private float WAIT_MAX = 1.5f;
	private float wait = 1.5f;

	// Use this for initialization
	void Start () {

	}


	void OnTriggerEnter2D(Collider2D coll){

		// Throws if the collider has no parent transform.
		if(coll.transform.parent.gameObject.tag == "Obstacle"){

			// Each lookup is in its own try, so a missing renderer is skipped silently. If the
			// parent has both renderer types, two signs are spawned.
			try{
				instantiateWarnSign(coll.transform.parent.gameObject.GetComponent<SpriteRenderer>().bounds.center);

			}catch{}

			try{
				instantiateWarnSign(coll.transform.parent.gameObject.GetComponent<MeshRenderer>().bounds.center);
				
			}catch{}
				
				wait = -1;
			}
	}

	/// <summary>
	/// Resets wait to WAIT_MAX after WAIT_MAX seconds.
	/// </summary>
	IEnumerator Wait(){
		
		yield return new WaitForSeconds (WAIT_MAX);
		
		wait = WAIT_MAX;
	}

	private void instantiateWarnSign(Vector3 pos){

		Vector3 newPos = pos;
		// A fixed z places the sign at a set depth.
		newPos.z = 0.18f;

		Instantiate (warnSign, newPos, Quaternion.identity);
	}

}
