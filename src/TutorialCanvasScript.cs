/*
 * Drives a paged tutorial overlay and a saved "show at start" checkbox. pages and buttons are
 * indexed in parallel, so buttons needs an entry for each page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialCanvasScript : MonoBehaviour {
	
	public GameObject[] pages;
	public GameObject[] buttons;
	public GameObject previousButton;
	public GameObject nextButton;
	public GameObject xButton;
	public GameObject checkShowStart;
	public GameObject bgTut;
	private int actPageNo;
	/// <summary>
	/// Tracks whether the left arrow is showing, so its show animation is not replayed on every
	/// page change.
	/// </summary>
	private bool leftArrowVisible;
	
	// Use this for initialization
	void Start () {
		
		refreshShowStartCheckmark (PlayerPrefs.GetInt ("ShowTutorial", 1));

		hideLeftArrow ();
	}

	public void toggleShowTutorialAtStart(){
		
		// Only the values 0 and 1 are swapped; any other stored value is left as it is.
		int prefsBool = PlayerPrefs.GetInt ("ShowTutorial", 1);
		
		if (prefsBool == 1) {
			
			PlayerPrefs.SetInt ("ShowTutorial", 0);
			
		} else if (prefsBool == 0){
			
			PlayerPrefs.SetInt ("ShowTutorial", 1);
		}

		refreshShowStartCheckmark (PlayerPrefs.GetInt ("ShowTutorial", 1));
	}

	public void refreshShowStartCheckmark (int mode){
	
		// A mode other than 0 or 1 leaves the checkmark unchanged.
		if (mode == 1) {

			checkShowStart.SetActive (true);

		} else if (mode == 0) {

			checkShowStart.SetActive (false);
		}

	}

	/// <summary>
	/// Starts the exit animations, clears BirdMovement.tutorialCanvas_on and plays a menu sound.
	/// The canvas is switched off only after a delay.
	/// </summary>
	public void turnOffTutorialCanvas(){

		bgTut.GetComponent<Animator>().Play ("bg_tut_out", -1, 0f);
		xButton.GetComponent<Animator> ().Play ("previous_pound", -1, 0f);
		pages [actPageNo].GetComponent<Animator> ().Play ("page_slide_out", -1, 0f);
		nextButton.GetComponent<Animator> ().Play ("arrow_right_slide_out", -1, 0f);

		if (leftArrowVisible) {
			
			hideLeftArrow ();
		}

		SoundGenerator.playSound (SoundGenerator.MENU);

		BirdMovement.tutorialCanvas_on = false;

		StartCoroutine (disableTut ());
	}

	IEnumerator disableTut(){
		
		// The 0.45 second wait lets the exit animations play before the object is deactivated.
		yield return new WaitForSeconds (0.45f);
		
		gameObject.SetActive (false);
	}

	public void previousPage(){
		
		previousButton.GetComponent<Animator>().Play("previous_pound", -1 , 0f);
		
		int newPageNo = actPageNo - 1;

		// Going back from page 0 wraps to the last page.
		if (newPageNo < 0) {
			newPageNo = pages.Length - 1;
		}

		activatePage (newPageNo);
	}

	public void nextPage(){
		
		nextButton.GetComponent<Animator>().Play("next_pound", -1 , 0f);

		// Wraps forward with modulo: with 3 pages, page 2 goes to page 0.
		activatePage ((actPageNo + 1)%pages.Length);
	}

	public void hideLeftArrow(){
		
		previousButton.GetComponent<Animator>().Play("previous_tut_leave", -1 , 0f);
		
		leftArrowVisible = false;
		
	}
	
	public void showLeftArrow(){
		
		previousButton.GetComponent<Animator>().Play("previous_tut", -1 , 0f);
		
		leftArrowVisible = true;
	}

	public void showRightArrow(){
		
		nextButton.GetComponent<Animator> ().Play ("next_tut", -1, 0f);
	}

	/// <summary>
	/// Hides every page, then shows page no and selects and animates its matching button.
	/// </summary>
	public void activatePage(int no){
		
		SoundGenerator.playSound (SoundGenerator.MENU);
		
		actPageNo = no;
		
		foreach (GameObject go in pages) {
			go.SetActive (false);
		}
		
		// Page 0 always hides the left arrow. Other pages show it only if it is hidden.
		if (no == 0) {
			
			hideLeftArrow();

		} else {

			if(!leftArrowVisible){
			
				showLeftArrow();
			}
		}
		
		pages [no].SetActive (true);

		buttons [no].GetComponent<Button> ().Select ();
		
		buttons [no].GetComponent<Animation> ().Play ();
		
	}
}
