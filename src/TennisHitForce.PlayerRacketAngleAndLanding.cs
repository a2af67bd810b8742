/*
 * Works out where a player's shot should land and at what racket angle, then hands that target to
 * a per-shot racket-velocity setter. GetPlayerRacketVelocityAndAngle drives the flow: it clears
 * playerRacketAngle and playerRacketHitVelocity, builds longestPosition from the serve destination
 * or from GameLogic.finger_para, and moves that target by swipe length through the three
 * Get…LandPositin helpers. It then picks an angle, where the serve angle methods also write
 * GameLogic.bestHitTime, and applies fixed offsets. Only an angle above 1 reaches a velocity
 * setter, so the angle methods return 0 to mean no hit. longestPosition must be final before the
 * angle step, because several angle methods read it.
 */
using UnityEngine;

public partial class TennisHitForce {
	/// <summary>
	/// The angle comes from the ball height in bands, then is lowered by offsets picked from the z
	/// band of GameControl.Tennis.position (not the tennisPosition argument) and then of
	/// landPosition.
	/// </summary>
	public static float BackspinSetAngle(Vector3 tennisPosition, Vector3 landPosition)
	{
		float hitAngle = 0.00f;
		//above the net 
		float netHigh = TennisSpace.netHigh;
	
		float deltaHighDistance = 0.15f;
		//the start of optimal attack point
		float deltaHighBarrierPoint = 0.5f;
		//the end of the optimal attack point
		float benlishuixingHighPoint = 2.658427f;
		//the middle of the optimal attack point
		float deltaHigh = netHigh + deltaHighDistance;
		float deltaBarrierPoint = netHigh + deltaHighBarrierPoint;
		float  heightPoint = 0.2598967f;
		// After these shifts the bands are: from heightPoint up to netHigh+0.55 a ramp from 81 to
		// 90.5, up to netHigh+0.9 a flat 87, up to benlishuixingHighPoint a ramp from 85 to 88,
		// and 90 above that.
		deltaHigh += 0.4f;
		deltaBarrierPoint += 0.4f;
		// At or below heightPoint the velocity is zeroed and 0 is returned, which the caller
		// treats as no hit because it only sets a velocity for angles above 1.
		if(tennisPosition.y <= heightPoint){
			hitAngle = 0;
			playerRacketHitVelocity = Vector3.zero;
			return 0;
		} else {
			if(tennisPosition.y>benlishuixingHighPoint)
			{
				
				hitAngle = 90;
			}else if(tennisPosition.y > deltaBarrierPoint)
			{
				// Linear between deltaBarrierPoint and benlishuixingHighPoint: just above
				// deltaBarrierPoint gives about 85, and exactly at benlishuixingHighPoint gives
				// 88.
				hitAngle = 85 + ((tennisPosition.y -deltaBarrierPoint)/(benlishuixingHighPoint-deltaBarrierPoint))*3.00f;
			}else if(tennisPosition.y >= deltaHigh && tennisPosition.y <= deltaBarrierPoint)
			{
				hitAngle = 87;
			}else if(tennisPosition.y >  heightPoint)
			{
				// Example: a ball halfway between heightPoint and deltaHigh gives 81 + 0.5*9.5 =
				// 85.75.
				hitAngle = 81 + ((tennisPosition.y - heightPoint)/(deltaHigh-heightPoint))*9.50f;
			}	
		}
		
		float  t1 = 15.05229f;
		float t2 = 17.82401f;
		// middleMiddle.z - (t1 - middleMiddle.z) is t1 mirrored across middleMiddle.z, so each
		// band covers the same distance on both sides of the centre. The innermost band subtracts
		// 1, and each band further out subtracts less, down to 0.2 beyond middleBottom or
		// middleTop.
		if(GameControl.Tennis.position.z <= t1 && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (t1-TennisSpace.middleMiddle.z))
		{
			hitAngle -= 1;
		}else if((GameControl.Tennis.position.z <= t2 && GameControl.Tennis.position.z >= t1) ||(GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (t1-TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleMiddle.z - (t2-TennisSpace.middleMiddle.z)))
		{
			hitAngle -= 0.9f;
		}else if((GameControl.Tennis.position.z <= TennisSpace.middleSecondBottom.z && GameControl.Tennis.position.z >= t2) ||( GameControl.Tennis.position.z <= TennisSpace.middleMiddle.z - (t2-TennisSpace.middleMiddle.z) && GameControl.Tennis.position.z >= TennisSpace.middleSecondTop.z))
		{
			hitAngle  -= 0.8f;
		}else if((GameControl.Tennis.position.z >= TennisSpace.middleSecondBottom.z  && GameControl.Tennis.position.z <= TennisSpace.middleBottom.z) || (GameControl.Tennis.position.z <=TennisSpace.middleSecondTop.z && GameControl.Tennis.position.z >= TennisSpace.middleTop.z))
		{
			hitAngle -= 0.5f;
		}else if(GameControl.Tennis.position.z >= TennisSpace.middleBottom.z  || GameControl.Tennis.position.z <= TennisSpace.middleTop.z)
		{
			hitAngle  -= 0.2f;
		}
		// A landPosition within 0.1 of the origin counts as no target, so only the ball-position
		// offset is applied.
		if(landPosition.magnitude < 0.1f)
		{
			return hitAngle;
		}
		// Land bands use the same mirrored limits: 0.2 off for the two inner bands and 0.5 for
		// every outer one. Example: a ball in the innermost band aimed deep loses 1 + 0.5 = 1.5
		// degrees in total.
		if(landPosition.z <= t1 && landPosition.z >= TennisSpace.middleMiddle.z - (t1-TennisSpace.middleMiddle.z))
		{
			hitAngle -= 0.2f;
		}else if((landPosition.z <= t2 && landPosition.z >= t1) ||(landPosition.z <= TennisSpace.middleMiddle.z - (t1-TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleMiddle.z - (t2-TennisSpace.middleMiddle.z)))
		{
			hitAngle -= 0.2f;
		}else if((landPosition.z <= TennisSpace.middleSecondBottom.z && landPosition.z >= t2) ||( landPosition.z <= TennisSpace.middleMiddle.z - (t2-TennisSpace.middleMiddle.z) && landPosition.z >= TennisSpace.middleSecondTop.z))
		{
			hitAngle  -= 0.5f;
		}else if((landPosition.z >= TennisSpace.middleSecondBottom.z  && landPosition.z <= TennisSpace.middleBottom.z) || (landPosition.z <=TennisSpace.middleSecondTop.z && landPosition.z >= TennisSpace.middleTop.z))
		{
			hitAngle -= 0.5f;
		}else if(landPosition.z >= TennisSpace.middleBottom.z || landPosition.z <= TennisSpace.middleTop.z)
		{
			hitAngle  -= 0.5f;
		}
		
		return hitAngle;
	}
	public static float ServeZhengpaiSetAngle(Vector3 tennisPosition, Vector3 tennisVelocity)
	{
		// bestHitTime runs from -1 (ball still rising) through 0 (at the apex) to 1 (falling), and
		// every branch below overwrites it.
		GameLogic.bestHitTime = 1;
		// deltaTime is the time between the ball and its apex, |vy|/g, and tempHigh is the apex
		// height y + g·t²/2. Because |vy| is used, a falling ball gets the apex it came down from.
		// Example: vy = 4.9 and g = 9.8 give t = 0.5 and tempHigh = y + 1.225.
		float deltaTime = Mathf.Abs(tennisVelocity.y/PhysicsCalculate.g);
		float tempHigh = tennisPosition.y + Mathf.Pow(deltaTime,2)*PhysicsCalculate.g/2;
		float highestHitAngle = 98.0f;
		float highHitAngle = 97.00f;
		float middleHitAngle = 89.00f;
		float lowHitAngle = 82.00f;
		float lowestHitAngle = 80.0f;
		float failLowHitAngle = 90;
		// The height bands are tested in order, so each covers heights no earlier band claimed.
		// Below serveHitNetLowestHigh the method returns 0 (no hit). Up to lowestHitHifh it
		// returns a fixed 90. Up to serveLowestHigh it ramps from 80 to 82. Within 0.0045 of the
		// apex it returns 98. Otherwise it ramps from 89 to 97.
		if(tennisPosition.y < TennisSpace.game_hit_fail_high.serveHitNetLowestHigh)
		{
			if(tennisVelocity.y > 0)
			{
				GameLogic.bestHitTime = -1;
			}else
			{
				GameLogic.bestHitTime = 1;
			}
			return 0;
		}else if(tennisPosition.y >= TennisSpace.game_hit_fail_high.serveHitNetLowestHigh && tennisPosition.y  < lowestHitHifh)
		{
			if(tennisVelocity.y > 0)
			{
				GameLogic.bestHitTime = -1;
			}else
			{
				GameLogic.bestHitTime = 1;
			}
			return failLowHitAngle;
		}else if(tennisPosition.y < TennisSpace.game_hit_fail_high.serveLowestHigh && tennisPosition.y >= lowestHitHifh)
		{
			GameLogic.bestHitTime = 1;
			// Example: a ball midway between lowestHitHifh and serveLowestHigh gives 0.5*(82-80) +
			// 80 = 81.
			return (tennisPosition.y - lowestHitHifh)/(TennisSpace.game_hit_fail_high.serveLowestHigh - lowestHitHifh ) * (lowHitAngle - lowestHitAngle) + lowestHitAngle; 
		}else if(tennisPosition.y >= tempHigh - 0.0045f)
		{
			GameLogic.bestHitTime = 0;
			return highestHitAngle;
		}else
		{
			if(tennisVelocity.y < 0)
		    {
		    	// The fraction is 0 at serveLowestHigh and 1 at the apex, so a falling ball scores
		    	// 1 - fraction and a rising one fraction - 1. Example: halfway up gives ±0.5.
		    	GameLogic.bestHitTime = 1 - (tennisPosition.y - TennisSpace.game_hit_fail_high.serveLowestHigh)/(tempHigh - TennisSpace.game_hit_fail_high.serveLowestHigh);
		    }else
		    {
		   		GameLogic.bestHitTime = (tennisPosition.y - TennisSpace.game_hit_fail_high.serveLowestHigh)/(tempHigh - TennisSpace.game_hit_fail_high.serveLowestHigh) - 1;
		    }
			// Example: halfway between serveLowestHigh and the apex gives 89 + 0.5*8 = 93.
			return (tennisPosition.y - TennisSpace.game_hit_fail_high.serveLowestHigh)/(tempHigh - TennisSpace.game_hit_fail_high.serveLowestHigh) * (highHitAngle - middleHitAngle) + middleHitAngle; 
		}
	}
	/// <summary>
	/// Same scheme as ServeZhengpaiSetAngle with different angles: 0 below serveHitNetLowestHigh, a
	/// fixed 91 below serveLowestHigh, 95 within 0.05 of the apex, and a ramp from 88 to 94
	/// between.
	/// </summary>
	public static float ServeBackspinSetAngle(Vector3 tennisPosition, Vector3 tennisVelocity)
	{
		float deltaTime = Mathf.Abs(tennisVelocity.y/PhysicsCalculate.g);
		float tempHigh = tennisPosition.y + Mathf.Pow(deltaTime,2)*PhysicsCalculate.g/2;
		float highestHitAngle = 95.0f;
		float highHitAngle = 94.00f;
		float middleHitAngle = 88.00f;
		float lowHitAngle = 91.00f;
		if(tennisPosition.y < TennisSpace.game_hit_fail_high.serveHitNetLowestHigh)
		{
			if(tennisVelocity.y > 0)
			{
				GameLogic.bestHitTime = -1;
			}else
			{
				GameLogic.bestHitTime = 1;
			}
			return 0;
		}else if(tennisPosition.y  > TennisSpace.game_hit_fail_high.serveHitNetLowestHigh && tennisPosition.y < TennisSpace.game_hit_fail_high.serveLowestHigh)
		{
			if(tennisVelocity.y > 0)
			{
				GameLogic.bestHitTime = -1;
			}else
			{
				GameLogic.bestHitTime = 1;
			}
			return lowHitAngle;
		}else if(tennisPosition.y >= tempHigh - 0.05f)
		{
			GameLogic.bestHitTime = 0;
			return highestHitAngle;
		}else
		{
			if(tennisVelocity.y < 0)
		    {
		    	GameLogic.bestHitTime = 1 - (tennisPosition.y - TennisSpace.game_hit_fail_high.serveLowestHigh)/(tempHigh - TennisSpace.game_hit_fail_high.serveLowestHigh);
		    }else
		    {
		   		GameLogic.bestHitTime = (tennisPosition.y - TennisSpace.game_hit_fail_high.serveLowestHigh)/(tempHigh - TennisSpace.game_hit_fail_high.serveLowestHigh) - 1;
		    }
			// Example: three quarters of the way from serveLowestHigh to the apex gives 88 +
			// 0.75*6 = 92.5.
			return (tennisPosition.y - TennisSpace.game_hit_fail_high.serveLowestHigh)/(tempHigh - TennisSpace.game_hit_fail_high.serveLowestHigh) * (highHitAngle - middleHitAngle) + middleHitAngle; 
		}
	}
	public static void GetPlayerRacketVelocityAndAngle(Vector3 playerPosition, Vector3 tennisPosition, Vector3 tennisVelocity, float tennisMass, TennisScript.TennisFlyPattern hitMethod, float racketMass, float deltaTime, Vector3 destination)
	{
		// Both outputs are cleared first, so any early return, or an angle of 1 or less, leaves
		// zero angle and zero velocity.
		playerRacketAngle = 0;
		playerRacketHitVelocity = Vector3.zero;
		// With the block hit method only the serve patterns go on; any other pattern returns here
		// with everything still zero.
		if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK && hitMethod != TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI && hitMethod != TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN  && hitMethod != TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN && hitMethod != TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI)
		{
			return;
		}

		// longestPosition is the shared target landing point that the angle and velocity setters
		// below read.
		longestPosition = Vector3.zero;

		if(hitMethod == TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN || hitMethod == TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI)
		{
			// Serves aim at the given destination. A ball in the low band between
			// serveHitNetLowestHigh and lowestHitHifh has its target z moved to middleMiddle.z.
			longestPosition  = destination;
			if(tennisPosition.y < lowestHitHifh && tennisPosition.y > TennisSpace.game_hit_fail_high.serveHitNetLowestHigh)
			{
				longestPosition.z = TennisSpace.middleMiddle.z;
			}
			
		}else if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK  && hitMethod != TennisScript.TennisFlyPattern.HIT_BACKSPIN) 
		{
			float angleMin = -69;
			float angleMax = 69;
			float fingerAngle = 0;	
			
			fingerAngle = Mathf.Atan(GameLogic.finger_para.direction.x/GameLogic.finger_para.direction.y);
			fingerAngle = fingerAngle * 180 / Mathf.PI;
			
			if(fingerAngle < angleMin)
			{
				float magnitudeLength = (TennisSpace.middleMiddle.z - TennisSpace.middleSecondTop.z)/2;
				longestPosition.x = TennisSpace.inCourtXMax;
				longestPosition.z = (angleMin - fingerAngle) * magnitudeLength/(90+angleMin) + TennisSpace.middleSecondTop.z;
				
			}else if(fingerAngle > angleMax)
			{
				float magnitudeLength =(TennisSpace.middleMiddle.z - TennisSpace.middleSecondTop.z)/2;
				longestPosition.x = TennisSpace.inCourtXMin;
				longestPosition.z = (fingerAngle - angleMax)*magnitudeLength/(90 - angleMax) + TennisSpace.middleSecondTop.z;
				
			}else
			{
					//get position from direction
				Vector3 topLeftPosition = TennisSpace.leftSecondTop;
				Vector3 topRightPosition = TennisSpace.rightSecondTop;
				Vector3 fingerDirection = GameLogic.finger_para.direction;
				float topSubAngle = GetTheAngleByFingerDirection(fingerDirection,tennisPosition,topLeftPosition,(TennisSpace.middleSecondTop+TennisSpace.middleTop)/2,TennisSpace.rightSecondTop,angleMin,angleMax);
				longestPosition = NewGetTheInsideTennisCourtDestinationForBlock(topSubAngle,tennisPosition,topLeftPosition,(TennisSpace.middleSecondTop+TennisSpace.middleTop)/2,topRightPosition);
				if(fingerDirection.magnitude < 10)
				{
					longestPosition.z += 0.7f;
				}
			}
		}else if(hitMethod == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
		{
			// The x thresholds are tested in order. A ball in the first two bands gets a tighter
			// minimum swipe angle of -83, one in the last two gets a tighter maximum of 83, and
			// the thirdArea band keeps ±88.
			float angleMin = -88;
			float angleMax = 88;
			if(tennisPosition.x > TennisSpace.firstArea)
			{
				angleMin = -83;
			}else if(tennisPosition.x > TennisSpace.secondArea)
			{				  
				angleMin = -83;
			}else if(tennisPosition.x > TennisSpace.thirdArea)
			{
			}else if(tennisPosition.x > TennisSpace.forthArea)
			{
				angleMax = 83;
			}else
			{
				angleMax = 83;
			}
			Vector3 topLeftPosition = TennisSpace.leftSecondTop;
			Vector3 topRightPosition = TennisSpace.rightSecondTop;
			Vector3 fingerDirection = GameLogic.finger_para.direction;
			longestPosition = NewGetTheInsideTennisCourtDestinationForBackspin(fingerDirection,tennisPosition,angleMin,angleMax);
			// A short swipe (direction magnitude under 10) moves the target z by a fixed amount:
			// 1.2 for backspin, and 0.7 for volley or 2 otherwise in the branch below.
			if(fingerDirection.magnitude < 10)
			{
				longestPosition.z += 1.2f;
			}
		}else
		{
		
			Vector3 topLeftPosition = TennisSpace.leftSecondTop;
			Vector3 topRightPosition = TennisSpace.rightSecondTop;
			Vector3 fingerDirection = GameLogic.finger_para.direction;
			// While the finger is still down, the vertical part of the swipe direction is negated
			// before it is turned into an angle.
			if(!GameLogic.finger_para.fingerTouchUp)
			{
				fingerDirection.y = -fingerDirection.y;
			}
			float angleMin = -90;
			float angleMax = 90;
			
			// A ball between thirdArea and secondArea aims through the three points leftSecondTop,
			// the midpoint of middleSecondTop and middleTop, and rightSecondTop. Any other ball
			// uses the direction-only projection with limits of ±90.
			if(tennisPosition.x > TennisSpace.thirdArea &&tennisPosition.x < TennisSpace.secondArea )
			{
				Vector3 topMiddlePosition = (TennisSpace.middleSecondTop + TennisSpace.middleTop)/2;
				float topSubAngle = GetTheAngleByFingerDirection(fingerDirection,tennisPosition,topLeftPosition,topMiddlePosition,TennisSpace.rightSecondTop,angleMin,angleMax);
				longestPosition = NewGetTheInsideTennisCourtDestination(topSubAngle,tennisPosition,topLeftPosition,topMiddlePosition,topRightPosition);
			}else
			{
				longestPosition = New2GetTheInsideTennisCourtDestination(fingerDirection,tennisPosition,angleMin,angleMax);
			}
			if(fingerDirection.magnitude < 10)
			{
				if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
				{
					longestPosition.z += 0.7f;
				}else
				{
					longestPosition.z += 2f;
				}
			}
		}
		// The swipe length (actualLength) then moves the target along the line from the ball. A
		// backspin volley uses the ZhengPai length mapping rather than the backspin one.
		switch(hitMethod)
		{
		case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
			longestPosition = GetTopspinLandPositinFromFingerDirection(longestPosition, tennisPosition, GameLogic.finger_para.actualLength);
			break;
		case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
			if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
			{
				longestPosition = GetZHENGPAILandPositinFromFingerDirection(longestPosition, tennisPosition, GameLogic.finger_para.actualLength);
			}else
			{
				longestPosition = GetBackspinLandPositinFromFingerDirection(longestPosition, tennisPosition, GameLogic.finger_para.actualLength);
			}
			break;
		case TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE:
		case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
			longestPosition = GetZHENGPAILandPositinFromFingerDirection(longestPosition, tennisPosition, GameLogic.finger_para.actualLength);
			break;	
		}
		// Training mode throws away the swipe-derived target and uses a fixed point 3 units in -z
		// from middleSecondTop, or from the middle of middleSecondTop and rightSecondTop.
		if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
		{
			if(hitMethod == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
			{
				longestPosition = TennisSpace.middleSecondTop;
				longestPosition.z -= 3;
			}else
			{
				longestPosition = (TennisSpace.middleSecondTop + TennisSpace.rightSecondTop)/2;
				longestPosition.z -= 3;
			}
		}
		
		// The player hit method wins over the shot pattern: high pressure, block and volley choose
		// the angle first, and only the remaining cases switch on hitMethod.
		if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH || TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW )
		{
			playerRacketAngle = HighPressureSetRacketAgle(tennisPosition,GameLogic.player.position,hitMethod);
		}else if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK)
		{
			playerRacketAngle = BlockSetAngle(tennisPosition);
			if(PlayerMove.playerCurrentRunMode == PlayerMove.PlayerRunMode.PLAYER_MODE_LEFT_HAND_BLOCK)
			{
				playerRacketAngle -= 1.5f;
			}
		}else if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
		{
			playerRacketAngle = VolleySetAngle(tennisPosition, longestPosition);
        }else
		{
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI:
				playerRacketAngle = ServeZhengpaiSetAngle(tennisPosition,tennisVelocity);
				// Training serves ignore the height-based angle and use 92 with a fixed target 0.4
				// in +z from the midpoint of middleSecondTop and leftSecondTop.
				if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
				{
					playerRacketAngle = 92;
					longestPosition = (TennisSpace.middleSecondTop + TennisSpace.leftSecondTop)/2;
					longestPosition.z += 0.4f;
				}
				break;
			case TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN:
				playerRacketAngle = ServeBackspinSetAngle(tennisPosition,tennisVelocity);
				if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
				{
					playerRacketAngle = 92;
					longestPosition = (TennisSpace.middleSecondTop + TennisSpace.leftSecondTop)/2;
					longestPosition.z += 0.4f;
				}
				break;
			case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
				playerRacketAngle = TopspinSetAngle(tennisPosition, longestPosition);
				if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
				{
					playerRacketAngle = 85;
				}
				break;
			case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
				playerRacketAngle = BackspinSetAngle(tennisPosition, longestPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE:
			case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
				playerRacketAngle = ZhengPaiSetAngle(tennisPosition, longestPosition,GameLogic.player.position,GameLogic.finger_para.direction,true);
				if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
				{
					playerRacketAngle = 85;
				}
				break;
			}
			// The line from the ball to the target is intersected with z = middleMiddle.z to find
			// where the shot crosses the net. The angle is then lowered by subAngleNet scaled by
			// that crossing's x-distance from the centre over lengthBetweenHighAndLow. Example: a
			// crossing half of lengthBetweenHighAndLow off centre removes subAngleNet/2.
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE:
			case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
			case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
			case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
				Vector3 middlePoint = new Vector3(0,0,TennisSpace.middleMiddle.z);
				// When the target z is within 0.1 of the ball z the slope would divide by nearly
				// zero, so the target x is used as the crossing point instead.
				if(Mathf.Abs(longestPosition.z - tennisPosition.z) < 0.1f)
				{
					middlePoint.x = longestPosition.x;
				}else
				{
					middlePoint.x = longestPosition.x - 
						(longestPosition.z - middlePoint.z)*(longestPosition.x - tennisPosition.x)/(longestPosition.z - tennisPosition.z);
				}
				playerRacketAngle -= subAngleNet*Mathf.Abs(middlePoint.x - TennisSpace.middleMiddle.x)/(TennisSpace.lengthBetweenHighAndLow);
				break;
			}
		}
		// Only a real angle goes on. Adjustments follow in order: 3 off after isAfterFall, the
		// difficulty addition (serve or non-serve), and 1.5 off if the current or last state is
		// the AI-has-served state.
		if(playerRacketAngle > 1)
		{
			if(isAfterFall)
			{
				playerRacketAngle -= 3f;
			}
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI:
			case TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN:
				playerRacketAngle+= AIPlayerDifficulty.racketSubServeDegreeAdd;
				break;
			default:
				playerRacketAngle+= AIPlayerDifficulty.racketSubNotServeDegreeAdd;
				break;
			}
			if(TennisState.currentState == TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE || TennisState.lastCurrentState == TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE)
			{
				playerRacketAngle -= 1.5f;
			}
			// Each velocity setter receives the final longestPosition; the serve setters also take
			// playerPosition. A pattern with no case here leaves the velocity at zero.
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
				PlayerTopspinSetRacketVelocity(tennisPosition, tennisVelocity, tennisMass, racketMass, deltaTime, longestPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
				PlayerBackspinSetRacketVelocity(tennisPosition, tennisVelocity, tennisMass, racketMass, deltaTime, longestPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN:
				PlayerServeBackspinSetRacketVelocity(playerPosition, tennisPosition, tennisVelocity, tennisMass, racketMass, deltaTime, longestPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI:
				PlayerServeZhengPaiSetRacketVelocity(playerPosition, tennisPosition, tennisVelocity, tennisMass, racketMass, deltaTime, longestPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE:
			case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
				PlayerZhengPaiSetRacketVelocity(tennisPosition, tennisVelocity, tennisMass, racketMass, deltaTime, longestPosition);
				break;
			}
		}
	}
	//zheng pai
	public static Vector3 GetZHENGPAILandPositinFromFingerDirection(Vector3 longestPosition, Vector3 tennisPosition, float fingerTouchLength)
	{
		// A swipe shorter than 0.2 leaves the target unchanged.
		if(fingerTouchLength < 0.2f)
		{
			return longestPosition;
		}
		float topspinChangeLength = 0.4f;
		// lengthChangeLineWidth is the neutral swipe length: a shorter swipe gives a negative
		// tempLength in proportion to the shortfall, and a longer one a positive tempLength in
		// proportion to the excess. With a zero difficulty addition the width is 1.4, or 1.7 for
		// block and 1.9 for volley.
		float lengthChangeLineWidth = 1.8f - topspinChangeLength + AIPlayerDifficulty.zhengPaiFingerLengthAdd;
		if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK)
		{
			lengthChangeLineWidth = 1.3f + topspinChangeLength;
		}
		if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
		{
			lengthChangeLineWidth = 1.5f + topspinChangeLength;
		}
		Vector3 returnPosition = Vector3.zero;
		// magnitudeLength starts at half the z gap between middleSecondTop and middleTop. On the
		// short-swipe path it is lowered by 2 before use, or, for a target below
		// middleSecondTop.z, rescaled.
		float magnitudeLength = (TennisSpace.middleSecondTop.z - TennisSpace.middleTop.z)/2;
		float tempLength = 0;
		if(fingerTouchLength < lengthChangeLineWidth)
		{
			magnitudeLength --;
			if(longestPosition.z < TennisSpace.middleSecondTop.z)
			{
				magnitudeLength --;
				float minLength = 0.7f;
				float maxLength = magnitudeLength;
				float lengthMIN = 0;
				float lengthMax = 4.2f ;
				
				float oredLength = Mathf.Abs(longestPosition.z- TennisSpace.middleSecondTop.z);
				// Maps the target's distance from middleSecondTop.z over 0..4.2 onto
				// 0.7..maxLength. Example: a distance of 2.1 gives 0.7 + 0.5*(maxLength - 0.7).
				magnitudeLength = (oredLength - lengthMIN)*(maxLength - minLength)/(lengthMax - lengthMIN) + minLength;
			}else
			{
				magnitudeLength--;
			}
			// Example: width 1.4 with a 0.7 swipe gives tempLength = -0.5 * magnitudeLength, and a
			// 2.8 swipe gives +magnitudeLength.
			tempLength = (-magnitudeLength * (lengthChangeLineWidth - fingerTouchLength))/lengthChangeLineWidth;
		}else
		{
			tempLength = (magnitudeLength * (fingerTouchLength - lengthChangeLineWidth))/lengthChangeLineWidth; 
			
		}
		// When the ball and target x are within 0.5, the shot is treated as straight and only z
		// moves, by -tempLength.
		if(Mathf.Abs(tennisPosition.x- longestPosition.x )<0.5f)
		{
			returnPosition.x = longestPosition.x;
			returnPosition.z = longestPosition.z - tempLength;
			return returnPosition;
		}
		// k and b describe the line z = kx + b through the ball and the target in the court plane.
		float k = (tennisPosition.z - longestPosition.z)/(tennisPosition.x - longestPosition.x);
		float b = tennisPosition.z - k * tennisPosition.x;
		// A ball at or above highPressureLowLowestHigh has its target slid one further unit in +z
		// along the same line before the swipe shift.
		if(tennisPosition.y >= TennisSpace.game_hit_fail_high.highPressureLowLowestHigh)
		{
			longestPosition.z += 1;
			longestPosition.x = (longestPosition.z - b)/k;
		}
		// These are the quadratic coefficients for where that line meets a circle of radius
		// |tempLength| around the target: (1+k²)x² + 2(k(b - zL) - xL)x + (b - zL)² + xL² - t² =
		// 0. Taking the absolute value of the discriminant keeps the square root real.
		float aa = Mathf.Pow(k,2) + 1;
		float bb = 2 * (k*(b-longestPosition.z) - longestPosition.x);
		float cc = Mathf.Pow(b- longestPosition.z,2) - Mathf.Pow(tempLength,2) + longestPosition.x * longestPosition.x;
		// The root is chosen by the signs of k and tempLength so that a positive tempLength always
		// picks the crossing with the smaller z and a negative one the larger z, matching the
		// straight case.
		if(k > 0)
		{
			if(tempLength > 0)
			{
				returnPosition.x = (-bb-Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}else
			{
				returnPosition.x = (-bb+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}
		}else
		{
			if(tempLength > 0)
			{
				
				returnPosition.x = (-bb+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}else
			{
				returnPosition.x = (-bb-Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}
		}
		return returnPosition;
	}
	//top spin set get position
	public static Vector3 GetTopspinLandPositinFromFingerDirection(Vector3 longestPosition, Vector3 tennisPosition, float fingerTouchLength)
	{
		// Same circle-and-line method as the ZhengPai version, with a neutral width of 1 plus the
		// topspin difficulty addition, or exactly 1 for volley and block.
		if(fingerTouchLength < 0.2f)
		{
			return longestPosition;
		}
		float lengthChangeLineWidth = 1f + AIPlayerDifficulty.TopspinFingerLengthAdd;
		if(TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY || TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK)
		{
			lengthChangeLineWidth = 1f;
		}
		Vector3 returnPosition = Vector3.zero;
		float magnitudeLength = (TennisSpace.middleSecondTop.z - TennisSpace.middleTop.z)/2;
		float tempLength = 0;
		if(fingerTouchLength < lengthChangeLineWidth)
		{
			if(longestPosition.z < TennisSpace.middleSecondTop.z)
			{
				float minLength = 0.7f;
				float maxLength = magnitudeLength;
				float lengthMIN = 0;
				float lengthMax = 4.2f ;

				float oredLength = Mathf.Abs(longestPosition.z- TennisSpace.middleSecondTop.z);
				// Unlike the ZhengPai version, magnitudeLength is not lowered before this rescale,
				// so maxLength is the full half gap.
				magnitudeLength = (oredLength - lengthMIN)*(maxLength - minLength)/(lengthMax - lengthMIN) + minLength;
			}else
			{
				magnitudeLength--;
			}
			tempLength = (-magnitudeLength * (lengthChangeLineWidth - fingerTouchLength))/lengthChangeLineWidth;
		}else
		{
			tempLength = (magnitudeLength * (fingerTouchLength - lengthChangeLineWidth))/lengthChangeLineWidth; 
			
		}
		if(Mathf.Abs(tennisPosition.x- longestPosition.x )<0.5f)
		{
			returnPosition.x = longestPosition.x;
			returnPosition.z = longestPosition.z - tempLength;
			return returnPosition;
		}
		float k = (tennisPosition.z - longestPosition.z)/(tennisPosition.x - longestPosition.x);
		float b = tennisPosition.z - k * tennisPosition.x;
		// A high ball slides the target 1 unit in +z along the ball-to-target line.
		if(tennisPosition.y >= TennisSpace.game_hit_fail_high.highPressureLowLowestHigh)
		{
			longestPosition.z += 1f;
			longestPosition.x = (longestPosition.z - b)/k;
		}
		float aa = Mathf.Pow(k,2) + 1;
		float bb = 2 * (k*(b-longestPosition.z) - longestPosition.x);
		float cc = Mathf.Pow(b- longestPosition.z,2) - Mathf.Pow(tempLength,2) + longestPosition.x * longestPosition.x;
		// Root choice follows the same rule: a positive tempLength takes the smaller-z crossing
		// and a negative one the larger-z crossing.
		if(k > 0)
		{
			if(tempLength > 0)
			{
				returnPosition.x = (-bb-Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}else
			{
				returnPosition.x = (-bb+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}
		}else
		{
			if(tempLength > 0)
			{
				
				returnPosition.x = (-bb+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}else
			{
				returnPosition.x = (-bb-Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}
		}

		return returnPosition;
	}
	/// <summary>
	/// Backspin version: it has no minimum swipe length check and uses a neutral width of 2 plus
	/// the backspin difficulty addition.
	/// </summary>
	public static Vector3 GetBackspinLandPositinFromFingerDirection(Vector3 longestPosition, Vector3 tennisPosition, float fingerTouchLength)
	{
		float lengthChangeLineWidth = 2f + AIPlayerDifficulty.BackspinFingerLengthAdd;
		Vector3 returnPosition = Vector3.zero;
		float magnitudeLength = (TennisSpace.middleSecondTop.z - TennisSpace.middleTop.z)/2;
		float tempLength = 0;
		if(fingerTouchLength < lengthChangeLineWidth)
		{
			// Short swipes scale the half gap by 2.5 before the optional rescale, so they can move
			// the target further than long swipes, which use the unscaled half gap.
			magnitudeLength = 2.5f * magnitudeLength;
			if(longestPosition.z < TennisSpace.middleSecondTop.z)
			{
				float minLength = 0.7f;
				float maxLength = magnitudeLength;
				float lengthMIN = 0;
				float lengthMax = 4.2f ;
				
				float oredLength = Mathf.Abs(longestPosition.z- TennisSpace.middleSecondTop.z);
				magnitudeLength = (oredLength - lengthMIN)*(maxLength - minLength)/(lengthMax - lengthMIN) + minLength;
			}
			tempLength = (-magnitudeLength * (lengthChangeLineWidth - fingerTouchLength))/lengthChangeLineWidth;
			
		}else
		{
			tempLength = (magnitudeLength * (fingerTouchLength - lengthChangeLineWidth))/lengthChangeLineWidth; 
			
		}
		if(Mathf.Abs(tennisPosition.x- longestPosition.x )<0.5f)
		{
			returnPosition.x = longestPosition.x;
			returnPosition.z = longestPosition.z - tempLength;
			return returnPosition;
		}
		float k = (tennisPosition.z - longestPosition.z)/(tennisPosition.x - longestPosition.x);
		float b = tennisPosition.z - k * tennisPosition.x;
		// A high ball slides the target 1.7 in +z along the ball-to-target line, further than the
		// other two shot types.
		if(tennisPosition.y >= TennisSpace.game_hit_fail_high.highPressureLowLowestHigh)
		{
			longestPosition.z += 1.7f;
			longestPosition.x = (longestPosition.z - b)/k;
		}
		float aa = Mathf.Pow(k,2) + 1;
		float bb = 2 * (k*(b-longestPosition.z) - longestPosition.x);
		float cc = Mathf.Pow(b- longestPosition.z,2) - Mathf.Pow(tempLength,2) + longestPosition.x * longestPosition.x;
		if(k > 0)
		{
			if(tempLength > 0)
			{
				returnPosition.x = (-bb-Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}else
			{
				returnPosition.x = (-bb+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}
		}else
		{
			if(tempLength > 0)
			{
				
				returnPosition.x = (-bb+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}else
			{
				returnPosition.x = (-bb-Mathf.Sqrt(Mathf.Abs(Mathf.Pow(bb,2) - 4*aa*cc)))/(2*aa);
				returnPosition.z = returnPosition.x*k + b;
			}
		}
		// The x coordinate is recomputed from the chosen z on the line z = kx + b.
		returnPosition.x = (returnPosition.z - b)/k;
		return returnPosition;
	}
	
	
}
