/*
 * Plays the Animator state named in nextAnimName on this object.
 */
using UnityEngine;

public class ReloadingTextScript : MonoBehaviour
{
    public string nextAnimName;

    public void startAnimationReloadingText()
    {
        gameObject.GetComponent<Animator>().Play(nextAnimName);
    }
}
