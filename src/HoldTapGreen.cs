/*
 * Drives a hold-and-release tutorial prompt: holding the primary button turns the hold text green,
 * and releasing turns the release text green and resets the hold text to (255,178,0). After five
 * seconds the prompt objects deactivate.
 */
using UnityEngine;
using System.Collections;

public class HoldTapGreen : MonoBehaviour {

	public GameObject holdTap;
	public GameObject releaseTap;
	public GameObject finger;
	// Use this for initialization
	void Start () {
		StartCoroutine (ClearTutorialIngameObjects());
	}

	IEnumerator ClearTutorialIngameObjects(){
		yield return new WaitForSeconds(5.0f);
		releaseTap.SetActive (false);
		finger.SetActive (false);
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
				}
				
		if (Input.GetMouseButton (0)) {
						holdTap.GetComponent<TextMesh>().color = Color.green;
				}
		if (Input.GetMouseButtonUp (0)) {
						releaseTap.GetComponent<TextMesh>().color = Color.green;
			holdTap.GetComponent<TextMesh>().color = new Color(255.0f/255.0f, 178.0f/255.0f, 0.0f/255.0f, 1.0f);
				}


	}
}
