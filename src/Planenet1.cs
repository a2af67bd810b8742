/*
 * Any collision with this object's collider, whatever hit it, plays two sounds, halts the AI
 * player's animation and movement and resets the fly pattern. While the ball is not headed to the
 * player, upward speed is capped at 4. A ball moving toward −z blocks the AI's hit and, after
 * GameLogic.hitTennisActiveTime seconds, sends the AI to a newly computed stand position. A ball
 * nearly still in y and z is pushed at 5 toward +z, and Start publishes the collider in pain1.
 */
using UnityEngine;
using System.Collections;

public class Planenet1 : MonoBehaviour {
    public static Collider pain1;
	// Use this for initialization
	void Start () {
        pain1 = gameObject.collider;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("***************************************************************");
		Debug.Log("**********************OnCollisionEnter*************************");
        AudioController.instance.PlaySound(AudioName.TennisCrapNet);
        AudioController.instance.PlaySound(AudioName.Surprise);
        AIPlayerAnimationController.StopAllAIAnimation();
        AIPlayerMove.stopMove();
        TennisScript.currentTennisFlyPattern = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
        if (GameControl.tennisRunningToPlayer == false)
        {
            if (GameControl.Tennis.velocity.y > 4f)
            {
                GameControl.Tennis.velocity = new Vector3(GameControl.Tennis.velocity.x, 4f, GameControl.Tennis.velocity.z );
              
            }
            if (GameControl.Tennis.velocity.z <= -0.1f)
            {
                GameLogic.canAIHitTennis = false;
                StartCoroutine(RunToTheBestPlace(GameLogic.hitTennisActiveTime));
            }
            else if (GameControl.Tennis.velocity.z <= 0.1f && GameControl.Tennis.velocity.z >= -0.1f)
            {
                if (GameControl.Tennis.velocity.y <= 0.1f && GameControl.Tennis.velocity.y >= -0.1f)
                {
					
                    GameControl.Tennis.velocity = new Vector3(0f, 0f, 5f);
                }
            }
        }
		

    }
    IEnumerator RunToTheBestPlace(float time)
    {
        if (time < 0)
        {
            time = 0;
        }
        yield return new WaitForSeconds(time);
        // The stand position uses the ball's velocity and position after the wait, not at impact.
        Vector3 hitBestPositin = TennisHitForce.GetAIPlayerBestStandPositionAndSetHitMethod(GameControl.Tennis.velocity, 1, 1, GameControl.Tennis.position, TennisScript.currentTennisFlyPattern);
        AIPlayerMove.NewRunToTheBestPlaceToHitTennis(GameLogic.AIplayer.position, hitBestPositin, GameControl.Tennis.velocity);
       
    }
}
