/*
 * Plays and stops sounds through static calls that take an id, which indexes the AudioSource
 * components on the host object in their component order. Start collects those sources and reads
 * the sound and music switches from PlayerPrefs. refreshSoundGeneratorSettings can be called again
 * whenever the switches change. TRACK is the only id governed by the music switch; every other id
 * follows the sound switch.
 */
using UnityEngine;

public class SoundGenerator : MonoBehaviour {

    //0 glass sounds
	public static int minGlassId = 0;
	public static int GLASS0  = 0;
	public static int maxGlassId = 4;
	public static int GLASS1  = 1;
	public static int GLASS2  = 2;
	public static int GLASS3  = 3;
	public static int GLASS4  = 4;
	
	public static int minLaserId = 5;
	public static int LASER0 = 5;
	public static int maxLaserId = 7;
	public static int LASER1 = 6;
	public static int LASER2 = 7;

	public static int STARTGAME = 8;
	public static int MENU = 9;
	public static int SHINYRING = 10;
	public static int TRACK = 11;
	public static int SPEEDSTART = 12;
	public static int GAMEOVER = 13;
	public static int BUBBLE = 14;
	public static int BUBBLEMULTIPLE = 15;
	
	public static int KH1 = 16;
	public static int RANDOM_BONUS = 17;
	public static int COINKH = 18;
	
	public static int POWERUP_START = 19;
	public static int RELOAD_TAP = 20;
	public static int STARTGAME2 = 21;
	public static int BALLSHOOT = 22;
	public static int BALLSHOOTPOWERUP = 23;
	
	public static int ZISCHAUS = 24;
	public static int JUMP = 25;
	public static int HIGHSCORE = 26;
	public static int BONE = 27;
	public static int FLAP = 28;

	public static bool sound_on = true;
	public static bool music_on = true;

    public static AudioSource[] sounds;
	
	public static void refreshSoundGeneratorSettings() 
	{
		// A missing key counts as on, because the default value is 1.
		if(PlayerPrefs.GetInt(AudioMuteScript.SOUND_ON, 1) == 1) sound_on = true;
		else sound_on = false;
		if(PlayerPrefs.GetInt(AudioMuteScript.MUSIC_ON, 1) == 1) { music_on = true;  }
		else { music_on = false; stopSound(SoundGenerator.TRACK); }
	}

    // Use this for initialization
    void Start () {
        sounds = gameObject.GetComponents<AudioSource>();
		refreshSoundGeneratorSettings();
    }

	public static void stopSound( int soundID )
	{
		sounds[soundID].Stop();
	}

    public static void playSound( int soundID )
    {
		if( sounds[soundID] != null )
		{
			if( soundID == TRACK )
			{
				if(music_on)
				{
					// The track restarts from its beginning each time instead of resuming.
					sounds[soundID].time = 0.0f;
					sounds[soundID].Play();
				}
			}
			else 
			{
				if(sound_on) sounds[soundID].Play();
			}
		}
    }
    
}
