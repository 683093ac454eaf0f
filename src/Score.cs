/*
 * Holds the run's score, level counters and highscore in static fields shared across the game.
 * Start resets these fields each time the scene's Score object starts, reads the saved values and
 * finds the text meshes. AddPoint advances the score and level counters and detects the first time
 * the highscore is beaten. That event raises a flag which RenderWOW and saveHighscore read.
 * reportScore submits the highscore to the Social leaderboard.
 */
using UnityEngine;
using SIS;

public class Score : MonoBehaviour
{
    public static string LEADERBOARD_GOOGLE_ID = "YOUR_GOOGLE_LEADERBOARD_ID";
    public static string LEADERBOARD_IOS_ID = "YOUR_IOS_LEADERBOARD_ID";

    public static string PREFS_LASTSCORE = "PREFS_LASTSCORE";
    /// <summary>
    /// LEVEL rises at every multiple of this value, e.g. at scores 10, 20 and 30.
    /// </summary>
    public static int NEXT_LEVEL_INTERVAL = 10;
    public static int LEVEL = 1;
    public static int LEVEL_REACHED_NOTE_INTERVAL = 50;

    /// <summary>
    /// This is set only in Start. AddPoint checks it for null because the static method can run
    /// before that.
    /// </summary>
    private static TextMesh text;
    public static int score;
    public static int lastScore;
    public static int highscore;
    /// <summary>
    /// True once the stored highscore has been passed in the current run.
    /// </summary>
    private static bool showWOW;
    private static bool firstPipe = false;
    private static int soundNo;
    public static GameObject oscarFall;
    private static TextMesh coinText;
    public static int LEVEL_REACHED_NOTE;

    public static void addLevel()
    {
        LEVEL++;
    }

    public static int GetScore()
    {
        return score;
    }

    private bool highscoreSubmitted = false;

    public static bool AddPoint()
    {
        score++;
        if (text != null)
        {
            text.text = "" + score;
        }

        // With the default values, a score of 50 raises both LEVEL and LEVEL_REACHED_NOTE.
        if ((score % NEXT_LEVEL_INTERVAL) == 0)
        {
            Score.addLevel();
        }

        if ((score % LEVEL_REACHED_NOTE_INTERVAL) == 0)
        {
            LEVEL_REACHED_NOTE++;
        }

        // Only the first point above the old highscore shows the notice, plays the sounds and
        // returns true. Later points just raise highscore silently.
        if (score > highscore)
        {
            if (!showWOW)
            {
                GameObject.Find("Global_CTRL").GetComponent<TestJumpscript>().highscoreShower();
                showWOW = true;
                SoundGenerator.playSound(SoundGenerator.SHINYRING);
                SoundGenerator.playSound(SoundGenerator.COINKH);
                highscore = score;
                return true;
            }
            else
            {
                highscore = score;
            }
        }

        return false;
    }

    void OnDestroy()
    {
    }

    public static void saveHighscore()
    {
        // A run that never passes the old highscore leaves the stored value untouched.
        if (showWOW)
        {
            PlayerPrefs.SetInt("highscore", highscore);
            SoundGenerator.playSound(SoundGenerator.SHINYRING);
            SoundGenerator.playSound(SoundGenerator.HIGHSCORE);
        }
    }

    void Start()
    {
        // Static fields outlive scene reloads, so every counter is reset here.
        LEVEL = 1;
        // This reads -1 when no last score has been saved.
        lastScore = PlayerPrefs.GetInt(Score.PREFS_LASTSCORE, -1);

        coinText = GameObject.Find("CoinText").GetComponent<TextMesh>();

        try
        {
            coinText.text = "" + DBManager.GetFunds(CoinScript.COIN_PREFS);
        }
        catch
        {
            Debug.Log("Robin: DBManager Initiation. Score.cs Line 99");
        }

        
        firstPipe = false;
        score = 0;
        showWOW = false;
        highscore = PlayerPrefs.GetInt("highscore", 0);
        text = GetComponent<TextMesh>();
        highscoreSubmitted = false;
        text.text = "" + score;
    }

    public static void refreshCoinAmount()
    {
        // This needs Start to have run first, or coinText is still unset.
        coinText.text = "" + DBManager.GetFunds(CoinScript.COIN_PREFS);
    }

    private static System.Action<bool> bar;

    public static void reportScore()
    {
        // This submits only once the bird is dead. It sends the highscore, not the current score,
        // and ignores the success result.
        if (BirdMovement.dead)
        {
            Social.ReportScore(highscore, Score.LEADERBOARD_GOOGLE_ID, new System.Action<bool>((bool success) => { return; }));
        }
    }

    public static bool ShowWOW()
    {
        // RenderWOW polls this every frame to decide when to remove itself.
        return showWOW;
    }
}
