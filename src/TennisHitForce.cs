/*
 * Turns swipe directions and ball state into shot targets and forces for a tennis game built on
 * Unity physics. A swipe vector becomes an angle through Atan(x/y). That angle is mapped either to
 * a signed racket angle or, using the signed xz angle from GetTheAngleWithNegative, to a landing
 * point; several methods find the point by intersecting a straight path from the ball with a
 * circle centred on TennisSpace.middleSecondTop. getTheSpeed and getForceToArriveDes turn a target
 * point and a serve pattern into a launch velocity and then into a force applied over a given
 * time. New2GetTheInsideTennisCourtDestination also decides at random whether wide shots go out,
 * reading and updating static out/hit counter pairs that persist between calls and are not reset
 * in this code.
 */
using UnityEngine;
using TennisFlyPattern = TennisScript.TennisFlyPattern;

public partial class TennisHitForce {
	
	public static float subAngleNetSrc = 0.20f; //ネットを超える球二条件＝夾角
	public static float subAngleNet = 0.20f; //ネットを超える球二条件＝夾角

	
	public static float playerRacketAngle = 0f; //playerのの夾角       
	public static Vector3 playerRacketHitVelocity = Vector3.zero; //playerのの方向(タッチの)       

	public static float AIPlayerRacketAngle = 0f; //AIのplayerの夾角      
	public static Vector3 AIPlayerRacketHitVelocity = Vector3.zero; //AIのplayerの方向(タッチの)       

	public static Vector3 longestPosition = Vector3.zero; //ボールが飛んだ最高点	

	public static bool isAfterFall = false; //ボールが床に落ちるか

	//1
	public static float p_theoratical_out = 0.02f; //レースAI：出る確率
	/// <summary>
	/// Counters for the outermost band (beyond ±60 degrees) of the middle branch in
	/// New2GetTheInsideTennisCourtDestination. hitCount rises on every such shot and outCount only
	/// on those sent out, so outCount/hitCount is the observed out rate compared with
	/// p_theoratical_out.
	/// </summary>
	public static int outCount = 0;
	public static int hitCount = 0;

	//2-1
	public static float p_theoratical_out_middle = 0.05f; //レースAI：出る確率
	/// <summary>
	/// Counters for the 45 to 60 degree band of the middle branch, paired with
	/// p_theoratical_out_middle in the same way.
	/// </summary>
	public static int outCount_middle = 0;
	public static int hitCount_middle = 0;

	//3-1
	public static float p_theoratical_out_edge = 0.10f; //レースAI：出る確率
	/// <summary>
	/// Counters for the last band (past ±70 degrees) of the two side branches, paired with
	/// p_theoratical_out_edge; both sides share this one pair.
	/// </summary>
	public static int outCount_edge = 0;
	public static int hitCount_edge = 0;

	public const float fingerTouchLongLength = 1.0f;

	public static float serveBestAngle = 98f;

	/// <summary>
	/// Momentum divided by time: the force that, applied for this time, gives a resting ball its
	/// current velocity. A time of 0 divides by zero.
	/// </summary>
	public static Vector3 getForceFromVelocity(Rigidbody ball , float time){
		return ball.mass * ball.velocity / time;
	}

	private static float lowestHitHifh = 1.8f;
	//ボールを打ち返すためのSpeedを求める
	public static Vector3 getTheSpeed(Vector3 srcPosition, Vector3 desPosition , TennisFlyPattern speedDegree , float mass)
	{
		// The launch velocity gets a vertical part fixed by the serve pattern plus an AI bonus.
		// Its x and z parts cover the ground distance to desPosition over an estimated flight
		// time.
		Vector3 resultSpeed = Vector3.zero;
		float tmpSpeedSrc = 0f;
		// HIT_FAQIU2 and HIT_FAQIU3 share -3. Any pattern without a case here, such as HIT_FAQIU0,
		// keeps 0, the same value as HIT_SERVE_BACKSPIN.
		switch (speedDegree) {
			case TennisFlyPattern.HIT_FAQIU1:
				tmpSpeedSrc = -1f;	
				break;		
			case TennisFlyPattern.HIT_FAQIU2:
				tmpSpeedSrc = -3f;	
				break;
			case TennisFlyPattern.HIT_FAQIU3:
				tmpSpeedSrc = -3f;	
				break;
			case TennisFlyPattern.HIT_FAQIU4:
				tmpSpeedSrc = -4f;	
				break;
			case TennisFlyPattern.HIT_SERVE_BACKSPIN://スピンgetTheSpeed
				tmpSpeedSrc = 0f;	
				break;
				
		}

		// The AI bonus is added for every pattern, including those that kept 0.
		tmpSpeedSrc+= AIPlayerDifficulty.serveSpeedAddForAI; //AI対戦でボールspeedを増加のが

	//V0
		float tmpT = tmpSpeedSrc/PhysicsCalculate.g;
		
	//vt = 0

	//所要時間
		
	//S=(0.5*g*t^2+v0*t)/2
		float tmpS = Mathf.Sqrt( (0.5f * tmpT * tmpT * PhysicsCalculate.g + srcPosition.y) * 2 / PhysicsCalculate.g);
	//let vx = (s1-s0)/t		
	//let vz = (s1-s0)/t		
		resultSpeed.x = (desPosition.x - srcPosition.x) / (tmpT + tmpS);
		// The flight time is tmpT + tmpS, with tmpT = v/g and tmpS = sqrt((0.5*g*tmpT² +
		// src.y)*2/g). For v = 0, tmpT is 0 and the time reduces to sqrt(2*src.y/g), the fall time
		// from the hit height. Taking g as 9.8 with v = -1 and src.y = 2: tmpT ≈ -0.102 and tmpS ≈
		// 0.647, giving about 0.545.
		resultSpeed.y = tmpSpeedSrc;
		resultSpeed.z = (desPosition.z - srcPosition.z)/ (tmpT + tmpS);

		return resultSpeed;
	}

	//ボールを打ち返すためのhitForceを求める
	public static Vector3 getForceToArriveDes(Rigidbody ball , Vector3 destination , TennisFlyPattern speedDegree ,float time)
	{
		// Asks getTheSpeed for the wanted velocity from the ball's current position. The force is
		// the momentum change from the present velocity to that one, divided by time; mass * g is
		// then added to the y part. The result only holds if the force is applied for that same
		// time.
		Vector3 tmeForce = Vector3.zero;
		Vector3 ballSpeed = getTheSpeed(ball.position , destination , speedDegree , ball.mass);
		tmeForce = (ball.mass * ballSpeed - ball.mass * (ball.rigidbody.velocity)) / time;
		tmeForce.y += ball.mass * PhysicsCalculate.g;
		return tmeForce;
	}

	//ラケットの夾角を求める、指方向を計算する（左右限界位置引数で）
	public static float GetTheAngleByFingerDirection(Vector3 fingerDirection, Vector3 tennisPosition , Vector3 leftMaxPosition , Vector3 middlePosition , Vector3 rightMaxPositions
	                                                 , float leftMaxFingerDirection , float rightMaxFingerDirection)
	{
		// Both limits are signed angles measured at the ball from the direction toward
		// middlePosition. The swipe angle is mapped linearly from the finger range
		// [leftMaxFingerDirection, rightMaxFingerDirection] onto [leftMaxAngle, rightMaxAngle].
		float leftMaxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, leftMaxPosition - tennisPosition);		
		float rightMaxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, rightMaxPositions - tennisPosition);
		float resultAngle = rightMaxAngle - leftMaxAngle;
		// A swipe shorter than 10 gives 0, which aims straight at middlePosition.
		if (fingerDirection.magnitude < 10){ //タッチすくない時
			return 0;
		}
		// A nearly horizontal swipe would make x/y huge, so it snaps to the side limit by the sign
		// of x. An x of exactly 0 goes left.
		if (Mathf.Abs(fingerDirection.y) < 0.001f)//y限界を越える
		{
			if (fingerDirection.x > 0)//右
			return rightMaxAngle;
			else //左
				return leftMaxAngle;
		}
			float fingerAngle = 0;
			// Atan(x/y) measures from the y axis and lies strictly between -90 and 90 degrees. A
			// swipe with negative y therefore gets the same angle as the opposite swipe.
			fingerAngle = Mathf.Atan(fingerDirection.x / fingerDirection.y);	//attention 反対cheak (xとy対調)
		fingerAngle *= Mathf.Rad2Deg;
		float resultAngleByFinger = fingerAngle - leftMaxFingerDirection;
		float maxFingerLength = rightMaxFingerDirection - leftMaxFingerDirection;
		// Example: finger range -60..60, racket range -20..20, swipe at 30 degrees: (30+60)/120*40
		// - 20 = 10.
		return resultAngleByFinger / maxFingerLength * resultAngle + leftMaxAngle;
	}

	/// <summary>
	/// Uses the same guards as the overload above. It then folds finger angles outside
	/// [leftMaxInAngle, rightMaxInAngle] back inside and maps each side on two curves: a sine rise
	/// up to ±50 degrees toward the angle of a service-line corner, then a 1-cos rise from there to
	/// the side limit.
	/// </summary>
	public static float GetTheAngleByFingerDirection(Vector3 fingerDirection, Vector3 tennisPosition , Vector3 leftMaxPosition , Vector3 middlePosition , Vector3 rightMaxPositions
	                                                 , float leftMaxFingerDirection , float rightMaxFingerDirection , float leftMaxInAngle , float rightMaxInAngle)
	{
		float leftMaxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, leftMaxPosition - tennisPosition);
		float rightMaxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, rightMaxPositions - tennisPosition);

		if (fingerDirection.magnitude < 10){ //タッチすくない時
			return 0;
		}
		if (Mathf.Abs(fingerDirection.y) < 0.001) //y限界を越える
		{
			if (fingerDirection.x > 0)//右
				return rightMaxAngle;
			else //左
				return leftMaxAngle;
		}
		float fingerAngle = 0;
		fingerAngle = Mathf.Atan(fingerDirection.x / fingerDirection.y);	//attention 反対cheak (xとy対調)
		fingerAngle *= Mathf.Rad2Deg;

		//最大値と最小値を過ぎた場合
		if (fingerAngle < leftMaxInAngle)
		{
			// The overshoot is mirrored back inside: with leftMaxInAngle -70, a finger angle of
			// -80 becomes -60.
			fingerAngle = leftMaxInAngle + Mathf.Abs(fingerAngle - leftMaxInAngle);
		}
		else if (fingerAngle > rightMaxInAngle)
		{
			fingerAngle = rightMaxInAngle - Mathf.Abs(fingerAngle - rightMaxInAngle);
		}

		//実際の角度に変更して、return
		if (fingerAngle < 0)
		{
			// -50 degrees is where the left mapping switches from the sine curve to the cosine
			// curve.
			float tmpAngle0 = -50;
			float resultSinAngle0 = GetTheAngleWithNegative(middlePosition - tennisPosition, TennisSpace.secondLeftTop - tennisPosition);

			if (fingerAngle > tmpAngle0)
			{
				// Example: finger -25 gives tmpAngleX = 45, so the result is sin45 ≈ 0.707 of the
				// corner angle. A finger angle of 0 gives 0, and -50 gives the full corner angle.
				float tmpAngleX = Mathf.Abs(fingerAngle / tmpAngle0 * 90);
				fingerAngle = Mathf.Sin(tmpAngleX * Mathf.Deg2Rad) * resultSinAngle0 ;
				return fingerAngle;
			}
			else
			{
				// Example: finger -70 gives (-20)/(-40)*90 = 45, and 1 - cos45 ≈ 0.29 of the way
				// from the corner angle to leftMaxAngle. At -90 the result reaches leftMaxAngle.
				float tmpAngleX = Mathf.Abs((fingerAngle - tmpAngle0) / (-90 - tmpAngle0) * 90);
				fingerAngle = resultSinAngle0 +  (leftMaxAngle - resultSinAngle0 ) * (1 - Mathf.Cos(tmpAngleX * Mathf.Deg2Rad));
				return fingerAngle;
			}
		}
		else
		{
			// Mirror of the left side, using the corner TennisSpace.rightSecondTop.
			float tmpAngle0 = 50;
			float resultSinAngle0 = GetTheAngleWithNegative(middlePosition - tennisPosition, TennisSpace.rightSecondTop - tennisPosition);

			if (fingerAngle < tmpAngle0)
			{
				float tmpAngleX = Mathf.Abs(fingerAngle / tmpAngle0 * 90);
				fingerAngle = Mathf.Sin(tmpAngleX * Mathf.Deg2Rad) * resultSinAngle0; 
				return fingerAngle;
			}
			else
			{
				float tmpAngleX = Mathf.Abs((fingerAngle - tmpAngle0) / (90 - tmpAngle0) * 90);
				fingerAngle = resultSinAngle0 + (rightMaxAngle - resultSinAngle0) * (1 - Mathf.Cos(tmpAngleX * Mathf.Deg2Rad));
				return fingerAngle;
			}
		}
	}

	//サーブボールの時に、そのhitForceでサーブが入るかを判定
	public static TennisFlyPattern GetServeSpeedDegree(Vector3 tennisHitPosition , Vector3 velocity)
	{
		// Adds vy²/(2g) to the hit height to get a top height. The span from serveLowestHigh up to
		// that height is cut into quarters, and the quarter holding the hit height picks the
		// pattern. Example: serveLowestHigh 2 and top 3 give bounds 2.25, 2.5 and 2.75, so a hit
		// at 2.6 gives HIT_FAQIU3. If the top is below serveLowestHigh, every hit at or above
		// serveLowestHigh falls through to HIT_FAQIU4.
		float tmpHeight = tennisHitPosition.y + Mathf.Pow( velocity.y , 2) / (PhysicsCalculate.g * 2);
		float middleHitHifh = TennisSpace.game_hit_fail_high.serveLowestHigh;
		float tmpSectionValue = tmpHeight - middleHitHifh;

		if (tennisHitPosition.y < middleHitHifh) {//HIT_FAQIU0
			return TennisFlyPattern.HIT_FAQIU0;
		} else if (tennisHitPosition.y < middleHitHifh + tmpSectionValue / 4) {//HIT_FAQIU1
			return TennisFlyPattern.HIT_FAQIU1;			
		}  else if (tennisHitPosition.y < middleHitHifh + tmpSectionValue * 2 / 4) {//HIT_FAQIU2
			return TennisFlyPattern.HIT_FAQIU2;			
		}  else if (tennisHitPosition.y < middleHitHifh + tmpSectionValue * 3/ 4){//HIT_FAQIU3
			return TennisFlyPattern.HIT_FAQIU3;	
		}//HIT_FAQIU4がpass		
		return TennisFlyPattern.HIT_FAQIU4;	
	}

	//マイナスも帰り値
	public static float GetTheAngleWithNegative(Vector3 from1, Vector3 to)
	{	
		// z is copied into y so that the cross product's z equals the 2D cross of the (x, z)
		// vectors, whose sign gives the turn direction. Example: from (0,0,1) to (1,0,0) gives
		// cross z = -1, so the result is +90; the opposite turn gives -90.
		Vector3 fromTemp = from1;
		fromTemp.y = from1.z;
		fromTemp.z = 0;
		Vector3 toTemp = to;
		toTemp.y = to.z;
		toTemp.z = 0;
		Vector3 resultV1 = Vector3.Cross(fromTemp, toTemp);
		
		// Vector3 is a struct, so zeroing y changes only the local copies. Vector3.Angle then
		// measures the unsigned 0..180 angle in the ground plane.
		from1.y = 0;
		to.y = 0;
		if (resultV1.z > 0)
		{
			return Vector3.Angle(from1, to) * -1f;
		}
		
		return Vector3.Angle(from1, to);
	}

	/// <summary>
	/// The sign rule is the reverse of GetTheAngleWithNegative: a counter-clockwise turn, such as
	/// from (1,0) to (0,1), returns +90.
	/// </summary>
	public static float GetTheAngleWithVector2Negative(Vector2 from, Vector2 to)
	{
		Vector3 from3 = Vector3.zero;
		from3.x = from.x;
		from3.y = from.y;
		
		Vector3 to3 = Vector3.zero;
		to3.x = to.x;
		to3.y = to.y;
		
		Vector3 resultV1 = Vector3.Cross(from3, to3);
		if (resultV1.z > 0)
		{
			return Vector3.Angle(from, to);
		}
		
		return Vector3.Angle(from, to) * -1f;
	}


	//指方向を計算する（左右限界指方向引数で）
	public static Vector3 GetTheInsideTennisCourtDestination(float angle,
	                                                         float leftScreenAnle,
	                                                         float rightScreenAngle,
	                                                         Vector3 tennisPosition,
	                                                         Vector3 leftPosition,
	                                                         Vector3 middlePosition,
	                                                         Vector3 rightPosition)
	{
		// Splits the racket angle into five bands, in the order tempLeft < leftMaxAngle <
		// rightMaxAngle < tempRight. The middle band slides x from leftPosition.x to
		// rightPosition.x at middlePosition.z. The two next to it keep the side x and move z
		// toward TennisSpace.middleSecondTop.z. The outer two land on that z at the side x.
		float leftMaxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, leftPosition - tennisPosition);
		float rightMaxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, rightPosition - tennisPosition);
		float depthToServiceLine = TennisSpace.middleSecondTop.z - middlePosition.z;
		
		float tempLeft = -1 * leftMaxAngle * 80 / leftScreenAnle;
		float tempRight = rightMaxAngle * 80 / rightScreenAngle;
		
		
		if (angle < tempLeft)
		{
			return new Vector3(leftPosition.x,
			                   0,
			                   TennisSpace.middleSecondTop.z);
		}
		else if (angle < leftMaxAngle)
		{
			// This is continuous with its neighbours: at angle = leftMaxAngle, z is
			// middlePosition.z; at angle = tempLeft, z is middlePosition.z + depthToServiceLine =
			// middleSecondTop.z.
			return new Vector3(leftPosition.x,
			                   0,
			                   (leftMaxAngle - angle) / (leftMaxAngle- tempLeft) * depthToServiceLine + middlePosition.z);
		}
		else if (angle < rightMaxAngle)
		{
			Vector3 result = new Vector3(0,0,middlePosition.z);
			// Example: left and right limits -20 and 20, leftPosition.x 4, rightPosition.x -4,
			// angle 0: resultX = 20/40*8 = 4, so x = 0.
			float resultX = (angle - leftMaxAngle ) / (rightMaxAngle - leftMaxAngle) * (leftPosition.x - rightPosition.x);
			result.x = leftPosition.x - resultX;
			return result;
		}
		else if (angle < tempRight)
		{
			return new Vector3(rightPosition.x,
			                   0,
			                   (angle - rightMaxAngle ) / (tempRight- rightMaxAngle) * depthToServiceLine + middlePosition.z );			
		}
		
		return new Vector3(rightPosition.x,
		                   0,
		                   TennisSpace.middleSecondTop.z);
		
	}

	public static Vector3 NewGetTheInsideTennisCourtDestination(float angleFinger
	                                                            ,Vector3 tennisPosition
	                                                            ,Vector3 leftPosition,
	                                                            Vector3 middlePosition,
	                                                            Vector3 rightPosition)
	{
		// The heading is the ball-to-middle direction measured from -z, plus the finger offset.
		float angle = GetTheAngleWithNegative(new Vector3(0, 0, -1), middlePosition - tennisPosition);
		float angleFinal = angle + angleFinger;
		
		float cx = TennisSpace.middleSecondTop.x; //ラインの中心
		float cz = TennisSpace.middleSecondTop.z;
		// bValue is the squared distance from middleSecondTop to leftSecondTop, so the circle
		// passes through that corner.
		float bValue = Mathf.Pow((TennisSpace.leftSecondTop.x - TennisSpace.middleSecondTop.x),2) + Mathf.Pow((TennisSpace.leftSecondTop.z - TennisSpace.middleSecondTop.z),2);
		
		float landZ = 0;
		float landX = 0;
		
		// Near a zero heading the slope 1/tan would blow up, so the path is taken as the vertical
		// line x = ball x.
		if (Mathf.Abs(angleFinal) < 0.1)//　ほとんどxだけの場合（それでもネットこすれる感じがする）
		{
			// A ball outside the x span between rightPosition and leftPosition lands at
			// middlePosition.z. Otherwise it lands on the circle's lower-z point at that x.
			if (tennisPosition.x > leftPosition.x || tennisPosition.x < rightPosition.x)
			{
				return new Vector3(tennisPosition.x,
				                   0,
				                   middlePosition.z);
			}
			else
			{
				landZ = cz - Mathf.Sqrt(bValue - Mathf.Pow((tennisPosition.x - cx),2) );
				return new Vector3(tennisPosition.x,
				                   0,
				                   landZ);
			}
		}
		
		// The path is z = k*x + l with k = cot(heading), forced through the ball's position by l.
		float kValue = 1/ Mathf.Tan(angleFinal * Mathf.Deg2Rad);
		float lValue = tennisPosition.z - kValue * tennisPosition.x;
		
		// Substituting x = (z - l)/k into (x - cx)² + (z - cz)² = bValue gives a*z² + b*z + c = 0.
		float a = 1 + 1 / ( kValue * kValue);
		float b = - 2 * ( cz + lValue/ ( kValue * kValue ) + cx/kValue);
		float c = Mathf.Pow( lValue / kValue + cx, 2) - bValue + cz * cz;
		float deta = Mathf.Pow(b,2) - 4 * a * c;
		
		// A path that misses the circle lands where it crosses z = middlePosition.z.
		if (deta < 0)
		{
			landZ = middlePosition.z;
			landX = (landZ - lValue)/kValue;
			return new Vector3(landX,
			                   0,
			                   landZ);
		}
		else
		{
			// a is above 1, so the -sqrt root is the crossing with the lower z.
			landZ = ( -b - Mathf.Sqrt(deta) ) / (2 * a);
			landX = (landZ - lValue)/kValue;
			return new Vector3(landX,
			                   0,
			                   landZ);
		} 
	}

	//new Add　速度平均化
	public static Vector3 New2GetTheInsideTennisCourtDestination(Vector3 fingerDirection
	                                                             , Vector3 tennisPosition
	                                                             , float leftMaxFingerDirection
	                                                             , float rightMaxFingerDirection
	                                                             )
	{

		// isOut is set only in the middle branch. When it is true, the heading-line point near a
		// sideline replaces the circle target.
		bool isOut = false;

		Vector3 leftPosition = TennisSpace.leftSecondTop;
		// The middle target is halfway between TennisSpace.middleSecondTop and
		// TennisSpace.middleTop.
		Vector3 middlePosition = (TennisSpace.middleSecondTop + TennisSpace.middleTop) / 2;
		Vector3 rightPosition = TennisSpace.rightSecondTop;

		// A short swipe, or one with |x| under 2, aims at the middle target.
		if (fingerDirection.magnitude < 10 || Mathf.Abs(fingerDirection.x) < 2){ //タッチすくない、角度小さい時
			return middlePosition;
		}

		if (Mathf.Abs(fingerDirection.y) < 0.001f)//y限界を越える
		{
			if (fingerDirection.x > 0)//右
				return rightPosition;
			else //左
				return leftPosition;
		}

		float fingerAngle = 0f;
		fingerAngle = Mathf.Atan(fingerDirection.x / fingerDirection.y);	//attention 反対cheak (xとy対調)
		fingerAngle *= Mathf.Rad2Deg;
		float ox = 0.5f;
		// There are three branches: ball on the right half swiping with angle ≤ 0, ball on the
		// left half swiping with angle ≥ 0, and everything else. A ball exactly at middleMiddle.x
		// with angle 0 takes the first branch.
		if (tennisPosition.x >= TennisSpace.middleMiddle.x && fingerAngle <= 0){//右end
			float middleAngle = -45f;//右:line - 最大
			float maxAngle = -70f;//右:line
			float minAngle = -90f;//右:line - 最大
			leftPosition = TennisSpace.leftSecondTop;

			// moveValue1 is the x gap from the court middle to the left corner. The base spot is
			// leftSecondTop pulled back in z by that gap plus ox and shifted 0.35 in x.
			float moveValue1 = Mathf.Abs(TennisSpace.leftSecondTop.x - TennisSpace.middleMiddle.x);
			leftPosition.z -= moveValue1 + ox;
			leftPosition.x -= 0.35f;

			Vector3 result = leftPosition;

			// Over (-45, 0], x moves by cos(tmpAngleX) times the x gap to the middle target: at 0
			// it moves the full gap, and at -45 it stays at the base x.
			if (fingerAngle > middleAngle)
			{
				float tmpAngleX = Mathf.Abs(fingerAngle / middleAngle * 90);
				moveValue1 = Mathf.Abs(middlePosition.x - result.x);
				result.x -= Mathf.Cos(tmpAngleX * Mathf.Deg2Rad) * moveValue1;
				return result;
			}
			else if (fingerAngle > maxAngle)
			{
				float tmpAngleX = Mathf.Abs((middleAngle - fingerAngle) / (middleAngle - maxAngle) * 90);
				// Over (-70, -45], z moves forward by up to moveValue1 + ox. The full move at -70
				// restores leftSecondTop.z.
				result.z += (1 - Mathf.Cos(tmpAngleX * Mathf.Deg2Rad)) * (moveValue1 + ox);	
				return result;
			}
			else if (fingerAngle >= minAngle)
			{
				float outModifyX = 0.70f;
				
				// Over [-90, -70] the sine term undoes the z move: at -70 z is leftSecondTop.z,
				// and at -90 it is back at the base z.
				float tmpAngleX = Mathf.Abs((fingerAngle - maxAngle) / (maxAngle - minAngle) * 90);

				bool isEdgeOut = true;
				// Random.Range(0,100) on ints yields 0..99, so p1 takes values from 0.00 to 0.99
				// in steps of 0.01.
				float p1 = UnityEngine.Random.Range(0,100) / 100f; 
				float p2 = 0;//actual error

				if ( p1 < p_theoratical_out_edge) {//out
					isEdgeOut = true;
					p2 = ( (float)outCount_edge + 1) / ((float)hitCount_edge + 1);
				} else {//in
					isEdgeOut = false;
					p2 = ( (float)outCount_edge ) / ((float)hitCount_edge + 1);
				}
				
				// p2 is the out rate this shot would leave, and an out that would push it above
				// the target is turned into an in. Example with target 0.10: from 0 outs in 0
				// hits, p2 = 1/1, so the first edge shot is never out. From 0 outs in 9 hits, p2 =
				// 0.1 and the out stands, giving 1 out in 10 hits.
				if ( p2 > p_theoratical_out_edge){//力するアウト率より低いのセットから
					isEdgeOut = false;
				}
				
				// An out raises both counters and moves the landing spot by outModifyX, past the line.
				if (isEdgeOut) {//outの場合でも1同時 分母分子増える
					outCount_edge ++;
					hitCount_edge++;
				} else {
					hitCount_edge ++;
				}

				if (isEdgeOut){
					result.x += outModifyX;
				}
				result.z += (1 - Mathf.Sin(tmpAngleX * Mathf.Deg2Rad)) * (moveValue1 + ox);
				return result;
			}
		}
		else if (tennisPosition.x <= TennisSpace.middleMiddle.x && fingerAngle >= 0){//左end
			// Mirror of the branch above: it starts from rightSecondTop, shifts x by +0.35 and the
			// out by -outModifyX, and uses the same shared edge counters.
			float middleAngle = 45f;//左:line - 最大
			float maxAngle = 70f;//左:line
			float minAngle = 90f;//左:line - 最大

			float moveValue1 = Mathf.Abs(TennisSpace.leftSecondTop.x - TennisSpace.middleMiddle.x);
			rightPosition.z -= moveValue1 + ox;
			rightPosition.x += 0.35f;
			
			Vector3 result = rightPosition;
			if (fingerAngle < middleAngle)
			{
				float tmpAngleX = Mathf.Abs(fingerAngle / middleAngle * 90);
				moveValue1 = Mathf.Abs(middlePosition.x - result.x);
				result.x += Mathf.Cos(tmpAngleX * Mathf.Deg2Rad) * moveValue1;
				return result;
			}
			else if (fingerAngle < maxAngle)
			{
				float tmpAngleX = Mathf.Abs((fingerAngle - middleAngle) / (maxAngle - middleAngle) * 90);
				result.z += (1 - Mathf.Cos(tmpAngleX * Mathf.Deg2Rad)) * (moveValue1 + ox);	
				return result;
			}
			else if (fingerAngle <= minAngle)
			{
				float outModifyX = 0.70f;
				
				float tmpAngleX = Mathf.Abs((fingerAngle - maxAngle) / (minAngle - maxAngle) * 90);

				bool isEdgeOut = true;
				float p1 = UnityEngine.Random.Range(0,100) / 100f; 
				float p2 = 0;//actual error
				
				if ( p1 < p_theoratical_out_edge) {//out
					isEdgeOut = true;
					p2 = ( (float)outCount_edge + 1) / ((float)hitCount_edge + 1);
				} else {//in
					isEdgeOut = false;
					p2 = ( (float)outCount_edge ) / ((float)hitCount_edge + 1);
				}
				
				if ( p2 > p_theoratical_out_edge){//力するアウト率より低いのセットから
					isEdgeOut = false;
				}
				
				if (isEdgeOut) {//outの場合でも1同時 分母分子増える
					++outCount_edge;
					++hitCount_edge;

				} else {
					hitCount_edge ++;
				}

				if (isEdgeOut){
					result.x -= outModifyX;
				}
				result.z += (1 - Mathf.Sin(tmpAngleX * Mathf.Deg2Rad)) * (moveValue1 + ox);
				return result;
			}
		}
		else{ //middle
			// In this branch middleAngle and maxAngle hold the signed angles, seen from the ball,
			// from the middle target to the left and right corners.
			float middleAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, leftPosition - tennisPosition);
			float maxAngle = GetTheAngleWithNegative(middlePosition - tennisPosition, rightPosition - tennisPosition);
			
			if (fingerAngle < 0)//左
			{
				float tmpAngle0 = -45;		//約46度まで
				float tmpAngle1 = -60;		//46-60 コーナーまで
				// Each side has three bands. Up to ±45 the angle scales linearly to the angle of
				// the inner service-line point. From 45 to 60 it eases toward the corner angle,
				// with the _middle out chance. Beyond 60 it eases back, with the base out chance.
				float resultSinAngle0 = GetTheAngleWithNegative(middlePosition - tennisPosition, TennisSpace.secondLeftTop - tennisPosition);
				
				if (fingerAngle > tmpAngle0)//約46度まで
				{
					// Example: finger -22.5 gives half of resultSinAngle0.
					fingerAngle =  resultSinAngle0 * fingerAngle / tmpAngle0;
				}
				else if (fingerAngle > tmpAngle1)//46-60 コーナーまで
				{
					
					float tmpAngleX = Mathf.Abs((fingerAngle - tmpAngle0) / (tmpAngle1 - tmpAngle0) * 90);
					// At -45 the result is resultSinAngle0, and at -60 it reaches middleAngle, the
					// left corner.
					fingerAngle = resultSinAngle0 +  (middleAngle - resultSinAngle0 ) * (1 - Mathf.Cos(tmpAngleX * Mathf.Deg2Rad));

					float p1 = UnityEngine.Random.Range(0,100) / 100f; 
					float p2 = 0;//actual error
					
					if ( p1 < p_theoratical_out_middle) {//out
						isOut = true;
						p2 = ( (float)outCount_middle + 1) / ((float)hitCount_middle + 1);
					} else {//in
						isOut = false;
						p2 = ( (float)outCount_middle ) / ((float)hitCount_middle + 1);
					}
					
					if ( p2 > p_theoratical_out_middle){//力するアウト率より低いのセットから
						isOut = false;
					}
					
					if (isOut) {//outの場合でも1同時 分母分子増える
						++outCount_middle;
						++hitCount_middle;
					} else {
						hitCount_middle ++;
					}

				}
				else{//外まで
					
					float tmpAngleX = Mathf.Abs((fingerAngle - tmpAngle1) / (-90 - tmpAngle1) * 90);
					// At -60 this gives middleAngle, and at -90 it returns to resultSinAngle0.
					fingerAngle = middleAngle - Mathf.Sin(tmpAngleX * Mathf.Deg2Rad) * (middleAngle - resultSinAngle0);
					
					float p1 = UnityEngine.Random.Range(0,100) / 100f; 
					float p2 = 0;//actual error
					
					if ( p1 < p_theoratical_out) {//out
						isOut = true;
						p2 = ( (float)outCount + 1) / ((float)hitCount + 1);
					} else {//in
						isOut = false;
						p2 = ( (float)outCount ) / ((float)hitCount + 1);
					}
					
					if ( p2 > p_theoratical_out){//力するアウト率より低いのセットから
						isOut = false;
					}
					
					if (isOut) {//outの場合でも1同時 分母分子増える
						++outCount;
						++hitCount;

					} else {
						hitCount ++;
					}
				}
			}
			else//右
			{
				float tmpAngle0 = 45;		//約46度まで
				float tmpAngle1 = 60;		//46-60 コーナーまで
				// Mirror of the left side, using TennisSpace.secondRightTop and maxAngle as the
				// corner.
				float resultSinAngle0 = GetTheAngleWithNegative(middlePosition - tennisPosition, TennisSpace.secondRightTop - tennisPosition);
				
				if (fingerAngle < tmpAngle0)//約46度まで
				{
					fingerAngle = resultSinAngle0 * fingerAngle / tmpAngle0;
				}
				else if (fingerAngle < tmpAngle1)//46-60 コーナーまで
				{
					
					float tmpAngleX = Mathf.Abs((fingerAngle - tmpAngle0) / (tmpAngle1 - tmpAngle0) * 90);
					fingerAngle = resultSinAngle0 +  (maxAngle - resultSinAngle0 ) * (1 - Mathf.Cos(tmpAngleX * Mathf.Deg2Rad));
					
					float p1 = UnityEngine.Random.Range(0,100) / 100f; 
					float p2 = 0;//actual error

					if ( p1 < p_theoratical_out_middle) {//out
						isOut = true;
						p2 = ( (float)outCount_middle + 1) / ((float)hitCount_middle + 1);
					} else {//in
						isOut = false;
						p2 = ( (float)outCount_middle ) / ((float)hitCount_middle + 1);	
					}
					
					if ( p2 > p_theoratical_out_middle){//力するアウト率より低いのセットから
						isOut = false;
					}
					
					if (isOut) {//outの場合でも1同時 分母分子増える	
						++outCount_middle;
						++hitCount_middle;


					} else {
						hitCount_middle ++;
					}
					
				}
				else{//外まで
					float tmpAngleX = Mathf.Abs((fingerAngle - tmpAngle1) / (90 - tmpAngle1) * 90);
					fingerAngle = maxAngle -  Mathf.Sin(tmpAngleX * Mathf.Deg2Rad) * (maxAngle - resultSinAngle0 ) ;

					float p1 = UnityEngine.Random.Range(0,100) / 100f; 
					float p2 = 0;//actual error
					
					if ( p1 < p_theoratical_out) {//out
						isOut = true;
						p2 = ( (float)outCount + 1) / ((float)hitCount + 1);
					} else {//in
						isOut = false;
						p2 = ( (float)outCount ) / ((float)hitCount + 1);
					}
					
					if ( p2 > p_theoratical_out){//力するアウト率より低いのセットから
						isOut = false;
					}
					
					if (isOut) {//outの場合でも1同時 分母分子増える	
						++outCount;
						++hitCount;
					} else {
						hitCount ++;
					}
				}
			}

			float sinAngle = fingerAngle;
			
			// The absolute heading adds the mapped offset to the ball-to-middle direction measured
			// from -z, the same convention the circle intersection below expects.
			float saiteiAngle = GetTheAngleWithNegative(new Vector3(0, 0, -1),  middlePosition - tennisPosition);
			float resultSAngle = saiteiAngle + sinAngle;	

			
			//new Add
			if (isOut){
				
				// An out lands where the heading line meets x = leftSecondTop.x + 0.3, or
				// rightSecondTop.x - 0.3 for a non-negative heading.
				float x1 = 0;
				float kValue1 = 1/ Mathf.Tan(resultSAngle * Mathf.Deg2Rad);
				float lValue1 = tennisPosition.z - kValue1 * tennisPosition.x;
				
				if (resultSAngle < 0){
					x1 = TennisSpace.leftSecondTop.x + 0.3f;
				}else{
					x1 = TennisSpace.rightSecondTop.x - 0.3f;
				}
				
				float res = kValue1 * x1 + lValue1;
				
				// z is kept no lower than middleTop.z - 0.2.
				if (res < TennisSpace.middleTop.z - 0.2f)
				{
					res = TennisSpace.middleTop.z - 0.2f;
				}
				
				return new Vector3(x1,
				                   0,
				                   res);
			}
			

			float cx = TennisSpace.middleSecondTop.x; //ラインの中心
			float cz = TennisSpace.middleSecondTop.z;
			// A higher AI difficulty bonus shrinks r, floored at 0. r is taken off the circle's x
			// offset in bValue, so a bonus of 0.1 gives r = 0.3, and a bonus of 0.4 or more uses
			// the full corner offset.
			float r = 0.4f - AIPlayerDifficulty.playerAddForce;//AI難度で角度変更
			if (r < 0){
				r = 0;
			}
			float bValue = Mathf.Pow((TennisSpace.leftSecondTop.x - TennisSpace.middleSecondTop.x - r),2) + Mathf.Pow((TennisSpace.leftSecondTop.z - TennisSpace.middleSecondTop.z),2);

			float landZ = 0;
			float landX = 0;
			
			// Same zero-heading handling as NewGetTheInsideTennisCourtDestination.
			if (Mathf.Abs(resultSAngle) < 0.1)//　ほとんどxだけの場合（それでもネットこすれる感じがする）
			{
				if (tennisPosition.x > leftPosition.x || tennisPosition.x < rightPosition.x)
				{
					return new Vector3(tennisPosition.x,
					                   0,
					                   middlePosition.z);
				}
				else
				{
					landZ = cz - Mathf.Sqrt(bValue - Mathf.Pow((tennisPosition.x - cx),2) );
					return new Vector3(tennisPosition.x,
					                   0,
					                   landZ);
				}
			}
			
			float kValue = 1/ Mathf.Tan(resultSAngle * Mathf.Deg2Rad);
			float lValue = tennisPosition.z - kValue * tennisPosition.x;
			
			// This intersects the swipe line z = k*x + l with a circle centred on middleSecondTop,
			// whose squared radius is bValue. The root with -sqrt gives the smaller z.
			float a = 1 + 1 / ( kValue * kValue);
			float b = - 2 * ( cz + lValue/ ( kValue * kValue ) + cx/kValue);
			float c = Mathf.Pow( lValue / kValue + cx, 2) - bValue + cz * cz;
			float deta = Mathf.Pow(b,2) - 4 * a * c;
			
			if (deta < 0)
			{
				landZ = middlePosition.z;
				landX = (landZ - lValue)/kValue;
				// If the path misses the circle, its x on middlePosition.z is clamped to lie 0.5
				// inside leftSecondTop.x and rightSecondTop.x.
				if (landX > TennisSpace.leftSecondTop.x - 0.5f)
				{
					landX = TennisSpace.leftSecondTop.x - 0.5f;
				}
				else if (landX < TennisSpace.rightSecondTop.x + 0.5f)
				{
					landX = TennisSpace.rightSecondTop.x + 0.5f; 
				}
				return new Vector3(landX,
				                   0,
				                   landZ);
			}
			else
			{
				landZ = ( -b - Mathf.Sqrt(deta) ) / (2 * a);
				landX = (landZ - lValue)/kValue;
				return new Vector3(landX,
				                   0,
				                   landZ);
			}
		}
		return middlePosition;
	}

	//new add 2 for block Race AI
	public static Vector3 NewGetTheInsideTennisCourtDestinationForBlock(float angleFinger
	                                                            ,Vector3 tennisPosition
	                                                            ,Vector3 leftPosition,
	                                                            Vector3 middlePosition,
	                                                            Vector3 rightPosition)
	{
		// The path and circle math match NewGetTheInsideTennisCourtDestination, but the circle is
		// smaller and a missed circle gets its x clamped.
		float angle = GetTheAngleWithNegative(new Vector3(0, 0, -1), middlePosition - tennisPosition);
		float angleFinal = angle + angleFinger;
		
		float cx = TennisSpace.middleSecondTop.x; //ラインの中心
		float cz = TennisSpace.middleSecondTop.z;
		float r = 5f;
		// 5 is taken from the squared radius, not the radius: a corner offset of 4 by 3 gives 25 -
		// 5 = 20, a radius of about 4.47 instead of 5.
		float bValue = Mathf.Pow((TennisSpace.leftSecondTop.x - TennisSpace.middleSecondTop.x),2) + Mathf.Pow((TennisSpace.leftSecondTop.z - TennisSpace.middleSecondTop.z),2) - r;
		
		float landZ = 0;
		float landX = 0;
		
		if (Mathf.Abs(angleFinal) < 0.1)//　ほとんどxだけの場合 
		{
			if (tennisPosition.x > leftPosition.x || tennisPosition.x < rightPosition.x)
			{
				return new Vector3(tennisPosition.x,
				                   0,
				                   middlePosition.z);
			}
			else
			{
				landZ = cz - Mathf.Sqrt(bValue - Mathf.Pow((tennisPosition.x - cx),2) );
				return new Vector3(tennisPosition.x,
				                   0,
				                   landZ);
			}
		}
		
		float kValue = 1/ Mathf.Tan(angleFinal * Mathf.Deg2Rad);
		float lValue = tennisPosition.z - kValue * tennisPosition.x;
		
		float a = 1 + 1 / ( kValue * kValue);
		float b = - 2 * ( cz + lValue/ ( kValue * kValue ) + cx/kValue);
		float c = Mathf.Pow( lValue / kValue + cx, 2) - bValue + cz * cz;
		float deta = Mathf.Pow(b,2) - 4 * a * c;
		
		if (deta < 0)
		{
			 landZ = middlePosition.z;
			float tmpValue = (landZ - lValue) / kValue;
			
			// x is clamped 0.5 inside the sidelines.
			if (tmpValue > TennisSpace.leftTop.x - 0.5f){
				tmpValue = TennisSpace.leftTop.x - 0.5f;
			}
			else if (tmpValue < TennisSpace.rightTop.x + 0.5f){
				tmpValue = TennisSpace.rightTop.x + 0.5f;
			}

			return new Vector3(tmpValue,
			                   0,
			                   landZ);

		}
		else
		{
			// a is above 1, so -sqrt gives the crossing with the lower z.
			landZ = ( -b - Mathf.Sqrt(deta) ) / (2 * a);
			landX = (landZ - lValue)/kValue;
			return new Vector3(landX,
			                   0,
			                   landZ);
		}
	}
	
	

}
