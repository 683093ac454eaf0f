/*
 * Stores an on/off flag in PlayerPrefs under prefsString and shows the matching sprite. The flag
 * is read with standardOnOrOff as the default when the key is missing, and only the value 1 counts
 * as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButtonScript : MonoBehaviour {

	public Sprite on;
	public Sprite off;
	public string prefsString;
	public int standardOnOrOff = 1;
	
	void Start () {
		setSprite ();
	}

	/// <summary>
	/// Returns early when the object has no Image, so the flag is still read and written but
	/// nothing is drawn.
	/// </summary>
	void setSprite(){

		if (gameObject.GetComponent<Image>() == null) {
			return;
		}

		if (PlayerPrefs.GetInt(prefsString, standardOnOrOff) == 1) {
			gameObject.GetComponent<Image>().sprite = on;

		} else {
			gameObject.GetComponent<Image>().sprite = off;
		}
	}

	public void buttonPressed(){
		SoundGenerator.playSound(SoundGenerator.MENU);

		// Pressing writes the opposite value; any stored value other than 1 becomes 1.
		if (PlayerPrefs.GetInt (prefsString, standardOnOrOff) == 1) {
	
			PlayerPrefs.SetInt(prefsString, 0);
		
		} else {

			PlayerPrefs.SetInt(prefsString, 1);

		}

		setSprite ();
	}

	/// <summary>
	/// Uses the stored flag to turn the MKGlow component on the MainCamera object on or off.
	/// </summary>
	public void OnlyHQButton(){

		if (PlayerPrefs.GetInt (prefsString, standardOnOrOff) == 1) {
			
			GameObject.Find ("MainCamera").GetComponent<MKGlowSystem.MKGlow> ().enabled = true;
			
		} else {
			
			GameObject.Find ("MainCamera").GetComponent<MKGlowSystem.MKGlow> ().enabled = false;
		}
	}
}
