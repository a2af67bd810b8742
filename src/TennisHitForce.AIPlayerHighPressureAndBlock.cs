/*
 * Predicts a tennis ball's flight under constant downward acceleration to pick where the human
 * player or the AI should stand for an overhead or a block, returning Vector3.zero when no spot
 * works. Each method projects the ball from its current position to the z plane of
 * TennisSpace.middleMiddle, then on to a per-side hit plane, and the two legs may use different
 * accelerations. It compares the ball's height there with the thresholds in
 * TennisSpace.game_hit_fail_high. A candidate stand point is the foot of the perpendicular from
 * the runner to the ball's ground track, clamped into the z window where the ball lies inside a
 * height band. That point is accepted only if the ball gets there no sooner than the runner can.
 * Accepted overheads and blocks also write the stroke into a static hit-method field of
 * TennisScript, while the final fallback of the block methods returns a point without writing it.
 */
using UnityEngine;

public partial class TennisHitForce {

	//高压球 高低 位置
	public static Vector3 GetAIPlayerHighPressureHighAndLow(Vector3 tennisVelocity){
		//现在假定AIplayer的移动速度是恒定不变的 专业和业余两种状态
		float ALCurrentRunSpeed = AIPlayerDifficulty.runSpeed + AIPlayerMove.highPressureAddSpeed;
		// Flight is modelled with constant downward acceleration: plain g unless a spin changes it.
		float gremtation = PhysicsCalculate.g;
		// Backspin lowers the acceleration for both legs of the flight, because gremtation is
		// changed again only for topspin; with topspin the first leg still uses plain g. Example:
		// g 9.8, backspinAddforce.y 1 and mass 0.5 give 9.8 - 2 = 7.8.
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN) {
			gremtation = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
		}
		Vector3 tennisCurrentPosition = GameControl.Tennis.position;

		// t1 is the time for the ball to cover the z distance to the middleMiddle plane at
		// constant z speed; a zero tennisVelocity.z makes this an infinity or NaN that flows
		// through every later step.
		float t1 = (TennisSpace.middleMiddle.z - tennisCurrentPosition.z) / tennisVelocity.z;
		Vector3 v3 = Vector3.zero;
		//落地位置
		v3.x = tennisCurrentPosition.x + tennisVelocity.x * t1;
		// Uses y0 + vy·t - g·t²/2 with no ground stop, so v3.y may come out negative.
		v3.y = tennisCurrentPosition.y + tennisVelocity.y * t1 - gremtation * Mathf.Pow (t1, 2) / 2;
		v3.z = tennisCurrentPosition.z + tennisVelocity.z * t1;

		//落地速度
		Vector3 tennisToGroundVelocity = tennisVelocity;
		// Only y changes over the first leg; x and z speed carry over unchanged, which is why
		// every later timing divides a z distance by tennisVelocity.z.
		tennisToGroundVelocity.y = tennisVelocity.y - gremtation * t1;
		// Topspin changes the acceleration only from here on, for the leg from the middleMiddle
		// plane to the hit plane.
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN) {
			gremtation = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
		}
		float z = TennisSpace.closetHitZPosition_AIplayer;
		Vector3 v3middle = v3;
		Vector3 topNetTennisVelocity = tennisToGroundVelocity;
		// Second leg: the time from the middleMiddle plane to the AI's hit plane, so v3middle and
		// topNetTennisVelocity hold the ball's state as it crosses closetHitZPosition_AIplayer.
		float t1toz = (z - TennisSpace.middleMiddle.z) / tennisVelocity.z;
		v3middle.x = v3.x + tennisToGroundVelocity.x * t1toz;
		v3middle.y = v3.y + tennisToGroundVelocity.y * t1toz - gremtation * Mathf.Pow (t1toz, 2) / 2;
		v3middle.z = v3.z + tennisToGroundVelocity.z * t1toz;
		topNetTennisVelocity.y = tennisToGroundVelocity.y - gremtation * t1toz;
		//当前飞球高度
		float highHeight = 0;
		// highHeight is the greatest height the ball still reaches after that crossing: its height
		// there if already falling, else the apex y + vy²/(2g). Example: y 1.5, vy 4, g 9.8 give
		// t2 ≈ 0.408 and an apex ≈ 1.5 + 0.816 = 2.316.
		if (topNetTennisVelocity.y < 0) {
			highHeight = v3middle.y;
		} else {
			float t2 = topNetTennisVelocity.y / gremtation;
			highHeight = v3middle.y + Mathf.Pow (t2, 2) * gremtation / 2;
		}

		//高压球成功最低预判最高高度
		float high1 = TennisSpace.game_hit_fail_high.highPressureLowLowestHigh;
		//高压球成功球拍接触最低高度 打下来的高度
		float high2 = TennisSpace.game_hit_fail_high.highPressureLowBestHitHigh;
		//高压球下网最高高度
		float high3 = TennisSpace.game_hit_fail_high.highPressureLowLargestHigh;
		//高压球过最高点高度
		float high4 = TennisSpace.game_hit_fail_high.highPressurePassNetHigh;
		//高压球打起来的高度
		float high5 = TennisSpace.game_hit_fail_high.highPressureBestHitHigh;
		//高压球下落的最低高度 以下资源不可用
		float high6 = TennisSpace.game_hit_fail_high.highPressureLowest;
		// Early outs: the ball never gets up to high1 past the hit plane, or it is already under
		// high1 there and not rising.
		if (highHeight < high1)
			return Vector3.zero;
		if (v3middle.y < high1 && topNetTennisVelocity.y <= 0)
			return Vector3.zero;
		//******************以下高压球略过网********************************************
		Vector3 standPosition1 = Vector3.zero;
		Vector3 standPosition2 = Vector3.zero;
		Vector3 currentPlayerPo = GameLogic.AIplayer.position;
		Vector3 praStandPosition = Vector3.zero;
		Vector3 manualTopPosition = Vector3.zero;
		// First try a high overhead: the z window is where the ball's height lies between high6
		// (hight7) and high4 (hight8).
		if (highHeight >= high6) {
			float hight7 = high6;
			float hight8 = high4;
			float t3max = 0;
			float t4max = 0;
			// Each a/b/c triple solves (g/2)t² - vy·t + (h - y) = 0 for the time after the
			// hit-plane crossing when the height equals h; the + root taken here is the later
			// crossing.
			float t3max1 = gremtation / 2;
			float t3max2 = -topNetTennisVelocity.y;
			float t3max3 = hight7 - v3middle.y;
			if (topNetTennisVelocity.y < 0) {
				float t3 = (-t3max2 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max2, 2) - 4 * t3max1 * t3max3))) / (2 * t3max1);
				// The crossing time becomes a z position through the constant z speed; t3max is
				// where the ball falls through hight7 and serves as the lower clamp.
				t3max = v3middle.z + t3 * topNetTennisVelocity.z;
				// A ball already under hight8 at the hit plane ends the window at the hit plane
				// itself.
				if (v3middle.y > hight8) {
					float t4max1 = gremtation / 2;
					float t4max2 = -topNetTennisVelocity.y;
					float t4max3 = hight8 - v3middle.y;
					float t4 = (-t4max2 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t4max2, 2) - 4 * t4max1 * t4max3))) / (2 * t4max1);
					t4max = v3middle.z + t4 * topNetTennisVelocity.z;
				} else
					t4max = v3middle.z;
				// Track nearly parallel to z (|vx| < 0.1): stand on the ball's current x and keep
				// the AI's own z, clamped into the window.
				if (Mathf.Abs (tennisVelocity.x) < 0.1f) {
					praStandPosition.x = tennisCurrentPosition.x;
					praStandPosition.z = GameLogic.AIplayer.position.z;
					if (praStandPosition.z < t3max)
						praStandPosition.z = t3max;
					else if (praStandPosition.z > t4max)
						praStandPosition.z = t4max;
				} else {
					// Ground track as the line z = k1·x + b1. The formula below gives the z of the
					// foot of the perpendicular from the AI (x1, y1 = its z), (k²·z + k·x + b)/(k²
					// + 1), and x is read back off the line after clamping. Example: k1 1, b1 0,
					// AI at (2, 4) → z = (4 + 2 + 0)/2 = 3, x = 3.
					float k1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisCurrentPosition.z - k1 * tennisCurrentPosition.x;

					float k2 = k1;
					float b2 = -1;
					float r2 = b1;
					float x1 = GameLogic.AIplayer.position.x;
					float y1 = GameLogic.AIplayer.position.z;
					praStandPosition.z = (k2 * k2 * y1 - k2 * b2 * x1 - b2 * r2) / (k2 * k2 + b2 * b2);
					if (praStandPosition.z < t3max)
						praStandPosition.z = t3max;
					else if (praStandPosition.z > t4max)
						praStandPosition.z = t4max;
					praStandPosition.x = (praStandPosition.z - b1) / k1;
				}
				// The ball's time is measured straight from its current position, since z speed
				// never changes in flight. The AI's time is straight-line distance over run speed
				// plus the overhead wind-up highPressureReachHitTime.
				float t1max1 = Mathf.Abs ((praStandPosition.z - tennisCurrentPosition.z) / tennisVelocity.z);
				float t2max1 = Mathf.Abs ((praStandPosition - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;

				// Accept when the ball arrives at most 0.05 s before the AI is ready, else fall
				// through to the next pass. Example: ball 0.80 s, AI 0.84 s → 0.80 ≥ 0.79,
				// accepted.
				if (t1max1 >= t2max1 - 0.05f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;
					return praStandPosition;
				}
			} else if (v3middle.y < hight8) {
				float t3max31 = gremtation / 2;
				float t3max32 = -topNetTennisVelocity.y;
				float t3max33 = hight8 - v3middle.y;
				// The minus root picks the earlier, ascending crossing, unlike the plus root used
				// when the ball is falling. An apex under hight8 ends the window at the apex.
				float t3 = (-t3max32 - Mathf.Sqrt (highHeight < hight8 ? 0 : Mathf.Abs (Mathf.Pow (t3max32, 2) - 4 * t3max31 * t3max33))) / (2 * t3max31);
				t3max = v3middle.z + t3 * topNetTennisVelocity.z;

				// If the ball is still under hight7, the window ends where it rises through hight7
				// (earlier root again); otherwise it ends at the hit plane.
				if (v3middle.y < hight7) {
					float t4max1 = gremtation / 2;
					float t4max2 = -topNetTennisVelocity.y;
					float t4max3 = hight7 - v3middle.y;
					float t4 = (-t4max2 - Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t4max2, 2) - 4 * t4max1 * t4max3))) / (2 * t4max1);
					t4max = v3middle.z + t4 * topNetTennisVelocity.z;
				} else
					t4max = v3middle.z;
				if (Mathf.Abs (tennisVelocity.x) < 0.1f) {
					manualTopPosition.x = tennisCurrentPosition.x;
					manualTopPosition.z = GameLogic.AIplayer.position.z;
					if (manualTopPosition.z < t3max)
						manualTopPosition.z = t3max;
					else if (manualTopPosition.z > t4max)
						manualTopPosition.z = t4max;
				} else {
					float k1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisCurrentPosition.z - k1 * tennisCurrentPosition.x;
					float k2 = k1;
					float b2 = -1;
					float r2 = b1;
					float x2 = GameLogic.AIplayer.position.x;
					float y2 = GameLogic.AIplayer.position.z;
					manualTopPosition.z = (k2 * k2 * y2 - k2 * b2 * x2 - b2 * r2) / (k2 * k2 + b2 * b2);
					if (manualTopPosition.z < t3max)
						manualTopPosition.z = t3max;
					else if (manualTopPosition.z > t4max)
						manualTopPosition.z = t4max;
					manualTopPosition.x = (manualTopPosition.z - b1) / k1;
				}
				float t1max2 = Mathf.Abs ((manualTopPosition.z - tennisCurrentPosition.z) / tennisVelocity.z);
				float t2max2 = Mathf.Abs ((manualTopPosition - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;
				if (t1max2 >= t2max2 - 0.05f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;
					return manualTopPosition;
				}
			} else {
				// Rising ball at or above hight8: both ends take the + root, where the ball comes
				// back down through hight8 (t4, upper clamp) and hight7 (t3, lower clamp).
				float t3max51 = gremtation / 2;
				float t3max52 = -topNetTennisVelocity.y;
				float t3max53 = hight8 - v3middle.y;
				float t4 = (-t3max52 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max52, 2) - 4 * t3max51 * t3max53))) / (2 * t3max51);
				float t3max61 = gremtation / 2;
				float t3max62 = -topNetTennisVelocity.y;
				float t3max63 = hight7 - v3middle.y;
				float t3 = (-t3max62 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max62, 2) - 4 * t3max61 * t3max63))) / (2 * t3max61);
				t3max = v3middle.z + t3 * topNetTennisVelocity.z;
				t4max = v3middle.z + t4 * topNetTennisVelocity.z;
				if (Mathf.Abs (tennisVelocity.x) < 0.1f) {
					standPosition1.x = tennisCurrentPosition.x;
					standPosition1.z = GameLogic.AIplayer.position.z;
					if (standPosition1.z < t3max)
						standPosition1.z = t3max;
					else if (standPosition1.z > t4max)
						standPosition1.z = t4max;
				} else {
					float k1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisCurrentPosition.z - k1 * tennisCurrentPosition.x;
					float k2 = k1;
					float b2 = -1;
					float r2 = b1;
					float x2 = GameLogic.AIplayer.position.x;
					float y2 = GameLogic.AIplayer.position.z;
					standPosition1.z = (k2 * k2 * y2 - k2 * b2 * x2 - b2 * r2) / (k2 * k2 + b2 * b2);
					if (standPosition1.z < t3max)
						standPosition1.z = t3max;
					else if (standPosition1.z > t4max)
						standPosition1.z = t4max;
					standPosition1.x = (standPosition1.z - b1) / k1;
				}
				float t1max3 = Mathf.Abs ((standPosition1.z - tennisCurrentPosition.z) / tennisVelocity.z);
				float t2max3 = Mathf.Abs ((standPosition1 - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;
				if (t1max3 >= t2max3 - 0.05f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;
					return standPosition1;
				}
			}
		}
		//*************高压固定点 往下返回*****************************
		if (highHeight >= high1) {
			float hight11 = high1;
			float hight12 = high3;
			float t3min = 0;
			float t4max11 = 0;
			float t3max11 = gremtation / 2;
			float t3max12 = -topNetTennisVelocity.y;
			float t3max13 = hight11 - v3middle.y;
			// Falling ball: the window runs from where it falls through high1 to where it falls
			// through high3, or to the hit plane when already below high3.
			if (topNetTennisVelocity.y < 0) {
				float t3 = (-t3max12 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max12, 2) - 4 * t3max11 * t3max13))) / (2 * t3max11);
				t3min = v3middle.z + t3 * topNetTennisVelocity.z;
				if (v3middle.y > hight12) {
					float t4max41 = gremtation / 2;
					float t4max42 = -topNetTennisVelocity.y;
					float t4max43 = hight12 - v3middle.y;
					float t4 = (-t4max42 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t4max42, 2) - 4 * t4max41 * t4max43))) / (2 * t4max41);
					t4max11 = v3middle.z + t4 * topNetTennisVelocity.z;
				} else
					t4max11 = v3middle.z;
				if (Mathf.Abs (tennisVelocity.x) < 0.1f) {
					praStandPosition.x = tennisCurrentPosition.x;
					praStandPosition.z = GameLogic.AIplayer.position.z;
					if (praStandPosition.z < t3min)
						praStandPosition.z = t3min;
					else if (praStandPosition.z > t4max11)
						praStandPosition.z = t4max11;
				} else {
					float k1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisCurrentPosition.z - k1 * tennisCurrentPosition.x;
					float k2 = k1;
					float b2 = -1;
					float r2 = b1;
					float x1 = GameLogic.AIplayer.position.x;
					float y1 = GameLogic.AIplayer.position.z;
					praStandPosition.z = (k2 * k2 * y1 - k2 * b2 * x1 - b2 * r2) / (k2 * k2 + b2 * b2);
					if (praStandPosition.z < t3min)
						praStandPosition.z = t3min;
					else if (praStandPosition.z > t4max11)
						praStandPosition.z = t4max11;
					praStandPosition.x = (praStandPosition.z - b1) / k1;
				}
				float t1max1 = Mathf.Abs ((praStandPosition.z - tennisCurrentPosition.z) / tennisVelocity.z);
				float t2max1 = Mathf.Abs ((praStandPosition - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;

				if (t1max1 >= t2max1 - 0.05f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
					return praStandPosition;
				}
			} else if (v3middle.y < hight12) {
				float t3max1 = gremtation / 2;
				float t3max2 = -topNetTennisVelocity.y;
				float t3max3 = hight12 - v3middle.y;
				// An apex under hight12 ends the window at the apex.
				float t3 = (-t3max2 - Mathf.Sqrt (highHeight < hight12 ? 0 : Mathf.Abs (Mathf.Pow (t3max2, 2) - 4 * t3max1 * t3max3))) / (2 * t3max1);
				t3min = v3middle.z + t3 * topNetTennisVelocity.z;

				// Mirrors the rising case above: the window ends where the ball rises through
				// high1, or at the hit plane if it is already above high1.
				if (v3middle.y < hight11) {
					float t3max31 = gremtation / 2;
					float t3max32 = -topNetTennisVelocity.y;
					float t3max33 = hight11 - v3middle.y;
					float t4 = (-t3max32 - Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max32, 2) - 4 * t3max31 * t3max33))) / (2 * t3max31);
					t4max11 = v3middle.z + t4 * topNetTennisVelocity.z;
				} else
					t4max11 = v3middle.z;
				if (Mathf.Abs (tennisVelocity.x) < 0.1f) {
					manualTopPosition.x = tennisCurrentPosition.x;
					manualTopPosition.z = GameLogic.AIplayer.position.z;
					if (manualTopPosition.z < t3min)
						manualTopPosition.z = t3min;
					else if (manualTopPosition.z > t4max11)
						manualTopPosition.z = t4max11;
				} else {
					float k1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisCurrentPosition.z - k1 * tennisCurrentPosition.x;
					float k2 = k1;
					float b2 = -1;
					float r2 = b1;
					float x2 = GameLogic.AIplayer.position.x;
					float y2 = GameLogic.AIplayer.position.z;
					manualTopPosition.z = (k2 * k2 * y2 - k2 * b2 * x2 - b2 * r2) / (k2 * k2 + b2 * b2);
					if (manualTopPosition.z < t3min)
						manualTopPosition.z = t3min;
					else if (manualTopPosition.z > t4max11)
						manualTopPosition.z = t4max11;
					manualTopPosition.x = (manualTopPosition.z - b1) / k1;
				}

				float t1max2 = Mathf.Abs ((manualTopPosition.z - tennisCurrentPosition.z) / tennisVelocity.z);
				float t2max2 = Mathf.Abs ((manualTopPosition - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;

				if (t1max2 >= t2max2 - 0.05f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
					return manualTopPosition;
				}
			} else {
				// Rising ball at or above high3: both ends are the later, descending crossings of
				// high3 (upper clamp) and high1 (lower clamp).
				float t3max51 = gremtation / 2;
				float t3max52 = -topNetTennisVelocity.y;
				float t3max53 = hight12 - v3middle.y;
				float t4 = (-t3max52 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max52, 2) - 4 * t3max51 * t3max53))) / (2 * t3max51);
				float t3max61 = gremtation / 2;
				float t3max62 = -topNetTennisVelocity.y;
				float t3max63 = hight11 - v3middle.y;
				float t3 = (-t3max62 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (t3max62, 2) - 4 * t3max61 * t3max63))) / (2 * t3max61);
				t3min = v3middle.z + t3 * topNetTennisVelocity.z;
				t4max11 = v3middle.z + t4 * topNetTennisVelocity.z;
				if (Mathf.Abs (tennisVelocity.x) < 0.1f) {
					standPosition2.x = tennisCurrentPosition.x;
					standPosition2.z = GameLogic.AIplayer.position.z;
					if (standPosition2.z < t3min)
						standPosition2.z = t3min;
					else if (standPosition2.z > t4max11)
						standPosition2.z = t4max11;
				} else {
					float k1 = tennisVelocity.z / tennisVelocity.x;
					float b1 = tennisCurrentPosition.z - k1 * tennisCurrentPosition.x;
					float k2 = k1;
					float b2 = -1;
					float r2 = b1;
					float x2 = GameLogic.AIplayer.position.x;
					float y2 = GameLogic.AIplayer.position.z;
					standPosition2.z = (k2 * k2 * y2 - k2 * b2 * x2 - b2 * r2) / (k2 * k2 + b2 * b2);
					if (standPosition2.z < t3min)
						standPosition2.z = t3min;
					else if (standPosition2.z > t4max11)
						standPosition2.z = t4max11;
					standPosition2.x = (standPosition2.z - b1) / k1;
				}
				float t1max3 = Mathf.Abs ((standPosition2.z - tennisCurrentPosition.z) / tennisVelocity.z);
				float t2max3 = Mathf.Abs ((standPosition2 - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;
				if (t1max3 >= t2max3 - 0.05f) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
					return standPosition2;
				}
			}
		}
		//***********************预判一次落回时落地位置判定（通过反弹）
		Vector3 groundLand1 = GetLandPositionWithVelocity (tennisVelocity, tennisCurrentPosition, true);
		Vector3 tennisVelocityToGround = GetLandPositionWithVelocity (tennisVelocity, tennisCurrentPosition, false);
		float tennisToGroundPlane001SubRadio1 = 0;
		float tennisToGroundPlane001SubRadioX1 = 0;
		// Per-pattern ground friction: z and x speed each lose a fraction, and any pattern other
		// than topspin, backspin and zhengpai uses the serve ratios.
		switch (TennisScript.currentTennisFlyPattern) {
		case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
			tennisToGroundPlane001SubRadio1 = GroundCollisionPlane001.topspinSubRadio;
			tennisToGroundPlane001SubRadioX1 = GroundCollisionPlane001.topspinSubRadioX;
			break;
		case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
			tennisToGroundPlane001SubRadio1 = GroundCollisionPlane001.backspinSubRadio;
			tennisToGroundPlane001SubRadioX1 = GroundCollisionPlane001.backspinSubRadioX;
			break;
		case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
			tennisToGroundPlane001SubRadio1 = GroundCollisionPlane001.zhengpaiSubRadio;
			tennisToGroundPlane001SubRadioX1 = GroundCollisionPlane001.zhengpaiSubRadioX;
			break;
		default:
			tennisToGroundPlane001SubRadio1 = GroundCollisionPlane001.serveSubRadio;
			tennisToGroundPlane001SubRadioX1 = GroundCollisionPlane001.serveSubRadioX;
			break;
		}
		// Example: z speed -12 and ratio 0.25 → -9.
		tennisVelocityToGround.z *= (1 - tennisToGroundPlane001SubRadio1);
		tennisVelocityToGround.x *= (1 - tennisToGroundPlane001SubRadioX1);
		// Vertical restitution is the mean of the two bounce coefficients with the sign flipped.
		// Example: 0.8 and 0.6 give 0.7, so a landing vy of -10 becomes +7.
		tennisVelocityToGround.y = -(PhysicsCalculate.tennisMaterialBounce + PhysicsCalculate.groundMaterialBounce) / 2 * tennisVelocityToGround.y;
		// Bounce apex vy²/(2·9.8) with 9.8 written in rather than PhysicsCalculate.g; for vy 7 it
		// is 49/19.6 = 2.5.
		float backHigh = tennisVelocityToGround.y * tennisVelocityToGround.y / 19.6f;
		//落地二次判断
		if (backHigh >= high1) {
			// Heights are measured from the bounce at y 0 with plain g: tGS1 is when the rising
			// ball passes high1, tGS2 when it falls back through it. The clamp below uses
			// manualGroundMaxZ as the lower bound and manualGroundMinZ as the upper, an order that
			// holds only for a negative post-bounce z speed.
			float A1 = PhysicsCalculate.g / 2;
			float B1 = -tennisVelocityToGround.y;
			float C1 = high1;
			float tGS1 = (-B1 - Mathf.Sqrt (Mathf.Abs (Mathf.Pow (B1, 2) - 4 * A1 * C1))) / (2 * A1);
			float tGS2 = (-B1 + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (B1, 2) - 4 * A1 * C1))) / (2 * A1);
			float manualGroundMinZ = groundLand1.z + tennisVelocityToGround.z * tGS1;
			float manualGroundMaxZ = groundLand1.z + tennisVelocityToGround.z * tGS2;
			Vector3 highPressureStandPosition = Vector3.zero;

			// Same stand-point choice as the earlier passes, but along the post-bounce track that
			// starts at groundLand1.
			if (Mathf.Abs (tennisVelocityToGround.x) < 0.1f) {
				highPressureStandPosition.x = groundLand1.x;
				highPressureStandPosition.z = GameLogic.AIplayer.position.z;
				if (highPressureStandPosition.z < manualGroundMaxZ)
					highPressureStandPosition.z = manualGroundMaxZ;
				else if (highPressureStandPosition.z > manualGroundMinZ)
					highPressureStandPosition.z = manualGroundMinZ;
			} else {
				float k1 = tennisVelocityToGround.z / tennisVelocityToGround.x;
				float b1 = groundLand1.z - k1 * groundLand1.x;

				float k2 = k1;
				float b2 = -1;
				float r2 = b1;
				float x1 = GameLogic.AIplayer.position.x;
				float y1 = GameLogic.AIplayer.position.z;
				highPressureStandPosition.z = (k2 * k2 * y1 - k2 * b2 * x1 - b2 * r2) / (k2 * k2 + b2 * b2);
				if (highPressureStandPosition.z < manualGroundMaxZ)
					highPressureStandPosition.z = manualGroundMaxZ;
				else if (highPressureStandPosition.z > manualGroundMinZ)
					highPressureStandPosition.z = manualGroundMinZ;
				highPressureStandPosition.x = (highPressureStandPosition.z - b1) / k1;
			}
			// The ball's time is its flight to the landing point plus the time from the bounce to
			// the stand z at the reduced z speed.
			float t1max = Mathf.Abs ((groundLand1.z - tennisCurrentPosition.z) / tennisVelocity.z);
			float tGroundMax = Mathf.Abs ((highPressureStandPosition.z - groundLand1.z) / tennisVelocityToGround.z);
			float t1Max = t1max + tGroundMax;
			float t2Max = 1000;
			t2Max = Mathf.Abs ((highPressureStandPosition - currentPlayerPo).magnitude / ALCurrentRunSpeed) + PlayerAnimationControl.highPressureReachHitTime;
			// Besides timing, the stand point must lie at a greater z than TennisSpace.middleTop.
			if (t1Max >= t2Max - 0.05f && highPressureStandPosition.z > TennisSpace.middleTop.z) {
				// The ball's post-bounce height at the stand point picks the stroke: above high6 a
				// high overhead, otherwise a low one.
				float HighPress1 = tennisVelocityToGround.y * tGroundMax - PhysicsCalculate.g * tGroundMax * tGroundMax / 2;
				if (HighPress1 > high6) {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH;
				} else {
					TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW;
				}
				return highPressureStandPosition;
			}
		}

		// No overhead is reachable on any pass.
		return Vector3.zero;
	}

	//获取 玩家坐在位置
	public static Vector3 GetPlayerBlockStandPosition(Vector3 Force,float mass,float time,Vector3 currentPosition,TennisScript.TennisFlyPattern currentMethod,Vector3 tennisVelocity){
		//和shidos1上的加速度一样，d模拟shidio1加速度的使用
		float gremtation = PhysicsCalculate.g;
		// Searches a block spot for the human player at closetHitZPosition_player with the same
		// two-leg flight model as the overhead search. A returned point has z on that plane and x
		// equal to currentPosition.x plus vx times the ball's travel time to the plane.
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN) {
			gremtation = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
		}
		//当前网球球的位置
		Vector3 tennisCurrentPosition = GameControl.Tennis.position;
		//和shidio1相同判断处设置球拍位置的时间
		float t1 = (TennisSpace.middleMiddle.z - tennisCurrentPosition.z) / tennisVelocity.z;
		Vector3 v3 = Vector3.zero;
		//求落地位置
		v3.x = tennisCurrentPosition.x + tennisVelocity.x * t1;
		v3.y = tennisCurrentPosition.y + tennisVelocity.y * t1 - gremtation * Mathf.Pow (t1, 2) / 2;
		v3.z = tennisCurrentPosition.z + tennisVelocity.z * t1;
		//求落地速度
		Vector3 tennisToGroundVelocity = tennisVelocity;
		tennisToGroundVelocity.y = tennisVelocity.y - gremtation * t1;
		//和AIplayer一样判断反弹接触高度大小
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN) {
			gremtation = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
		}
		//玩家网球落地后位置
		float zPlayer = TennisSpace.closetHitZPosition_player;
		Vector3 v3middle = v3;
		Vector3 topNetTennisVelocity = tennisToGroundVelocity;
		// Time from the middleMiddle plane to the player's hit plane, giving the ball's height and
		// vertical speed as it crosses it.
		float t1toz = (zPlayer - TennisSpace.middleMiddle.z) / tennisVelocity.z;
		v3middle.x = v3.x + tennisToGroundVelocity.x * t1toz;
		v3middle.y = v3.y + tennisToGroundVelocity.y * t1toz - gremtation * Mathf.Pow (t1toz, 2) / 2;
		v3middle.z = v3.z + tennisToGroundVelocity.z * t1toz;
		topNetTennisVelocity.y = tennisToGroundVelocity.y - gremtation * t1toz;
		float HighPress1 = TennisSpace.game_hit_fail_high.lowestBlockHigh;
		float HighPress2 = TennisSpace.game_hit_fail_high.bestBlockHigh;
		float HighPress3 = TennisSpace.game_hit_fail_high.highestBlockHigh;
		float highHeight = 0;
		if (topNetTennisVelocity.y < 0) {
			highHeight = v3middle.y;
		} else {
			float t2 = topNetTennisVelocity.y / gremtation;
			highHeight = v3middle.y + Mathf.Pow (t2, 2) * gremtation / 2;
		}
		Vector3 valueEvery=Vector3.zero;
		// Apex below the lowest block height: return the crossing point without setting a hit
		// method. Its x starts from the caller's currentPosition while the time is measured from
		// the ball's actual position.
		if (highHeight < HighPress1) {
			float ballHandleTime=Mathf.Abs ((zPlayer - tennisCurrentPosition.z) / tennisVelocity.z);
			valueEvery.z = zPlayer;
			valueEvery.x = currentPosition.x + ballHandleTime * tennisVelocity.x;
			return valueEvery;
		}
		else if(v3middle.y<=HighPress3){
			float ballHandleTime=(zPlayer - tennisCurrentPosition.z) / tennisVelocity.z;
			valueEvery.z = zPlayer;
			valueEvery.x = currentPosition.x + ballHandleTime * tennisVelocity.x;
			Vector3 playerPosition=GameLogic.player.position;
			playerPosition.y=0;
			// This time is measured from currentPosition rather than the ball, and unlike the
			// overhead checks it has no 0.05 s slack.
			float playerReachTime=Mathf.Abs ((zPlayer - currentPosition.z) / tennisVelocity.z);
			float allReachTime=1000;//准备足够充足的时间
			// A target at greater x than the player takes the backhand offset and wind-up,
			// otherwise the forehand ones; the offset's x is subtracted from the target before
			// measuring the run.
			if(valueEvery.x>playerPosition.x){
				Vector3 v31=valueEvery;
				v31.x-=PlayerMove.playerSituate.backhandHighBlock.x;			
				// Run speed includes runToNetAddspeed. Example: a 4 m run at 5 + 1 takes ≈ 0.667 s
				// plus backhandBlockReachHitTime.
				allReachTime=Mathf.Abs((v31-playerPosition).magnitude/(PlayerMove.runSpeed+PlayerMove.runToNetAddspeed)) + PlayerAnimationControl.backhandBlockReachHitTime;
			}
			else{
				Vector3 v32=valueEvery;
				v32.x-=PlayerMove.playerSituate.forehandHighBlock.x;			
				allReachTime=Mathf.Abs((v32-playerPosition).magnitude/(PlayerMove.runSpeed+PlayerMove.runToNetAddspeed)) + PlayerAnimationControl.forehandBlockReachHitTime;

			}
			if(playerReachTime>=allReachTime){
				TennisScript.playerCurrentHitMethod  = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK;
				return valueEvery;
			}
		}
		// Reached when the block is late or the ball is above highestBlockHigh: a crossing height
		// under highPressureLowLowestHigh + 0.1 still returns the crossing point, without setting
		// a hit method.
		if(v3middle.y<TennisSpace.game_hit_fail_high.highPressureLowLowestHigh+0.1f){
			float ballHandleTime=Mathf.Abs((zPlayer-tennisCurrentPosition.z)/tennisVelocity.z);
			valueEvery.z=zPlayer;
			valueEvery.x=currentPosition.x+ballHandleTime*tennisVelocity.x;
			return valueEvery;
		}

		// The ball is too high for a block and this method offers no spot.
		return Vector3.zero;
	}

	//获取 AIplayer坐在位置
	public static Vector3 GetAIPlayerBlockStandPosition(Vector3 Force,float mass,float time,Vector3 currentPosition,TennisScript.TennisFlyPattern currentMethod,Vector3 tennisVelocity){

		//和shidos1上的加速度一样，d模拟shidio1加速度的使用
		float gremtation = PhysicsCalculate.g;
		// Mirror of the player's block search for the AI at closetHitZPosition_AIplayer, with the
		// same flight model and height tests; it writes AIplayerCurrentHitMethod instead.
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN) {
			gremtation = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
		}
		//当前网球球的位置
		Vector3 tennisCurrentPosition = GameControl.Tennis.position;
		//和shidio1相同判断处设置球拍位置的时间
		float t1 = (TennisSpace.middleMiddle.z - tennisCurrentPosition.z) / tennisVelocity.z;
		Vector3 v3 = Vector3.zero;
		//求落地位置
		v3.x = tennisCurrentPosition.x + tennisVelocity.x * t1;
		v3.y = tennisCurrentPosition.y + tennisVelocity.y * t1 - gremtation * Mathf.Pow (t1, 2) / 2;
		v3.z = tennisCurrentPosition.z + tennisVelocity.z * t1;
		//求落地速度
		Vector3 tennisToGroundVelocity = tennisVelocity;
		tennisToGroundVelocity.y = tennisVelocity.y - gremtation * t1;
		//和AIplayer一样判断反弹接触高度大小
		if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN) {
			gremtation = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
		}
		//玩家网球落地后位置
		float zPlayer = TennisSpace.closetHitZPosition_AIplayer;
		Vector3 v3middle = v3;
		Vector3 topNetTennisVelocity = tennisToGroundVelocity;
		// Time from the middleMiddle plane to the AI's hit plane.
		float t1toz = (zPlayer - TennisSpace.middleMiddle.z) / tennisVelocity.z;
		v3middle.x = v3.x + tennisToGroundVelocity.x * t1toz;
		v3middle.y = v3.y + tennisToGroundVelocity.y * t1toz - gremtation * Mathf.Pow (t1toz, 2) / 2;
		v3middle.z = v3.z + tennisToGroundVelocity.z * t1toz;
		topNetTennisVelocity.y = tennisToGroundVelocity.y - gremtation * t1toz;
		//HighPress1、HighPress2、 HighPress3为三个判断位置的高度值 ==》：恰好在自己站位击打的位置
		float HighPress1 = TennisSpace.game_hit_fail_high.lowestBlockHigh;
		float HighPress2 = TennisSpace.game_hit_fail_high.bestBlockHigh;
		float HighPress3 = TennisSpace.game_hit_fail_high.highestBlockHigh;
		//当前球反弹高度
		float highHeight = 0;
		if (topNetTennisVelocity.y < 0) {
			highHeight = v3middle.y;
		} else {
			float t2 = topNetTennisVelocity.y / gremtation;
			highHeight = v3middle.y + Mathf.Pow (t2, 2) * gremtation / 2;
		}
		Vector3 valueEvery=Vector3.zero;
		if (highHeight < HighPress1) {
			//反弹高度低于HighPress1，此时AIplayer站在乘法模块的参数值上击球
			float ballHandleTime=Mathf.Abs ((zPlayer - tennisCurrentPosition.z) / tennisVelocity.z);
			valueEvery.z = zPlayer;
			valueEvery.x = currentPosition.x + ballHandleTime * tennisVelocity.x;
			return valueEvery;
		}
		else if(v3middle.y<=HighPress3){
			//高度值大于HighPress1时但是又小于可击打位置，求相应差值增加AIplayer 站位位置
			float ballHandleTime=(zPlayer - tennisCurrentPosition.z) / tennisVelocity.z;
			valueEvery.z = zPlayer;
			valueEvery.x = currentPosition.x + ballHandleTime * tennisVelocity.x;
			Vector3 playerPosition=GameLogic.AIplayer.position;
			playerPosition.y=0;
			float playerReachTime=Mathf.Abs ((zPlayer - currentPosition.z) / tennisVelocity.z);
			float allReachTime=1000;//准备足够充足的时间
			// Sides are mirrored: a target at smaller x is the backhand, and the
			// PlayerMove.playerSituate offsets are added, not subtracted. Run speed is
			// AIPlayerDifficulty.runSpeed plus AIPlayerMove.runToNetSpeed.
			if(valueEvery.x<playerPosition.x){
				Vector3 v31=valueEvery;
				v31.x+=PlayerMove.playerSituate.backhandHighBlock.x;			
				allReachTime=Mathf.Abs((v31-playerPosition).magnitude/(AIPlayerDifficulty.runSpeed+AIPlayerMove.runToNetSpeed)) + PlayerAnimationControl.backhandBlockReachHitTime;
			}
			else{
				Vector3 v32=valueEvery;
				v32.x+=PlayerMove.playerSituate.forehandHighBlock.x;			
				allReachTime=Mathf.Abs((v32-playerPosition).magnitude/(AIPlayerDifficulty.runSpeed + AIPlayerMove.runToNetSpeed)) + PlayerAnimationControl.forehandBlockReachHitTime;
			}
			// As for the player, the check has no 0.05 s slack and a late AI falls through to the
			// height test below.
			if(playerReachTime>=allReachTime){
				TennisScript.AIplayerCurrentHitMethod  = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK;
				return valueEvery;
			}
		}
		//高度大于HighPress1（可击打初的高度）时，返回球再次弹起时的站位
		if(v3middle.y<TennisSpace.game_hit_fail_high.highPressureLowLowestHigh+0.1f){
			float ballHandleTime=Mathf.Abs((zPlayer-tennisCurrentPosition.z)/tennisVelocity.z);
			valueEvery.z=zPlayer;
			valueEvery.x=currentPosition.x+ballHandleTime*tennisVelocity.x;
			return valueEvery;
		}

		// No block spot for the AI; callers get Vector3.zero.
		return Vector3.zero;
	}
}
