/*
 * Runs the main menu. On start it sets the glow effect from the stored "HQ" preference and may
 * attempt a Play Games sign-in. Button handlers play the menu sound, start animations and load
 * scenes after a short delay. The static infoShown flag links the info screen to input: while it
 * is set, a tap or Escape plays the info objects' "out" animation and hides the screen half a
 * second later, and openGame returns early.
 */
using UnityEngine;

using System.Collections;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class MainMenuScript : MonoBehaviour {
	
	public GameObject infoScreen;
	public static bool infoShown = false;
	public GameObject fadingBlack;
	public Texture backgroundTexture;
	public Texture buttonPlay;
	public float buttonPlayPosY;
	private static float buttonWidth;
	public GameObject[] infoObjects;
	
	public Sprite[] skins;

    public GameObject tutorialCanvas;
	// Use this for initialization
	void Start () {
		buttonPlayPosY = Screen.height*0.40f;
		buttonWidth = Screen.width*0.33f;
        //Set high Quality or not in the beginning
        if (PlayerPrefs.GetInt("HQ", 1) == 1){
            GetComponent<MKGlowSystem.MKGlow>().enabled = true;
        }
        else{
            GetComponent<MKGlowSystem.MKGlow>().enabled = false;
        }

        // Sign-in is attempted while the flag is still 0 and afterwards on about one start in
        // five; the flag is set right after the call, whatever the callback reports.
        if (PlayerPrefs.GetInt("AuthenticatedOnceTried", 0) == 0 || Random.value < 0.2f) {
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log(success + " -- Login status");
            });

            PlayerPrefs.SetInt("AuthenticatedOnceTried", 1);
        }
	}

    void Update(){
        // && binds tighter than ||, so this reads (infoShown and Escape) or (infoShown and tap);
        // Escape also reaches the quit check below, so it both closes the info screen and starts
        // exiting.
        if(infoShown && Input.GetKeyDown(KeyCode.Escape) || infoShown && Input.GetMouseButtonDown(0)){
            foreach (GameObject i in infoObjects) {
                i.GetComponent<Animator>().Play("out");
            }
            StartCoroutine(DisableInfo());
        }
		if (Input.GetKeyDown (KeyCode.Escape)) {
			startExitCoroutine();
		}
    }

	public void startExitCoroutine(){
		StartCoroutine (exit ());
	}

	/// <summary>
	/// Waits 0.45 s, starts the XButton animation and quits in the same frame; Application.Quit
	/// does nothing in the editor.
	/// </summary>
	IEnumerator exit(){
		yield return new WaitForSeconds(0.45f);
		GameObject.Find ("XButton").GetComponent<Animator> ().Play ("sound_anim2", -1, 0.0f);
		Application.Quit ();
	}
    IEnumerator DisableInfo(){
        SoundGenerator.playSound(SoundGenerator.MENU);
        yield return new WaitForSeconds(0.5f);
        infoScreen.SetActive(false);
        infoShown = false;
    }

	public void openGame(){
        SoundGenerator.playSound(SoundGenerator.MENU);
		if(infoShown){
			return;
		}
		fadingBlack.SetActive (true);
		GameObject.Find ("Play").GetComponent<Animator> ().Play ("sound_anim");
		GameObject.Find ("Sound").GetComponent<Animator> ().Play ("sound_anim2");
		GameObject.Find ("Info").GetComponent<Animator> ().Play ("sound_anim2");
		GameObject.Find("brickhittext").GetComponent<Animator>().Play("brickhit_text");
        StartCoroutine(WaitAndOpenScene("GamePlayScene"));
        
	}

    public void OpenShop(){
        SoundGenerator.playSound(SoundGenerator.MENU);
        GameObject.Find("ButtonShopMenu").GetComponent<Animator>().Play("button_shop_bigger");
        StartCoroutine(WaitAndOpenScene("VerticalTabs"));
        Debug.Log("Open Shop button pressed");
    }

    /// <summary>
    /// The 0.55 s delay lets the animations started by openGame or OpenShop play before the scene
    /// loads.
    /// </summary>
    IEnumerator WaitAndOpenScene(string scene){
        yield return new WaitForSeconds(0.55f);
        Application.LoadLevel(scene);
    }

    public void turnOnTutorialCanvas(){
        tutorialCanvas.SetActive(true);
        tutorialCanvas.GetComponent<TutorialCanvasScript>().activatePage(0);
    }
    	
	public void openLeaderboard(){
        SoundGenerator.playSound(SoundGenerator.MENU);
	}


	public void infoPressed(){
        SoundGenerator.playSound(SoundGenerator.MENU);
		infoScreen.SetActive (true);
		infoShown = true;
    }

    public void rateButtonClick(){
        SoundGenerator.playSound(SoundGenerator.MENU);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.evrarel.backflip");
    }
}
