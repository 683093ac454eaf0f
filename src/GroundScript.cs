/*
 * Reacts to collisions on the ground during play. A BoxCollider2D hit plays the foot bend
 * animation, and a half-second coroutine holds bendDone so the animation is not restarted on
 * repeated contacts. A PolygonCollider2D hit ends the run: it plays the bone sound, shakes the
 * camera and marks the contact point. It then swaps the player for the ragdoll that matches
 * TestJumpscript.ACT_POS and sets BirdMovement.showGameOverScreen. Neither branch runs once
 * BirdMovement.gameOver is set.
 */
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;

public class GroundScript : MonoBehaviour {

	public GameObject global_ctrl;
	public GameObject ragdoll_setup;
	public GameObject ragdoll_jump;
	public GameObject ragdoll_tuck;
	public GameObject collisionPoint;
	private bool bendDone = false;
    public static int LAYER_RIGHT_LEG = 18;

	void OnCollisionEnter2D (Collision2D coll) {
        // The type tested is the other body's collider, compared exactly; any other collider type
        // matches neither branch and is ignored.
        if (!bendDone && (coll.collider.GetType() == typeof(BoxCollider2D)) && !BirdMovement.gameOver) {
                coll.gameObject.GetComponent<Animator>().Play("foot_bend_back",-1,0.0f);
                StartCoroutine(BendWait());
        }
        else if(!BirdMovement.gameOver && (coll.collider.GetType() == typeof(PolygonCollider2D))){
            SoundGenerator.playSound(SoundGenerator.BONE);
            GameObject.Find("MainCamera").GetComponent<ProCamera2DShake>().Shake();
            collisionPoint.transform.position = coll.contacts[0].point;
            collisionPoint.GetComponent<Animator>().Play("collisionPoint", -1, 0.0f);
            Debug.Log("GAME OVER");

            if(TestJumpscript.ACT_POS == TestJumpscript.POS_SETUP){
                exchangeWithRagdoll(ragdoll_setup);
            }
            else if(TestJumpscript.ACT_POS == TestJumpscript.POS_JUMP){
                exchangeWithRagdoll(ragdoll_jump);
            }
            else if (TestJumpscript.ACT_POS == TestJumpscript.POS_TUCK){
                exchangeWithRagdoll(ragdoll_tuck);
            }

            BirdMovement.showGameOverScreen = true;
        }
    }

    IEnumerator BendWait(){
        bendDone = true;
        yield return new WaitForSeconds(0.5f);
        bendDone = false;
    }

    private void exchangeWithRagdoll(GameObject rag){
        rag.SetActive(true);
        rag.transform.position = global_ctrl.transform.position;
        rag.transform.rotation = global_ctrl.transform.rotation;
        // Carries the player's motion into the 3D ragdoll's second child: the 2D angular velocity
        // goes on the z axis and the 2D velocity on x/y, so the ragdoll keeps moving before
        // global_ctrl is hidden.
        rag.transform.GetChild(1).gameObject.GetComponent<Rigidbody>().angularVelocity = new Vector3(0.0f, 0.0f, global_ctrl.GetComponent<Rigidbody2D>().angularVelocity);
        rag.transform.GetChild(1).gameObject.GetComponent<Rigidbody>().velocity = new Vector3(global_ctrl.GetComponent<Rigidbody2D>().velocity.x, global_ctrl.GetComponent<Rigidbody2D>().velocity.y, 0.0f);
        global_ctrl.SetActive(false);
    }
}
