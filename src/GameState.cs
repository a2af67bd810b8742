/*
 * Runs a match as a state machine held in the static currentGameState, which Update reads every
 * frame and which coroutines and other scripts change through SetGameState. Awake resets shared
 * flags. Update then starts the setup coroutine, which after timed waits moves to
 * waiting-for-serve and then to beginning the serve; a tap or a "Play" release cuts the wait
 * short. Beginning a serve resets serve data, picks a caption for the middle of the screen, and
 * moves on to running. A GAME_OVER set by another script starts the point-end coroutine, which
 * plays a win animation and then either serves again or freezes time and shows the game-over
 * screen.
 */
using UnityEngine;
using System.Collections;
public class GameState : MonoBehaviour 
{
		/// <summary>
		/// Scene reference, used here only to load resources during setup.
		/// </summary>
		public GameControl gameCtrl;
		public	UI_Playing_Controller uiPlayCtrl;
		/// <summary>
		/// Shared by every script; a change made anywhere takes effect on the next Update.
		/// </summary>
		public static gameState currentGameState;
		/// <summary>
		/// Holds the value currentGameState had just before the latest SetGameState call.
		/// </summary>
		public static gameState lastGameState = gameState.GAME_NULL;

		void Awake()
		{
			// Assigned directly, not through SetGameState, so lastGameState is not touched here.
			currentGameState			=	gameState.GAME_START;
			GameLogic.inputEnable		=	false;
			AIPlayerDifficulty.hasInit  =	false;
			TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_NULL);
		}

		void Update()
		{
			switch(currentGameState)
			{
			case gameState.GAME_START:
				// DoStartGameWork sets GAME_NULL before its first yield, so this case lasts one
				// frame and only one setup coroutine starts.
				StartCoroutine(DoStartGameWork());
				break;
			
			case gameState.GAME_WAITING_SERVE:
				// Both checks can pass in the same frame; the second DoStopWalking call repeats
				// the same work to the same end state.
				if(Input.touchCount >0)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						DoStopWalking();
					}
				}
				if(Input.GetButtonUp("Play"))
				{
					DoStopWalking();
				}
				break;
			
			case gameState.GAME_BEGIN_SERVE:
				// The state switches to GAME_RUNNING in the same frame, so serve setup runs once
				// per serve.
				DoServeWork();
				SetGameState(gameState.GAME_RUNNING);
				break;
			
			case gameState.GAME_RUNNING:	
				break;
			
			case gameState.GAME_PAUSE:					
				break;
			
			case gameState.GAME_RESUME:
				break;
					
			case gameState.GAME_OVER:
				// Outside training mode, DoGameOverWork sets GAME_NULL before its first yield, so
				// one instance starts per point.
				StartCoroutine(DoGameOverWork());
				break;
			
			case gameState.GAME_BEFORE_FINISH:
				// Runs for a single frame, then parks in GAME_FINISH, which does nothing.
				GameControl.gameOverSetPara();	
				SetGameState(gameState.GAME_FINISH);						
				break;
			
			case gameState.GAME_FINISH:													
				break;
				
			default:
				break;
			}
		}
		//=====================================
		private IEnumerator DoStartGameWork()
		{
			// Initialisation runs in this order before any state change; GlobalDefine.Init
			// computes its values only on its first call.
			AIPlayerDifficulty.InitAICapacity();
			GlobalDefine.Init();
			GameControl.InitGameParameter();
			gameCtrl.LoadResources();
			if(Playing_UI.uiPlayingInstance)
			Playing_UI.uiPlayingInstance.ChangeServeGUIPlace();
			
			// No case acts on GAME_NULL, so the machine idles during the waits: 1 s idle, then 4 s
			// waiting for the serve, then the serve begins on its own.
			SetGameState(gameState.GAME_NULL);
			yield return new WaitForSeconds(1.0f);
			SetGameState(gameState.GAME_WAITING_SERVE);
			yield return new WaitForSeconds(4.0f);
			SetGameState(gameState.GAME_BEGIN_SERVE);			
		}
		
		private void DoStopWalking()
		{
			// Cancels the pending timed switch in DoStartGameWork so the serve does not begin
			// twice. It also stops any other coroutine on this component.
			StopAllCoroutines();
			AIPlayerMove.stopMove();
			PlayerMove.stopMove();	
			MainCamera.main_carema_state = MainCamera.mainCameraState.CAMERA_STATE_INIT_POSITION;	
			SetGameState(gameState.GAME_BEGIN_SERVE);			
		}
		
		private void DoServeWork()
		{		
			GameControl.ResetServePara();				
			TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_GO_TO_YOUR_POSITION);
			MainCamera.main_carema_state = MainCamera.mainCameraState.CAMERA_STATE_INIT_POSITION;	
		
			// After a serve fault no caption is chosen. The flag is cleared below in every case,
			// so it affects only one serve.
			if(!GroundCollisionPlane001.isServeFail)
			{
				// Caption rule: both counts at 3 with the set undecided shows DEUCE; 3-4 or 4-3
				// shows ADVANTAGE, or SCORES once the set is decided; any other non-zero count
				// shows SCORES. Example: player 4, AI 3, set undecided gives ADVANTAGE.
				if(GameInning.player_scores !=0 || GameInning.AI_player_scores !=0)
				{
					if(GameInning.player_scores == 3 && GameInning.AI_player_scores == 3 && !GameRule.isSetDetermineVictory)
					{
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.DEUCE);
					}
					else if((GameInning.player_scores == 3 && GameInning.AI_player_scores == 4) ||
							(GameInning.player_scores == 4 && GameInning.AI_player_scores == 3))
					{
						if(!GameRule.isSetDetermineVictory)
						{
							if(Playing_UI.uiPlayingInstance)
							Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.ADVANTAGE);
						}
						else
						{
							if(Playing_UI.uiPlayingInstance)							
							Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.SCORES);
						}
					}
					else
					{
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.SCORES);
					}				
				}
				
				// At 0-0 points, SET is shown when both small-inning win counts are 4 if
				// readNumberOfGames is true, and when both are 0 otherwise.
				if(GameData.readNumberOfGames())
				{
					if(GameInning.AI_player_scores==0 && GameInning.player_scores==0 && GameInning.AIPlayerWinSmallInningNum ==4 && GameInning.PlayerWinSmallInningNum==4)
					{
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.SET);
					}
				}
				else
				{
					if(GameInning.AI_player_scores==0 && GameInning.player_scores==0 && GameInning.AIPlayerWinSmallInningNum ==0 && GameInning.PlayerWinSmallInningNum==0)
					{
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.SET);
					}
				}
				
				// This is checked after the SET test, so both captions can be requested for the
				// same serve.
				if(GameData.readIsTieBreak())
				{
					if(GameInning.AI_player_scores==0 && GameInning.player_scores==0 && GameInning.AIPlayerWinSmallInningNum ==6 && GameInning.PlayerWinSmallInningNum==6)
					{
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.TIEBREAK);
					}
				}
			
			}
			GroundCollisionPlane001.isServeFail = false;		
		}
		
		private IEnumerator DoGameOverWork()
		{
			// Runs in every mode; in training mode nothing after the mode check happens.
			GameRule.currentServeFailNum = 0;							
			GameControl.gameOverSetPara();
			if(GameRule.currentGameMode != GameRule.GameMode.TRANNING)
			{
				if(GameRule.currentGameMode != GameRule.GameMode.TRANNING)
				{
					// The score tests below read the counts these calls leave behind.
					GameRule.CountPlayerAndAIplayerScores();
					GameRule.SetServePlace();
				}

				SetGameState(gameState.GAME_NULL);
				
				// The mode is saved before the waits and restored just before the screen is shown,
				// so a change made during the waits does not reach the game-over screen.
				GameOver_UI.ShowGameOverMode tempGameOverMode	=	GameOver_UI.currentGameOverMode;
				yield return new WaitForSeconds(0.04f);
				
				// fail_Player names the side that lost the point, so the other side animates. A
				// 0-0 count selects the WINSCORES variant; any other count selects WIN.
				switch(GameRule.fail_Player)
				{
					case GameRule.failPlayer.PLAYER:
										AIPlayerAnimationControl.animationTrigger = true;
										if(GameRule.currentGameMode != GameRule.GameMode.TRANNING)
										{
											if(GameInning.player_scores == 0 && GameInning.AI_player_scores ==0)
											AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_WINSCORES);
											else
											AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_WIN);
										}
										break;
					case GameRule.failPlayer.AI_PLAYER:
										PlayerAnimationControl.animationTrigger = true;
										if(GameInning.player_scores == 0 && GameInning.AI_player_scores ==0)		
										PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_WINSCORES);
										else
										PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_WIN);										
										break;
				}
				yield return new WaitForSeconds(1.1f);
				
				// After 1.1 s, a 0-0 count sets Time.timeScale to 0 and shows the game-over
				// screen, leaving the state at GAME_NULL. Any other count goes straight to the
				// next serve.
				if((GameInning.player_scores == 0 && GameInning.AI_player_scores ==0))
				{
					Time.timeScale = 0;
					GameOver_UI.currentGameOverMode	=	tempGameOverMode;
					uiPlayCtrl.ShowGameOver();				
					SetGameState(gameState.GAME_NULL);
				}
				else
				{
					SetGameState(gameState.GAME_BEGIN_SERVE);
				}
			}
		}
		//=====================================
		public static void SetGameState(gameState setGameState)
		{
			// The old value is saved before it is overwritten. Setting the same state twice leaves
			// both fields equal.
			lastGameState		=	currentGameState;
			currentGameState	=	setGameState;
		}

		/// <summary>
		/// Update has no case for GAME_STORE, so that value falls to default and does nothing.
		/// </summary>
		public enum gameState
		{
			GAME_START			=	0,
			GAME_WAITING_SERVE	=	1,
			GAME_BEGIN_SERVE	=	2,
			GAME_RUNNING		=	3,
			GAME_PAUSE			=	4,
			GAME_RESUME			=	5,
			GAME_OVER			=	6,
			GAME_BEFORE_FINISH	=	7,
			GAME_FINISH			=	8,
			GAME_NULL			=	9,
			GAME_STORE			=	10
		}
}
