/*
 * Judges each landing of the ball while the game is live. It records the contact point and asks
 * ifShouldRestartServe whether the point ends. The tests run in order: a second bounce on the same
 * half, a serve failure, then a landing on the hitter's own half or out. A true result moves
 * GameState to GAME_OVER. After a fair landing the ball is braked and the half it hit is flagged,
 * which the next landing's double-bounce test reads. Each landing places a shadow marker that is
 * hidden 0.3 s later, and in training mode landings advance the tutorial steps.
 */
using UnityEngine;
using System.Collections;

public class GroundCollisionPlane001 : MonoBehaviour 
{
		/// <summary>
		/// While false, landings are ignored entirely, including the sound and the shadow.
		/// </summary>
		public static bool		 collisionEnbale	=	true;
		public static Vector3	 collisionPoint;
		/// <summary>
		/// Velocity copied at the last fair landing; the braking force is scaled from it.
		/// </summary>
		public static Vector3	 collisionTennisVelocity	=	Vector3.zero;
		/// <summary>
		/// Set on a first serve fault. GameState.DoServeWork reads it to skip the score caption,
		/// then clears it.
		/// </summary>
		public static	bool	 isServeFail		=	false;
		/// <summary>
		/// After a fair landing one of this pair is set and the other cleared. A following landing
		/// on the same half counts as a double bounce.
		/// </summary>
		public static bool		 CollisionAIPlayerSide	=	false;//就是碰撞在AI这边，且碰撞点比较靠近玩家
		public static bool		 CollisionPlayerSide	=	false;//玩家这边碰撞，弟二次碰撞在远离玩家方向

		public UnityEngine.Transform	tempShadow;
		public UI_Tranning_Creator		uiTrainning;
		
		/// <summary>
		/// Shadow heights for each half, paired with the rotations below.
		/// </summary>
		private const float			tempShadowAI_y		=	0.07999155f;
		private const float			tempShadowPlayer_y	=	0.0129962f;
		
		private	static Vector3		tempShadowAIRotation 	= new Vector3(-55.56995f,2.97966f,2.884201f);
		private static Vector3 		tempShadowPlayRotation 	= new Vector3(273.936f,25.35095f,340.0439f);


		/// <summary>
		/// Braking ratios per shot type for the z and x axes. The serve values cover every pattern
		/// not listed.
		/// </summary>
		public static float		   topspinSubRadio			=   0.35f;
		public static float		   topspinSubRadioX			=   0.2f;
		
		public static float		   zhengpaiSubRadio			=   0.45f;
		public static float		   zhengpaiSubRadioX		=   0.3f;
		
		public static float		   backspinSubRadio			=   0.7f;
		public static float		   backspinSubRadioX		=   0.4f;


		public static float		   serveSubRadio			=   0.1f;
		public static float		   serveSubRadioX			=   0.1f;
		
		/// <summary>
		/// Training landings on the player half advance to move-up at 0 and move-down at 1. Above
		/// 1, a landing on the AI half finishes the tutorial. The counter is static and is not
		/// reset here.
		/// </summary>
		public static int		   tranningNum				=	0;
		
		void Start()	
		{
			collisionPoint 		= 	Vector3.zero;
			// Parks the shadow below the ground until the first landing.
			tempShadow.position	=	new Vector3(0f,-1f,0f);
		}

		public void OnCollisionEnter(Collision collision)
		{
			if(collisionEnbale && !GameControl.gameOver)
			{
				// Only the first contact point is used.
				ContactPoint contact	=	collision.contacts[0];
				
				collisionPoint	=	contact.point;
				AudioController.instance.PlaySound(AudioName.TennisLand);
				// A point-ending landing keeps its velocity; only fair landings are braked and
				// flagged.
				if(ifShouldRestartServe())
				{
					if(!GameControl.gameOver)
					GameState.SetGameState(GameState.gameState.GAME_OVER);
				}
				else
				{
					collisionTennisVelocity			=	GameControl.Tennis.velocity;	
				
					Vector3 serveSubRadioVector		=	Vector3.zero;
					
					switch(TennisScript.currentTennisFlyPattern)
					{
						case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
										// Force is -ratio × velocity / fixedDeltaTime per axis, so
										// one physics step of AddForce changes velocity by ratio ×
										// velocity / mass. Example: topspin with z velocity 10 and
										// mass 1 loses 3.5 from z.
										serveSubRadioVector.z	=	-(topspinSubRadio * collisionTennisVelocity.z / Time.fixedDeltaTime);
										serveSubRadioVector.x	=	-(topspinSubRadioX * collisionTennisVelocity.x / Time.fixedDeltaTime);
										break;
						case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
										serveSubRadioVector.z	=	-(backspinSubRadio * collisionTennisVelocity.z / Time.fixedDeltaTime);
										serveSubRadioVector.x	=	-(backspinSubRadioX * collisionTennisVelocity.x / Time.fixedDeltaTime);
										break;
						case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
										serveSubRadioVector.z	=	-(zhengpaiSubRadio * collisionTennisVelocity.z / Time.fixedDeltaTime);
										serveSubRadioVector.x	=	-(zhengpaiSubRadioX * collisionTennisVelocity.x / Time.fixedDeltaTime);
										break;
						default:
										serveSubRadioVector.z	=	-(serveSubRadio * collisionTennisVelocity.z / Time.fixedDeltaTime);
										serveSubRadioVector.x	=	-(serveSubRadioX * collisionTennisVelocity.x / Time.fixedDeltaTime);
										break;
					}
					GameControl.Tennis.AddForce(serveSubRadioVector);
					
					// A z below the middle point sets the AI-half flag; an equal or greater z
					// takes the player-half branch.
					if(collisionPoint.z < TennisSpace.middleMiddle.z)//碰撞在AI这边，且碰撞点比较靠近玩家
					{
						CollisionAIPlayerSide		=	true;
						CollisionPlayerSide			=	false;
						
						if(GameRule.currentGameMode == GameRule.GameMode.TRANNING && tranningNum> 1)
						{
							uiTrainning.StartCurrentStep(Trainning_UI.TranningStep.step7_Finish);
						}
					}
					else//玩家这边碰撞，且碰撞点比较靠近AI那边
					{	
						CollisionAIPlayerSide		=	false;
						CollisionPlayerSide			=	true;
						if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
						{
							if(tranningNum == 0)
							{
								uiTrainning.StartCurrentStep(Trainning_UI.TranningStep.step5_MoveUp);
								tranningNum++;
							}
							else if(tranningNum == 1)
							{
								uiTrainning.StartCurrentStep(Trainning_UI.TranningStep.step6_MoveDown);
								tranningNum++;
							}
						}	
					}
				}
				// The shadow is placed for every landing, including point-ending ones. Here an
				// equal z gets the AI-half height and rotation.
				Vector3	tempTennis		=	collisionPoint;
				
				if(tempTennis.z >	TennisSpace.middleMiddle.z)
				{
					tempTennis.y		=	tempShadowPlayer_y;
					tempShadow.transform.position		=	tempTennis;
					tempShadow.transform.eulerAngles	=	tempShadowPlayRotation;
					StartCoroutine(DestroyTempShadow(0.3f));
				}
				else
				{
					tempTennis.y		=	tempShadowAI_y;
					tempShadow.transform.position		=	tempTennis;
					tempShadow.transform.eulerAngles	=	tempShadowAIRotation;
					StartCoroutine(DestroyTempShadow(0.3f));
				}				 
			
			}
		}
		
		
		private IEnumerator delayServeFailReserve(float time)
		{
			// The game-over parameters reset at once, and the serve restarts after the delay. With
			// a time of 0 or less, the whole body runs inside the StartCoroutine call.
			GameControl.gameOverSetPara();
			
			if(time>0.0f)
			yield return	new WaitForSeconds(time);
			GameRule.ServeFailRestartServe();				
		}
		
		private IEnumerator DestroyTempShadow(float time)
		{
			// With no shadow assigned nothing happens. Otherwise the shadow is moved below the
			// ground after the wait.
			if(tempShadow)
			{
				if(time > 0)
				yield return new WaitForSeconds(time);
				tempShadow.transform.position	=	new Vector3(1f,-3f,1f);
			}
		}
		
		private bool ifShouldRestartServe()
		{
			// A double bounce also counts aces. A serve state of NOT_FAIL or FINISH_SERVE means
			// the serve is still live. A player ace is counted when the AI lost the point and the
			// ball was not heading to the player; an AI ace is the mirror case.
			if(TennisIsLandOneSideTwoTimes())
			{
				if(TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_NOT_FAIL 
				|| TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_FINISH_SERVE)
				{
					if(GameRule.fail_Player	==	GameRule.failPlayer.AI_PLAYER && !GameControl.tennisRunningToPlayer)
					{
						GameInning.aces_player++;
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.ACE);					
					}
				}

				if(TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_NOT_FAIL 
				|| TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_FINISH_SERVE)
				{
					if(GameRule.fail_Player	==	GameRule.failPlayer.PLAYER && GameControl.tennisRunningToPlayer)
					{
						GameInning.aces_AI++;
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.ACE);						
					}
				}
				return true;
			}
			else if(ifServeFail())
			{
				// Clears both serve states so the landings that follow are not judged as serves.
				TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_NULL);
				TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_NULL);
				return true;
			}
			else
			{
				// The fastest serve is recorded only for a serve landing that ifServeFail did not
				// reject.
				if(TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_FINISH_SERVE)
				{
					if(TennisScript.currentTennisSpeed > GameInning.serveFastest_player)
					GameInning.serveFastest_player	=	TennisScript.currentTennisSpeed;
				}
				
				if(TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_FINISH_SERVE)
				{
 					if(TennisScript.currentTennisSpeed > GameInning.serveFastest_AI)
					GameInning.serveFastest_AI	=	TennisScript.currentTennisSpeed;
				}
					
				// The || short-circuits, so the out test, with its OUT caption and sound, runs
				// only when the wrong-side test is false. Both helpers set fail_Player themselves.
				if(TennisIsNotLandOppositeSide() || isTennisOut())
				{
					if(TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_NOT_FAIL 
					|| TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_FINISH_SERVE)
					{
						if(GameRule.fail_Player	==	GameRule.failPlayer.AI_PLAYER)
						{
						}
					}
						
						
					if(TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_NOT_FAIL 
					|| TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_FINISH_SERVE)
					{
						if(GameRule.fail_Player	==	GameRule.failPlayer.PLAYER)
						{
						}
					}	
					return true;
				}
				else
				{
					// Each fair landing moves a serve state back one step: NOT_FAIL becomes NULL
					// and FINISH_SERVE becomes NOT_FAIL. NOT_FAIL is tested first so no state
					// moves two steps. Example: a good serve lands and goes FINISH_SERVE to
					// NOT_FAIL; the next fair landing makes it NULL.
					if(TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_NOT_FAIL)
					TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_NULL);					
					if(TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_NOT_FAIL)
					TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_NULL);
					
					if(TennisState.serve_state == TennisState.playerServeState.SERVE_STATE_FINISH_SERVE)
					TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_NOT_FAIL);
					if(TennisState.AI_serve_state == TennisState.AIplayerServeState.AI_SERVE_STATE_FINISH_SERVE)
					TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_NOT_FAIL);	
					
					return false;
				}
			}		
				
		}

		private bool TennisIsNotLandOppositeSide()
		{
			// Ball heading to the player but landing on the AI half blames the AI; ball heading to
			// the AI but landing on the player half blames the player. Any other state returns
			// false.
			switch(TennisState.currentState)
			{
				case TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE:
				case TennisState.state.TENNIS_STATE_IS_RUNNING_TO_ME:
				case TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE:
					if(collisionPoint.z < TennisSpace.middleMiddle.z)	//是AI这边接到球
					{
						GameRule.fail_Player	=	GameRule.failPlayer.AI_PLAYER;
						return true;
					}
					break;
				case TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE:
				case TennisState.state.TENNIS_STATE_IS_RUNNING_TO_AI:
					if(collisionPoint.z	>	TennisSpace.middleMiddle.z)//是玩家接到球
					{
						GameRule.fail_Player	=	GameRule.failPlayer.PLAYER;
						return true;
					}
					break;
			}
			
			return false;
		}
		
		private bool TennisIsLandOneSideTwoTimes()
		{
			// Combines the flag left by the previous fair landing with this landing's half.
			if(CollisionAIPlayerSide && collisionPoint.z < TennisSpace.middleMiddle.z)
			{
				GameRule.fail_Player	=	GameRule.failPlayer.AI_PLAYER;
				return true;
			}
			
			if(CollisionPlayerSide && collisionPoint.z > TennisSpace.middleMiddle.z)
			{
				GameRule.fail_Player	=	GameRule.failPlayer.PLAYER;
				return true;
			}
			
			return false;
		}

		private bool isTennisOut()
		{						
			// Blame is set only in the three listed states. In any other state an out landing
			// still returns true and leaves fail_Player as it was.
			if(TennisSpace.ifPlayerOrAIPlayerHitOut(collisionPoint))
			{
				switch(TennisState.currentState)
				{
					case TennisState.state.TENNIS_STATE_IS_RUNNING_TO_AI:
						GameRule.fail_Player	=	GameRule.failPlayer.PLAYER;
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.OUT);
						AudioController.instance.PlaySound(AudioName.Out);
						break;
					case TennisState.state.TENNIS_STATE_IS_RUNNING_TO_ME:
					case TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE:
						GameRule.fail_Player	=	GameRule.failPlayer.AI_PLAYER;
						if(Playing_UI.uiPlayingInstance)						
						Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.OUT);
						AudioController.instance.PlaySound(AudioName.Out);
						break;
				}
				
				return true;
			}
			return false;
		}
		
		private bool ifServeFail()
		{
			// The player's serve is checked before the AI's, and the first matching case returns.
			// A landing while the player still holds the throw pose plays the return-to-idle
			// animation and restarts the serve after 1 s.
			switch(TennisState.serve_state)
			{
				case TennisState.playerServeState.SERVE_STATE_KEEPTHROWPOSE:									
									PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_THORWTENNIS_TO_IDLE);									
									StartCoroutine(delayServeFailReserve(1.0f));
									isServeFail	=	true;
									return	true;
				case TennisState.playerServeState.SERVE_STATE_FINISH_SERVE:
									if(TennisSpace.ifPlayerOrAIPlayerServeOut(collisionPoint))
									{										
										// The first out serve shows FAULT, lowers first-serve
										// success and sets isServeFail. The second shows DOUBLE,
										// lowers both counters and leaves isServeFail unset, so
										// the next DoServeWork still picks a caption. A count
										// above 2 skips both branches but still restarts.
										GameRule.currentServeFailNum++;
										if(GameRule.currentServeFailNum	==	1)
										{
											if(Playing_UI.uiPlayingInstance)											
											Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.FAULT);
											AudioController.instance.PlaySound(AudioName.HitOut);
											GameInning.firstServeSuccess_player--;									
											isServeFail			=	true;
										}
										else if(GameRule.currentServeFailNum == 2)
										{
											if(Playing_UI.uiPlayingInstance)											
											Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.DOUBLE);
											AudioController.instance.PlaySound(AudioName.HitOut);
											GameInning.firstServeSuccess_player--;
											GameInning.firstServeSum_player--;
										}
										StartCoroutine(delayServeFailReserve(1.0f));
										return	true;
									}
									// A serve that lands in clears the fault count.
									GameRule.currentServeFailNum = 0;
									break;
			}
			
			switch(TennisState.AI_serve_state)
			{
				// An AI throw-pose landing restarts after 1 s with no animation and no isServeFail
				// flag.
				case TennisState.AIplayerServeState.AI_SERVE_STATE_KEEPTHROWPOSE:
									StartCoroutine(delayServeFailReserve(1.0f));
									return	true;
				case TennisState.AIplayerServeState.AI_SERVE_STATE_FINISH_SERVE:
									if(TennisSpace.ifPlayerOrAIPlayerServeOut(collisionPoint))
									{										
										// Same fault counting as the player's serve, applied to
										// the AI counters.
										GameRule.currentServeFailNum++;
										if(GameRule.currentServeFailNum	==	1)
										{
											if(Playing_UI.uiPlayingInstance)											
											Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.FAULT);
											AudioController.instance.PlaySound(AudioName.HitOut);
											GameInning.firstServeSuccess_AI--;									
											isServeFail			=	true;
										}
										else if(GameRule.currentServeFailNum == 2)
										{
											if(Playing_UI.uiPlayingInstance)											
											Playing_UI.uiPlayingInstance.ShowMiddle(Playing_UI.middleGUITextState.DOUBLE);
											AudioController.instance.PlaySound(AudioName.HitOut);
											GameInning.firstServeSuccess_AI--;
											GameInning.firstServeSum_AI--;										
										}
										StartCoroutine(delayServeFailReserve(1.0f));
										return	true;
									}
									GameRule.currentServeFailNum = 0;
									break;
			}
			return false;
		}

}
