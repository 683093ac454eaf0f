/*
 * Launches its object once at Start with a random force whose x and y magnitudes fall in
 * [minThrowSpeed, maxThrowSpeed) with random signs, optionally after a random rescale, and sets
 * triggered after 1.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class ThrowMe : MonoBehaviour {

	public int minThrowSpeed = 500;
	public int maxThrowSpeed = 650;
	public float randomMaxSize = 0.19f;
	public bool onlyThrowUp = false; //AVOID POWERUPS
	public bool randomSize = false;
	public bool triggered = false;
	// Use this for initialization
	void Start () {
		if(randomSize == true){
			// Gives a size from 0.05 to randomMaxSize + 0.05, which is 0.24 with the default.
			float size = Random.value*randomMaxSize+0.05f;

			Vector3 r_size = new Vector3(size,size,size);
			transform.localScale=r_size;
		}
		throwObject ();
	}

	public void throwObject(){
		StartCoroutine ("ThrowIt");
	}

	IEnumerator ThrowIt() {
		int xVal = randomPlusMinusInterval(minThrowSpeed,maxThrowSpeed);

		//Avoid throw against left wall when only upper
		if(onlyThrowUp && Random.Range(0,2)==0){
			xVal*=-1;
		}

		gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(xVal,randomPlusMinusInterval(minThrowSpeed,maxThrowSpeed)));
        yield return new WaitForSeconds(1.4f);
        triggered=true;
    }
	public int randomPlusMinusInterval(int min,int max){

		// The integer Random.Range excludes its upper bound, making this a fair coin flip; the
		// magnitude is likewise below max.
		if(Random.Range(0,2)==0 || onlyThrowUp == true){
			return Random.Range(min,max);
		} else {
			return (Random.Range(min,max)*-1);
		}

	}
}
