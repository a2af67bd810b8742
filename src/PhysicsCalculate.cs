/*
 * Static ballistic and aiming math for a tennis ball with no drag: landing prediction, plane
 * rotations, ground bounce, position after a time, serve aim from a finger swipe, a hit-timing
 * score, and launch velocities. For backspin, and also for topspin in landing prediction, gravity
 * becomes g minus the spin force's y divided by the ball's mass. The pass-height methods pick a
 * height over z = TennisSpace.middleMiddle.z, then fit a parabola in the y–z plane through start,
 * that point and landing, and turn its apex into a velocity. The methods read shared statics in
 * TennisScript, GameControl, GameLogic and TennisSpace, and SetPlayerBestHitTimeRadio writes
 * GameLogic.bestHitTime.
 */
using UnityEngine;
public class PhysicsCalculate
{

    /// <summary>
    /// Averaged with groundMaterialBounce in GetTennisAndGroundBounceVelocity. With this at 1 and
    /// the other at its default 0, a bounce keeps half the vertical speed.
    /// </summary>
    public static float tennisMaterialBounce = 1;//From unity2d material tools
    public static float groundMaterialBounce;
    public const float g = 9.8f;
    public const float gravityAcceleration = -9.8f;
    public const float rightHandTheDistanceBetweenFrontFootAndTennis = 0.6f; //m
    public const float leftSingleHandBestHitHigh = 1.1f;
    public const float leftSingleHandTheDistanceBetweenFrontFootAndTennis = 0.7f; //m
    public const float leftDoubleHandBestHitHigh = 1.1f;
    public const float leftDoubleHandTheDistanceBetweenFrontFootAndTennis = 0.6f; //m
    /// <summary>
    /// Threshold on |bestHitTime| in UseBestHitTimeToDecidePassNetHigh. At or below it the timing
    /// value sets the pass height; above it the AI difficulty force does.
    /// </summary>
    public static float bestHitTimeSeperate = 0.1f;

    // use the x z to calculate the land position when tennis has cur position and cur velocity

    public static Vector3 PredictTennisLandPosition(Vector3 tennisPosition, Vector3 tennisSpeedVector)
    {
        // Spin is treated as a constant extra force, so only its y part over the mass changes the
        // fall, while x and z stay linear in time.
        float temp_g = g;
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
        {
            temp_g = g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
        }
        else if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            temp_g = g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }
        float pos_x = tennisPosition.x;
        float pos_y = tennisPosition.y;
        float pos_z = tennisPosition.z;
        float speed_x = tennisSpeedVector.x;
        float speed_y = tennisSpeedVector.y;
        float speed_z = tennisSpeedVector.z;

        Vector3 landPos = new Vector3(0, 0, 0);
        // Positive root of y + vy·t − g·t²/2 = 0, the time to reach height 0. For example, y 1, vy
        // 0 and g 9.8 give √19.6/9.8 ≈ 0.45 s, so vz −20 lands about 9 units toward −z. It needs
        // temp_g above 0, and landPos.y stays 0.
        float landTime = (speed_y + Mathf.Sqrt(Mathf.Pow(speed_y, 2) + 2 * temp_g * pos_y)) / temp_g;
        landPos.x = pos_x + speed_x * landTime;
        landPos.z = pos_z + speed_z * landTime;

        return landPos;

    }
	/// <returns>
	/// turn the left vec3 to the right vec3 if whichPlane = 1
	/// turn the down vec3 to the up vec3 if whichPlane = 2
	/// turn the inside vec3 to the outside vec3 if whichPlane = 3.
	/// </returns>
	/// <param name='vec'>
	/// Vec.
	/// </param>
	/// <param name='angle'>
	/// Angle.
	/// </param>
	/// <param name='whichPlane'>
	/// Which plane.
	/// </param>
	public static Vector3 turnVector3WithTheAngle (Vector3 vec, float angle, int whichPlane)
	{
		// Rotates vec within one coordinate plane by angle degrees and keeps the third axis. Any
		// whichPlane other than 1, 2 or 3 returns the zero vector. Example: plane 2, vec (1, 0,
		// 0), 90° gives (0, 0, −1).
		angle *= Mathf.Deg2Rad;
		Vector3 temp = Vector3.zero;
		switch (whichPlane) {
		case 1:
			temp.y = vec.y * Mathf.Cos(angle) + vec.z * Mathf.Sin (angle);
			temp.z = vec.z * Mathf.Cos(angle) - vec.y * Mathf.Sin (angle);
			temp.x = vec.x;
			break;
		case 2:
			temp.x = vec.x * Mathf.Cos(angle) + vec.z * Mathf.Sin (angle);
			temp.z = vec.z * Mathf.Cos(angle) - vec.x * Mathf.Sin (angle);
			temp.y = vec.y;
			break;
		case 3:
			temp.x = vec.x * Mathf.Cos(angle) + vec.y * Mathf.Sin (angle);
			temp.y = vec.y * Mathf.Cos(angle) - vec.x * Mathf.Sin (angle);
			temp.z = vec.z;
			break;
		}
		return temp;
	}
	/// <returns>
	/// The tennis and ground bounce velocity.
	/// </returns>
	/// <param name='tennisVelocity'>
	/// Tennis velocity.
	/// </param>
	public static Vector3 GetTennisAndGroundBounceVelocity (Vector3 tennisVelocity)
	{
		Vector3 snd_tennisVelocity = tennisVelocity;
		// Only y changes: it flips and is scaled by the mean of the two bounce values, so vy −6
		// becomes 3 with the defaults, and x and z pass through.
		snd_tennisVelocity.y = (- ((tennisMaterialBounce + groundMaterialBounce) / 2)) * tennisVelocity.y;
		return snd_tennisVelocity;
	}
	/// <returns>
	/// The the position with time and velocity.
	/// </returns>
	/// <param name='speed'>
	/// Speed.
	/// </param>
	/// <param name='currentPosition'>
	/// Current position.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	public static Vector3 GetThePositionWithTimeAndVelocity (Vector3 speed, Vector3 currentPosition, float time)
	{
		Vector3 finalPosition = Vector3.zero;
		finalPosition.x = currentPosition.x + speed.x * time;
		// Uses plain g with no spin adjustment. For example, vy 5 for 1 s raises y by 5 − 4.9 =
		// 0.1.
		finalPosition.y = currentPosition.y + speed.y * time - Mathf.Pow (time, 2) * g / 2;
		finalPosition.z = currentPosition.z + speed.z * time;
		return finalPosition;
	}
    public static Vector3 PlayerGetServePosition(float leftMaxAngle, float rightMaxAngle, Vector3 fingerDirection, Vector3 tennisPosition, Vector3 destination)
    {

        Vector3 landPosition_position = Vector3.zero;
        Vector3 landPosition_rotation = Vector3.zero;
        float snsorWidthLong = 1f;
        float snsorWidthShort = 1f;
        // Before the serve-pattern step at the end, y and z stay those of destination. Only x is
        // aimed, and only for swipes with |x| above 10.
        Vector3 finalPosition = destination;
        if (Mathf.Abs(fingerDirection.x) > 10)
        {
            float angleWithMinus = 0;
            if (Mathf.Abs(fingerDirection.y) > 10)
            {
                // Swipe angle from its y axis in degrees (360/2π converts radians). A swipe with
                // |y| of 10 or less counts as 90°.
                angleWithMinus = Mathf.Abs(Mathf.Atan(fingerDirection.x / fingerDirection.y) * 360 / (2 * 3.1415926f));
            }
            else
            {
                angleWithMinus = 90;
            }
            // In both branches the sign follows fingerDirection.x, giving an angle in −90…90.
            if (GameLogic.finger_para.fingerTouchUp)
            {
                if (fingerDirection.x > 0)
                {
                    angleWithMinus = angleWithMinus;//when > middle position tennis to left
                }
                else
                {
                    angleWithMinus = -angleWithMinus;
                }
            }
            else
            {
                if (fingerDirection.x > 0)
                {
                    angleWithMinus = angleWithMinus;
                }
                else
                {
                    angleWithMinus = -angleWithMinus;
                }
            }
            switch (GameRule.serve_place)
            {
                case GameRule.servePlace.SERVE_PLACE_3_LEFT:
                    {
                        landPosition_position = TennisSpace.middleSecondTop;
                        landPosition_rotation = TennisSpace.rightSecondTop;
                        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN)
                        {
                            landPosition_rotation.x += 0.3f;
                        }
                        else
                        {
                            landPosition_rotation.x += 0.5f;
                        }
                        if (angleWithMinus >= leftMaxAngle && angleWithMinus <= rightMaxAngle)
                        {
                            // Linear between middleSecondTop.x at leftMaxAngle and the shifted
                            // rightSecondTop.x at rightMaxAngle. With limits −20 and 20, an angle
                            // of 0 lands halfway.
                            finalPosition.x = landPosition_position.x - (angleWithMinus - leftMaxAngle) / (rightMaxAngle - leftMaxAngle) * (landPosition_position.x - landPosition_rotation.x);
                        }
                        else if (angleWithMinus < leftMaxAngle)
                        {
                            // Below the left limit x grows with the angle's distance, reaching
                            // +0.8 at −90°.
                            finalPosition.x = ((leftMaxAngle - angleWithMinus) / (90f + leftMaxAngle)) * (snsorWidthLong - 0.2f) + landPosition_position.x;
                        }
                        else
                        {
                            // Above the right limit x starts from the unshifted rightSecondTop.x
                            // and drops by up to 1 at 90°.
                            finalPosition.x = TennisSpace.rightSecondTop.x - ((angleWithMinus - rightMaxAngle) / (90f - rightMaxAngle)) * snsorWidthShort;
                        }
                    } break;
                case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
                    {
                        landPosition_position = TennisSpace.leftSecondTop;
                        landPosition_rotation = TennisSpace.middleSecondTop;
                        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN)
                        {
                            landPosition_position.x -= 0.3f;
                        }
                        else
                        {
                            landPosition_position.x -= 0.5f;
                        }
                        // Open interval, so an angle exactly at leftMaxAngle falls to the next
                        // branch and gets the unshifted leftSecondTop.x.
                        if (angleWithMinus > leftMaxAngle && angleWithMinus < rightMaxAngle)
                        {
                            finalPosition.x = ((angleWithMinus - leftMaxAngle) / (rightMaxAngle - leftMaxAngle)) * (landPosition_rotation.x - landPosition_position.x) + landPosition_position.x;
                        }
                        else if (angleWithMinus <= leftMaxAngle)
                        {
                            finalPosition.x = ((leftMaxAngle - angleWithMinus) / (90f + leftMaxAngle)) * (snsorWidthLong - 0.2f) + TennisSpace.leftSecondTop.x;
                        }
                        else
                        {
                            finalPosition.x = TennisSpace.middleSecondTop.x - ((angleWithMinus - rightMaxAngle) / (90f - rightMaxAngle)) * snsorWidthShort;
                        }
                    } break;
            }

        }
        // Only the two serve patterns pass the aimed point through TennisHitForce with the swipe
        // length; other patterns return it as it is. Serve places other than the two cases keep
        // destination.x.
        switch (TennisScript.currentTennisFlyPattern)
        {
            case TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN:
                {
                    finalPosition = TennisHitForce.GetBackspinServeLandPositinFromFingerDirection(finalPosition, tennisPosition, GameLogic.finger_para.actualLength);
                } break;
            case TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI:
                {
                    finalPosition = TennisHitForce.GetZHENGPAIserveLandPositinFromFingerDirection(finalPosition, tennisPosition, GameLogic.finger_para.actualLength);
                } break;
        }

        return finalPosition;
    }
    //set bestHitTime between [-1, 1];
    public static void SetPlayerBestHitTimeRadio()
    {
        float longBestPositionExtendTime = 3.5f;
        float shortBestPositionExtendTime = 1f;
        float longOutBestPositionExtendTime = 5f;

        float bestTennisZPos = 0;
        if (GameControl.Tennis)
        {
            bestTennisZPos = GameControl.Tennis.position.z;
        }
       
		// Compares the ball's z with a point 0.3 past the player's run target. Below that point
		// come bands of 3.5 (1 falling to 0), 1 (held at 0), 5 (0 falling to −1), then −1. With a
		// best z of 10, ball z 8.25 gives 0.5 and ball z 3 gives −(5.5 − 3)/5 = −0.5; with no
		// ball, z 0 is used.
		float player_bestPosition_z = PlayerMove.PlayerRunToDestination.z + 0.3f;
        if (bestTennisZPos > player_bestPosition_z)
        {
            GameLogic.bestHitTime = 1;
        }
        else if (bestTennisZPos > (player_bestPosition_z - longBestPositionExtendTime))
        {
            GameLogic.bestHitTime = 1 - (player_bestPosition_z - bestTennisZPos) / longBestPositionExtendTime;
        }
        else if (bestTennisZPos > (player_bestPosition_z - longBestPositionExtendTime - shortBestPositionExtendTime))
        {
            GameLogic.bestHitTime = 0;
        }
        else if (bestTennisZPos > (player_bestPosition_z - longBestPositionExtendTime - shortBestPositionExtendTime - longOutBestPositionExtendTime))
        {
            GameLogic.bestHitTime = -(player_bestPosition_z - longBestPositionExtendTime - shortBestPositionExtendTime - bestTennisZPos) / longOutBestPositionExtendTime;
        }
        else
        {
            GameLogic.bestHitTime = -1;
        }


    }
    /// <summary>
    /// Coefficients of y = a·z² + b·z + c, with z as the horizontal coordinate.
    /// </summary>
    public struct ParabolaEquationPara
    {
        public float a;
        public float b;
        public float c;
        public ParabolaEquationPara(float a1, float b1, float c1)
        {
            this.a = a1;
            this.b = b1;
            this.c = c1;
        }
    };

    public static ParabolaEquationPara CalculateParabolaEquation(Vector3 point1, Vector3 point2, Vector3 point3)
    {
        ParabolaEquationPara resultPara = new ParabolaEquationPara(0, 0, 0);
        float xx1 = point1.z * point1.z;
        float x1 = point1.z;
        float one1 = 1;
        float y1 = point1.y;
        float xx2 = point2.z * point2.z;
        float x2 = point2.z;
        float one2 = 1;
        float y2 = point2.y;
        float xx3 = point3.z * point3.z;
        float x3 = point3.z;
        float one3 = 1;
        float y3 = point3.y;

        // Cramer's rule on rows (z², z, 1) = y. The divisor is the determinant, which is zero when
        // two points share a z, and then all three coefficients stay 0. Example: (0, 0), (1, 1),
        // (2, 0) gives a −1, b 2, c 0.
        float divisor = xx1 * x2 * one3 + x1 * one2 * xx3 + one1 * xx2 * x3 - one1 * x2 * xx3 - x1 * xx2 * one3 - xx1 * one2 * x3;
        float aDividerDividend = y1 * x2 * one3 + x1 * one2 * y3 + one1 * y2 * x3 - one1 * x2 * y3 - x1 * y2 * one3 - y1 * one2 * x3;
        float bDividerDividend = xx1 * y2 * one3 + y1 * one2 * xx3 + one1 * xx2 * y3 - one1 * y2 * xx3 - y1 * xx2 * one3 - xx1 * one2 * y3;
        float cDividerDividend = xx1 * x2 * y3 + x1 * y2 * xx3 + y1 * xx2 * x3 - y1 * x2 * xx3 - x1 * xx2 * y3 - xx1 * y2 * x3;

        if (divisor != 0)
        {
            resultPara.a = aDividerDividend / divisor;
            resultPara.b = bDividerDividend / divisor;
            resultPara.c = cDividerDividend / divisor;
        }


        return resultPara;

    }
    public static Vector3 GetPlayerVelocityPassNetPositionAndReachDestination(Vector3 point1, Vector3 point2, Vector3 point3)
    {
        Vector3 resultSpeed = Vector3.zero;
        float temp_g = g;
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            temp_g = g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }
        ParabolaEquationPara parabola = CalculateParabolaEquation(point1, point2, point3);
        // Only a downward-opening curve has a top to fly through. Otherwise, or when the top lies
        // below the start height, the result is zero.
        if (parabola.a < 0)
        {
            float safe_x = -parabola.b / (2 * parabola.a);
            // Apex height c − b²/(4a): with a −1, b 2, c 0 that is 1, at z 1.
            float safe_y = (4 * parabola.a * parabola.c - parabola.b * parabola.b) / (4 * parabola.a);

            if (safe_y < point1.y) return Vector3.zero;

            // Fall time from the apex to the start height, √(2·Δh/g), which equals the rise time.
            // A Δh of 4.9 with g 9.8 gives 1 s.
            float yTime = Mathf.Sqrt((safe_y - point1.y) * 2 / temp_g);
            if (yTime == 0)
            {
                resultSpeed.y = 0;
                // When the apex is exactly at the start height, the ball goes out flat, and the
                // time comes from the drop to the net point instead.
                yTime = Mathf.Sqrt((point1.y - point2.y) * 2 / temp_g);
                resultSpeed.z = -(point1.z - point2.z) / yTime;
                resultSpeed.x = (point3.x - point1.x) / Mathf.Abs((point1.z - point3.z) / resultSpeed.z);
                return resultSpeed;

            }


            // The ball covers the z gap to the apex in yTime, moving toward −z. Start z 10, apex z
            // 0 and yTime 1 give vz −10.
            resultSpeed.z = -Mathf.Abs(safe_x - point1.z) / yTime;
            // An apex at larger z than the start lies behind the ball's travel, so the ball is
            // already past the top and descends; otherwise it rises.
            if (safe_x > point1.z)
            {
                resultSpeed.y = -temp_g * yTime;
            }
            else
            {
                resultSpeed.y = temp_g * yTime;

            }
            // Spreads the x change over the time to reach the landing z. From z 10 to −5 at vz −10
            // takes 1.5 s, so an x change of 3 gives vx 2.
            resultSpeed.x = (point3.x - point1.x) / Mathf.Abs((point1.z - point3.z) / resultSpeed.z);
            return resultSpeed;
        }
        return Vector3.zero;


    }
    /// <summary>
    /// Mirror of the player version for travel toward +z: vz is positive, and the rule for the vy
    /// sign is flipped.
    /// </summary>
    public static Vector3 GetAIPlayerVelocityPassNetPositionAndReachDestination(Vector3 point1, Vector3 point2, Vector3 point3)
    {
        Vector3 resultSpeed = Vector3.zero;
        float temp_g = g;
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            temp_g = g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }
        ParabolaEquationPara parabola = CalculateParabolaEquation(point1, point2, point3);
        if (parabola.a < 0)
        {
            float safe_x = -parabola.b / (2 * parabola.a);
            float safe_y = (4 * parabola.a * parabola.c - parabola.b * parabola.b) / (4 * parabola.a);

            if (safe_y < point1.y) return Vector3.zero;

            float yTime = Mathf.Sqrt((safe_y - point1.y) * 2 / temp_g);
            if (yTime == 0)
            {
                resultSpeed.y = 0;
                yTime = Mathf.Sqrt(Mathf.Abs((point2.y - point1.y) * 2 / temp_g));
                resultSpeed.z = -(point1.z - point2.z) / yTime;
                resultSpeed.x = (point3.x - point1.x) / Mathf.Abs((point1.z - point3.z) / resultSpeed.z);
                return resultSpeed;
            }


            resultSpeed.z = Mathf.Abs(safe_x - point1.z) / yTime;
            if (safe_x > point1.z)
            {
                resultSpeed.y = temp_g * yTime;
            }
            else
            {
                resultSpeed.y = -temp_g * yTime;

            }
            resultSpeed.x = (point3.x - point1.x) / Mathf.Abs((point1.z - point3.z) / resultSpeed.z);
            return resultSpeed;
        }

        return Vector3.zero;


    }

    public static float GetPassNetLowestHigh(float pass_net_x_position, TennisScript.TennisFlyPattern currentHitMethod)
    {
        float insertValue;
        switch (currentHitMethod)
        {
            case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
                insertValue = TennisSpace.bestHitTimePassNetHigh.backspinHigh;
                break;
            case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
                insertValue = TennisSpace.bestHitTimePassNetHigh.topspinHigh;
                break;
            default: insertValue = TennisSpace.bestHitTimePassNetHigh.zhengpaiHigh;
                break;
        }
        // Outside ±lengthBetweenHighAndLow around middleMiddle.x, the full netHighest −
        // netHighLowest is added. Inside, the addition grows linearly from 0 at the middle, so
        // halfway to the edge adds half.
        if (pass_net_x_position > TennisSpace.middleMiddle.x + TennisSpace.lengthBetweenHighAndLow || pass_net_x_position < TennisSpace.middleMiddle.x - TennisSpace.lengthBetweenHighAndLow)
        {
            return insertValue + TennisSpace.netHighest - TennisSpace.netHighLowest;
        }
        else
        {
            return insertValue + Mathf.Abs((pass_net_x_position - TennisSpace.middleMiddle.x) * (TennisSpace.netHighest - TennisSpace.netHighLowest) / TennisSpace.lengthBetweenHighAndLow);
        }
    }

    public static Vector3 UseBestHitTimeToDecidePassNetHigh(float bestHitTime, Vector3 tennisPosition, Vector3 landPosition, Vector3 tennisVelocity)
    {
        Vector3 pass_net__position = new Vector3(0, 0, TennisSpace.middleMiddle.z);
        // Net-crossing x on the straight x–z line from the ball to the landing point.
        pass_net__position.x = landPosition.x - ((landPosition.z - pass_net__position.z) * (landPosition.x - tennisPosition.x) / (landPosition.z - tennisPosition.z));
        float temp_g = g;
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            temp_g = g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }
        // Time for the given velocity to reach the net plane, and the height the ball would have
        // there. That height caps the chosen pass height.
        float time_z = Mathf.Abs((pass_net__position.z - tennisPosition.z) / tennisVelocity.z);
        float land_max_high = tennisVelocity.y * time_z - (temp_g * time_z * time_z) / 2 + tennisPosition.y;
        float pass_net_min_high = GetPassNetLowestHigh(pass_net__position.x, TennisScript.currentTennisFlyPattern);

        // If that height does not reach the minimum, the minimum drops to it, except for volleys.
        if (pass_net_min_high >= land_max_high && TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
        {
            pass_net_min_high = land_max_high;
        }
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            // Backspin fixes the band to between 0.1 and 0.2 above the minimum.
            land_max_high = pass_net_min_high + 0.2f;
            pass_net_min_high += 0.1f;
        }
        if (Mathf.Abs(bestHitTime) > bestHitTimeSeperate)
        {
            bestHitTime = 1 - Mathf.Abs(AIPlayerDifficulty.playerAddForce);
        }
        // Example: minimum 1.0, cap 2.0 and timing 0.05 give a pass height of 1.05.
        float pass_net_high = pass_net_min_high + Mathf.Abs(bestHitTime * (land_max_high - pass_net_min_high));
        pass_net__position.y = pass_net_high;

        return GetPlayerVelocityPassNetPositionAndReachDestination(tennisPosition, pass_net__position, landPosition);

    }

    public static Vector3 AIplayerDecideThePastNetHigh(Vector3 tennisPosition, Vector3 landPosition, Vector3 tennisVelocity)
    {
        Vector3 pass_net__position = new Vector3(0, 0, TennisSpace.middleMiddle.z);
        // When the landing point and the ball are nearly level in z, the net x is taken as the
        // landing x, which avoids a near-zero divisor.
        if (Mathf.Abs(landPosition.z - tennisPosition.z) < 0.1f)
        {
            pass_net__position.x = landPosition.x;
        }
        else
        {
            pass_net__position.x = landPosition.x - ((landPosition.z - pass_net__position.z) * (landPosition.x - tennisPosition.x) / (landPosition.z - tennisPosition.z));
        }

        float temp_g = g;
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            temp_g = g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }
        float time_z = Mathf.Abs((pass_net__position.z - tennisPosition.z) / tennisVelocity.z);
        float land_max_high = tennisVelocity.y * time_z - (temp_g * time_z * time_z) / 2 + tennisPosition.y;
        float pass_net_min_high = GetPassNetLowestHigh(pass_net__position.x, TennisScript.currentTennisFlyPattern);

        if (pass_net_min_high >= land_max_high && TennisScript.currentTennisFlyPattern != TennisScript.TennisFlyPattern.HIT_BACKSPIN
            && TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY)
        {
            pass_net_min_high = land_max_high;
        }

        int all_high = 10;
        // Picks tenths of the gap between minimum and cap. Difficulty 5 just after a player serve
        // gives 4 + 2 = 6, so 0.6 of the gap. The value is clamped to 0–9, and backspin always
        // uses 9.
        int high = AIPlayerDifficulty.GetAIplayerPassNetHighDifficulity() - 1;
        if (TennisState.currentState == TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE || TennisState.lastCurrentState == TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE)
        {
            high += 2;
        }
        if (high > 9)
        {
            high = 9;
        }
        else if (high < 0)
        {
            high = 0;
        }
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            high = all_high - 1;
        }
        float pass_net_high = pass_net_min_high + Mathf.Abs(high * (land_max_high - pass_net_min_high) / all_high);
        // Only a height under the minimum clearance returns zero.
        if (pass_net_high < pass_net_min_high - 0.1f)
        {
            return Vector3.zero;
        }
        pass_net__position.y = pass_net_high;
        return GetAIPlayerVelocityPassNetPositionAndReachDestination(tennisPosition, pass_net__position, landPosition);
    }

    public static float GetKMperHour(float mps)
    {
        // Metres per second to km/h: 20 becomes 72.
        return mps * 3.6f;
    }
}
