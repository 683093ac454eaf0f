using UnityEngine;

/// <summary>
/// Sets up the running challenge once per round, on the scene's ChallengeOneUp object. A challenge
/// stays on across rounds with its progress in prefs until it is completed; then a new one is
/// picked. ObstacleScript counts challenge 2 (long shots) and 3 (no-wall shots), so only those are
/// picked.
/// </summary>
public class ChallengeScript : MonoBehaviour {

	public static string PREFS_CHALLENGE_ON = "PREFS_CHALLENGE_ON";
	public static string PREFS_ACT_CHALLENGE_NUMBER = "PREFS_ACT_CHALLENGE_NUMBER";
	public static string PREFS_ACT_REACHED_NUMBER = "PREFS_ACT_REACHED_NUMBER";
	public static string[] CHALLENGE_NAMES = {"", "", "LONG SHOTS", "NO WALL SHOTS"};
	public static int[] amounts = {0, 0, 5, 5};
	public static int ACT_CHALLENGE_NUMBER = -1;
	public static int ACT_AMOUNT;
	public static int ACT_MAX_AMOUNT;

	void Start () {
		if (PlayerPrefs.GetInt(PREFS_CHALLENGE_ON, 0) == 1) {
			ACT_CHALLENGE_NUMBER = PlayerPrefs.GetInt(PREFS_ACT_CHALLENGE_NUMBER, 2);
			ACT_AMOUNT = PlayerPrefs.GetInt(PREFS_ACT_REACHED_NUMBER, 0);
		} else {
			ACT_CHALLENGE_NUMBER = Random.Range(2, 4);
			ACT_AMOUNT = 0;
			PlayerPrefs.SetInt(PREFS_CHALLENGE_ON, 1);
			PlayerPrefs.SetInt(PREFS_ACT_CHALLENGE_NUMBER, ACT_CHALLENGE_NUMBER);
		}
		ACT_MAX_AMOUNT = amounts[ACT_CHALLENGE_NUMBER];
	}

	public static void addAmount(){
		ACT_AMOUNT++;
	}

	/// <summary>
	/// Ends the challenge; the next round picks a new one.
	/// </summary>
	public static void switchOffChallenge(){
		ACT_CHALLENGE_NUMBER = -1;
		PlayerPrefs.SetInt(PREFS_CHALLENGE_ON, 0);
	}
}
