/*
 * Works out where on the court floor the player can meet an incoming ball for an overhead smash,
 * and whether that smash is the high or the low kind. The ball is flown as a parabola from its
 * current position to the net z, then on to a fixed z on the player's side. Gravity is eased by
 * the spin force for backspin and, after the net, for topspin. From the ball's height and vertical
 * speed at that z, it tries a window between two upper heights (only when the apex is high
 * enough), then a window between two lower heights, then the rebound after the ball lands. Each
 * time it takes the point on the ball's ground track nearest the player, clamps it into the
 * window, and accepts it if the player can run there in time. On success it writes the smash kind
 * to TennisScript.playerCurrentHitMethod and returns the point; Vector3.zero means no reachable
 * point.
 */
using UnityEngine;

public partial class TennisHitForce
{
	/// <summary>
	/// tennisVelocity is the ball's velocity as it leaves the current hit. Its z is the divisor of
	/// every flight time below, so it must not be zero.
	/// </summary>
	public static Vector3 GetPlayerHighPressureHighAndLow (Vector3 tennisVelocity)
	{
		// 计算玩家实际移动速度
		float playerCurrentHitSpeed = PlayerMove.runSpeed + PlayerMove.highPressureAddspeed;

		float g = PhysicsCalculate.g;

		// For backspin, the spin force's y component turned into acceleration (force over mass) is
		// taken off g, and this g holds for both flight legs.
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN) {

			g = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
		
		}


		Vector3 tennisHitPosition = GameControl.Tennis.position;
		// The time to reach the net: the z gap to middleMiddle divided by the z speed.
		// For example, the ball at z = -10, middle at z = 0 and vz = 20 give 0.5 s.
		float netMoveTime = (TennisSpace.middleMiddle.z - tennisHitPosition.z) / tennisVelocity.z;

		// Standard projectile step: x and z move linearly, and y adds vy·t minus g·t²/2.
		Vector3 nextPosition = Vector3.zero;
		nextPosition.x = tennisHitPosition.x + tennisVelocity.x * netMoveTime;
		nextPosition.y = tennisHitPosition.y +
		tennisVelocity.y * netMoveTime - g * Mathf.Pow (netMoveTime, 2) / 2.0f;
		nextPosition.z = tennisHitPosition.z + tennisVelocity.z * netMoveTime;


		Vector3 nextVelocity = tennisVelocity;
		// Only y changes across the leg, so nextVelocity.z still equals tennisVelocity.z. That is
		// why the next leg's time may divide by tennisVelocity.z.
		nextVelocity.y = tennisVelocity.y - g * netMoveTime;




		// 确定玩家的反弹点位置
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN) {
		
			// Topspin's force is taken off g only here, after the net leg, so it shapes just the
			// flight from the net on.
			g = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;

		}


		// Second leg, from the net z to closetHitZPosition_player. The ball's position and
		// vertical speed there are the start for every height window below.
		float bounceZPosition = TennisSpace.closetHitZPosition_player;
		Vector3 bouncePosition = nextPosition;
		Vector3 bounceVelocity = nextVelocity;
		float bounceZMoveTime = (bounceZPosition - TennisSpace.middleMiddle.z) / tennisVelocity.z;

		bouncePosition.x = nextPosition.x + nextVelocity.x * bounceZMoveTime;
		bouncePosition.y = nextPosition.y +
		nextVelocity.y * bounceZMoveTime - g* Mathf.Pow (bounceZMoveTime, 2) / 2.0f;
		bouncePosition.z = nextPosition.z + nextVelocity.z * bounceZMoveTime;

		bounceVelocity.y = nextVelocity.y - g * bounceZMoveTime;



		// Highest height the ball reaches from that z on: its current height if already falling,
		// otherwise the apex y + vy²/(2g). Example: y = 1, vy = 4, g = 10 gives 0.4 s to the apex
		// and a height of 1 + 0.8 = 1.8.
		float highestPosition = 0.0f;

		if (bounceVelocity.y < 0) {
		
			highestPosition = bouncePosition.y;
			
		} else {
		
			float bounceMoveTime = bounceVelocity.y / g;

			highestPosition = bouncePosition.y + (Mathf.Pow (bounceMoveTime, 2)) * g / 2;
		}

		// Two pairs of heights bound the two windows: mixHitable to maxHitable for the low smash,
		// and maxHitoutHigh to passNetHigh for the high one.
		float mixHitable = TennisSpace.game_hit_fail_high.highPressureLowLowestHigh;
		float minBestHitHigh = TennisSpace.game_hit_fail_high.highPressureLowBestHitHigh;

		float maxHitable = TennisSpace.game_hit_fail_high.highPressureLowLargestHigh;

		float passNetHigh = TennisSpace.game_hit_fail_high.highPressurePassNetHigh;
		float maxBestHitHigh = TennisSpace.game_hit_fail_high.highPressureBestHitHigh;
		float maxHitoutHigh = TennisSpace.game_hit_fail_high.highPressureLowest;

		// No smash if the ball never gets as high as the lowest hittable height after that z.
		if(highestPosition <mixHitable){
		
			return Vector3.zero;

		}

		// Also no smash when the ball is already under that height there and not rising.
		if(bouncePosition.y < mixHitable && bounceVelocity.y <= 0 ){
		
			return Vector3.zero;
		
		}


		// Every returned point starts as Vector3.zero with only x and z set, so the result's y is
		// always 0.
		Vector3 optimizeHitBall = Vector3.zero;

		Vector3 Intopoint_temp = Vector3.zero;
		Vector3 targetHighpoint_temp = Vector3.zero;

		Vector3 playerPosition = GameLogic.player.position;

		// High-smash window, tried first when the apex reaches maxHitoutHigh. If its timing test
		// fails, control falls through to the low window.
		if (highestPosition >= maxHitoutHigh) {
		
			float currentLowestCheckHigh = maxHitoutHigh;
			float currentEnterCheckHigh = passNetHigh;

			float HighestPointHigh = 0.0f;
			float LowestPointHigh = 0.0f;
			// t1·t² + t2·t + a = 0 is y0 + vy·t − g·t²/2 = h rearranged, so its roots are the
			// times the ball passes height h. Example: g = 10, vy = −2, y0 = 3, h = 1 give t1 = 5,
			// t2 = 2, a = −2, and the + root (−2 + √44)/10 ≈ 0.46 s.
			float t1 = g / 2.0f;
			float t2 = -bounceVelocity.y;
			float a = currentLowestCheckHigh - bouncePosition.y;
			// Falling ball: the + root, the later crossing, gives where it drops to the lower
			// height. The other edge is where it drops to the upper height, or the checkpoint z
			// itself if it is already below that.
			if (bounceVelocity.y < 0) {
				
				
				
				// Abs keeps Sqrt defined when the discriminant is negative.
				float lowestMoveTime = (-t2 + Mathf.Sqrt (
					Mathf.Abs(Mathf.Pow (t2, 2) - 4 * t1 * a)
				)) / (2 * t1);

				LowestPointHigh = bouncePosition.z + lowestMoveTime * bounceVelocity.z;

				if (bouncePosition.y > currentEnterCheckHigh) {



					float t1_2 = g / 2.0f;
					float t2_2 = -bounceVelocity.y;
					float a2 = currentEnterCheckHigh - bouncePosition.y;

					float enterMoveTime = (-t2_2 + Mathf.Sqrt (
						Mathf.Abs(Mathf.Pow (t2_2, 2) - 4 * t1_2 * a2)
					)) / (2 * t1_2);


					HighestPointHigh = bouncePosition.z + enterMoveTime * bounceVelocity.z;

				} else {
					
					HighestPointHigh = bouncePosition.z;
				}

				// For a ball moving almost straight along z (|vx| < 0.1), the track is taken as x
				// = hit x and only the player's z is clamped. This also keeps l1 from dividing by
				// a tiny vx.
				if(Mathf.Abs(tennisVelocity.x) < 0.1f){
				
					Intopoint_temp.x  =tennisHitPosition.x ;
					Intopoint_temp.z = GameLogic.player.position.z;

					if(Intopoint_temp.z < HighestPointHigh){
					
						Intopoint_temp.z = HighestPointHigh;

					}else if(Intopoint_temp.z  > LowestPointHigh){
					
						Intopoint_temp.z  = LowestPointHigh;
					}

				}else{

					// The ground track is the line z = l1·x + b1, rewritten as a1·x + b_1·z + c_1
					// = 0 for the foot-of-perpendicular formula.
					float l1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisHitPosition.z - l1 * tennisHitPosition.x;


					float a1 = l1;
					float b_1 = -1;
					float c_1 = b1;
					float player_x = GameLogic.player.position.x;
					float player_z = GameLogic.player.position.z;

					// z of the track point nearest the player. Example: l1 = 1, b1 = 0 (z = x) and
					// the player at x = 2, z = 0 give (0 + 2 + 0)/2 = 1, and then x = 1.
					Intopoint_temp.z = (a1 * a1 * player_z - a1 * b_1 * player_x - b_1 * c_1) / (a1 * a1 + b_1 * b_1);

					// Clamp into the window; the if/else order treats HighestPointHigh as the
					// smaller z bound and LowestPointHigh as the larger.
					if(Intopoint_temp.z < HighestPointHigh){

						Intopoint_temp.z = HighestPointHigh;

					}else if(Intopoint_temp.z  > LowestPointHigh){

						Intopoint_temp.z  = LowestPointHigh;
					
					}

					Intopoint_temp.x = (Intopoint_temp.z - b1) / l1;

				}




				// Ball time is the z distance from the hit point over vz. Player time is the run
				// time plus the smash's reach lead time. The 0.05 s slack lets a slightly late
				// player still hit: ball 0.60 s and player 0.63 s pass, since 0.60 ≥ 0.58.
				float playerReachHighestPointTime = Mathf.Abs ((Intopoint_temp.z - tennisHitPosition.z) / tennisVelocity.z);
				float playerReachEndPointTime = Mathf.Abs ((Intopoint_temp - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;


				if (playerReachHighestPointTime >= playerReachEndPointTime-0.05f) {
				
					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;

					return Intopoint_temp;
				}


				// 设置上沿球最低点
			} else if (bouncePosition.y < currentEnterCheckHigh) {



				// Ball still rising below the upper height: the window runs from where it climbs
				// through the lower height to where it climbs through the upper one.
				t1 = g / 2.0f;
				t2 = -bounceVelocity.y;
				a = currentEnterCheckHigh - bouncePosition.y;

				// The - root is the earlier crossing, on the way up. This branch covers a ball
				// still rising at the bounce z; an apex under the upper height ends the window at it.
				float lowestMoveTime = (-t2 - Mathf.Sqrt (
					highestPosition < currentEnterCheckHigh ? 0 : Mathf.Abs(Mathf.Pow (t2, 2) - 4 * t1 * a)
				)) / (2 * t1);

				LowestPointHigh = bouncePosition.z + lowestMoveTime * bounceVelocity.z;

				// 设置上沿求最高点

				if (bouncePosition.y < currentLowestCheckHigh) {
					float t1_2 = g / 2.0f;
					float t2_2 = -bounceVelocity.y;
					float a2 = currentLowestCheckHigh - bouncePosition.y;



					// The − root again, the climb through the lower height. If the ball is already
					// above that height, the window starts at the checkpoint z instead.
					float enterMoveTime = (-t2_2 - Mathf.Sqrt (
						Mathf.Abs(Mathf.Pow (t2_2, 2) - 4 * t1_2 * a2)
					)) / (2 * t1_2);


					HighestPointHigh = bouncePosition.z + enterMoveTime * bounceVelocity.z;

				} else {
				
					HighestPointHigh = bouncePosition.z;

				}

				// 设置玩家当前可以击打的点
				if(Mathf.Abs(tennisVelocity.x) < 0.1f){

					optimizeHitBall.x = tennisHitPosition.x;
					optimizeHitBall.z = GameLogic.player.position.z;

					if(optimizeHitBall.z < HighestPointHigh){

						optimizeHitBall.z = HighestPointHigh;

					}else if(optimizeHitBall.z > LowestPointHigh){

						optimizeHitBall.z = LowestPointHigh;
					}

				}else{

					float l1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisHitPosition.z - l1 * tennisHitPosition.x;


					float a1 = l1;
					float b_1 = -1;
					float c_1 = b1;
					float player_x = GameLogic.player.position.x;
					float player_z = GameLogic.player.position.z;

					optimizeHitBall.z = (a1 * a1 * player_z - a1 * b_1 * player_x - b_1 * c_1) / (a1 * a1 + b_1 * b_1);

					if (optimizeHitBall.z < HighestPointHigh) {

						optimizeHitBall.z = HighestPointHigh;


					} else if (optimizeHitBall.z > LowestPointHigh) {

						optimizeHitBall.z = LowestPointHigh;
					}

					optimizeHitBall.x = (optimizeHitBall.z - b1) / l1;
				}




				// 判断逻辑

				float playerReachHighestPointTime = Mathf.Abs ((optimizeHitBall.z - tennisHitPosition.z) / tennisVelocity.z);
				float playerReachEndPointTime = Mathf.Abs ((optimizeHitBall - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;


				if (playerReachHighestPointTime >= playerReachEndPointTime-0.05f) {

					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;

					return optimizeHitBall;

				}




				// 高压高最高点，求得可接球最高高度和本身最低点高度
			} else {
			


				// Rising and already at or above the upper height: both edges use the + root, the
				// crossings on the way down, first the upper height and then the lower.
				float t1_3 = g / 2.0f;
				float t2_3 = -bounceVelocity.y;
				float c_a1 = currentEnterCheckHigh -bouncePosition.y;

				float lowestMoveTime = (-t2_3 + Mathf.Sqrt (
					Mathf.Abs(Mathf.Pow (t2_3, 2) - 4 * t1_3 * c_a1	)
				)) / (2 * t1_3);

				float t1_4 = g / 2.0f;
				float t2_4 = -bounceVelocity.y;
				float a_a2 = currentLowestCheckHigh - bouncePosition.y;



				float enterMoveTime = (-t2_4 + Mathf.Sqrt (
					Mathf.Abs(Mathf.Pow (t2_4, 2) - 4 * t1_4 * a_a2)
				)) / (2 * t1_4);


				// lowestMoveTime, the upper-height crossing, becomes HighestPointHigh, and
				// enterMoveTime, the lower-height crossing, becomes LowestPointHigh. These are the
				// same roles the bounds have in the other cases.
				LowestPointHigh = bouncePosition.z + enterMoveTime * bounceVelocity.z;
				HighestPointHigh = bouncePosition.z + lowestMoveTime * bounceVelocity.z;

				if(Mathf.Abs(tennisVelocity.x) < 0.1f){

					targetHighpoint_temp.x  =tennisHitPosition.x ;
					targetHighpoint_temp.z = GameLogic.player.position.z;

					if(targetHighpoint_temp.z < HighestPointHigh){

						targetHighpoint_temp.z = HighestPointHigh;

					}else if(targetHighpoint_temp.z  > LowestPointHigh){

						targetHighpoint_temp.z  = LowestPointHigh;
					}

				}else{


					float l1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisHitPosition.z - l1 * tennisHitPosition.x;


					float a1 = l1;
					float b_1 = -1;
					float c_1 = b1;
					float player_x = GameLogic.player.position.x;
					float player_z = GameLogic.player.position.z;

					targetHighpoint_temp.z = (a1 * a1 * player_z - a1 * b_1 * player_x - b_1 * c_1) / (a1 * a1 + b_1 * b_1);

					// 根据物理规律限制击打球最高点   and 击打球最低点
					if (targetHighpoint_temp.z < HighestPointHigh) {

						targetHighpoint_temp.z = HighestPointHigh;


					} else if (targetHighpoint_temp.z > LowestPointHigh) {

						targetHighpoint_temp.z = LowestPointHigh;
					}

					targetHighpoint_temp.x = (targetHighpoint_temp.z - b1) / l1;
				}

				float playerReachHighestPointTime = Mathf.Abs ((targetHighpoint_temp.z - tennisHitPosition.z) / tennisVelocity.z);
				float playerReachEndPointTime = Mathf.Abs ((targetHighpoint_temp - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;
				// Same timing test as the other cases; success marks a high smash.
				if(playerReachHighestPointTime >= playerReachEndPointTime-0.05f){

					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;

					return targetHighpoint_temp;

				}

			}

		}



		// 低压高最高点，把当前可以击打的球设置为最低点
		if (highestPosition >= mixHitable) {

			// Low-smash window: the same three cases as the high one, between mixHitable and
			// maxHitable, with success marking PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW.
			float currentLowestCheckHigh = mixHitable;
			float currentEnterCheckHigh = maxHitable;

			float HighestPointHigh = 0.0f;
			float LowestPointHigh = 0.0f;
			float t1 = g / 2.0f;
			float t2 = -bounceVelocity.y;
			float a = currentLowestCheckHigh - bouncePosition.y;
			if (bounceVelocity.y < 0) {



				float lowestMoveTime = (-t2 + Mathf.Sqrt (
					Mathf.Abs(Mathf.Pow (t2, 2) - 4 * t1 * a)
				)) / (2 * t1);

				LowestPointHigh = bouncePosition.z + lowestMoveTime * bounceVelocity.z;

				if (bouncePosition.y > currentEnterCheckHigh) {



					float t1_2 = g / 2.0f;
					float t2_2 = -bounceVelocity.y;
					float a2 = currentEnterCheckHigh - bouncePosition.y;
					float enterMoveTime = 0;

					enterMoveTime = (-t2_2 + Mathf.Sqrt (
						Mathf.Abs(Mathf.Pow (t2_2, 2) - 4 * t1_2 * a2)
					)) / (2 * t1_2);
					HighestPointHigh = bouncePosition.z + enterMoveTime * bounceVelocity.z;

				} else {

					HighestPointHigh = bouncePosition.z;
				}



				if(Mathf.Abs(tennisVelocity.x) < 0.1f){

					Intopoint_temp.x  =tennisHitPosition.x ;
					Intopoint_temp.z = GameLogic.player.position.z;

					if(Intopoint_temp.z < HighestPointHigh){

						Intopoint_temp.z = HighestPointHigh;

					}else if(Intopoint_temp.z  > LowestPointHigh){

						Intopoint_temp.z  = LowestPointHigh;
					}

				}else{

					float l1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisHitPosition.z - l1 * tennisHitPosition.x;


					float a1 = l1;
					float b_1 = -1;
					float c_1 = b1;

					float player_x = GameLogic.player.position.x;
					float player_z = GameLogic.player.position.z;

					Intopoint_temp.z = (a1 * a1 * player_z - a1 * b_1 * player_x - b_1 * c_1) / (a1 * a1 + b_1 * b_1);

					// 根据物理规律限制击打球最高点   and 击打球最低点
					if (Intopoint_temp.z < HighestPointHigh) {

						Intopoint_temp.z = HighestPointHigh;


					} else if (Intopoint_temp.z > LowestPointHigh) {

						Intopoint_temp.z = LowestPointHigh;
					}

					Intopoint_temp.x = (Intopoint_temp.z - b1) / l1;
				}

				float playerReachHighestPointTime = Mathf.Abs ((Intopoint_temp.z - tennisHitPosition.z) / tennisVelocity.z);
				float playerReachEndPointTime = Mathf.Abs ((Intopoint_temp - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;

				if (playerReachHighestPointTime >= playerReachEndPointTime-0.05f) {

					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
					return Intopoint_temp;
				}


			} else if (bouncePosition.y < currentEnterCheckHigh) {


				t1 = g / 2.0f;
				t2 = -bounceVelocity.y;
				a = currentEnterCheckHigh - bouncePosition.y;

				// As in the high window, an apex under maxHitable makes the square-root term 0, so
				// the window ends at vy/g, the apex.
				float lowestMoveTime = (-t2 - Mathf.Sqrt (
					highestPosition < currentEnterCheckHigh ? 0 : Mathf.Abs(Mathf.Pow (t2, 2) - 4 * t1 * a)
				)) / (2 * t1);

				LowestPointHigh = bouncePosition.z + lowestMoveTime * bounceVelocity.z;

				if (bouncePosition.y < currentLowestCheckHigh) {
					float t1_2 = g / 2.0f;
					float t2_2 = -bounceVelocity.y;
					float a2 = currentLowestCheckHigh - bouncePosition.y;

					float enterMoveTime = (-t2_2 - Mathf.Sqrt (
						Mathf.Abs(Mathf.Pow (t2_2, 2) - 4 * t1_2 * a2)
					)) / (2 * t1_2);


					HighestPointHigh = bouncePosition.z + enterMoveTime * bounceVelocity.z;

				} else {

					HighestPointHigh = bouncePosition.z;

				}

				if(Mathf.Abs(tennisVelocity.x) < 0.1f){

					optimizeHitBall.x = tennisHitPosition.x;
					optimizeHitBall.z = GameLogic.player.position.z;

					if(optimizeHitBall.z < HighestPointHigh){

						optimizeHitBall.z = HighestPointHigh;

					}else if(optimizeHitBall.z > LowestPointHigh){

						optimizeHitBall.z = LowestPointHigh;
					}

				}else{

					float l1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisHitPosition.z - l1 * tennisHitPosition.x;


					float a1 = l1;
					float b_1 = -1;
					float c_1 = b1;

					float player_x = GameLogic.player.position.x;
					float player_z = GameLogic.player.position.z;

					optimizeHitBall.z = (a1 * a1 * player_z - a1 * b_1 * player_x - b_1 * c_1) / (a1 * a1 + b_1 * b_1);

					// 根据物理规律限制击打球最高点   and 击打球最低点
					if (optimizeHitBall.z < HighestPointHigh) {

						optimizeHitBall.z = HighestPointHigh;


					} else if (optimizeHitBall.z > LowestPointHigh) {

						optimizeHitBall.z = LowestPointHigh;
					}

					optimizeHitBall.x = (optimizeHitBall.z - b1) / l1;

				}

				float playerReachHighestPointTime = Mathf.Abs ((optimizeHitBall.z - tennisHitPosition.z) / tennisVelocity.z);
				float playerReachEndPointTime = Mathf.Abs ((optimizeHitBall - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;


				if (playerReachHighestPointTime >= playerReachEndPointTime-0.05f ) {

					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
					return optimizeHitBall;
				}

				// 低压最高点。设置Highest点为最低点，设置当前玩家接球最高点
			} else {

				float t1_3 = g / 2.0f;
				float t2_3 = -bounceVelocity.y;
				float a_a1 = currentEnterCheckHigh - bouncePosition.y;

				float lowestMoveTime = (-t2_3 + Mathf.Sqrt (
					Mathf.Abs(Mathf.Pow (t2_3, 2) - 4 * t1_3 * a_a1)
				)) / (2 * t1_3);

				float t1_4 = g / 2.0f;
				float t2_4 = -bounceVelocity.y;
				float a_a2 = currentLowestCheckHigh - bouncePosition.y;



				float enterMoveTime = (-t2_4 + Mathf.Sqrt (
					Mathf.Abs(Mathf.Pow (t2_4, 2) - 4 * t1_4 * a_a2)
				)) / (2 * t1_4);


				LowestPointHigh = bouncePosition.z + enterMoveTime * bounceVelocity.z;
				HighestPointHigh = bouncePosition.z + lowestMoveTime * bounceVelocity.z;

				if(Mathf.Abs(tennisVelocity.x) < 0.1f){

					targetHighpoint_temp.x  =tennisHitPosition.x ;
					targetHighpoint_temp.z = GameLogic.player.position.z;

					if(targetHighpoint_temp.z < HighestPointHigh){

						targetHighpoint_temp.z = HighestPointHigh;

					}else if(targetHighpoint_temp.z  > LowestPointHigh){

						targetHighpoint_temp.z  = LowestPointHigh;
					}

				}else{
					float l1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisHitPosition.z - l1 * tennisHitPosition.x;


					float a1 = l1;
					float b_1 = -1;
					float c_1 = b1;

					float player_x = GameLogic.player.position.x;
					float player_z = GameLogic.player.position.z;

					targetHighpoint_temp.z = (a1 * a1 * player_z - a1 * b_1 * player_x - b_1 * c_1) / (a1 * a1 + b_1 * b_1);

					// 根据物理规律限制击打球最高点   and 击打球最低点
					if (targetHighpoint_temp.z < HighestPointHigh) {

						targetHighpoint_temp.z = HighestPointHigh;


					} else if (targetHighpoint_temp.z > LowestPointHigh) {

						targetHighpoint_temp.z = LowestPointHigh;
					}
					targetHighpoint_temp.x = (targetHighpoint_temp.z - b1) / l1;
				}

				float playerReachHighestPointTime = Mathf.Abs ((targetHighpoint_temp.z - tennisHitPosition.z) / tennisVelocity.z);
				float playerReachEndPointTime = 1000.0f;

				playerReachEndPointTime = Mathf.Abs ((targetHighpoint_temp - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;


				if (playerReachHighestPointTime >= playerReachEndPointTime-0.05f) {

					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
					return targetHighpoint_temp;
				}
			}
		}



		// 如果当前最高点和玩家当前可接到的最低点都不能满足条件，则检查落地点能否跑过去打到球
		Vector3 landPosition = GetLandPositionWithVelocity (tennisVelocity, tennisHitPosition,true);
		// Fallback once both windows fail: the ball's landing, from the hit position and velocity.
		// The result of the true call is used as the landing point and the result of the false
		// call as the velocity at landing.
		Vector3 landVelocity = GetLandPositionWithVelocity (tennisVelocity, tennisHitPosition,false);

		float ad_radio = 0.0f;
		float ad_radio_x = 0.0f;
		// Per-pattern loss ratios for the bounce. Any pattern other than topspin, backspin or
		// HIT_ZHENGPAI takes the serve ratios.
		switch (TennisScript.currentTennisFlyPattern) {


		case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
			ad_radio = GroundCollisionPlane001.topspinSubRadio;
			ad_radio_x = GroundCollisionPlane001.topspinSubRadioX;
			break;

		case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
			ad_radio = GroundCollisionPlane001.backspinSubRadio;
			ad_radio_x = GroundCollisionPlane001.backspinSubRadioX;
			break;

		case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
			ad_radio = GroundCollisionPlane001.zhengpaiSubRadio;
			ad_radio_x = GroundCollisionPlane001.zhengpaiSubRadioX;
			break;
		default:
			ad_radio = GroundCollisionPlane001.serveSubRadio;
			ad_radio_x = GroundCollisionPlane001.serveSubRadioX;
			break;
		}

		// Bounce: horizontal speed keeps 1 − ratio, and vertical speed flips sign, scaled by the
		// mean of the ball and ground bounce factors. Example: vy = −10 with factors 0.8 and 0.6
		// becomes +7.
		landVelocity.z *=  1.0f-ad_radio;
		landVelocity.x *= 1.0f-ad_radio_x;
		landVelocity.y = -((PhysicsCalculate.tennisMaterialBounce + PhysicsCalculate.groundMaterialBounce) / 2) * landVelocity.y;

		// Rebound apex vy²/(2g), with plain g: 7 m/s and g = 9.8 give 2.5. Heights here are
		// measured from the landing point, since the start height is taken as 0.
		float highestPoint = landVelocity.y * landVelocity.y / (PhysicsCalculate.g * 2.0f);


		if (highestPoint >= mixHitable ) {

			// Both roots of the rebound passing mixHitable: − for the climb through it and + for
			// the fall.
			float t1 = PhysicsCalculate.g / 2.0f;
			float t2 = -landVelocity.y;
			float a = mixHitable;

			float lowestMoveTime = (-t2 + Mathf.Sqrt (
				Mathf.Abs(Mathf.Pow (t2, 2) - 4 * t1 * a)
			)) / (2 * t1);

			float enterMoveTime = (-t2 - Mathf.Sqrt (
				Mathf.Abs(Mathf.Pow (t2, 2) - 4 * t1 * a)
			)) / (2 * t1);


			// Here HighestPointHigh comes from the later crossing and LowestPointHigh from the
			// earlier, so the clamp below takes LowestPointHigh as the smaller z bound.
			float HighestPointHigh = landPosition.z + landVelocity.z * lowestMoveTime;
			float LowestPointHigh = landPosition.z + landVelocity.z * enterMoveTime;


			Vector3 Inpoint = Vector3.zero;

			// Same nearest-track-point choice as the windows above, built on the landing point and
			// the rebound's velocity.
			if (Mathf.Abs (landVelocity.x) < 0.1f) {

				Inpoint.x = landPosition.x;
				Inpoint.z = GameLogic.player.position.z;

				if (Inpoint.z < LowestPointHigh) {

					Inpoint.z = LowestPointHigh;

				} else if (Inpoint.z > HighestPointHigh) {

					Inpoint.z = HighestPointHigh;
				}

			} else {


				float t = landVelocity.z / landVelocity.x;
				float d = landPosition.z - t * landPosition.x;

				float a_1 = t;
				float b_1 = -1;
				float c_1 = d;
				float player_x = GameLogic.player.position.x;
				float player_z = GameLogic.player.position.z;


				Inpoint.z = (a_1 * a_1 * player_z - a_1 * b_1 * player_x - b_1 * c_1) / (a_1 * a_1 + b_1 * b_1);

				if (Inpoint.z < LowestPointHigh) {

					Inpoint.z = LowestPointHigh;

				} else if (Inpoint.z > HighestPointHigh) {

					Inpoint.z = HighestPointHigh;
				}

				Inpoint.x = (Inpoint.z - d) / t;
			}

			// Ball time is the flight to the landing z plus the rebound to the chosen point, each
			// as |Δz / vz| with its own vz.
			float tennisReachLandTime = Mathf.Abs ((landPosition.z - tennisHitPosition.z) / tennisVelocity.z);
			float tennisReachInpointTime = Mathf.Abs ((Inpoint.z - landPosition.z) / landVelocity.z);
			float playerReachHighestPointTime = tennisReachLandTime + tennisReachInpointTime;
			float playerReachEndPointTime = 1000.0f;

			playerReachEndPointTime = Mathf.Abs ((Inpoint - playerPosition).magnitude / playerCurrentHitSpeed)+PlayerAnimationControl.highPressureReachHitTime;


			// Besides the timing test, the point must lie at a z below middleBottom.z.
			if (playerReachHighestPointTime >= playerReachEndPointTime-0.05f && Inpoint.z<TennisSpace.middleBottom.z) {

				// The rebound's height at that point picks the kind: above maxHitoutHigh is a high
				// smash, otherwise a low one.
				float inpointHigh = landVelocity.y * tennisReachInpointTime - PhysicsCalculate.g * tennisReachInpointTime * tennisReachInpointTime / 2.0f;

				if (inpointHigh > maxHitoutHigh) {
					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;
				} else {
					TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
				}


				return Inpoint;
			}

		}

		// No window or rebound point the player can reach in time, so the hit method is left
		// unchanged.
		return Vector3.zero;

	}



}
