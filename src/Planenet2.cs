/*
 * Player-side counterpart of the Planenet1 handler: it plays the same sounds but halts the player,
 * and acts only while the ball is headed to the player. Upward speed is capped at 4. A ball moving
 * at 0.1 or more toward +z blocks the player's hit and, after the delay, sends the player to a new
 * stand position. A ball nearly still is pushed at 5 toward −z, and Start publishes the collider
 * in pain2.
 */
using UnityEngine;
using System.Collections;

public class Planenet2 : MonoBehaviour {
    public static Collider pain2;
	// Use this for initialization
	void Start () {
        pain2 = gameObject.collider;	
	}
   
    void OnCollisionEnter(Collision collision)
    {
       
        AudioController.instance.PlaySound(AudioName.TennisCrapNet);
        AudioController.instance.PlaySound(AudioName.Surprise);
        PlayerAnimationController.StopAllPlayerAnimation();
        PlayerMove.stopMove();
        TennisScript.currentTennisFlyPattern = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
        if (GameControl.tennisRunningToPlayer == true)
        {
            if (GameControl.Tennis.velocity.y > 4f)
            {
                GameControl.Tennis.velocity = new Vector3(GameControl.Tennis.velocity.x, 4f, GameControl.Tennis.velocity.z);
            }
            if (GameControl.Tennis.velocity.z >= 0.1f)
            {
                GameLogic.canPlayerHitTennis = false;
                StartCoroutine(RunToTheBestPlace(GameLogic.hitTennisActiveTime));
            }
            else if (GameControl.Tennis.velocity.z <= 0.1f && GameControl.Tennis.velocity.z >= -0.1f)
            {
                if (GameControl.Tennis.velocity.y <= 0.1f && GameControl.Tennis.velocity.y >= -0.1f)
                {
                    GameControl.Tennis.velocity = new Vector3(0f, 0f, -5f);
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
        // Computed from the ball's state after the wait.
        Vector3 hitBestPositin = TennisHitForce.GetPlayerBestStandPositionAndSetHitMethod(GameControl.Tennis.velocity, 1, 1, GameControl.Tennis.position, TennisScript.currentTennisFlyPattern);
        PlayerMove.NewRunToTheBestPlaceToHitTennis(GameLogic.player.position, hitBestPositin, GameControl.Tennis.velocity);
    }
}
