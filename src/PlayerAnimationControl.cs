using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the player's animation clips by name on this object's legacy Animation component; the
/// twin of AIPlayerAnimationControl. It also runs the pre-serve bounce, swapping the held ball for
/// the physical ball and back in step with the clip. Its static clip speeds, lead times and
/// follow-through times are shared with the AI (AIPlayerAnimationControl, GameLogic,
/// TennisHitForce).
/// </summary>
public class PlayerAnimationControl : MonoBehaviour 
{
	// the current animation state
	public enum PlayerAnimationState {
		/// <summary>
		/// NULL is the value StopAllPlayerAnimation leaves behind, so it marks that no animation
		/// request is active.
		/// </summary>
		PLAYER_ANIMATION_STATE_NULL = 0,
		PLAYER_ANIMATION_FROM_IDLE_TO_THROWTENNIS,
		PLAYER_ANIMATION_FROM_THROWTENNIS_TO_BEGINHIT,
		/// <summary>
		/// The ball landed while the player held the throw pose: back to idle.
		/// </summary>
		PLAYER_ANIMATION_FROM_THORWTENNIS_TO_IDLE,
		PLAYER_ANIMATION_TO_IDLE,
		PLAYER_ANIMATION_FROM_IDLE_TO_RUN,
		PLAYER_ANIMATION_FROM_IDLE_TO_RUN_BACK,
		PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE,
		PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_READY,
		PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_HIT,
		PLAYER_ANIMATION_FROM_IDLE_TO_MOVE_LEFT,
		PLAYER_ANIMATION_FROM_IDLE_TO_MOVE_RIGHT,
		PLAYER_ANIMATION_FROM_IDLE_TO_WIN,
		PLAYER_ANIMATION_FROM_IDLE_TO_WINSCORES
	};
	
	// the current state 
	public static PlayerAnimationState currentPlayerState;
	
	/// <summary>
	/// Shared by every instance. While false, every PlayPlayerAnimation request falls back to the
	/// idle pose instead of the requested state.
	/// </summary>
	public static bool animationTrigger = true;
	
	// Clip speeds (AnimationState.speed), shared with the AI's clips; 1 plays a clip at its
	// authored rate.
	public static float runspeed = 1.0f;
	public static float forehandBlockSpeed = 1.0f;
	public static float forehandAfterLandSpeed = 1.0f;
	public static float forehandDoubleAfterLandSpeed = 1.0f;
	public static float backhandAfterLandSpeed = 1.0f;
	public static float backhandDoubleAfterLandSpeed = 1.0f;
	public static float backhandBlockSpeed = 1.0f;
	public static float highPressureSpeed = 1.0f;
	public static float highPressureLowSpeed = 1.0f;
	public static float rightHandVolleySpeed = 1.0f;
	public static float leftHandVolleySpeed = 1.0f;
	public static float leftHandBackspinSpeed = 1.0f;
	public static float rightHandBackspinSpeed = 1.0f;
	public static float moveLeftSpeed = 1.0f;
	public static float moveRightSpeed = 1.0f;
	public static float winSpeed = 1.0f;
	public static float winScoreSpeed = 1.0f;
	
	/// <summary>
	/// Lead times (s) from reaching the stand point to the racket meeting the ball, one per stroke.
	/// TennisHitForce adds them to the running time when it predicts whether a player (or the AI)
	/// can reach a ball.
	/// </summary>
	public static float highPressureReachHitTime = 0.3f;
	public static float backhandBlockReachHitTime = 0.3f;
	public static float forehandBlockReachHitTime = 0.3f;
	public static float forehandAfterLandReachHitTime = 0.3f;
	public static float backhandAfterLandReachHitTime = 0.3f;
	public static float leftHandVolleyReachHitTime = 0.3f;
	public static float rightHandVolleyReachHitTime = 0.3f;
	
	/// <summary>
	/// Follow-through times (s) after a hit, one per stroke: GameLogic waits this long before it
	/// sends the hitter (player or AI) back to a reset position.
	/// </summary>
	public static float forehandBlockAfterHitTime = 0.5f;
	public static float backhandBlockAfterHitTime = 0.5f;
	public static float backhandAfterLandAfterHitTime = 0.5f;
	public static float backhandDoubleAfterLandAfterHitTime = 0.5f;
	public static float forehandAfterLandAfterHitTime = 0.5f;
	public static float forehandDoubleAfterLandAfterHitTime = 0.5f;
	public static float highPressureAfterHitTime = 0.5f;
	public static float highPressureLowAfterHitTime = 0.5f;
	public static float leftHandVolleyAfterHitTime = 0.5f;
	public static float rightHandVolleyAfterHitTime = 0.5f;
	public static float leftHandBackspinAfterHitTime = 0.5f;
	public static float rightHandBackspinAfterHitTime = 0.5f;
	
	/// <summary>
	/// The serve jump (s): GameLogic waits this long after the serve tap before the racket meets
	/// the ball.
	/// </summary>
	public static float jumpTime = 0.2f;
	
	// play animation
	public void PlayPlayerAnimation(PlayerAnimationState currentAnimationState)
	{
		// The gate is checked on each request, so clearing it takes effect from the next request
		// onward.
		if (animationTrigger)
		{
			switch (currentAnimationState)
			{
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_THROWTENNIS:
				gameObject.animation.CrossFade("throwTennis",0.1f);
				// ClampForever holds the last throw frame until a BEGINHIT request switches to the
				// hit clip.
				animation["throwTennis"].wrapMode = WrapMode.ClampForever;
				stopBounce();
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_THROWTENNIS_TO_BEGINHIT:
				gameObject.animation.CrossFade("hitTennis",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_THORWTENNIS_TO_IDLE:
			case PlayerAnimationState.PLAYER_ANIMATION_TO_IDLE:
				PlayIdle();
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RUN:
				// The speed is set before CrossFade so the blend starts at that rate.
				animation["run"].speed = runspeed;
				animation["run"].wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade("run",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RUN_BACK:
				animation["runBack"].wrapMode = WrapMode.Loop;
				gameObject.animation.CrossFade("runBack",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_READY:
				animation["ForehandHighBlock@ready"].speed = forehandBlockSpeed;
				animation.CrossFade("ForehandHighBlock@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_HIT:
				animation["ForehandHighBlock@hit"].speed = forehandBlockSpeed;
				animation.CrossFade("ForehandHighBlock@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_READY:
				animation["ForehandLowAfterLand@ready"].speed = forehandAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_HIT:
				animation["ForehandLowAfterLand@hit"].speed = forehandAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_READY:
				animation["ForehandLowAfterLand_DoubleHand@ready"].speed = forehandDoubleAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand_DoubleHand@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_HIT:
				animation["ForehandLowAfterLand_DoubleHand@hit"].speed = forehandDoubleAfterLandSpeed;
				animation.CrossFade("ForehandLowAfterLand_DoubleHand@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_READY:
				animation["BackhandLowAfterLand@ready"].speed = backhandAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_HIT:
				animation["BackhandLowAfterLand@hit"].speed = backhandAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_READY:
				animation["BackhandLowAfterLand_DoubleHand@ready"].speed = backhandDoubleAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand_DoubleHand@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_HIT:
				animation["BackhandLowAfterLand_DoubleHand@hit"].speed = backhandDoubleAfterLandSpeed;
				animation.CrossFade("BackhandLowAfterLand_DoubleHand@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_READY:
				animation["BackhandHighBlock@ready"].speed = backhandBlockSpeed;
				animation.CrossFade("BackhandHighBlock@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_HIT:
				animation["BackhandHighBlock@hit"].speed = backhandBlockSpeed;
				animation.CrossFade("BackhandHighBlock@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_READY:
				animation["HighPressure_high@ready"].speed = highPressureSpeed;
				animation.CrossFade("HighPressure_high@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_HIT:
				animation["HighPressure_high@hit"].speed = highPressureSpeed;
				animation.CrossFade("HighPressure_high@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_READY:
				animation["HighPressure_low@ready"].speed = highPressureLowSpeed;
				animation.CrossFade("HighPressure_low@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_HIT:
				animation["HighPressure_low@hit"].speed = highPressureLowSpeed;
				animation.CrossFade("HighPressure_low@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_READY:
				animation["RighthandVolley@ready"].speed = rightHandVolleySpeed;
				animation.CrossFade("RighthandVolley@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_HIT:
				animation["RighthandVolley@hit"].speed = rightHandVolleySpeed;
				animation.CrossFade("RighthandVolley@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_READY:
				animation["LefthandVolley@ready"].speed = leftHandVolleySpeed;
				animation.CrossFade("LefthandVolley@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_HIT:
				animation["LefthandVolley@hit"].speed = leftHandVolleySpeed;
				animation.CrossFade("LefthandVolley@hit",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_READY:
				animation["BackhandBackspin@ready"].speed = leftHandBackspinSpeed;
				animation.CrossFade("BackhandBackspin@ready",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_HIT:
				animation["BackhandBackspin@hit"].speed = leftHandBackspinSpeed;
				// The backspin clips blend over 0.2s; every other stroke uses 0.1s.
				animation.CrossFade("BackhandBackspin@hit",0.2f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_READY:
				animation["ForehandBackspin@ready"].speed = rightHandBackspinSpeed;
				animation.CrossFade("ForehandBackspin@ready",0.2f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_HIT:
				animation["ForehandBackspin@hit"].speed = rightHandBackspinSpeed;
				animation.CrossFade("ForehandBackspin@hit",0.2f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_MOVE_LEFT:
				animation["LeftMove"].speed = moveLeftSpeed;
				animation["LeftMove"].wrapMode = WrapMode.Loop;
				animation.CrossFade("LeftMove",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_MOVE_RIGHT:
				animation["RightMove"].speed = moveRightSpeed;
				animation["RightMove"].wrapMode = WrapMode.Loop;
				animation.CrossFade("RightMove",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_WIN:
				animation["Win"].speed = winSpeed;
				animation.CrossFade("Win",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_WINSCORES:
				animation["WinScores"].speed = winScoreSpeed;
				animation.CrossFade("WinScores",0.1f);
				break;
			case PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE:
				// Speed 1 keeps the clip length equal to real seconds, and StartBounce and its
				// timers rely on that.
				animation["Bounce"].speed = 1.0f;
				animation["Bounce"].wrapMode = WrapMode.Once;
				StartCoroutine(StartBounce(animation["Bounce"].length));
				break;
			}
		}
		else
		{
			// The request is ignored but the pose is still reset, so the player never stays frozen
			// in a stroke.
			PlayIdle();
		}
	}
	
	// stop all animation and return to idle
	public void StopAllPlayerAnimation()
	{
		// StopAllCoroutines also ends a running bounce loop and any pending ball swap.
		animation.Stop();
		StopAllCoroutines();
		PlayIdle();
	}
	
	// the idle pose: "WaitMan" for the boy, "idle" for the girl
	void PlayIdle()
	{
		if (GameControl.isBoyPlaying)
		{
			animation.CrossFade("WaitMan",0.1f);
		}
		else
		{
			animation.CrossFade("idle",0.1f);
		}
	}
	
	// do bounce
	IEnumerator StartBounce(float time)
	{
		// This loop never ends by itself. Only stopBounce (throwTennis) or
		// StopAllPlayerAnimation ends it.
		while(true)
		{
			animation.CrossFade("Bounce",0.1f);
			// The ball is released at a fixed fraction of the clip.
			StartCoroutine(addForce(0.3846154f*animation["Bounce"].length));
			yield return new WaitForSeconds(time+0.1f);
		}
	}
	
	IEnumerator addForce(float time)
	{
		// The held ball reappears 22/65 of the clip after release.
		float showFrame = 22;
		yield return new WaitForSeconds(time);
		// The hand-held ball is hidden and the physical ball shown, so only one ball is visible at
		// a time.
		PlayerMove.objectTennis_player.active = false;
		GameControl.Tennis.gameObject.active = true;
		GameControl.Tennis.rigidbody.useGravity = true;
		GameControl.Tennis.rigidbody.velocity = Vector3.zero;
		TennisScript.SetTennisBounce(PlayerMove.objectTennis_player.transform.position,GameControl.bounceForce);
		StartCoroutine(appear(showFrame/65.0f*animation["Bounce"].length));
	}
	
	IEnumerator appear(float time)
	{
		yield return new WaitForSeconds(time);
		// This reverses addForce.
		HoldBall();
	}
	
	void stopBounce()
	{
		// This stops every coroutine on this component, including the StartBounce loop and any
		// pending addForce or appear.
		StopAllCoroutines();
		// The balls are forced into the held state whatever point of the bounce was interrupted.
		HoldBall();
	}
	
	// the held ball shows and the physical ball is parked without gravity or speed
	void HoldBall()
	{
		PlayerMove.objectTennis_player.active = true;
		GameControl.Tennis.gameObject.active = false;
		GameControl.Tennis.rigidbody.useGravity = false;
		GameControl.Tennis.rigidbody.velocity = Vector3.zero;
	}
}
