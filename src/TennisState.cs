using UnityEngine;

/// <summary>
/// State of the ball within a point and of each side's serve. GameLogic switches on currentState
/// every frame; GroundCollisionPlane001 reads the serve states to judge faults and aces.
/// </summary>
public class TennisState
{
	public static state					currentState		=	state.TENNIS_STATE_NULL;
	/// <summary>
	/// The state before the last SetCurrentState call.
	/// </summary>
	public static state					lastCurrentState	=	state.TENNIS_STATE_NULL;
	public static playerServeState		serve_state			=	playerServeState.SERVE_STATE_NULL;
	public static AIplayerServeState	AI_serve_state		=	AIplayerServeState.AI_SERVE_STATE_NULL;
	
	public static void SetCurrentState(state newState)
	{
		lastCurrentState	=	currentState;
		currentState		=	newState;
	}
	
	public static void SetPlayerServeState(playerServeState newState)
	{
		serve_state			=	newState;
	}
	
	public static void SetAIPlayerServeState(AIplayerServeState newState)
	{
		AI_serve_state		=	newState;
	}
	
	/// <summary>
	/// Clears the ball and both serve states between points.
	/// </summary>
	public static void resetTennisState()
	{
		currentState		=	state.TENNIS_STATE_NULL;
		lastCurrentState	=	state.TENNIS_STATE_NULL;
		serve_state			=	playerServeState.SERVE_STATE_NULL;
		AI_serve_state		=	AIplayerServeState.AI_SERVE_STATE_NULL;
	}
	
	public enum state
	{
		TENNIS_STATE_NULL,
		TENNIS_STATE_GO_TO_YOUR_POSITION,
		TENNIS_STATE_PLAYER_HAS_NOT_SERVE,
		TENNIS_STATE_PLAYER_IS_SERVING,
		TENNIS_STATE_PLAYER_HAS_SERVE,
		TENNIS_STATE_AIPLAYER_HAS_NOT_SERVE,
		TENNIS_STATE_AIPLAYER_IS_SERVING,
		TENNIS_STATE_AIPLAYER_HAS_SERVE,
		TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE,
		TENNIS_STATE_IS_RUNNING_TO_ME,
		TENNIS_STATE_IS_RUNNING_TO_AI,
		TENNIS_STATE_GAME_OVER
	}
	
	/// <summary>
	/// The player's serve: IDLE before the toss, KEEPTHROWPOSE while the ball is in the air,
	/// FINISH_SERVE once hit, NOT_FAIL after its first good bounce.
	/// </summary>
	public enum playerServeState
	{
		SERVE_STATE_NULL,
		SERVE_STATE_IDLE,
		SERVE_STATE_KEEPTHROWPOSE,
		SERVE_STATE_FINISH_SERVE,
		SERVE_STATE_NOT_FAIL
	}
	
	/// <summary>
	/// The AI's serve, in the same steps as playerServeState.
	/// </summary>
	public enum AIplayerServeState
	{
		AI_SERVE_STATE_NULL,
		AI_SERVE_STATE_IDLE,
		AI_SERVE_STATE_KEEPTHROWPOSE,
		AI_SERVE_STATE_FINISH_SERVE,
		AI_SERVE_STATE_NOT_FAIL
	}
}
