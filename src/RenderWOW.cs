/*
 * Removes this object once the new-highscore flag in Score is cleared.
 */
using UnityEngine;

public class RenderWOW : MonoBehaviour
{
    void Update()
    {
        if (!Score.ShowWOW())
        {
            Destroy(gameObject);
        }
    }
}
