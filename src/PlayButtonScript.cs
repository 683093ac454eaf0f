using UnityEngine;

public class PlayButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void playButtonArrived(){
		// With no time argument, Play does not restart the state if it is already playing.
		gameObject.GetComponent<Animator>().Play("playbutton");
	}
}
