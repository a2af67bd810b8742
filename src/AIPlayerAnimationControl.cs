/*
 * Drives the AI opponent's legacy Animation component through one request, PlayAIAnimation. It
 * maps each AIPlayerAnimationState to a clip name, sets that clip's speed from
 * PlayerAnimationControl's static fields and its wrap mode where needed, and cross-fades to it.
 * For most strokes it also calls AIPlayerMove to reset the player's angle. The bounce state starts
 * a looping coroutine chain: StartBounce replays the clip, addForce swaps the held ball
 * (AIPlayerMove.objectTennis_AI) for the physics ball GameControl.Tennis and launches it, and
 * appear swaps them back. stopBounce and StopAllAIAnimation end that chain through
 * StopAllCoroutines, and AIPlayerAnimationController records each requested state in
 * currentAIState.
 */
using UnityEngine;
using System.Collections;

public class AIPlayerAnimationControl : MonoBehaviour 
{
	// the current animation state
	public enum AIPlayerAnimationState {
		/// <summary>
		/// STATE_NULL has no case in PlayAIAnimation, so requesting it while animationTrigger is
		/// true leaves the current clip playing; it is the value AIPlayerAnimationController stores
		/// after stopping all animation.
		/// </summary>
		AIPLAYER_ANIMATION_STATE_NULL = 0,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_THROWTENNIS,
		AIPLAYER_ANIMATION_FROM_THROWTENNIS_TO_BEGINHIT,
		AIPLAYER_ANIMATION_TO_IDLE,
		AIPLAYER_ANIMATION_FORM_IDLE_TO_SERVEIDLE,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_RUN,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_RUN_BACK,
		AIPLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_READY,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_HIT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_MOVE_LEFT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_MOVE_RIGHT,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_WIN,
		AIPLAYER_ANIMATION_FROM_IDLE_TO_WINSCORES
	};
	
	// the current state 
	public static AIPlayerAnimationState currentAIState;
	
	/// <summary>
	/// Static, so one flag gates every instance; while it is false, PlayAIAnimation ignores the
	/// requested state and always falls back to the idle clip.
	/// </summary>
	public static bool animationTrigger = true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// play animation
	public void PlayAIAnimation(AIPlayerAnimationState currentAnimationState)
	{
		if (animationTrigger)
		{
			// States with no case here do nothing. Speeds are read from PlayerAnimationControl on
			// every call, so a change to those fields affects the next request.
			switch (currentAnimationState)
			{
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FORM_IDLE_TO_SERVEIDLE:
				// Stopping the bounce first cancels its coroutines and puts the held ball back in
				// hand, so a bounce cycle in progress cannot launch or hide the ball after the
				// serve pose starts.
				stopBounce();
				gameObject.animation.CrossFade("serveIdle",0.1f);
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_THROWTENNIS:
				gameObject.animation.CrossFade("throwTennis",0.1f);
				// ClampForever keeps the throw clip on its last frame instead of ending it, so the
				// player holds that pose until BEGINHIT cross-fades to hitTennis; stopBounce also
				// makes sure the ball is in hand for the throw.
				animation["throwTennis"].wrapMode = WrapMode.ClampForever;
				stopBounce();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_THROWTENNIS_TO_BEGINHIT:
				gameObject.animation.CrossFade("hitTennis",0.1f);
				// Besides the clip, this asks AIPlayerMove to bring the player to the ball for the
				// serve.
				AIPlayerMove.LetPlayerReachTennisWhenServe();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RUN:
				animation["run"].speed = PlayerAnimationControl.runspeed;
				// Loop wrap keeps the clip running until another state cross-fades away; the run
				// and sideways move cases do not reset the player angle, so the facing set during
				// movement is kept.
				animation["run"].wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade("run",0.1f);
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RUN_BACK:
				animation["runBack"].wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade("runBack",0.1f);
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_READY:
				// Each stroke comes as a @ready and a @hit pair that share one speed field, so
				// both halves play at the same rate; the speed is set before the cross-fade so the
				// new playback starts at it.
				animation["ForehandHighBlock@ready"].speed = PlayerAnimationControl.forehandBlockSpeed;
				animation.CrossFade("ForehandHighBlock@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_HIT:
				animation["ForehandHighBlock@hit"].speed = PlayerAnimationControl.forehandBlockSpeed;
				animation.CrossFade("ForehandHighBlock@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_READY:
				animation["ForehandLowAfterLand@ready"].speed = PlayerAnimationControl.forehandAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_HIT:
				animation["ForehandLowAfterLand@hit"].speed = PlayerAnimationControl.forehandAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_READY:
				animation["ForehandLowAfterLand_DoubleHand@ready"].speed = PlayerAnimationControl.forehandDoubleAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand_DoubleHand@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_HIT:
				animation["ForehandLowAfterLand_DoubleHand@hit"].speed = PlayerAnimationControl.forehandDoubleAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand_DoubleHand@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_READY:
				animation["BackhandLowAfterLand@ready"].speed = PlayerAnimationControl.backhandAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_HIT:
				animation["BackhandLowAfterLand@hit"].speed = PlayerAnimationControl.backhandAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_READY:
				animation["BackhandLowAfterLand_DoubleHand@ready"].speed = PlayerAnimationControl.backhandDoubleAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand_DoubleHand@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_HIT:
				animation["BackhandLowAfterLand_DoubleHand@hit"].speed = PlayerAnimationControl.backhandDoubleAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand_DoubleHand@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_READY:
				animation["BackhandHighBlock@ready"].speed = PlayerAnimationControl.backhandBlockSpeed;
				animation.CrossFade("BackhandHighBlock@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_HIT:
				animation["BackhandHighBlock@hit"].speed = PlayerAnimationControl.backhandBlockSpeed;
				animation.CrossFade("BackhandHighBlock@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_READY:
				animation["HighPressure_high@ready"].speed = PlayerAnimationControl.highPressureSpeed;
				animation.CrossFade("HighPressure_high@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_HIT:
				animation["HighPressure_high@hit"].speed = PlayerAnimationControl.highPressureSpeed;
				animation.CrossFade("HighPressure_high@hit",0.1f);
				// Of the ready and hit cases, only this one also moves the AI player to the ball,
				// before the angle reset.
				AIPlayerMove.LetAIPlayerReachTennisWhenHitHighPressure();
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_READY:
				animation["HighPressure_low@ready"].speed = PlayerAnimationControl.highPressureLowSpeed;
				animation.CrossFade("HighPressure_low@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_HIT:
				animation["HighPressure_low@hit"].speed = PlayerAnimationControl.highPressureLowSpeed;
				animation.CrossFade("HighPressure_low@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_READY:
				animation["RighthandVolley@ready"].speed = PlayerAnimationControl.rightHandVolleySpeed;
				animation.CrossFade("RighthandVolley@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_HIT:
				animation["RighthandVolley@hit"].speed = PlayerAnimationControl.rightHandVolleySpeed;
				animation.CrossFade("RighthandVolley@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_READY:
				animation["LefthandVolley@ready"].speed = PlayerAnimationControl.leftHandVolleySpeed;
				animation.CrossFade("LefthandVolley@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_HIT:
				animation["LefthandVolley@hit"].speed = PlayerAnimationControl.leftHandVolleySpeed;
				animation.CrossFade("LefthandVolley@hit",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_READY:
				animation["BackhandBackspin@ready"].speed = PlayerAnimationControl.leftHandBackspinSpeed;
				animation.CrossFade("BackhandBackspin@ready",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_HIT:
				animation["BackhandBackspin@hit"].speed = PlayerAnimationControl.leftHandBackspinSpeed;
				// The left backspin hit and both right backspin clips use a 0.2 s fade instead of
				// 0.1 s, so they blend in more slowly.
				animation.CrossFade("BackhandBackspin@hit",0.2f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_READY:
				animation["ForehandBackspin@ready"].speed = PlayerAnimationControl.rightHandBackspinSpeed;
				animation.CrossFade("ForehandBackspin@ready",0.2f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_HIT:
				animation["ForehandBackspin@hit"].speed = PlayerAnimationControl.rightHandBackspinSpeed;
				animation.CrossFade("ForehandBackspin@hit",0.2f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_MOVE_LEFT:
				animation["LeftMove"].speed = PlayerAnimationControl.moveLeftSpeed;
				animation["LeftMove"].wrapMode = WrapMode.Loop;
				animation.CrossFade("LeftMove",0.1f);
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_MOVE_RIGHT:
				animation["RightMove"].speed = PlayerAnimationControl.moveRightSpeed;
				animation["RightMove"].wrapMode = WrapMode.Loop;
				animation.CrossFade("RightMove",0.1f);
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_TO_IDLE:
				// WaitMan is the idle clip when GameControl.isBoyPlaying is true and idle
				// otherwise; the same choice recurs in the fallback branch and in
				// StopAllAIAnimation.
				if (GameControl.isBoyPlaying)
				{
					animation.CrossFade("WaitMan",0.1f);
				}
				else
				{
					animation.CrossFade("idle",0.1f);
				}
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_WIN:
				animation["Win"].speed = PlayerAnimationControl.winSpeed;
				animation.CrossFade("Win",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_WINSCORES:
				animation["WinScores"].speed = PlayerAnimationControl.winScoreSpeed;
				animation.CrossFade("WinScores",0.1f);
				AIPlayerMove.ResetPlayerAngle();
				break;
			case AIPlayerAnimationState.AIPLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE:
				// Speed 1 makes the clip's length equal its real playing time, which the bounce
				// coroutines use to time the ball; Once lets the clip end so StartBounce can
				// restart it each cycle.
				animation["Bounce"].speed = 1.0f;
				animation["Bounce"].wrapMode = WrapMode.Once;
				// The coroutine keeps looping until StopAllCoroutines runs in stopBounce or
				// StopAllAIAnimation; later requests for other states do not end it by themselves.
				StartCoroutine(StartBounce(animation["Bounce"].length));
				break;
			}
		}
		else
		{
			// Reached when animationTrigger is false: whatever state was asked for, the AI goes to
			// its idle clip and its angle is reset.
			if (GameControl.isBoyPlaying)
			{
				animation.CrossFade("WaitMan",0.1f);
			}
			else
			{
				animation.CrossFade("idle",0.1f);
			}
			
			AIPlayerMove.ResetPlayerAngle();
		}
	}
	
	// stop all animation and return to idle
	public void StopAllAIAnimation()
	{
		// Stop halts every clip at once, and StopAllCoroutines ends any bounce cycle before idle
		// is faded in; unlike stopBounce, it does not touch the ball objects.
		animation.Stop();
		StopAllCoroutines();
		
		if (GameControl.isBoyPlaying)
		{
			animation.CrossFade("WaitMan",0.1f);
		}
		else
		{
			animation.CrossFade("idle",0.1f);
		}
		AIPlayerMove.ResetPlayerAngle();
	}
	
	// do bounce
	IEnumerator StartBounce(float time)
	{
		// Each pass restarts the clip, schedules the ball launch, then waits one clip length plus
		// 0.1 s before the next pass; for a 1.5 s clip that is 1.6 s per bounce.
		while(true)
		{
			animation.CrossFade("Bounce",0.1f);
			// The launch delay is a fixed fraction of the clip length, so it stays in step with
			// the animation whatever the clip's length.
			StartCoroutine(addForce(0.3846154f*animation["Bounce"].length));
			yield return new WaitForSeconds(time+0.1f);
		}
	}
	
	IEnumerator addForce(float time)
	{
		// showFrame/65 of the clip length sets how long the physics ball stays out: for a 1.3 s
		// clip, 22/65 × 1.3 = 0.44 s after launch.
		float showFrame = 22;
		yield return new WaitForSeconds(time);
		// Hides the ball held in the AI's hand and shows the shared physics ball in its place,
		// with gravity on.
		AIPlayerMove.objectTennis_AI.active = false;
		GameControl.Tennis.gameObject.active = true;
		GameControl.Tennis.rigidbody.useGravity = true;
		// Velocity is cleared first so no speed left from earlier play adds to the bounce;
		// SetTennisBounce then starts the ball from the held ball's position with
		// GameControl.bounceForce.
		GameControl.Tennis.rigidbody.velocity = Vector3.zero;
		TennisScript.SetTennisBounce(AIPlayerMove.objectTennis_AI.transform.position,GameControl.bounceForce);
		StartCoroutine(appear(showFrame/65.0f*animation["Bounce"].length));
	}
	
	IEnumerator appear(float time)
	{
		// Reverses addForce: the held ball reappears, and the physics ball is hidden, stopped and
		// freed of gravity, ready for the next cycle.
		yield return new WaitForSeconds(time);
		AIPlayerMove.objectTennis_AI.active = true;
		GameControl.Tennis.gameObject.active = false;
		GameControl.Tennis.rigidbody.useGravity=false;
		GameControl.Tennis.rigidbody.velocity = Vector3.zero;
	}
	
	void stopBounce()
	{
		// Used by the serve states. StopAllCoroutines cancels every coroutine on this component,
		// StartBounce, addForce and appear alike, and the balls are then reset to the held state
		// whatever point the cycle had reached.
		StopAllCoroutines();
		GameControl.Tennis.gameObject.active = false;
		GameControl.Tennis.rigidbody.useGravity=false;
		GameControl.Tennis.rigidbody.velocity = Vector3.zero;
		AIPlayerMove.objectTennis_AI.active = true;
	}
}
