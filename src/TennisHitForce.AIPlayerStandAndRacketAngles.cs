/*
 * Works out where the AI player should stand to return an incoming ball and which stroke it will
 * use, reads the user's swipe to pick a stroke type, and computes racket angles for high pressure,
 * block, volley, topspin and ZhengPai strokes. GetAIPlayerBestStandPositionAndSetHitMethod returns
 * a stand position but reports its stroke choice only through the static
 * TennisScript.AIplayerCurrentHitMethod, so callers must read that field after the call. It first
 * predicts the landing point, then tries a high pressure stroke, then branches on the AI's stand
 * area, comparing candidate volley, block and after-land positions by distance or by arrival time.
 * The angle methods build a base angle piecewise-linearly from ball height, then add fixed offsets
 * by which band along z the ball (and, where given, its landing point) is in. Several of them also
 * zero the shared playerRacketHitVelocity when the ball is too low to hit.
 */
using UnityEngine;

public partial class TennisHitForce
{
	//预估假想AI球员在指定位置上击球的力度
	public static Vector3 GetAIPlayerBestStandPositionAndSetHitMethod(Vector3 Force,float mass,float time,Vector3 currentPosition,TennisScript.TennisFlyPattern currentMethod)
	{
		// Runs first; the switch further down branches on
		// TennisSpace.AIplayerCurrentStandPosition.
		SetAIPlayerStandArea ();
		// Launch velocity is impulse over mass: a Force of (0,0,50) for time 0.1 on mass 0.5 gives
		// (0,0,10).
		Vector3 velocity = Force * time / mass;
		// Cleared up front because the pressure helper below may set this field, and the check
		// after it must not see a value left from an earlier ball.
		TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL;
		isAfterFall = false;
		//首先判断此球多久落地,此球是否出界
		Vector3 landPosition = GetLandPositionOrLandVelocityWithForce(Force,mass,time,currentPosition,true);

		// A landing point outside this z/x box gets no stroke, and the AI's current position is
		// returned so it stays put.
		if (landPosition.z < 0.453664f || landPosition.x > 5.780257f || landPosition.x < -4.567162f) {
			TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL;
			return GameLogic.AIplayer.position;
		}

		// This helper may set AIplayerCurrentHitMethod to one of the two high pressure values;
		// only those two values end the search here.
		Vector3 potentialPressingStandPosition = GetAIPlayerHighPressureHighAndLow (velocity);
		//施压可以求出确定线路时直接返回
		if (TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH || TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW)
			return potentialPressingStandPosition;
		switch (TennisSpace.AIplayerCurrentStandPosition) {
				//对方打过来的球力度很大,这时候直接求触地之后的站位比较关键
		case TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND:
			TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
			return GetPlayerOrAIafterLandStandPosition(Force,mass,time,currentPosition,currentMethod,false);
				//球员站位在底线中点左右从上述区域出现之前
		case TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_FAR_FROM_BOTTOM_USE_VOLLEY_OR_AFTER_LAND:
		case TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_BOTTOM_USE_AFTER_LAND_OR_VOLLEY:
			//两个区域共有的逻辑
			Vector3 afterLandPositionHit = GetPlayerOrAIafterLandStandPosition(Force,mass,time,currentPosition,currentMethod,false);
			Vector3 volleyPositionHit = GetAIPlayerVolleyStandPosition(velocity,currentPosition);
			Vector3 landHit = afterLandPositionHit;
			Vector3 volleyHit = volleyPositionHit;
			// A target left of the AI (smaller x) uses the backhand offset; anything else uses the
			// forehand one.
			if(afterLandPositionHit.x < GameLogic.AIplayer.position.x)
			{
				afterLandPositionHit.x += PlayerMove.playerSituate.backhandLowAfterLand.x;
			}
			else
			{
				afterLandPositionHit.x += PlayerMove.playerSituate.forehandLowAfterLand.x;
			}
			if(volleyPositionHit.x < GameLogic.AIplayer.position.x)
			{
				volleyPositionHit.x += PlayerMove.playerSituate.lefthandVolley.x;
			}
			else
			{
				volleyPositionHit.x += PlayerMove.playerSituate.rightVolley.x;
			}
			afterLandPositionHit.y = 0.0f;
			volleyPositionHit.y = 0.0f;
			// A vector of length 0.1 or less is read as "no position found" for that stroke.
			if(volleyHit.magnitude > 0.1f)
			{
				if(afterLandPositionHit.magnitude > 0.1f)
				{
					// With both strokes found, the one whose adjusted position is nearer the AI
					// wins; a tie goes to after-land. Example: volley 1.5 away and after-land 3
					// away gives the volley.
					if (((volleyPositionHit - GameLogic.AIplayer.position).magnitude) < ((afterLandPositionHit - GameLogic.AIplayer.position).magnitude)) 
					{
						TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY;
						return volleyHit;
					}
					else
					{
						TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
						return landHit;
					}
				}
				else
				{
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY;
					return volleyHit;
				}
			}
			else if(afterLandPositionHit.magnitude > 0.1f)
			{
				TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
				return landHit;
			}
			// Neither stroke was found, so control leaves the switch for the after-land fallback
			// at the end.
			break;
			//AI站位比较靠近网或者在网前是,要同时考虑近网处是否可以击到球,以及球落地后可以击到
		case TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND:

			//高压球挡网前不可能击到的情况
			Vector3 blockStandPosition = GetAIPlayerBlockStandPosition(Force,mass,time,currentPosition,currentMethod,velocity);

			if(TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK)
				return blockStandPosition;
			Vector3 volleyPosition = GetAIPlayerVolleyStandPosition(velocity,currentPosition);
			Vector3 volley = volleyPosition;
			// Only the copy used for timing is flattened; volley keeps the raw result for
			// returning.
			volleyPosition.y = 0.0f;
			float reachVolleyNeedTime = 0.0f;
			if(volleyPosition.x < GameLogic.AIplayer.position.x)
			{
				volleyPosition.x += PlayerMove.playerSituate.lefthandVolley.x;
				reachVolleyNeedTime = PlayerAnimationControl.leftHandVolleyReachHitTime;
			}
			else
			{
				volleyPosition.x += PlayerMove.playerSituate.rightVolley.x;
				reachVolleyNeedTime = PlayerAnimationControl.rightHandVolleyReachHitTime;
			}
			
			// Time for the AI to be ready for the volley: ground distance over run speed plus the
			// volley speed bonus, plus the swing's reach time. Example: 3 units at 5 + 1 speed is
			// 0.5 s, plus a 0.3 s reach gives 0.8 s.
			float hitVolleyTime = (((volleyPosition - GameLogic.AIplayer.position).magnitude) / (AIPlayerDifficulty.runSpeed + AIPlayerMove.velloyAddspeed)) + reachVolleyNeedTime;
			//网球到达网前球拍的时间
			float hitVolleyTennisTime = Mathf.Abs((volleyPosition.z - GameControl.Tennis.position.z) / velocity.z);
			float hitAfterLandTime = 1000.0f;
			// The volley is taken when there is one and the AI arrives no later than the ball.
			if(volley.magnitude > 0.1f && hitVolleyTime <= hitVolleyTennisTime)
			{
				TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY;
				return volley;
			}
			else
			{
				// Reached when no volley was found or the AI would be late for it.
				Vector3 afterLandPosition = GetPlayerOrAIafterLandStandPosition(Force,mass,time,currentPosition,currentMethod,false);
				Vector3 land = afterLandPosition;
				float reachLandNeedTime = 0.0f;
				if(afterLandPosition.x < GameLogic.AIplayer.position.x)
				{
					afterLandPosition.x += PlayerMove.playerSituate.backhandLowAfterLand.x;
					reachLandNeedTime = PlayerAnimationControl.backhandAfterLandReachHitTime;
				}
				else
				{
					afterLandPosition.x += PlayerMove.playerSituate.forehandLowAfterLand.x;
					reachLandNeedTime = PlayerAnimationControl.forehandAfterLandReachHitTime;
				}
				
				
				
				// Unlike the volley timing, the after-land timing uses run speed with no bonus.
				hitAfterLandTime = (((afterLandPosition - GameLogic.AIplayer.position).magnitude) / AIPlayerDifficulty.runSpeed) + reachLandNeedTime;
				float hitAfterLandTennisTime = Mathf.Abs((afterLandPosition.z - GameControl.Tennis.position.z) / velocity.z);
				// After-land wins only if the AI beats the ball there and is also quicker than the
				// volley timing.
				if(hitAfterLandTime < hitAfterLandTennisTime && hitAfterLandTime < hitVolleyTime)
				{
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
					return land;
				}

				// Otherwise a found volley is taken even though the AI arrives late.
				if (volley.magnitude > 0.1f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY;
					return volley;
				}
					// Reached only when no volley position was found; the time comparison then
					// picks between that volley result and a fresh after-land lookup with the same
					// arguments as before.
					if(hitVolleyTime <= hitAfterLandTime)
					{
						TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY;
						return volley;
					}
					else
					{
						TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
						return GetPlayerOrAIafterLandStandPosition(Force,mass,time,currentPosition,currentMethod,false);
					}
			}

		case TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_NET_USE_BLOCK:
			Vector3 blockStandPosition2 = GetAIPlayerBlockStandPosition(Force,mass,time,currentPosition,currentMethod,velocity);
			// For the block-only area, a result shorter than 1 counts as no block: the stroke is
			// cleared and the AI stays where it is.
			if(blockStandPosition2.magnitude < 1.0f)
			{
				TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL;
				return GameLogic.AIplayer.position;
			}
			TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK;
			return   blockStandPosition2;
		}
		// Fallback for the break above and for any stand area with no case.
		TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
		return GetPlayerOrAIafterLandStandPosition(Force,mass,time,currentPosition,currentMethod,false);
	}
	
	//根据手指的滑动得到方向
	public static TennisScript.TennisFlyPattern GetTennisFlyPattern ()
	{
		// Swipe speed (length over touch time) needed for topspin is lower for leftward swipes
		// (11.5) than for rightward ones (14.5).
		float leftTopspinVelocity = 11.5f;
		float rightTopspinVelocity = 14.5f;

		// A swipe shorter than 0.2 or with no touch time counts as a tap; this also keeps
		// touchTime from being a divisor of zero below.
		if ((GameLogic.finger_para.actualLength < 0.2f)||(GameLogic.finger_para.touchTime == 0.0f))
			return TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE;

		// A finger still down gives backspin whatever the swipe length.
		if (GameLogic.finger_para.fingerTouchUp == false)
			return TennisScript.TennisFlyPattern.HIT_BACKSPIN;
		else
		{
			// Example: 2.6 over 0.2 s is 13, topspin when swiping left but HIT_ZHENGPAI when
			// swiping right.
			if(GameLogic.finger_para.direction.x < 0)
			{
				if(GameLogic.finger_para.actualLength/GameLogic.finger_para.touchTime > leftTopspinVelocity)
					return TennisScript.TennisFlyPattern.HIT_TOPSPIN;
				else
					return TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
			}
			else
			{
				if(GameLogic.finger_para.actualLength/GameLogic.finger_para.touchTime > rightTopspinVelocity)
					return TennisScript.TennisFlyPattern.HIT_TOPSPIN;
				else
					return TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
			}
		}
	}
	
	
	//获得基本的施压挥拍角度
	public static float HighPressureSetRacketAgle(Vector3 tennisPosition,Vector3 playerPosition,TennisScript.TennisFlyPattern hitMethod)
	{
		float racketAgle = 0.0f;
		
		// Distance along z from the player to middleMiddle drives the base angle: the nearer the
		// player, the steeper the swing.
		float playerdtMiddleMiddle = Mathf.Abs(TennisSpace.middleMiddle.z - playerPosition.z);
		
		float playerMaxactualAgle = 98.0f;
		
		float playerMinactualAgle = 93.0f;
		float playerdtMaxAgle = 7.0f;
		
		// Backspin shifts the 93–98 range down by one degree to 92–97.
		if(hitMethod == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
		{
			playerMaxactualAgle = 97.0f;
			playerMinactualAgle = 92.0f;
		}
		
		
		
		// Only an exact zero distance lands here, since the value is an absolute; the height and z
		// offsets below are still added to the 0.
		if(playerdtMiddleMiddle <= 0.0f)
		{
			racketAgle = 0.0f;
		}
		else if(playerdtMiddleMiddle < playerdtMaxAgle)
		{
			// Linear over distances under 7: distance 3.5 gives 93 + 3.5 × 5 / 7 = 95.5, and
			// distance near 0 gives close to 98.
			racketAgle = playerMinactualAgle + (playerdtMaxAgle - playerdtMiddleMiddle) * (playerMaxactualAgle - playerMinactualAgle) / playerdtMaxAgle;
		}

		else
		{
			// At 7 or more the angle is 3 below the minimum: 90, or 89 for backspin.
			racketAgle = playerMinactualAgle - 3.0f;
		}
		
		
		
		
		float racketAgleHeight = 3.2f;
		float racketAgleLowHeight = 2.1f;
		float racketAgleAddAgle = 3.0f;
		
		// Ball height adds 0 to 3 degrees, linear between 2.1 and 3.2: y = 2.65 adds 1.5, and
		// anything above 3.2 adds the full 3.
		if(tennisPosition.y > racketAgleHeight)
		{
			racketAgle += racketAgleAddAgle;
		}
		else if(tennisPosition.y < racketAgleLowHeight)
		{
			racketAgle = racketAgle;
		}
		else 
		{
			racketAgle += racketAgleAddAgle * (tennisPosition.y - racketAgleLowHeight) / (racketAgleHeight - racketAgleLowHeight);
		}
		
		//高压球有一些球是球拍剪角通过而过的
		
		if(tennisPosition.y >= TennisSpace.game_hit_fail_high.highPressureLowLargestHigh)
		{
			racketAgle += 2.0f;
		}
		
		float xplayerHeightPointHeight = 15.05229f;
		float xnetPoint = 17.82401f;
		
		// These bands read GameControl.Tennis.position, not the tennisPosition argument. Each band
		// is an interval on one side of middleMiddle.z mirrored on the other, and the cut grows
		// outward: 0.8, 2, 3, 4, then 5 beyond middleBottom/middleTop. Shared edges go to the
		// earlier branch.
		if(GameControl.Tennis.position.z <= xplayerHeightPointHeight && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (xplayerHeightPointHeight - TennisSpace.middleMiddle.z))//非常靠近前方挥拍
		{
			racketAgle -= 0.8f;
		}
		else if((GameControl.Tennis.position.z <= xnetPoint && GameControl.Tennis.position.z >= xplayerHeightPointHeight) || (GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (xplayerHeightPointHeight - TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (xnetPoint - TennisSpace.middleMiddle.z)))
		{
			racketAgle -= 2.0f;
		}
		else if((GameControl.Tennis.position.z <= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z >= xnetPoint) || (GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (xnetPoint - TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleSecondTop.z))
		{
			racketAgle -= 3.0f;
		}
		else if((GameControl.Tennis.position.z >= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z <= TennisSpace.middleBottom.z) || (GameControl.Tennis.position.z <= TennisSpace.middleSecondTop.z && GameControl.Tennis.position.z >= TennisSpace.middleTop.z))
		{
			racketAgle -= 4.0f;
		}
		else if(GameControl.Tennis.position.z >= TennisSpace.middleBottom.z || GameControl.Tennis.position.z <= TennisSpace.middleTop.z)
		{
			racketAgle -= 5.0f;
		}
		
		return racketAgle;
	}
	
	//获得基本的截击挥拍角度
	public static float BlockSetAngle (Vector3 tennisPosition)
	{
		float racketAgle = 0.0f;
		
		float netHigh = TennisSpace.netHigh;	
		float playerForwardAddHigh = 0.5f;
		float playerAddHigh = 0.65f;
		float playerTopHeight = 2.66f;		

		// The band just above net + 0.65 is blockForwardHigh and the one from net + 0.5 is
		// blockHigh; the height branches below use them in that order.
		float blockForwardHigh = netHigh + playerAddHigh;
		float blockHigh = netHigh + playerForwardAddHigh;
		
		float netBottomHight = 0.1098967f;
		

		// A ball at or below 0.1098967 cannot be blocked: the angle is 0 and the shared
		// playerRacketHitVelocity is zeroed.
		if(tennisPosition.y <= netBottomHight)
		{
			racketAgle = 0.0f;
			playerRacketHitVelocity = Vector3.zero;
			return 0;
		}
		if(tennisPosition.y > playerTopHeight)
		{
			racketAgle = 99.0f;
		}
		else if(tennisPosition.y > blockForwardHigh)
		{
			// Rises from 96 at net + 0.65 toward 100 just under 2.66, while anything above 2.66
			// gets exactly 99.
			racketAgle = 96.0f + (tennisPosition.y - blockForwardHigh) * 4.0f / (playerTopHeight - blockForwardHigh);
		}
		else if(tennisPosition.y >= blockHigh && tennisPosition.y <= blockForwardHigh)
		{
			// 96 at net + 0.5, rising to 99 at net + 0.65.
			racketAgle = 96.0f + (tennisPosition.y - blockHigh) * 3.0f / (blockForwardHigh - blockHigh);
		}
		else if(tennisPosition.y > netBottomHight)
		{
			// Steep ramp from 75 just above 0.1098967 to 102 at net + 0.5; a ball halfway between
			// gives 88.5.
			racketAgle = 75.0f + (tennisPosition.y - netBottomHight) * 27.0f / (blockHigh - netBottomHight); 
		}
		
		
		//接下来根据代价对应的位置对挥拍角度进行微调
		
		if(GameControl.Tennis.position.z <= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z)
		{
			float addMax = 4.0f;
			float adddt = TennisSpace.middleSecondBottom.z - TennisSpace.middleMiddle.z;
			racketAgle -= addMax * Mathf.Abs((TennisSpace.middleSecondBottom.z - GameControl.Tennis.position.z) / adddt); 
		}
		else if(GameControl.Tennis.position.z >= TennisSpace.middleSecondBottom.z)
		{
			// Past middleSecondBottom the cut grows from 0 by 1 per span to middleBottom, and
			// keeps growing beyond it.
			float addMax = 1.0f;
			float adddt = TennisSpace.middleBottom.z - TennisSpace.middleSecondBottom.z;
			racketAgle -= addMax * Mathf.Abs((GameControl.Tennis.position.z - TennisSpace.middleSecondBottom.z) / adddt);
		}
		else if(GameControl.Tennis.position.z >= TennisSpace.middleSecondTop.z)
		{
			// Always true when reached, since every z at or above middleMiddle was caught above;
			// the cut is 0 at middleSecondTop and grows toward middleMiddle, scaled by the
			// bottom-side span.
			if(GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z)
			{
				float addMax = 4.0f;
				float adddt = TennisSpace.middleSecondBottom.z - TennisSpace.middleMiddle.z;
				racketAgle -= addMax * Mathf.Abs((TennisSpace.middleSecondTop.z - GameControl.Tennis.position.z) / adddt); 
			}
		}
		else if(GameControl.Tennis.position.z <= TennisSpace.middleSecondTop.z)
		{
			// Mirror of the middleSecondBottom-to-middleBottom cut on the top side.
			float addMax = 1.0f;
			float adddt = TennisSpace.middleTop.z - TennisSpace.middleSecondTop.z;
			racketAgle -= addMax * Mathf.Abs((GameControl.Tennis.position.z - TennisSpace.middleSecondTop.z) / adddt);
		}
		
		return racketAgle;
	}
	
	//返回截击挥拍角度
	public static float VolleySetAngle (Vector3 tennisPosition,Vector3 landPosition)
	{
		float racketAgle = 0.0f;
		
		float netHigh = TennisSpace.netHigh;		//网高
		
		float volleyTopHigh = 1.592027f;
		float volleyHighForward = netHigh + 0.25f;
		float volleyHigh = netHigh + 0.1f;
		float would_notvolleyLow = 0.15f;
		
		// Below 0.15 there is no volley: angle 0 and the shared hit velocity is zeroed.
		if(tennisPosition.y <= would_notvolleyLow)
		{
			racketAgle = 0.0f;
			playerRacketHitVelocity = Vector3.zero;
			return racketAgle;
		}
		
		if(tennisPosition.y > volleyTopHigh)
		{
			racketAgle = 95.0f;
		}
		else if(tennisPosition.y > volleyHighForward)
		{
			// 88 at net + 0.25 rising to 94 at 1.592027; halfway gives 91. Above that it jumps to
			// a flat 95.
			racketAgle = 88.0f + 6.0f * (tennisPosition.y - volleyHighForward) / (volleyTopHigh - volleyHighForward);
		}
		else if(tennisPosition.y >= volleyHigh && tennisPosition.y <= volleyHighForward)
		{
			// Flat 90 from net + 0.1 to net + 0.25.
			racketAgle = 90.0f;
		}
		else if(tennisPosition.y > would_notvolleyLow)
		{
			// 77.5 just above 0.15 rising to 85.5 at net + 0.1.
			racketAgle = 77.5f + 8.0f * (tennisPosition.y - would_notvolleyLow) / (volleyHigh - would_notvolleyLow); 
		}
		
		//拍子の角度の微調整:	ネットに近づくにつれて角度を下げて、ネットから離れるにつれて角度を調べる
		float playerPointHeight = 16.05229f;
		float netHeight = 17.82401f;
		
		// In the band around middleMiddle the cut is 1.5 + 4 × (1 − relative distance): 5.5 at
		// middleMiddle, 3.5 halfway out, 1.5 at the band edge 16.05229.
		if(GameControl.Tennis.position.z <= playerPointHeight && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z))	//非常靠近发球区线
		{
			racketAgle -= 1.5f + (4f - 4f * Mathf.Abs((GameControl.Tennis.position.z - TennisSpace.middleMiddle.z) / (playerPointHeight - TennisSpace.middleMiddle.z)));
		}
		else if((GameControl.Tennis.position.z <= netHeight && GameControl.Tennis.position.z >= playerPointHeight) || (GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z)))//靠近限界线后方
		{
			// Cuts 3 at the inner edge 16.05229, easing linearly to 1 at 17.82401, on either side
			// of middleMiddle.
			racketAgle -= 1.0f;
			racketAgle -= 2.0f - 2.0f * Mathf.Abs(Mathf.Abs(GameControl.Tennis.position.z - TennisSpace.middleMiddle.z) - Mathf.Abs(playerPointHeight - TennisSpace.middleMiddle.z)) / (netHeight - playerPointHeight);
		}
		else if((GameControl.Tennis.position.z <= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z >= netHeight) || (GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleSecondTop.z))
		{
			// Cuts 1 at 17.82401, growing to 2 at middleSecondBottom or its mirror.
			racketAgle -= 1.0f;
			racketAgle -= 1.0f - 1.0f * Mathf.Abs(Mathf.Abs(GameControl.Tennis.position.z - TennisSpace.middleMiddle.z)-Mathf.Abs(TennisSpace.middleSecondBottom.z - TennisSpace.middleMiddle.z)) / (TennisSpace.middleSecondBottom.z - netHeight);
		}
		else if((GameControl.Tennis.position.z >= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z <= TennisSpace.middleBottom.z) || (GameControl.Tennis.position.z <= TennisSpace.middleSecondTop.z && GameControl.Tennis.position.z >= TennisSpace.middleTop.z))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle -= 0.3f;
		}
		else if(GameControl.Tennis.position.z >= TennisSpace.middleBottom.z || GameControl.Tennis.position.z <= TennisSpace.middleTop.z)
		{
			racketAgle -= 0.1f;
		}
		
		
		//接下来根据落地的远近,决定角度的调整
		//注意此微调与一般的微调是独立的,只要落地位置满足情况执行落地微调即可
		if(landPosition.magnitude <0.1f)
		{
			return racketAgle;
		}
		
		// Landing offsets are independent of the ball-position cut above and shrink as the landing
		// point moves away from middleMiddle: 2.5, 2, 1.5, 1, then 0.5 beyond the end markers.
		if(landPosition.z <= playerPointHeight && landPosition.z >= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z))
		{
			racketAgle -= 2.5f;
		}
		else if((landPosition.z <= netHeight && landPosition.z >= playerPointHeight) || (landPosition.z <= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z)))
		{
			racketAgle -= 2.0f;
		}
		else if((landPosition.z <= TennisSpace.middleSecondBottom.z && landPosition.z >= netHeight) || (landPosition.z <= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleSecondTop.z))
		{
			racketAgle -= 1.5f;
		}
		else if((landPosition.z >= TennisSpace.middleSecondBottom.z && landPosition.z <= TennisSpace.middleBottom.z) || (landPosition.z <= TennisSpace.middleSecondTop.z && landPosition.z >= TennisSpace.middleTop.z))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle -= 1.0f;
		}
		else if(landPosition.z >= TennisSpace.middleBottom.z || landPosition.z <= TennisSpace.middleTop.z)
		{
			racketAgle -= 0.5f;
		}
		
		
		
		return racketAgle;
	}
	//TopspinSetAngle 上强旋转
	public static float TopspinSetAngle (Vector3 tennisPosition,Vector3 landPosition)
	{
		float racketAgle = 0.0f;
		
		float netHigh = TennisSpace.netHigh;		//网高
		
		float volleyTopHigh = 2.658427f;
		float volleyHighForward = netHigh + 0.5f;
		float volleyHigh = netHigh + 0.15f;	//网口上15厘米
		float would_notvolleyLow = 0.2598967f;
		
		// Below 0.2598967 there is no topspin stroke: angle 0 and the shared hit velocity is
		// zeroed.
		if(tennisPosition.y <= would_notvolleyLow)
		{
			racketAgle = 0.0f;
			playerRacketHitVelocity = Vector3.zero;
			return racketAgle;
		}
		if(tennisPosition.y > volleyTopHigh)
		{
			racketAgle = 93.0f;
		}
		else if(tennisPosition.y > volleyHighForward)
		{
			// 87 at net + 0.5 rising to 92 at 2.658427, then a flat 93 above it.
			racketAgle = 87.0f + 5.0f * (tennisPosition.y - volleyHighForward) / (volleyTopHigh - volleyHighForward);
		}
		else if(tennisPosition.y >= volleyHigh && tennisPosition.y <= volleyHighForward)
		{
			// 85 at net + 0.15 rising to 89 at net + 0.5; halfway gives 87.
			racketAgle = 85.0f + 4.0f * (tennisPosition.y - volleyHigh) / (volleyHighForward - volleyHigh);
		}
		else if(tennisPosition.y > would_notvolleyLow)
		{
			// 82 just above 0.2598967 rising to 86 at net + 0.15.
			racketAgle = 82.0f + 4.0f * (tennisPosition.y - would_notvolleyLow) / (volleyHigh - would_notvolleyLow); 
		}
		
		//拍子の角度の微調整:	ネットに近づくにつれて角度を下げて、ネットから離れるにつれて角度を調べる
		float playerPointHeight = 15.05229f;
		float netHeight = 17.82401f;
		
		// Fixed cuts by live ball z band, largest near middleMiddle: 3.5, 2, 1.5, 1, 0.5; this
		// inner band ends at 15.05229, not the volley's 16.05229.
		if(GameControl.Tennis.position.z <= playerPointHeight && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z))	//非常靠近发球区线
		{
			racketAgle -= 3.5f;
		}
		else if((GameControl.Tennis.position.z <= netHeight && GameControl.Tennis.position.z >= playerPointHeight) || (GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z)))//距离网近的 -=2
		{
			racketAgle -= 2.0f;
		}
		else if((GameControl.Tennis.position.z <= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z >= netHeight) || (GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleSecondTop.z))
		{
			racketAgle -= 1.5f;
		}
		else if((GameControl.Tennis.position.z >= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z <= TennisSpace.middleBottom.z) || (GameControl.Tennis.position.z <= TennisSpace.middleSecondTop.z && GameControl.Tennis.position.z >= TennisSpace.middleTop.z))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle -= 1.0f;
		}
		else if(GameControl.Tennis.position.z >= TennisSpace.middleBottom.z || GameControl.Tennis.position.z <= TennisSpace.middleTop.z)
		{
			racketAgle -= 0.5f;
		}
		
		
		//接下来根据落地的远近,决定角度的调整
		//注意此微调与一般的微调是独立的,只要落地位置满足情况执行落地微调即可
		if(landPosition.magnitude <0.1f)
		{
			return racketAgle;
		}
		
		// Landing cuts run 3, 2, 1.5, 0.5 and 0 from the middle outward, applied on top of the
		// ball-position cut.
		if(landPosition.z <= playerPointHeight && landPosition.z >= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z))
		{
			racketAgle -= 3.0f;
		}
		else if((landPosition.z <= netHeight && landPosition.z >= playerPointHeight) || (landPosition.z <= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z)))
		{
			racketAgle -= 2.0f;
		}
		else if((landPosition.z <= TennisSpace.middleSecondBottom.z && landPosition.z >= netHeight) || (landPosition.z <= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleSecondTop.z))
		{
			racketAgle -= 1.5f;
		}
		else if((landPosition.z >= TennisSpace.middleSecondBottom.z && landPosition.z <= TennisSpace.middleBottom.z) || (landPosition.z <= TennisSpace.middleSecondTop.z && landPosition.z >= TennisSpace.middleTop.z))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle -= 0.5f;
		}
		else if(landPosition.z >= TennisSpace.middleBottom.z || landPosition.z <= TennisSpace.middleTop.z)
		{
			racketAgle -= 0.0f;
		}
		
		
		
		return racketAgle;
	}
	
	public static float ZhengPaiSetAngle (Vector3 tennisPosition,Vector3 landPosition,Vector3 playerPosition,Vector3 fingerDirection,bool isPlayer)
	{
		float racketAgle = 0.0f;
		
		float netHigh = TennisSpace.netHigh;		//网高
		
		float volleyTopHigh = 0.3f;
		float volleyHighForward = netHigh + 0.5f;
		float volleyHigh = netHigh + 0.3f;
		
		float heightMaxTopAdd = TennisSpace.game_hit_fail_high.highPressurePassNetHigh;
		float heightPlayerLow = TennisSpace.game_hit_fail_high.highPressureLowest;
		float heightPlayerHighMax = TennisSpace.game_hit_fail_high.highPressureLowLowestHigh;
		
		float heightDefendbottomBall = 0.26f;
		float heightAddHigh = 0.5f;
		float heightAdd3 = 0.7f;
		float heightAdd2 = 1.05f;
		float heightAdd1 = 1.15f;
		float heightAddLessHigh1 = 1.35f;
		float heightAddLessHighMax = 1.5f;
		
		// Balls below 0.26 or above highPressurePassNetHigh get angle 0 and a zeroed hit velocity.
		if(tennisPosition.y < heightDefendbottomBall || tennisPosition.y > heightMaxTopAdd)
		{
			racketAgle = 0.0f;
			playerRacketHitVelocity = Vector3.zero;
			return 0.0f;
		}
		if(tennisPosition.y > heightPlayerHighMax)//施压
		{
			// Balls above highPressureLowLowestHigh are handed to the high pressure angle as
			// ZhengPai, skipping every zone, landing and finger-speed adjustment below.
			return HighPressureSetRacketAgle(tennisPosition,playerPosition,TennisScript.TennisFlyPattern.HIT_ZHENGPAI);
		}
		else if(tennisPosition.y > heightAddLessHighMax)
		{
			// The height bands give 91–96, 88–90, 86–89.5, 85–89, 83–87 and 78–81, each linear
			// inside its band.
			racketAgle = 91.0f + 5.0f * (tennisPosition.y - heightAddLessHighMax) / (heightPlayerHighMax -heightAddLessHighMax);
		}
		else if(tennisPosition.y > heightAddLessHigh1)
		{
			racketAgle = 88.0f + 2.0f * (tennisPosition.y - heightAddLessHigh1) / (heightAddLessHighMax - heightAddLessHigh1);
		}
		else if(tennisPosition.y > heightAdd1)
		{
			racketAgle = 86.0f + 3.5f * (tennisPosition.y - heightAdd1) / (heightAddLessHigh1 - heightAdd1);
		}
		else if(tennisPosition.y > heightAdd2)
		{
			racketAgle = 85.0f + 4.0f * (tennisPosition.y - heightAdd2) / (heightAdd1 - heightAdd2);
		}
		else if(tennisPosition.y > heightAdd3)
		{
			racketAgle = 83.0f + 4.0f * (tennisPosition.y - heightAdd3) / (heightAdd2 - heightAdd3);
		}
		else if(tennisPosition.y > heightAddHigh)
		{
			racketAgle = 78.0f + 3.0f * (tennisPosition.y - heightAddHigh) / (heightAdd3 - heightAddHigh);
		}
		else
		{
			// Covers 0.26 to 0.5: 73 at 0.26 up to 76 at 0.5; y = 0.38 gives 74.5.
			racketAgle = 76.0f + 3.0f * (tennisPosition.y - heightAddHigh) / (heightAddHigh - heightDefendbottomBall);
		}
		
		float playerPointHeight = 15.05229f;
		float netHeight = 17.82401f;
		float fd1 = 21.89837f;

		// Unlike the other angle methods, these zones use the tennisPosition argument's z. Near
		// middleMiddle the angle gains 3 plus up to 4 more by height: a ball halfway between 0.26
		// and highPressureLowLowestHigh gains 3 + 2 = 5.
		if((tennisPosition.z <= playerPointHeight && tennisPosition.z >= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z)))
		{
			racketAgle += 3.0f;
			racketAgle += 4.0f * (tennisPosition.y - heightDefendbottomBall) / (heightPlayerHighMax - heightDefendbottomBall);
		}
		else if((tennisPosition.z <= netHeight && tennisPosition.z >= playerPointHeight) || (tennisPosition.z <= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z) && tennisPosition.z >= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z)))
		{
			racketAgle += 2.0f;
			racketAgle += 4.0f * (tennisPosition.y - heightDefendbottomBall) / (heightPlayerHighMax - heightDefendbottomBall);
		}
		else if((tennisPosition.z <= TennisSpace.middleSecondBottom.z && tennisPosition.z >= netHeight) || (tennisPosition.z <= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z) && tennisPosition.z >= TennisSpace.middleSecondTop.z))
		{
			racketAgle += 1.5f;
			// In this band, and the next, the height bonus applies only when fingerDirection is
			// longer than 10.
			if(fingerDirection.magnitude > 10.0f)
				racketAgle += 3.0f * (tennisPosition.y - heightDefendbottomBall) / (heightPlayerHighMax - heightDefendbottomBall);
		}
		else if((tennisPosition.z >= TennisSpace.middleSecondBottom.z && tennisPosition.z <= fd1) || (tennisPosition.z <= TennisSpace.middleSecondTop.z && tennisPosition.z >= TennisSpace.middleMiddle.z - (fd1 - TennisSpace.middleMiddle.z)))
		{
			racketAgle += 0.6f;
			if(fingerDirection.magnitude > 10.0f)
				racketAgle += 0.5f * (tennisPosition.y - heightDefendbottomBall) / (heightPlayerHighMax - heightDefendbottomBall);
		}
		else if((tennisPosition.z >= TennisSpace.middleSecondBottom.z && tennisPosition.z <= TennisSpace.middleBottom.z) || (tennisPosition.z <= TennisSpace.middleSecondTop.z && tennisPosition.z >= TennisSpace.middleTop.z))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle += 0.5f;
		}
		else if(tennisPosition.z >= TennisSpace.middleBottom.z || tennisPosition.z <= TennisSpace.middleTop.z)
		{
			racketAgle += -0.5f;
		}
		
		
		//接下来根据落地的远近,决定角度的调整
		//注意此微调与一般的微调是独立的,只要落地位置满足情况执行落地微调即可
		if(landPosition.magnitude <0.1f)
		{
			return racketAgle;
		}
		
		// Landing cuts 4, 3, 2, then 0.8 up to the midpoint between middleSecondBottom and
		// middleBottom (or the top-side mirror), and nothing beyond it.
		if(landPosition.z <= playerPointHeight && landPosition.z >= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z))
		{
			racketAgle -= 4.0f;
		}
		else if((landPosition.z <= netHeight && landPosition.z >= playerPointHeight) || (landPosition.z <= TennisSpace.middleMiddle.z - (playerPointHeight - TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z)))
		{
			racketAgle -= 3.0f;
		}
		else if((landPosition.z <= TennisSpace.middleSecondBottom.z && landPosition.z >= netHeight) || (landPosition.z <= TennisSpace.middleMiddle.z - (netHeight - TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleSecondTop.z))
		{
			racketAgle -= 2.0f;
		}
		else if((landPosition.z >= TennisSpace.middleSecondBottom.z && landPosition.z <= (TennisSpace.middleBottom.z + TennisSpace.middleSecondBottom.z) / 2.0f) || (landPosition.z <= TennisSpace.middleSecondTop.z && landPosition.z >= (TennisSpace.middleTop.z + TennisSpace.middleSecondTop.z) / 2.0f))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle -= 0.8f;
		}
		else if((landPosition.z >= (TennisSpace.middleBottom.z + TennisSpace.middleSecondBottom.z) / 2.0f && landPosition.z <= TennisSpace.middleBottom.z) || (landPosition.z <= (TennisSpace.middleTop.z + TennisSpace.middleSecondTop.z) / 2.0f && landPosition.z >= TennisSpace.middleTop.z))//底线附近时以及各个情况下挥球的角度
		{
			racketAgle -= 0.0f;
		}
		else if(landPosition.z >= TennisSpace.middleBottom.z || landPosition.z <= TennisSpace.middleTop.z)
		{
			racketAgle -= 0.0f;
		}
		
		// Only the human player's stroke gains up to 1 degree from finger speed: nothing below 5,
		// the full 1 above 15, linear between, so speed 10 adds 0.5.
		if(isPlayer)
		{
			float maxVelocityAdd = 1.0f;
			
			if(GameLogic.finger_para.speed < 5.0f)
				racketAgle = racketAgle;
			else if(GameLogic.finger_para.speed > 15.0f)
				racketAgle += maxVelocityAdd;
			else racketAgle += ((GameLogic.finger_para.speed - 5.0f)/ 10.0f) * maxVelocityAdd;
		}
		
		return racketAgle;
	}
}
