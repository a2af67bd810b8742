using UnityEngine;

/// <summary>
/// Moves the AI about the court, the mirror of PlayerMove (the AI faces +z, so its left is -x); all
/// state is static. GameLogic starts the runs and MoveUpdate, called from GameLogic.Update every
/// frame, moves the AI's transform toward AIPlayerRunToDestination. Reaching a hitting spot allows
/// the hit (GameLogic.canAIHitTennis). It also asks for the AI's run, ready and hit clips. The AI's
/// base run speed is AIPlayerDifficulty.runSpeed.
/// </summary>
public class AIPlayerMove
{
	/// <summary>
	/// The stroke the AI runs in for. LEFT is the backhand side, RIGHT the forehand side.
	/// </summary>
	public enum AIPlayerRunMode
	{
		AIPLAYER_MODE_NULL = 0,
		AIPLAYER_MODE_LEFT_HAND_BLOCK,
		AIPLAYER_MODE_RIGHT_HAND_BLOCK,
		AIPLAYER_MODE_LEFT_HAND_VOLLEY,
		AIPLAYER_MODE_RIGHT_HAND_VOLLEY,
		AIPLAYER_MODE_LEFT_HAND_AFTER_LAND,
		AIPLAYER_MODE_RIGHT_HAND_AFTER_LAND,
		AIPLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND,
		AIPLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND,
		AIPLAYER_MODE_HIGH_PRESSURE_HIGH,
		AIPLAYER_MODE_HIGH_PRESSURE_LOW,
		AIPLAYER_MODE_LEFT_HAND_BACKSPIN,
		AIPLAYER_MODE_RIGHT_HAND_BACKSPIN
	}

	/// <summary>
	/// NOT_MOVE stops MoveUpdate. RUN_TO_REACH is the short step toward the ball during the serve
	/// and the smash, which does not count as reaching a hitting spot.
	/// </summary>
	public enum AIPlayerMoveState
	{
		AIPLAYER_NOT_MOVE = 0,
		AIPLAYER_RUN_TO_HIT,
		AIPLAYER_RUN_TO_REACH,
		AIPLAYER_RUN_TO_RESET
	}

	public static AIPlayerRunMode AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_NULL;
	public static AIPlayerMoveState AIplayerCurrentMoveState = AIPlayerMoveState.AIPLAYER_NOT_MOVE;

	/// <summary>
	/// The ball held before the serve: the child named "objectTennis_AI" of the AI.
	/// </summary>
	public static GameObject objectTennis_AI;

	/// <summary>
	/// The Y rotation GameControl and GameLogic give the AI at the serve.
	/// </summary>
	public static float serveAngle = 0f;

	/// <summary>
	/// The spin of the AI's next stroke, chosen by AIPlayerDifficulty when the AI starts running.
	/// </summary>
	public static TennisScript.TennisFlyPattern AIplayerHitMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;

	/// <summary>
	/// Where the AI is running to, or stands: the hitting spot while a ball comes in.
	/// </summary>
	public static Vector3 AIPlayerRunToDestination = Vector3.zero;

	// What smashes, runs to the net (blocks) and volleys add to AIPlayerDifficulty.runSpeed, in m/s.
	public static float highPressureAddSpeed = 1.0f;
	public static float runToNetSpeed = 2.0f;
	public static float velloyAddspeed = 1.0f;

	static Transform AITransform;
	static float currentRunSpeed;
	// Set on reaching a hitting spot, until the hit clip has been asked for.
	static bool waitingToHit;

	/// <summary>
	/// The AI's transform, set by GameControl once the AI exists. Setting it also finds the ball
	/// the AI holds before the serve.
	/// </summary>
	public static Transform staticTransform
	{
		get
		{
			return AITransform;
		}
		set
		{
			AITransform = value;
			objectTennis_AI = null;
			if (value)
			{
				Transform ball = PlayerMove.FindChild(value, "objectTennis_AI");
				if (ball)
				{
					objectTennis_AI = ball.gameObject;
				}
			}
		}
	}

	/// <summary>
	/// Sends the AI to the spot TennisHitForce picked for the coming ball, with the stroke
	/// TennisHitForce set (TennisScript.AIplayerCurrentHitMethod) on the side the ball is on; the
	/// AI stands beside the contact point by that stroke's offset, mirrored from the player's.
	/// With no stroke the AI stays. Reaching the spot allows the hit.
	/// </summary>
	public static void NewRunToTheBestPlaceToHitTennis(Vector3 currentPosition, Vector3 bestHitPosition, Vector3 tennisVelocity)
	{
		// A ball on the -x side of the AI is taken on the left (backhand) side.
		bool leftHand = bestHitPosition.x < currentPosition.x;
		Vector3 destination = bestHitPosition;
		float speed = AIPlayerDifficulty.runSpeed;
		switch (TennisScript.AIplayerCurrentHitMethod)
		{
			case TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND:
				// A ball taken low, on its way down, is played two-handed.
				if (leftHand)
				{
					AIplayerCurrentRunMode = TennisHitForce.isAfterFall ? AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND : AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_AFTER_LAND;
					destination.x += PlayerMove.playerSituate.backhandLowAfterLand.x;
				}
				else
				{
					AIplayerCurrentRunMode = TennisHitForce.isAfterFall ? AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND : AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_AFTER_LAND;
					destination.x += PlayerMove.playerSituate.forehandLowAfterLand.x;
				}
				break;
			case TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY:
				if (leftHand)
				{
					AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_VOLLEY;
					destination.x += PlayerMove.playerSituate.lefthandVolley.x;
				}
				else
				{
					AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_VOLLEY;
					destination.x += PlayerMove.playerSituate.rightVolley.x;
				}
				speed += velloyAddspeed;
				break;
			case TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK:
				if (leftHand)
				{
					AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BLOCK;
					destination.x += PlayerMove.playerSituate.backhandHighBlock.x;
				}
				else
				{
					AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BLOCK;
					destination.x += PlayerMove.playerSituate.forehandHighBlock.x;
				}
				speed += runToNetSpeed;
				break;
			case TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH:
				AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_HIGH;
				speed += highPressureAddSpeed;
				break;
			case TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW:
				AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_LOW;
				speed += highPressureAddSpeed;
				break;
			default:
				AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_NULL;
				destination = currentPosition;
				break;
		}
		// The zero vector is TennisHitForce's "no spot" answer.
		if (bestHitPosition.magnitude < 0.1f)
		{
			destination = currentPosition;
		}
		StartRun(destination, currentPosition, speed, AIPlayerMoveState.AIPLAYER_RUN_TO_HIT);
		PlayRunAnimation(currentPosition);
	}

	/// <summary>
	/// The recovery run after a stroke: back behind the baseline, unless already at the net, onto
	/// the line that halves the angle the player (hitting from destination) has between the two
	/// sidelines.
	/// </summary>
	public static void RunToResetPosition(Vector3 destination, Vector3 currentPosition)
	{
		Vector3 resetPosition = currentPosition;
		if (currentPosition.z < TennisSpace.AIplayerAfterLandOrVolleyZ2)
		{
			resetPosition.z = TennisSpace.AIPlayerBottomPosition.z;
		}
		resetPosition.x = PlayerMove.GetResetX(destination, resetPosition.z);
		StartRun(resetPosition, currentPosition, AIPlayerDifficulty.runSpeed, AIPlayerMoveState.AIPLAYER_RUN_TO_RESET);
		PlayRunAnimation(currentPosition);
	}

	/// <summary>
	/// Stops the AI where it is.
	/// </summary>
	public static void stopMove()
	{
		AIplayerCurrentMoveState = AIPlayerMoveState.AIPLAYER_NOT_MOVE;
		waitingToHit = false;
	}

	/// <summary>
	/// Turns the AI back to face the player (+z), undoing the serve angle.
	/// </summary>
	public static void ResetPlayerAngle()
	{
		if (AITransform)
		{
			AITransform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// At the AI's serve hit: steps sideways so the ball the AI tossed is over the hand it was
	/// tossed from when it reaches the top of its rise.
	/// </summary>
	public static void LetPlayerReachTennisWhenServe()
	{
		Vector3 ballPosition = GameControl.Tennis.position;
		Vector3 ballVelocity = GameControl.Tennis.velocity;
		float riseTime = 0;
		if (ballVelocity.y > 0)
		{
			riseTime = ballVelocity.y / 9.8f;
		}
		Vector3 currentPosition = AITransform.position;
		Vector3 destination = currentPosition;
		destination.x += ballPosition.x + ballVelocity.x * riseTime - objectTennis_AI.transform.position.x;
		StartRun(destination, currentPosition, AIPlayerDifficulty.runSpeed, AIPlayerMoveState.AIPLAYER_RUN_TO_REACH);
	}

	/// <summary>
	/// At the smash: moves the AI's spot sideways to where the ball crosses the hitting depth, so
	/// the smash is struck under the ball.
	/// </summary>
	public static void LetAIPlayerReachTennisWhenHitHighPressure()
	{
		Vector3 ballPosition = GameControl.Tennis.position;
		Vector3 ballVelocity = GameControl.Tennis.velocity;
		Vector3 destination = AIPlayerRunToDestination;
		if (Mathf.Abs(ballVelocity.z) > 0.1f)
		{
			destination.x = ballPosition.x + ballVelocity.x * (destination.z - ballPosition.z) / ballVelocity.z;
		}
		StartRun(destination, AITransform.position, AIPlayerDifficulty.runSpeed + highPressureAddSpeed, AIPlayerMoveState.AIPLAYER_RUN_TO_REACH);
	}

	/// <summary>
	/// The per-frame step (GameLogic.Update): moves the AI toward AIPlayerRunToDestination by the
	/// run speed times Time.deltaTime. On reaching a hitting spot the hit is allowed and the ready
	/// clip plays; the hit clip starts when the ball is that stroke's reach time away.
	/// </summary>
	public static void MoveUpdate()
	{
		if (!AITransform)
		{
			return;
		}
		if (AIplayerCurrentMoveState != AIPlayerMoveState.AIPLAYER_NOT_MOVE
			&& PlayerMove.StepToward(AITransform, AIPlayerRunToDestination, currentRunSpeed))
		{
			AIPlayerMoveState arrivedState = AIplayerCurrentMoveState;
			AIplayerCurrentMoveState = AIPlayerMoveState.AIPLAYER_NOT_MOVE;
			if (arrivedState == AIPlayerMoveState.AIPLAYER_RUN_TO_HIT)
			{
				ReachHitPlace();
			}
			else if (arrivedState == AIPlayerMoveState.AIPLAYER_RUN_TO_RESET)
			{
				AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_TO_IDLE);
			}
		}
		if (waitingToHit && GameControl.Tennis)
		{
			Vector3 ballPosition = GameControl.Tennis.position;
			Vector3 ballVelocity = GameControl.Tennis.velocity;
			// The ball comes toward the AI along -z; one going the other way has been hit already.
			if (ballVelocity.z >= 0)
			{
				waitingToHit = false;
			}
			else if ((ballPosition.z - AIPlayerRunToDestination.z) / -ballVelocity.z <= GetReachHitTime())
			{
				waitingToHit = false;
				PlayStrokeAnimation(false);
			}
		}
	}

	/// <summary>
	/// On reaching the hitting spot: allows the hit, turns an after-land stroke into a backspin
	/// stroke when backspin was chosen, and plays the ready clip.
	/// </summary>
	static void ReachHitPlace()
	{
		GameLogic.canAIHitTennis = true;
		if (AIplayerHitMethod == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
		{
			switch (AIplayerCurrentRunMode)
			{
				case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_AFTER_LAND:
				case AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
					AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BACKSPIN;
					break;
				case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_AFTER_LAND:
				case AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND:
					AIplayerCurrentRunMode = AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BACKSPIN;
					break;
			}
		}
		if (AIplayerCurrentRunMode != AIPlayerRunMode.AIPLAYER_MODE_NULL)
		{
			waitingToHit = true;
			PlayStrokeAnimation(true);
		}
	}

	/// <summary>
	/// Starts a run on the ground (the height stays the AI's).
	/// </summary>
	static void StartRun(Vector3 destination, Vector3 currentPosition, float speed, AIPlayerMoveState moveState)
	{
		destination.y = currentPosition.y;
		AIPlayerRunToDestination = destination;
		currentRunSpeed = speed;
		AIplayerCurrentMoveState = moveState;
		waitingToHit = false;
	}

	/// <summary>
	/// The run clip for the way to AIPlayerRunToDestination: toward the net, back, or sideways
	/// (+x is the AI's right).
	/// </summary>
	static void PlayRunAnimation(Vector3 currentPosition)
	{
		Vector3 way = AIPlayerRunToDestination - currentPosition;
		if (way.magnitude < 0.1f)
		{
			return;
		}
		AIPlayerAnimationControl.AIPlayerAnimationState runState;
		if (Mathf.Abs(way.x) > Mathf.Abs(way.z))
		{
			runState = way.x > 0 ? AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_MOVE_RIGHT : AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_MOVE_LEFT;
		}
		else
		{
			runState = way.z > 0 ? AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RUN : AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RUN_BACK;
		}
		AIPlayerAnimationController.PlayAIAnimation(runState);
	}

	/// <summary>
	/// Time from the start of the current stroke's hit clip to the contact.
	/// </summary>
	static float GetReachHitTime()
	{
		switch (AIplayerCurrentRunMode)
		{
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BLOCK:
				return PlayerAnimationControl.backhandBlockReachHitTime;
			case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BLOCK:
				return PlayerAnimationControl.forehandBlockReachHitTime;
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_VOLLEY:
				return PlayerAnimationControl.leftHandVolleyReachHitTime;
			case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_VOLLEY:
				return PlayerAnimationControl.rightHandVolleyReachHitTime;
			case AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_HIGH:
			case AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_LOW:
				return PlayerAnimationControl.highPressureReachHitTime;
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_AFTER_LAND:
			case AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BACKSPIN:
				return PlayerAnimationControl.backhandAfterLandReachHitTime;
			default:
				return PlayerAnimationControl.forehandAfterLandReachHitTime;
		}
	}

	/// <summary>
	/// The ready (isReady) or hit clip of the current stroke.
	/// </summary>
	static void PlayStrokeAnimation(bool isReady)
	{
		AIPlayerAnimationControl.AIPlayerAnimationState ready;
		AIPlayerAnimationControl.AIPlayerAnimationState hit;
		switch (AIplayerCurrentRunMode)
		{
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BLOCK:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BLOCK:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_VOLLEY:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_VOLLEY:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_AFTER_LAND:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_AFTER_LAND:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_HIGH:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_LOW:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BACKSPIN:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_HIT;
				break;
			case AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BACKSPIN:
				ready = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_READY;
				hit = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_HIT;
				break;
			default:
				return;
		}
		AIPlayerAnimationController.PlayAIAnimation(isReady ? ready : hit);
	}
}
