/*
 * Expands a ring sprite or destructible mesh while fading it out, then destroys it, returns it to
 * a pool or just stops. Start stores the inspector's growth values so that startCoroutine can
 * restore them through reset each time the ring plays again, for example after a pool respawns it.
 * Each pass of the Vanish coroutine lowers alpha, writes it into the renderer's colour and changes
 * localScale. The scale either grows by a shrinking step or eases toward a fixed size.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using Destructible2D;

public class RingScript : MonoBehaviour
{
    public float increaseValue = 0.05f;
    public float dampingValue = 0.005f;
    public float alphaDecreaseIncrement = 0.035f;
    /// <summary>
    /// Copies of the inspector growth and damping values, since Vanish uses up increaseValue on
    /// every pass.
    /// </summary>
    private float increaseValueSaved;
    private float dampingValueSaved;
    public float waitTimeBeforeVanish;
    public bool waitBeforeVanish = true;
    public bool smoothDamp = false;
    /// <summary>
    /// Opacity from 1 down to 0. With the default 0.035 step it reaches zero after about 29 passes.
    /// </summary>
    float alpha = 1;
    /// <summary>
    /// SmoothDamp velocity state. It carries over between passes, so the easing stays continuous.
    /// </summary>
    float velocX;
    float velocY;
    public bool mesh;
    public bool despawn;
    public string poolName;
    public bool doNotDestroy = false;

    void Start()
    {
        increaseValueSaved = increaseValue;
        dampingValueSaved = dampingValue;

        startCoroutine();
    }

    public void reset()
    {
        increaseValue = increaseValueSaved;
        dampingValue = dampingValueSaved;
        alpha = 1;
    }

    /// <summary>
    /// Resets alpha and the growth rate first, so a reused ring starts opaque and grows again at
    /// full speed.
    /// </summary>
    public void startCoroutine()
    {
        reset();
        StartCoroutine("Vanish");
    }

    IEnumerator Vanish()
    {
        if (waitBeforeVanish)
        {
            yield return new WaitForSeconds(waitTimeBeforeVanish);
        }

        while (gameObject != null)
        {
            if (alpha <= 0)
            {
                // A ring with doNotDestroy stays in the scene at zero alpha and is not scaled
                // further.
                if (doNotDestroy)
                {
                    break;
                }
                else if (despawn)
                {
                    // If the named pool cannot despawn the object, the object is destroyed.
                    try
                    {
                        PoolManager.Pools[poolName].Despawn(gameObject.transform);
                    }
                    catch
                    {
                        Destroy(gameObject);
                    }
                    break;
                }
                else
                    Destroy(gameObject);    
            }
            alpha -= alphaDecreaseIncrement;

            //Color
            if (mesh)
            {
                // A ring without a D2dDestructible or SpriteRenderer is scaled without being
                // faded, because the empty catch blocks swallow the lookup failure.
                try
                {
                    Color colour = gameObject.GetComponent<D2dDestructible>().Color;
                    colour.a = alpha;

                    gameObject.GetComponent<D2dDestructible>().Color = colour;
                }
                catch
                {
                }
            }

            else
            {
                try
                {
                    Color colour = gameObject.GetComponent<SpriteRenderer>().color;
                    colour.a = alpha;
                    gameObject.GetComponent<SpriteRenderer>().color = colour;
                }
                catch
                {
                }
            }

            Vector3 vec = gameObject.transform.localScale;

            if (!smoothDamp)
            {
                // With the defaults, the steps run 0.05, 0.045 and so on down to 0 on the eleventh
                // pass, then turn negative. The ring grows and then shrinks, and the clamp keeps
                // its scale from going below zero.
                vec.x += increaseValue;
                vec.y += increaseValue;

                if (vec.x < 0)
                    vec.x = 0;

                if (vec.y < 0)
                    vec.y = 0;
            }

            else
            {
                // Eases both axes toward 2.3 over about 0.1 seconds and ignores increaseValue.
                vec.x = Mathf.SmoothDamp(vec.x, 2.3f, ref velocX, 0.1f);
                vec.y = Mathf.SmoothDamp(vec.y, 2.3f, ref velocY, 0.1f);
            }
            
            gameObject.transform.localScale = vec;
            increaseValue -= dampingValue;

            // The 0.005 second wait resumes on a later frame, so in practice this runs about once
            // per frame.
            yield return new WaitForSeconds(0.005f);
        }
    }
}
