/*
 * Slides the object's world Y position from fromY to toY over slidingTime seconds after an
 * optional delay, then removes this script.
 */
using UnityEngine;

public class SlideMeIn : MonoBehaviour {


    private bool slidedIn;

    public int fromY = 300;
    public int toY; 

    public float slidingTime = 0.5f;
    private float slidingTimeMax;

    public float delay = 0.0f;
    // Use this for initialization
    void Start () {
        slidedIn = false;
        slidingTimeMax = slidingTime;

    }
	
	// Update is called once per frame
	void Update () {

        if(delay > 0.0f)
        {
            delay -= Time.deltaTime;
        }
        else
        {
            if (!slidedIn)
            {
                slidingTime -= Time.deltaTime;
                Vector3 pos = gameObject.transform.position;

                // The fraction falls from 1 to 0, so Y starts at fromY and ends at toY. With fromY
                // 300, toY 0 and 0.25 of 0.5 seconds left, Y is 150. Mathf.Lerp clamps the
                // fraction, so a negative remaining time still lands exactly on toY.
                pos.y = Mathf.Lerp(toY, fromY, slidingTime / slidingTimeMax);

                gameObject.transform.position = pos;

                if (slidingTime < 0.0f)
                {
                    slidedIn = true;
                    // Only this component is destroyed; the object stays in place.
                    Destroy(this);
                }

            }
        }

    }

}
