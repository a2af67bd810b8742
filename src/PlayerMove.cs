using UnityEngine;

/// <summary>
/// Moves the player about the court; all state is static. GameControl hands over the player's
/// transform, GameLogic starts the runs (to the spot where the coming ball is hit, and back to a
/// reset spot after a stroke), and MoveUpdate, called from GameLogic.Update every frame, moves the
/// transform toward PlayerRunToDestination at the run speed. Reaching a hitting spot is what allows
/// the hit (GameLogic.canPlayerHitTennis). It also asks for the player's run, ready and hit clips.
/// </summary>
public class PlayerMove
{
	/// <summary>
	/// The stroke the player runs in for. LEFT is the backhand side, RIGHT the forehand side of a
	/// right-handed player.
	/// </summary>
	public enum PlayerRunMode
	{
		PLAYER_MODE_NULL = 0,
		PLAYER_MODE_LEFT_HAND_BLOCK,
		PLAYER_MODE_RIGHT_HAND_BLOCK,
		PLAYER_MODE_LEFT_HAND_VOLLEY,
		PLAYER_MODE_RIGHT_HAND_VOLLEY,
		PLAYER_MODE_LEFT_HAND_AFTER_LAND,
		PLAYER_MODE_RIGHT_HAND_AFTER_LAND,
		PLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND,
		PLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND,
		PLAYER_MODE_HIGH_PRESSURE_HIGH,
		PLAYER_MODE_HIGH_PRESSURE_LOW,
		PLAYER_MODE_LEFT_HAND_BACKSPIN,
		PLAYER_MODE_RIGHT_HAND_BACKSPIN
	}

	/// <summary>
	/// NOT_MOVE stops MoveUpdate; the two run states say what reaching the destination means.
	/// </summary>
	public enum PlayerMoveState
	{
		PLAYER_NOT_MOVE = 0,
		PLAYER_RUN_TO_HIT,
		PLAYER_RUN_TO_RESET
	}

	/// <summary>
	/// Where the body stands from the ball's contact point, along x, per stroke. The player is
	/// right-handed and faces -z, so forehand and right-hand strokes (x &lt; 0) take the ball on the
	/// body's -x side. The AI uses the same offsets mirrored.
	/// </summary>
	public class playerSituate
	{
		public static Vector3 forehandLowAfterLand = new Vector3(-0.8f, 0, 0);
		public static Vector3 backhandLowAfterLand = new Vector3(0.8f, 0, 0);
		public static Vector3 lefthandVolley = new Vector3(0.7f, 0, 0);
		public static Vector3 rightVolley = new Vector3(-0.7f, 0, 0);
		public static Vector3 forehandHighBlock = new Vector3(-0.6f, 0, 0);
		public static Vector3 backhandHighBlock = new Vector3(0.6f, 0, 0);
	}

	public static PlayerRunMode playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_NULL;
	public static PlayerMoveState playerCurrentMoveState = PlayerMoveState.PLAYER_NOT_MOVE;

	/// <summary>
	/// The ball held before the serve: the child named "objectTennis_player" of the player.
	/// </summary>
	public static GameObject objectTennis_player;

	/// <summary>
	/// The Y rotation GameControl and GameLogic give the player at the serve.
	/// </summary>
	public static float serveAngle = 0f;

	/// <summary>
	/// Where the player is running to, or stands: the hitting spot while a ball comes in.
	/// </summary>
	public static Vector3 PlayerRunToDestination = Vector3.zero;

	// Run speeds in m/s: the base speed, and what smashes, runs to the net (blocks) and volleys
	// add to it. TennisHitForce predicts the reach times with the same speeds.
	public static float runSpeed = 5.0f;
	public static float highPressureAddspeed = 1.0f;
	public static float runToNetAddspeed = 2.0f;
	public static float velloyAddspeed = 1.0f;

	static Transform playerTransform;
	static float currentRunSpeed;
	// Set on reaching a hitting spot, until the hit clip has been asked for.
	static bool waitingToHit;

	/// <summary>
	/// The player's transform, set by GameControl once the player exists. Setting it also finds the
	/// ball the player holds before the serve.
	/// </summary>
	public static Transform staticTransform
	{
		get
		{
			return playerTransform;
		}
		set
		{
			playerTransform = value;
			objectTennis_player = null;
			if (value)
			{
				Transform ball = FindChild(value, "objectTennis_player");
				if (ball)
				{
					objectTennis_player = ball.gameObject;
				}
			}
		}
	}

	/// <summary>
	/// Sends the player to the spot TennisHitForce picked for the coming ball. The stroke is the
	/// hit method TennisHitForce set (TennisScript.playerCurrentHitMethod), on the side the ball
	/// is on; the player stands beside the contact point by that stroke's offset. With no stroke
	/// (the ball lands out, or no spot was found) the player stays. Reaching the spot allows the hit.
	/// </summary>
	public static void NewRunToTheBestPlaceToHitTennis(Vector3 currentPosition, Vector3 bestHitPosition, Vector3 tennisVelocity)
	{
		// A ball on the +x side of the player is taken on the left (backhand) side.
		bool leftHand = bestHitPosition.x > currentPosition.x;
		Vector3 destination = bestHitPosition;
		float speed = runSpeed;
		switch (TennisScript.playerCurrentHitMethod)
		{
			case TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND:
				// A ball taken low, on its way down, is played two-handed.
				if (leftHand)
				{
					playerCurrentRunMode = TennisHitForce.isAfterFall ? PlayerRunMode.PLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND : PlayerRunMode.PLAYER_MODE_LEFT_HAND_AFTER_LAND;
					destination.x -= playerSituate.backhandLowAfterLand.x;
				}
				else
				{
					playerCurrentRunMode = TennisHitForce.isAfterFall ? PlayerRunMode.PLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND : PlayerRunMode.PLAYER_MODE_RIGHT_HAND_AFTER_LAND;
					destination.x -= playerSituate.forehandLowAfterLand.x;
				}
				break;
			case TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY:
				if (leftHand)
				{
					playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_LEFT_HAND_VOLLEY;
					destination.x -= playerSituate.lefthandVolley.x;
				}
				else
				{
					playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_RIGHT_HAND_VOLLEY;
					destination.x -= playerSituate.rightVolley.x;
				}
				speed += velloyAddspeed;
				break;
			case TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK:
				if (leftHand)
				{
					playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_LEFT_HAND_BLOCK;
					destination.x -= playerSituate.backhandHighBlock.x;
				}
				else
				{
					playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_RIGHT_HAND_BLOCK;
					destination.x -= playerSituate.forehandHighBlock.x;
				}
				speed += runToNetAddspeed;
				break;
			case TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH:
				playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_HIGH;
				speed += highPressureAddspeed;
				break;
			case TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW:
				playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_LOW;
				speed += highPressureAddspeed;
				break;
			default:
				playerCurrentRunMode = PlayerRunMode.PLAYER_MODE_NULL;
				destination = currentPosition;
				break;
		}
		// The zero vector is TennisHitForce's "no spot" answer.
		if (bestHitPosition.magnitude < 0.1f)
		{
			destination = currentPosition;
		}
		StartRun(destination, currentPosition, speed, PlayerMoveState.PLAYER_RUN_TO_HIT);
		PlayRunAnimation(currentPosition);
	}

	/// <summary>
	/// The recovery run after a stroke. The player goes back behind the baseline, unless already
	/// at the net, onto the line that halves the angle the opponent (hitting from destination) has
	/// between the two sidelines.
	/// </summary>
	public static void RunToResetPosition(Vector3 destination, Vector3 currentPosition)
	{
		Vector3 resetPosition = currentPosition;
		if (currentPosition.z > TennisSpace.playerAfterLandOrVolleyZ2)
		{
			resetPosition.z = TennisSpace.PlayerBottomPosition.z;
		}
		resetPosition.x = GetResetX(destination, resetPosition.z);
		StartRun(resetPosition, currentPosition, runSpeed, PlayerMoveState.PLAYER_RUN_TO_RESET);
		PlayRunAnimation(currentPosition);
	}

	/// <summary>
	/// Stops the player where it is.
	/// </summary>
	public static void stopMove()
	{
		playerCurrentMoveState = PlayerMoveState.PLAYER_NOT_MOVE;
		waitingToHit = false;
	}

	/// <summary>
	/// The per-frame step (GameLogic.Update): moves the player toward PlayerRunToDestination by the
	/// run speed times Time.deltaTime. On reaching a hitting spot the hit is allowed and the ready
	/// clip plays; once the user has started the stroke (PLAYER_READY_TO_HIT_TENNIE) the hit clip
	/// starts when the ball is that stroke's reach time away.
	/// </summary>
	public static void MoveUpdate()
	{
		if (!playerTransform)
		{
			return;
		}
		if (playerCurrentMoveState != PlayerMoveState.PLAYER_NOT_MOVE
			&& StepToward(playerTransform, PlayerRunToDestination, currentRunSpeed))
		{
			PlayerMoveState arrivedState = playerCurrentMoveState;
			playerCurrentMoveState = PlayerMoveState.PLAYER_NOT_MOVE;
			if (arrivedState == PlayerMoveState.PLAYER_RUN_TO_HIT)
			{
				GameLogic.canPlayerHitTennis = true;
				if (playerCurrentRunMode != PlayerRunMode.PLAYER_MODE_NULL)
				{
					waitingToHit = true;
					PlayStrokeAnimation(true);
				}
			}
			else
			{
				PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_TO_IDLE);
			}
		}
		if (waitingToHit && GameControl.Tennis)
		{
			Vector3 ballPosition = GameControl.Tennis.position;
			Vector3 ballVelocity = GameControl.Tennis.velocity;
			// The ball comes toward the player along +z; one going the other way has been hit
			// already, maybe before the clip was due (a late stroke).
			if (ballVelocity.z <= 0)
			{
				waitingToHit = false;
				if (TennisState.currentState == TennisState.state.TENNIS_STATE_IS_RUNNING_TO_AI)
				{
					PlayStrokeAnimation(false);
				}
			}
			else if (TennisState.currentState == TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE
				&& (PlayerRunToDestination.z - ballPosition.z) / ballVelocity.z <= GetReachHitTime())
			{
				waitingToHit = false;
				PlayStrokeAnimation(false);
			}
		}
	}

	/// <summary>
	/// Starts a run on the ground (the height stays the player's). The outfit's speed bonus
	/// (AIPlayerDifficulty.playerAddSpeed, from the store) is added to the speed.
	/// </summary>
	static void StartRun(Vector3 destination, Vector3 currentPosition, float speed, PlayerMoveState moveState)
	{
		destination.y = currentPosition.y;
		PlayerRunToDestination = destination;
		currentRunSpeed = speed + AIPlayerDifficulty.playerAddSpeed;
		playerCurrentMoveState = moveState;
		waitingToHit = false;
	}

	/// <summary>
	/// The run clip for the way to PlayerRunToDestination: toward the net (-z), back, or sideways
	/// (+x is the player's left).
	/// </summary>
	static void PlayRunAnimation(Vector3 currentPosition)
	{
		Vector3 way = PlayerRunToDestination - currentPosition;
		if (way.magnitude < 0.1f)
		{
			return;
		}
		PlayerAnimationControl.PlayerAnimationState runState;
		if (Mathf.Abs(way.x) > Mathf.Abs(way.z))
		{
			runState = way.x > 0 ? PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_MOVE_LEFT : PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_MOVE_RIGHT;
		}
		else
		{
			runState = way.z < 0 ? PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RUN : PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RUN_BACK;
		}
		PlayerAnimationController.PlayPlayerAnimation(runState);
	}

	/// <summary>
	/// Time from the start of the current stroke's hit clip to the contact.
	/// </summary>
	static float GetReachHitTime()
	{
		switch (playerCurrentRunMode)
		{
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_BLOCK:
				return PlayerAnimationControl.backhandBlockReachHitTime;
			case PlayerRunMode.PLAYER_MODE_RIGHT_HAND_BLOCK:
				return PlayerAnimationControl.forehandBlockReachHitTime;
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_VOLLEY:
				return PlayerAnimationControl.leftHandVolleyReachHitTime;
			case PlayerRunMode.PLAYER_MODE_RIGHT_HAND_VOLLEY:
				return PlayerAnimationControl.rightHandVolleyReachHitTime;
			case PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_HIGH:
			case PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_LOW:
				return PlayerAnimationControl.highPressureReachHitTime;
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_AFTER_LAND:
			case PlayerRunMode.PLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_BACKSPIN:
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
		PlayerAnimationControl.PlayerAnimationState ready;
		PlayerAnimationControl.PlayerAnimationState hit;
		switch (playerCurrentRunMode)
		{
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_BLOCK:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_HIGH_BLOCK_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_RIGHT_HAND_BLOCK:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_HIGH_BLOCK_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_VOLLEY:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_HAND_VOLLEY_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_RIGHT_HAND_VOLLEY:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_HAND_VOLLEY_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_AFTER_LAND:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_BACKHAND_LOW_AFTER_LAND_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_RIGHT_HAND_AFTER_LAND:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_FOREHAND_LOW_AFTER_LAND_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_BACKHAND_LOW_AFTER_LAND_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_DOUBLE_FOREHAND_LOW_AFTER_LAND_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_HIGH:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_HIGH_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_LOW:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_HIGH_PRESSURE_LOW_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_LEFT_HAND_BACKSPIN:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_LEFT_BACKSPIN_HIT;
				break;
			case PlayerRunMode.PLAYER_MODE_RIGHT_HAND_BACKSPIN:
				ready = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_READY;
				hit = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_RIGHT_BACKSPIN_HIT;
				break;
			default:
				return;
		}
		PlayerAnimationController.PlayPlayerAnimation(isReady ? ready : hit);
	}

	/// <summary>
	/// Moves mover toward destination by speed times Time.deltaTime; true once it stands there.
	/// The AI's runs use it too.
	/// </summary>
	internal static bool StepToward(Transform mover, Vector3 destination, float speed)
	{
		Vector3 position = mover.position;
		Vector3 toDestination = destination - position;
		float distance = toDestination.magnitude;
		float step = speed * Time.deltaTime;
		if (distance > step)
		{
			mover.position = position + toDestination * (step / distance);
			return false;
		}
		mover.position = destination;
		return true;
	}

	/// <summary>
	/// The x at depth z where the bisector of the angle from opponentPosition to the two singles
	/// sidelines crosses (it splits the sideline-to-sideline width in the ratio of the distances).
	/// </summary>
	internal static float GetResetX(Vector3 opponentPosition, float z)
	{
		float leftX = TennisSpace.leftSecondTop.x;
		float rightX = TennisSpace.rightSecondTop.x;
		float toLeft = new Vector2(leftX - opponentPosition.x, z - opponentPosition.z).magnitude;
		float toRight = new Vector2(rightX - opponentPosition.x, z - opponentPosition.z).magnitude;
		return (toRight * leftX + toLeft * rightX) / (toLeft + toRight);
	}

	/// <summary>
	/// Finds a descendant of parent by name, inactive ones included.
	/// </summary>
	internal static Transform FindChild(Transform parent, string childName)
	{
		foreach (Transform child in parent)
		{
			if (child.name == childName)
			{
				return child;
			}
			Transform found = FindChild(child, childName);
			if (found)
			{
				return found;
			}
		}
		return null;
	}
}
