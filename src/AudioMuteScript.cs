using UnityEngine;

/// <summary>
/// The pref keys of the sound and music switches. The menu's ToggleButtonScripts write them and
/// SoundGenerator reads them; 1 means on.
/// </summary>
public class AudioMuteScript : MonoBehaviour {

	public static string SOUND_ON = "SOUND_ON";
	public static string MUSIC_ON = "MUSIC_ON";
}
