/*
 * Turns a finger swipe and the ball's state into where a shot should land and how fast the racket
 * must move to send it there, for both the player and the AI player. The land-position helpers
 * shift a target point by the swipe length. The velocity routines first model the racket bounce to
 * get the ball's velocity just after contact. They then solve a flight-time quadratic and write
 * the racket velocity into a shared static field, playerRacketHitVelocity or
 * AIPlayerRacketHitVelocity. For the AI, GetAIPlayerRacketVelocityAndAngle sets and adjusts
 * AIPlayerRacketAngle before calling the velocity routines, which read that angle, and it may zero
 * the angle so the ball is missed on purpose.
 */
using UnityEngine;

public partial class TennisHitForce {
	
	//外向击球使得球落在可调节范围的位置,球会高飞调整
	//方向，x方向只取中值不取两边值，z方向取两边值，可调节量1.2m，只取正方向，发球侧
	public static Vector3 GetZHENGPAIserveLandPositinFromFingerDirection(Vector3 destination,Vector3 tennisPosition,float fingerTouchLength)
	{
		// minLength is the swipe length that leaves the target unchanged, and subLength is the
		// shift a zero-length swipe gives. With minLength 1.5 (an add term of 0.3), a swipe of 0.9
		// gives (1.5-0.9)/1.5*1.2 = 0.48. Swipes longer than minLength shift the other way, with
		// no bound.
		float minLength = 1.2f + AIPlayerDifficulty.zhengPaiServeFingerLengthAdd;
		float subLength = 1.2f;
		Vector3 realPosition = destination;
		// When the ball is within 0.5 of the target on x, only z moves: shorter swipes push the
		// landing toward +z and longer ones toward -z.
		if(Mathf.Abs(tennisPosition.x-destination.x)<0.5f)
		{
			realPosition.z = ((minLength-fingerTouchLength)/minLength*subLength)+destination.z;
			return realPosition;
		}
		// Otherwise the shift runs along the ball-to-target line with the opposite sign, so a
		// longer swipe gives a positive distance.
		float distance = ((fingerTouchLength-minLength)/minLength*subLength);
		Vector3 direction = destination - tennisPosition;
		// Atan of x/z stays within ±90°, so cos is never negative and a positive distance always
		// lowers z, whichever way the shot travels. Example: direction (3,0,4) gives sin 0.6 and
		// cos 0.8, so a distance of 0.4 moves x by -0.24 and z by -0.32. A zero direction.z makes
		// the ratio infinite and the angle ±90°, so only x moves.
		float angle_a = Mathf.Atan(direction.x/direction.z);
		realPosition.x = destination.x - Mathf.Sin(angle_a)*distance;
		realPosition.z = destination.z - Mathf.Cos(angle_a)*distance;
		return realPosition;
	}
	//外向击球使得球落在可调节范围的位置,(现在没用考虑手指长度和发球之间的长度，真正到时要加上　roleRadius)
	//方向，x方向只取中值不取两边值，取两边值，可调节量1.0m，只取正方向，发球侧
	public static Vector3 GetBackspinServeLandPositinFromFingerDirection(Vector3 destination,Vector3 tennisPosition,float fingerTouchLength)
	{
		// Same scheme as the forehand serve target, but with a 1.7 base length and a 1.0 shift
		// scale, so a zero-length swipe moves an aligned target 1.0 toward +z.
		float minLength = 1.7f + AIPlayerDifficulty.backspinServeFingerLengthAdd;
		float angleLength = fingerTouchLength;
		float subLength = 1.0f;
		Vector3 realPosition = destination;
		if(Mathf.Abs(tennisPosition.x-destination.x)<0.5f)
		{
			realPosition.z = ((minLength-angleLength)/minLength*subLength)+destination.z;
			return realPosition;
		}
		float distance = ((angleLength-minLength)/minLength*subLength);
		Vector3 direction = destination - tennisPosition;
		float angle_a = Mathf.Atan(direction.x/direction.z);
		realPosition.x = destination.x - Mathf.Sin(angle_a)*distance;
		realPosition.z = destination.z - Mathf.Cos(angle_a)*distance;
		return realPosition;
	}

	//根据手指位置确定正拍方式的击球角度，方向
	public static void PlayerZhengPaiSetRacketVelocity(Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		// The racket bounce is modelled at the player's current racket angle with the player's
		// energy-remain ratio.
		Vector3 forceOfRacket = PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,playerRacketAngle,RacketParameter.racketAntimissileRemainRadio);
		// Impulse over the contact time gives the ball's velocity just after the hit: v' = v +
		// F·dt/m.
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		// k_angle is the cotangent of the racket angle, which is 1 at 45°. The flight time is the
		// + root of 4.9t² + b·t + c = 0, where 4.9 is half of 9.8 gravity. The absolute value of
		// the discriminant is used, so a negative one still yields a number instead of NaN.
		float k_angle = 1.0f/Mathf.Tan(playerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		float a=4.9f,b=(-(k_angle*hitAfterSpeed.z)-hitAfterSpeed.y),c=-tennisPosition.y+k_angle*(k_diffZ);
		// Example at 45°: a post-contact velocity of (0,2,-10), a height of 1 and a k_diffZ of -20
		// give b = 8 and c = -21. The root is then about 1.41 s.
		float timeFlyToServer = (-b+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b,2)-4*a*c)))/(2*a);
		// vz is the average z speed needed to cover k_diffZ in that time; in the example it is
		// about -14.2.
		float vz = k_diffZ/timeFlyToServer;
		// Fr is the force along the racket normal whose z part, acting over deltaTime, turns the
		// post-contact z speed into vz. Dividing by the sine turns that z part into the full
		// force, and an angle of 0° would divide by zero.
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		// The sideways racket speed comes straight from the x distance over the flight time. The y
		// and z speeds split the impulse Fr·dt over the racket's mass by the angle's cos and sin,
		// and z is negated.
		playerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		playerRacketHitVelocity.y = Fr*Mathf.Cos(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		playerRacketHitVelocity.z = -Fr*Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	//根据手指位置确定上旋方式的击球角度，方向
	public static void PlayerTopspinSetRacketVelocity(Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		// Same solve as the forehand routine, including the plain 4.9 gravity term.
		Vector3 forceOfRacket = PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,playerRacketAngle,RacketParameter.racketAntimissileRemainRadio);
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		float k_angle = 1.0f/Mathf.Tan(playerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		float a=4.9f,b=(-(k_angle*hitAfterSpeed.z)-hitAfterSpeed.y),c=-tennisPosition.y+k_angle*(k_diffZ);
		float timeFlyToServer = (-b+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b,2)-4*a*c)))/(2*a);
		float vz = k_diffZ/timeFlyToServer;
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		playerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		playerRacketHitVelocity.y = Fr*Mathf.Cos(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		playerRacketHitVelocity.z = -Fr*Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	//根据手指位置确定下旋方式的击球角度，方向
	public static void PlayerBackspinSetRacketVelocity(Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		Vector3 forceOfRacket = PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,playerRacketAngle,RacketParameter.racketAntimissileRemainRadio);
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		// Backspin lift is folded into gravity: TennisScript's backspin force divided by the
		// ball's mass is subtracted from PhysicsCalculate.g. This is the force
		// TennisScript.FixedUpdate adds each step while the pattern is HIT_BACKSPIN, and half of
		// the result becomes the quadratic's a.
		float g = PhysicsCalculate.g - TennisScript.backspinAddforce.y/GameControl.Tennis.mass;
		float k_angle = 1.0f/Mathf.Tan(playerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		float a = g/2.0f,b=(-(k_angle*hitAfterSpeed.z)-hitAfterSpeed.y),c=-tennisPosition.y+k_angle*k_diffZ;
		
		float timeFlyToServer = (-b + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (b, 2) - 4 * a * c))) / (2 *a);
		
		float vz = k_diffZ/timeFlyToServer;
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		playerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		playerRacketHitVelocity.y = Fr*Mathf.Cos(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		playerRacketHitVelocity.z = -Fr*Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	//根据手指位置确定正拍方式的击球角度，方向，仅发球时使用
	public static void PlayerServeZhengPaiSetRacketVelocity(Vector3 playerPosition,Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		// Same computation as PlayerZhengPaiSetRacketVelocity.
		Vector3 forceOfRacket = PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,playerRacketAngle,RacketParameter.racketAntimissileRemainRadio);
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		float k_angle = 1.0f/Mathf.Tan(playerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		float a=4.9f,b=(-(k_angle*hitAfterSpeed.z)-hitAfterSpeed.y),c=-tennisPosition.y+k_angle*(k_diffZ);
		float timeFlyToServer = (-b+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b,2)-4*a*c)))/(2*a);
		float vz = k_diffZ/timeFlyToServer;
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		playerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		playerRacketHitVelocity.y = Fr*Mathf.Cos(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		playerRacketHitVelocity.z = -Fr*Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	//根据手指位置确定下旋方式的击球角度，方向,仅用于发球时
	public static void PlayerServeBackspinSetRacketVelocity(Vector3 playerPosition,Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		// Same computation as PlayerBackspinSetRacketVelocity, using the lift-reduced gravity.
		Vector3 forceOfRacket = PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,playerRacketAngle,RacketParameter.racketAntimissileRemainRadio);
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		float g = PhysicsCalculate.g - TennisScript.backspinAddforce.y/GameControl.Tennis.mass;
		float k_angle = 1.0f/Mathf.Tan(playerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		float a = g/2.0f,b=(-(k_angle*hitAfterSpeed.z)-hitAfterSpeed.y),c=-tennisPosition.y+k_angle*k_diffZ;

		float timeFlyToServer = (-b + Mathf.Sqrt (Mathf.Abs (Mathf.Pow (b, 2) - 4 * a * c))) / (2 *a);
		
		float vz = k_diffZ/timeFlyToServer;
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		playerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		playerRacketHitVelocity.y = Fr*Mathf.Cos(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		playerRacketHitVelocity.z = -Fr*Mathf.Sin(playerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	
#region AIplayer
	//根据预测球的落地点确定以何种方式打球虚拟击球角度，方向，指定角度
	public static void GetAIPlayerRacketVelocityAndAngle(Vector3 landPosition,Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,TennisScript.TennisFlyPattern hitMethod,float AIRacketMass,float time)
	{
		// Both outputs are zeroed first, so an early return or an angle zeroed later leaves the
		// racket velocity at zero. The velocity routines run only when the final angle is above 1.
		AIPlayerRacketAngle = 0.0f;
		AIPlayerRacketHitVelocity = Vector3.zero;
		// With no hit method chosen, the AI does not swing.
		if(TennisScript.AIplayerCurrentHitMethod==TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL)
			return;
		
		// The AI's current hit method picks the angle source; only the after-land method reaches
		// the per-pattern angles in the else branch.
		if(TennisScript.AIplayerCurrentHitMethod==TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH || TennisScript.AIplayerCurrentHitMethod==TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW)
		{
			AIPlayerRacketAngle = HighPressureSetRacketAgle(tennisPosition,GameLogic.AIplayer.position,hitMethod);
		}
		else if(TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK)
		{	
			// A block is tilted down by the difficulty's net-attack degree, and by 1.5° more in
			// left-hand block run mode.
			AIPlayerRacketAngle = BlockSetAngle(tennisPosition);
			AIPlayerRacketAngle-=AIPlayerDifficulty.netAttackDegree;
			if(AIPlayerMove.AIplayerCurrentRunMode==AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BLOCK)
				AIPlayerRacketAngle-=1.5f;
		}
		else if(TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY)
		{
			// longestPosition here is a static member of the class, not a parameter of this
			// method.
			AIPlayerRacketAngle = VolleySetAngle(tennisPosition,longestPosition);	
		}
		else
		{
			// Patterns with no case here keep the 0 angle set at the top.
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
				AIPlayerRacketAngle = TopspinSetAngle(tennisPosition,landPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
				AIPlayerRacketAngle = BackspinSetAngle(tennisPosition,landPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE:
				AIPlayerRacketAngle = ZhengPaiSetAngle(tennisPosition,landPosition,GameLogic.AIplayer.position,new Vector3(100.0f,0.0f,100.0f),false);
				break;
			case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
				AIPlayerRacketAngle = ZhengPaiSetAngle(tennisPosition,landPosition,GameLogic.AIplayer.position,new Vector3(100.0f,0.0f,100.0f),false);
				break;
			}
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_TOUCH_NO_MOVE:
			case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
			case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
			case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
				// point is where the line from the ball through longestPosition crosses z =
				// middleMiddle.z, found by linear interpolation. When the two z values differ by
				// less than 0.1, longestPosition.x is used instead, which avoids dividing by
				// nearly zero.
				Vector3 point = new Vector3(0,0,TennisSpace.middleMiddle.z);
				if(Mathf.Abs(longestPosition.z-tennisPosition.z)<0.1f)
					point.x = longestPosition.x;
				else
				{
					point.x = longestPosition.x - (longestPosition.z-point.z)*(longestPosition.x-tennisPosition.x)/(longestPosition.z-tennisPosition.z);
				}
				
				// The angle drops by subAngleNet in proportion to point's sideways offset from
				// middleMiddle.x. An offset of half lengthBetweenHighAndLow removes half of
				// subAngleNet.
				AIPlayerRacketAngle-=subAngleNet*(Mathf.Abs(point.x-TennisSpace.middleMiddle.x))/TennisSpace.lengthBetweenHighAndLow;
				break;
			}
		}
		//拦截，如果在到达落地点之前，AI随机取消击球方式
		
		float tenniSpeed = GameControl.Tennis.velocity.magnitude;
		// After a player serve (in the current or the previous state), Random is reseeded from the
		// clock before the draws.
		if(TennisState.currentState==TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE || TennisState.lastCurrentState==TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE)
		{
			Random.seed=(int)System.DateTime.Now.Ticks;
			//保证Ai发球不连续，不是危险位置
			if(Mathf.Abs(TennisHitForce.serveBestAngle - TennisHitForce.playerRacketAngle) <float.Epsilon)
			{
				// When the player's racket angle matched serveBestAngle, Random.Range(0,3) yields
				// 0, 1 or 2, so the serve is missed one time in three.
				int rank = Random.Range(0,3);
				if(rank<1)
					AIPlayerRacketAngle = 0;//拦截发球
			}
			else
			{

				// Otherwise, only serves faster than 39.5 can be missed, one time in five.
				if(tenniSpeed>39.5f)
				{
					int rank = Random.Range(0,5);
					if(rank<1)
						AIPlayerRacketAngle = 0;//拦截发球
				}
			}
			
		}
		else
		{
			// Outside serves, faster balls are missed more often: always above 40, nine times in
			// ten above 37, seven above 35, five above 33 and two above 30. At 30 or less the ball
			// is never missed. Random.Range(0,10) gives 0 to 9, so "< 9" means nine chances in
			// ten.
			Debug.Log("tenniSpeed:"+tenniSpeed);
			if(tenniSpeed>40)
				AIPlayerRacketAngle=0;//必须超越球场
			else if(tenniSpeed>37)
			{
				if(Random.Range(0,10)<9)
					AIPlayerRacketAngle=0;
			}
			else if(tenniSpeed>35)
			{
				if(Random.Range(0,10)<7)
					AIPlayerRacketAngle=0;
			}
			else if(tenniSpeed>33)
			{
				if(Random.Range(0,10)<5)
					AIPlayerRacketAngle=0;
			}
			else if(tenniSpeed>30)
			{
				if(Random.Range(0,10)<2)
					AIPlayerRacketAngle=0;
			}
		}
		//调节击球方式，甩拍动作减少角度会增加初速度
		if(AIPlayerRacketAngle>1)
		{
			// The angle tweaks come before the velocity call because that call reads
			// AIPlayerRacketAngle. Example: 20° with isAfterFall set, a non-serve add of 2 and a
			// player serve gives 20-3+2-1 = 18.
			if(isAfterFall==true)
				AIPlayerRacketAngle-=3;
			
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI:
			case TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN:
				AIPlayerRacketAngle+=AIPlayerDifficulty.racketSubServeDegreeAdd;
				break;
			default:
				AIPlayerRacketAngle+=AIPlayerDifficulty.racketSubNotServeDegreeAdd;
				break;
			}
			if(TennisState.currentState==TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE || TennisState.lastCurrentState==TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE)
			{
				AIPlayerRacketAngle--;

			}
			
			// Topspin and forehand share the forehand routine. Other patterns, such as
			// HIT_TOUCH_NO_MOVE, keep the zero velocity set at the top.
			switch(hitMethod)
			{
			case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
				AIPlayerZHENGPAISetRacketVelocity(tennisPosition,tennisVelocity,tennisMass,AIRacketMass,time,landPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
				AIPlayerBackspinSetRacketVelocity(tennisPosition,tennisVelocity,tennisMass,AIRacketMass,time,landPosition);
				break;
			case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
				AIPlayerZHENGPAISetRacketVelocity(tennisPosition,tennisVelocity,tennisMass,AIRacketMass,time,landPosition);
				break;
			}
		}
		
	}
	
	//1/don't loss energy at the collision process，2/球受反向合力冲量，计算反作用力，3/没有机械能损失，球速，(当temp.remain = 1.0f)
	public static Vector3 AIPlayerSimulateTheTennisAntimissileWithoutLossEnergy(Vector3 tennisSpeed,float tennisMass,float hitTime,float racquetAngleWithPlane)
	{
		//原始球速,在频繁拍打可以不考虑冲量
		Vector3 originF = tennisSpeed*tennisMass/hitTime;
		// originF is the force that would stop the ball within hitTime. The up vector is turned by
		// 360 minus the racket angle, and its y and z give the racket line in the y-z plane.
		Vector3 torqueVectorInVertical = PhysicsCalculate.turnVector3WithTheAngle(new Vector3(0.0f,1.0f,0.0f),360-racquetAngleWithPlane,1);
		//true Z and Y
		Vector2 planeOfRacquet = new Vector2(0,0);// x should be forward ,and y should be upper
		//z = x,y = -z
		planeOfRacquet.x = torqueVectorInVertical.y;
		planeOfRacquet.y = torqueVectorInVertical.z;
		// The position is based on Z,Y,so the angle is same from the x
		Vector2 inputTorque = new Vector2(0,0);// p = f*t ,p is vector
		// The incoming force is negated and laid out as (y, z) to match the racket line before the
		// signed angle between the two is taken.
		inputTorque.x = (-originF.y);// - :because the changeTorqueAngleToTheAngleOfPlane is based on absolute Angle of P
		inputTorque.y = (-originF.z);
		float angleWithPlane = GetTheAngleWithVector2Negative(inputTorque,planeOfRacquet);
		
		//turn the directionTorque
		float addAngle;
		// addAngle is minus twice that angle brought into 0..360: -30 gives 60, and 30 gives 300,
		// the same turn as -60.
		if(angleWithPlane <0)
			addAngle = -2.0f*angleWithPlane;
		else
			addAngle = 360.0f-2.0f*angleWithPlane;
		//3D space
		Vector3 returnOfForce = PhysicsCalculate.turnVector3WithTheAngle(-originF,addAngle,1);// - the returnOfForce is opposite to the originF
		//calculate the forceOfRacquet
		Vector3 forceOffRacquet =  returnOfForce-originF;// if there is no loss energy,the ball has the same speed
		// Because originF·dt/m equals v, adding this force's impulse cancels the incoming
		// velocity. The ball therefore leaves with returnOfForce·dt/m.
		return forceOffRacquet;
	}

	//1/原始球速,在频繁拍打可以不考虑冲量
	//2/球受反向合力冲量，计算反作用力
	//3/球拍反弹给球的速度会损失能量，根据相关实验得出每次碰撞拍子剩余能量为0.2f，（第一次落地球的速度也只是剩余原来的0.64f，）
	public static Vector3 AIPlayerSimulateTheTennisAntimissileWithLossingEnergy(Vector3 tennisSpeed,float tennisMass,float hitTime,float racquetAngleWithPlane,float remainRadio)
	{
		// A ratio outside 0..1 returns zero force, so the hit leaves the ball's velocity
		// unchanged.
		if(remainRadio<0.0f||remainRadio>1.0f)
			return Vector3.zero;
		
		//原始球速,在频繁拍打可以不考虑冲量
		Vector3 originF = tennisSpeed*tennisMass/hitTime;
		Vector3 torqueVectorInVertical = PhysicsCalculate.turnVector3WithTheAngle(new Vector3(0.0f,1.0f,0.0f),360-racquetAngleWithPlane,1);
		//true Z and Y
		Vector2 planeOfRacquet = new Vector2(0,0);// x should be forward ,and y should be upper
		//z = x,y = -z
		planeOfRacquet.x = torqueVectorInVertical.y;
		planeOfRacquet.y = torqueVectorInVertical.z;
		// The position is based on Z,Y,so the angle is same from the x
		Vector2 inputTorque = new Vector2(0,0);// p = f*t ,p is vector
		inputTorque.x = (-originF.y);// - :because the changeTorqueAngleToTheAngleOfPlane is based on absolute Angle of P
		inputTorque.y = (-originF.z);
		float angleWithPlane = GetTheAngleWithVector2Negative(inputTorque,planeOfRacquet);
		
		//turn the directionTorque
		float addAngle;
		// This uses the same turn as the lossless version, but the returned force scales the
		// turned force by remainRadio. The ball leaves with remainRadio·returnOfForce·dt/m, so a
		// ratio of 0.5 halves the outgoing velocity.
		if(angleWithPlane <0)
			addAngle = -2.0f*angleWithPlane;
		else
			addAngle = 360.0f-2.0f*angleWithPlane;
		//3D space
		Vector3 returnOfForce = PhysicsCalculate.turnVector3WithTheAngle(-originF,addAngle,1);// - the returnOfForce is opposite to the originF
		//calculate the forceOfRacquet
		
		return remainRadio*(returnOfForce)-originF;
	}
	//球余留动能确定为原动能的0.25f，忽略球拍,不受反向合力冲量，垂直球拍面（所以没有x轴速度，横向摆动，合理）
	public static Vector3 AIPlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(Vector3 tennisSpeed,float tennisMass,float hitTime,float racquetAngleWithPlane,float remainRadio)
	{
		if(remainRadio<0.0f||remainRadio>1.0f)
			return Vector3.zero;
		
		//原始球速,在频繁拍打可以不考虑冲量
		Vector3 originF = tennisSpeed*tennisMass/hitTime;
		
		Vector3 originFZC = Vector3.zero;
		originFZC.x = - originF.x;
		
		Vector3 torqueVectorInVertical = PhysicsCalculate.turnVector3WithTheAngle(new Vector3(0.0f,1.0f,0.0f),360-racquetAngleWithPlane,1);
		//true Z and Y
		Vector2 planeOfRacquet = new Vector2(0,0);// x should be forward ,and y should be upper
		//z = x,y = -z
		planeOfRacquet.x = torqueVectorInVertical.y;
		planeOfRacquet.y = torqueVectorInVertical.z;
		// The position is based on Z,Y,so the angle is same from the x
		Vector2 inputTorque = new Vector2(0,0);// p = f*t ,p is vector
		inputTorque.x = (-originF.y);// - :because the changeTorqueAngleToTheAngleOfPlane is based on absolute Angle of P
		inputTorque.y = (-originF.z);
		float angleWithPlane = GetTheAngleWithVector2Negative(inputTorque,planeOfRacquet);
		
		//turn the directionTorque
		float addAngle;
		if(angleWithPlane <0)
			addAngle = -2.0f*angleWithPlane;
		else
			addAngle = 360.0f-2.0f*angleWithPlane;
		//3D space
		Vector3 returnOfForce = PhysicsCalculate.turnVector3WithTheAngle(-originF,addAngle,1);// - the returnOfForce is opposite to the originF
		// With x zeroed, the outgoing velocity remainRadio·returnOfForce·dt/m has no sideways
		// part; the callers set the racket's x speed from the target's x offset instead.
		returnOfForce.x = 0.0f;
		//calculate the forceOfRacquet
		
		originFZC =  remainRadio*(returnOfForce)-originF;
		
		return originFZC;
	}
	
	//计算球拍的力矩
	public static float AIPlayerCalculateTheTorque(Vector3 racquetForce,float tennisRadius,float racquetAngleWithPlane)
	{
		// The z part is sign-flipped and the force is projected onto the cos and sin of the racket
		// angle, then scaled by the ball radius. At 90° only the y part counts, and at 0° only the
		// flipped z part.
		Vector3 balanceTorque = racquetForce;
		balanceTorque.z = (- balanceTorque.z);
		
		//move z to y -> 1: (distance from z to y)
		float torqueToBalance = ((balanceTorque.z * Mathf.Cos(racquetAngleWithPlane*Mathf.Deg2Rad) + balanceTorque.y * Mathf.Sin(racquetAngleWithPlane*Mathf.Deg2Rad)));
		return torqueToBalance*tennisRadius;
	}
	
	//根据手指位置确定正拍方式的击球角度，方向
	public static void AIPlayerZHENGPAISetRacketVelocity(Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		// Same impulse model as the player routines, using AIPlayerRacketAngle and the AI's remain
		// ratio.
		Vector3 forceOfRacket = AIPlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,AIPlayerRacketAngle,RacketParameter.AIracketAntimissileRemainRadio);
		
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		float k_angle = 1.0f/Mathf.Tan(AIPlayerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		// The k terms enter with signs opposite to the player routines, and the racket's z speed
		// below is positive. The caller reaches this only with an angle above 1°, which keeps the
		// cotangent finite and the sine nonzero.
		float a=4.9f,b=(k_angle*hitAfterSpeed.z-hitAfterSpeed.y),c=-tennisPosition.y-k_angle*(k_diffZ);
		float timeFlyToServer = (-b+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b,2)-4*a*c)))/(2*a);
		float vz = k_diffZ/timeFlyToServer;
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(AIPlayerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		AIPlayerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		AIPlayerRacketHitVelocity.y = Fr*Mathf.Cos(AIPlayerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		AIPlayerRacketHitVelocity.z = Fr*Mathf.Sin(AIPlayerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	//根据手指位置确定下旋方式的击球角度，方向
	public static void AIPlayerBackspinSetRacketVelocity(Vector3 tennisPosition,Vector3 tennisVelocity,float tennisMass,float racketMass,float deltaTime,Vector3 longestPosition)
	{
		Vector3 forceOfRacket = AIPlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(tennisVelocity,tennisMass,deltaTime,AIPlayerRacketAngle,RacketParameter.AIracketAntimissileRemainRadio);
		Vector3 hitAfterSpeed = (forceOfRacket)*(deltaTime)/tennisMass+tennisVelocity;
		
		
		// Gravity is reduced by the backspin lift, as in the player backspin routine.
		float g = PhysicsCalculate.g - TennisScript.backspinAddforce.y/GameControl.Tennis.mass;
		float k_angle = 1.0f/Mathf.Tan(AIPlayerRacketAngle*Mathf.Deg2Rad);
		float k_diffZ = longestPosition.z - tennisPosition.z;
		float a = g/2.0f,b=(k_angle*hitAfterSpeed.z-hitAfterSpeed.y),c=-tennisPosition.y-k_angle*k_diffZ;
		float timeFlyToServer = (-b+Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b,2)-4*a*c)))/(2*a);
		float vz = k_diffZ/timeFlyToServer;
		float Fr = 
			Mathf.Abs((vz-hitAfterSpeed.z)*tennisMass/(Mathf.Sin(AIPlayerRacketAngle*Mathf.Deg2Rad)*deltaTime));
		
		AIPlayerRacketHitVelocity.x = (longestPosition.x-tennisPosition.x)/(timeFlyToServer);
		AIPlayerRacketHitVelocity.y = Fr*Mathf.Cos(AIPlayerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
		AIPlayerRacketHitVelocity.z = Fr*Mathf.Sin(AIPlayerRacketAngle*Mathf.Deg2Rad)*(deltaTime)/racketMass;
	}
	
#endregion
}
