/*
 * Predicts where the player or the AI should stand to return a ball, starting from the force, mass
 * and contact time of the last hit. GetPlayerBestStandPositionAndSetHitMethod is the main entry:
 * it turns the impulse into a velocity and classifies the player's court zone through
 * SetPlayerStandArea. It then weighs high-pressure, block, volley and after-bounce stand points,
 * and records its choice in TennisScript.playerCurrentHitMethod. After-bounce points come from
 * GetPlayerOrAIafterLandStandPosition, which uses GetLandPositionOrLandVelocityWithForce and
 * GetLandPositionWithVelocity for the first landing. Volley points come from the two volley
 * methods. These methods share static state: the current fly pattern, the stand-zone fields and
 * isAfterFall, which must be reset before the after-bounce search sets it.
 */
using UnityEngine;

public partial class TennisHitForce
{
    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static Vector3 GetPlayerOrAIafterLandStandPosition(Vector3 Force, float mass, float time, Vector3 currentPosition, TennisScript.TennisFlyPattern currentMethod, bool isPlayer)
    {
        // Sums the ball's flight time to the first landing and the time from the bounce to the
        // chosen hit point; the sum is later compared with the time the runner needs to get there.
        float totalTime = 0.0f;
        // Both calls take the same inputs and differ only in the flag: true returns the landing
        // point, false returns the velocity at landing.
        Vector3 LandPosition = TennisHitForce.GetLandPositionOrLandVelocityWithForce(Force, mass, time, currentPosition, true);
        Vector3 LandVelocity = TennisHitForce.GetLandPositionOrLandVelocityWithForce(Force, mass, time, currentPosition, false);
        Vector3 GroundVelocity = PhysicsCalculate.GetTennisAndGroundBounceVelocity(LandVelocity);
        // GetLandPositionWithVelocity never changes the z velocity, so z distance over landing z
        // speed is the flight time; Abs keeps it positive for either direction. Example: from z =
        // -10 to a landing at z = 8 with vz = 12, this adds 1.5 s.
        totalTime += Mathf.Abs((currentPosition.z - LandPosition.z) / LandVelocity.z);
        // Despite the "High" names, these two values bound the z coordinate of the hit point, not
        // its height.
        float largestHigh = TennisSpace.ZlargePosition;
        float lowHigh = TennisSpace.ZlowPosition;
        float subRadio = 0.0f;
        float subRadioX = 0.0f;
        // The bounce speed loss is chosen from the global fly pattern; any pattern other than
        // topspin, backspin and zhengpai uses the serve ratios.
        switch (TennisScript.currentTennisFlyPattern)
        {
            case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
                subRadio = GroundCollisionPlane001.topspinSubRadio;
                subRadioX = GroundCollisionPlane001.topspinSubRadioX;
                break;
            case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
                subRadio = GroundCollisionPlane001.backspinSubRadio;
                subRadioX = GroundCollisionPlane001.backspinSubRadioX;
                break;
            case TennisScript.TennisFlyPattern.HIT_ZHENGPAI:
                subRadio = GroundCollisionPlane001.zhengpaiSubRadio;
                subRadioX = GroundCollisionPlane001.zhengpaiSubRadioX;
                break;
            default:
                subRadio = GroundCollisionPlane001.serveSubRadio;
                subRadioX = GroundCollisionPlane001.serveSubRadioX;
                break;
        }
        // Only the horizontal parts are reduced. Example: a ratio of 0.2 keeps 80% of the z speed,
        // so 10 becomes 8. The y part of the bounce is left as it is.
        GroundVelocity.z *= (1 - subRadio);
        GroundVelocity.x *= (1 - subRadioX);
        // Sets the highest height at which the ball may be struck after the bounce; serve states
        // use a separate value.
        float afterLandHightestHigh = TennisSpace.game_hit_fail_high.afterLandBestHitHigh;
        if (TennisState.currentState == TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE || TennisState.currentState == TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE)
        {
            afterLandHightestHigh = TennisSpace.game_hit_fail_high.afterLandForServe;
        }
        // Time for the bounce to reach its apex, vy / g; g·t²/2 on the next line is then the apex
        // height, vy² / 2g.
        float upTime = (GroundVelocity.y) / PhysicsCalculate.g;
        float afterUptime = 0.0f;
        // If the apex stays within the height limit, the hit is planned at the apex itself.
        if (PhysicsCalculate.g * Mathf.Pow(upTime, 2) / 2 <= afterLandHightestHigh)
        {
            afterUptime = upTime;
        }
        else
        {
            // The roots of 4.9t² − vy·t + h = 0 are the times at which vy·t − 4.9t² equals h.
            // Example: vy = 7 and h = 1 give a discriminant of 29.4, whose root is about 5.42, so
            // t ≈ (7 − 5.42) / 9.8 ≈ 0.161 s.
            float a = 4.9f;
            float b = -GroundVelocity.y;
            float c = afterLandHightestHigh;
            // The minus sign picks the earlier root, where the ball is still rising through the
            // height limit. Abs keeps the square root real.
            afterUptime = (-b - Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b, 2) - 4 * a * c))) / (2 * a);
        }
        Vector3 bestHiPosition = Vector3.zero;
        // The hit point moves along the reduced horizontal bounce velocity for afterUptime seconds
        // from the landing point.
        bestHiPosition.z = LandPosition.z + GroundVelocity.z * afterUptime;
        // When the hit point falls outside the z band, it is pinned to the band edge. The time is
        // then recomputed from that edge, so x stays on the bounce path. Example: land z 20, vz 5,
        // limit 22 gives a time of 0.4 s.
        if (bestHiPosition.z > largestHigh)
        {
            afterUptime = (largestHigh - LandPosition.z) / GroundVelocity.z;
            bestHiPosition.z = largestHigh;
            bestHiPosition.x = LandPosition.x + GroundVelocity.x * afterUptime;
        }
        else if (bestHiPosition.z < lowHigh)
        {
            afterUptime = (lowHigh - LandPosition.z) / GroundVelocity.z;
            bestHiPosition.z = lowHigh;
            bestHiPosition.x = LandPosition.x + GroundVelocity.x * afterUptime;
        }
        else
        {
            bestHiPosition.x = LandPosition.x + GroundVelocity.x * afterUptime;
        }
        // totalTime now covers the whole time from the current position to the planned hit point.
        totalTime += afterUptime;
        float hitTime = GameLogic.hitTennisActiveTime;
        float reachTime = 0.0f;
        // Keeps the ball's arrival time so it can be compared with the runner's reach time.
        float nowAndReachTime = totalTime;
        //第一种情况，计算到最佳落点花了多少时间
        if (isPlayer)
        {
            // The full 3D distance is used. bestHiPosition.y is 0 here, so the runner's own y also
            // counts toward the distance.
            Vector3 playPosition = GameLogic.player.position;
            // A runner at a greater x than the hit point uses the forehand offset, otherwise the
            // backhand one. The offset is subtracted from the hit point to give where the body
            // stands.
            if (playPosition.x > bestHiPosition.x)
            {
                Vector3 newBestHiPosition = bestHiPosition;
                //应当计算左右站位，看是左边近点还是右边近点。
                newBestHiPosition.x -= PlayerMove.playerSituate.forehandLowAfterLand.x;
                // Reach time is the running time to the offset stand point plus the animation time
                // from swing start to contact.
                reachTime = (playPosition - newBestHiPosition).magnitude / PlayerMove.runSpeed + PlayerAnimationControl.forehandAfterLandReachHitTime;
            }
            else
            {
                Vector3 newBestHiPosition = bestHiPosition;
                //应当计算左右站位，看是左边近点还是右边近点。
                newBestHiPosition.x -= PlayerMove.playerSituate.backhandLowAfterLand.x;
                reachTime = (playPosition - newBestHiPosition).magnitude / PlayerMove.runSpeed + PlayerAnimationControl.backhandAfterLandReachHitTime;
            }
        }
        else
        {
            // The AI branch mirrors the player branch. It uses the opposite x test, adds the
            // offsets instead of subtracting them, and takes its run speed from
            // AIPlayerDifficulty.
            Vector3 playPosition = GameLogic.AIplayer.position;
            if (playPosition.x < bestHiPosition.x)
            {
                Vector3 newBestHiPosition = bestHiPosition;
                //应当计算左右站位，看是左边近点还是右边近点。
                newBestHiPosition.x += PlayerMove.playerSituate.forehandLowAfterLand.x;
                reachTime = (playPosition - newBestHiPosition).magnitude / AIPlayerDifficulty.runSpeed + PlayerAnimationControl.forehandAfterLandReachHitTime;
            }
            else
            {
                Vector3 newBestHiPosition = bestHiPosition;
                //应当计算左右站位，看是左边近点还是右边近点。
                newBestHiPosition.x += PlayerMove.playerSituate.backhandLowAfterLand.x;
                reachTime = (playPosition - newBestHiPosition).magnitude / AIPlayerDifficulty.runSpeed + PlayerAnimationControl.backhandAfterLandReachHitTime;
            }
        }
        // If the runner cannot arrive before the ball, the method looks for a later hit point on
        // the falling part of the bounce.
        if (reachTime > nowAndReachTime)
        {
            //立即撤退计算落地后的球的位置，在落地后到达的话，球会弹起来的。
            float lowestHigh = 0.6f;//人最低不超过站立的时候
            // This is the same apex height as in the first test, vy² / 2g.
            float tempminHigh = PhysicsCalculate.g * Mathf.Pow(upTime, 2) / 2;
            // Runs only when the apex lies between 0.6 and the height limit, so the ball passes
            // 0.6 on both the way up and the way down.
            if (tempminHigh <= afterLandHightestHigh && tempminHigh >= lowestHigh)
            {
                // The two roots of 4.9t² − vy·t + 0.6 = 0 are the times at which the ball passes
                // 0.6 going up and going down. Example: vy = 6 gives a root of √24.24 ≈ 4.92, so
                // the times are 0.110 s and 1.115 s.
                float a = 4.9f;
                float b = -GroundVelocity.y;
                float c = lowestHigh;
                float AfterLandTimeByMinHigh = (-b - Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b, 2) - 4 * a * c))) / (2 * a);
                float AfterLandTimeByMaxHigh = (-b + Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b, 2) - 4 * a * c))) / (2 * a);
                float AfterLandMinZ = 0.0f;
                float AfterLandMaxZ = 0.0f;
                Vector3 finalPosition = Vector3.zero;
                if (isPlayer)
                {
                    // For the player, AfterLandMinZ uses the later root and AfterLandMaxZ the
                    // earlier one. These names match the z order when GroundVelocity.z is
                    // negative.
                    AfterLandMinZ = LandPosition.z + AfterLandTimeByMaxHigh * GroundVelocity.z;
                    AfterLandMaxZ = LandPosition.z + AfterLandTimeByMinHigh * GroundVelocity.z;
                    // If the bounce has almost no sideways speed (|vx| < 0.1), x is taken from the
                    // landing point and only z is chosen.
                    if (Mathf.Abs(GroundVelocity.x) < 0.1f)
                    {//平行拍，只有一个1做准
                        finalPosition.x = LandPosition.x;
                        finalPosition.z = GameLogic.player.position.z;
                        // A z below AfterLandMaxZ is moved to it; otherwise a z above
                        // AfterLandMinZ is moved to AfterLandMinZ.
                        if (finalPosition.z < AfterLandMaxZ)
                        {
                            finalPosition.z = AfterLandMaxZ;
                        }
                        else if (finalPosition.z > AfterLandMinZ)
                        {
                            finalPosition.z = AfterLandMinZ;
                        }

                    }
                    else
                    {
                        //首先找到能到达的最佳落点，找到站位点，如果站位点在限定的区域内，就用它。
                        float k = GroundVelocity.z / GroundVelocity.x;
                        // The bounce path in the x-z plane is the line z = k·x + c1 through the
                        // landing point, where k = vz / vx.
                        float c1 = LandPosition.z - k * LandPosition.x;

                        // The line is written as a1·x + b1·z + c2 = 0 so the foot of the
                        // perpendicular from the runner can be found.
                        float a1 = k, b1 = -1, c2 = c1;
                        float X1 = GameLogic.player.position.x;
                        float Y1 = GameLogic.player.position.z;
                        // This is the z of the point on the line nearest the runner. Example: with
                        // k = 1, c1 = 0 and the runner at (2, 0), z = (0 + 2 + 0) / 2 = 1, which
                        // gives the point (1, 1).
                        finalPosition.z = (a1 * a1 * Y1 - a1 * b1 * X1 - b1 * c2) / (a1 * a1 + b1 * b1);
                        if (finalPosition.z < AfterLandMaxZ)
                        {
                            finalPosition.z = AfterLandMaxZ;
                        }
                        else if (finalPosition.z > AfterLandMinZ)
                        {
                            finalPosition.z = AfterLandMinZ;
                        }
                        // x is recovered by solving the line for x, so the clamped point stays on
                        // the bounce path.
                        finalPosition.x = (finalPosition.z - c1) / k;
                    }


                }
                else
                {//做类似玩家的计算，分析哪一个位置更有利
                    // For the AI, MinZ comes from the earlier root and MaxZ from the later one.
                    // These names match the z order when GroundVelocity.z is positive. The clamps
                    // below follow the player's pattern.
                    AfterLandMinZ = LandPosition.z + AfterLandTimeByMinHigh * GroundVelocity.z;
                    AfterLandMaxZ = LandPosition.z + AfterLandTimeByMaxHigh * GroundVelocity.z;
                    if (Mathf.Abs(GroundVelocity.x) < 0.1f)
                    {//平行拍，只有一个1做准
                        finalPosition.x = LandPosition.x;
                        finalPosition.z = GameLogic.AIplayer.position.z;
                        if (finalPosition.z < AfterLandMaxZ)
                        {
                            finalPosition.z = AfterLandMaxZ;
                        }
                        else if (finalPosition.z > AfterLandMinZ)
                        {
                            finalPosition.z = AfterLandMinZ;
                        }

                    }
                    else
                    {//首先找到能到达的最佳落点，找到站位点，如果站位点在限定的区域内，就用它。
                        float k = GroundVelocity.z / GroundVelocity.x;
                        float c1 = LandPosition.z - k * LandPosition.x;
                        float a1 = k, b1 = -1, c2 = c1;
                        float X1 = GameLogic.AIplayer.position.x;
                        float Y1 = GameLogic.AIplayer.position.z;
                        finalPosition.z = (a1 * a1 * Y1 - a1 * b1 * X1 - b1 * c2) / (a1 * a1 + b1 * b1);
                        if (finalPosition.z < AfterLandMaxZ)
                        {
                            finalPosition.z = AfterLandMaxZ;
                        }
                        else if (finalPosition.z > AfterLandMinZ)
                        {
                            finalPosition.z = AfterLandMinZ;
                        }
                        finalPosition.x = (finalPosition.z - c1) / k;
                    }

                }
                // Marks the result as a hit on the falling part of the bounce. This is the shared
                // static flag that GetPlayerBestStandPositionAndSetHitMethod resets before each
                // search.
                isAfterFall = true;
                bestHiPosition = finalPosition;
            }
            else
            {

                //先看最佳的高度是哪些，然后根据哪些是人站的，挑选不高于站位点站立的高度，赋值后
                float a = 4.9f;
                float b = -GroundVelocity.y;
                float c = afterLandHightestHigh;

                // The plus sign picks the later root, where the falling ball passes down through
                // the height limit.
                afterUptime = (-b + Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b, 2) - 4 * a * c))) / (2 * a);
                Vector3 finalBestHight = Vector3.zero;
                finalBestHight.z = LandPosition.z + GroundVelocity.z * afterUptime;
                //保证高度最低不低于人的站立位置.
                if (finalBestHight.z > largestHigh)
                {
                    return bestHiPosition;
                }
                else if (finalBestHight.z < lowHigh)
                {
                    return bestHiPosition;
                }

                finalBestHight.x = LandPosition.x + GroundVelocity.x * afterUptime;
                //找到能到达的最低位置。与站位点比较，哪一个更接近。
                if (isPlayer)
                {
                    Vector3 playPosition = GameLogic.player.position;
                    // Both candidates get the same forehand or backhand offset rule as above, so
                    // they are compared on equal terms.
                    Vector3 newBestHiPosition = bestHiPosition;
                    if (playPosition.x > bestHiPosition.x)
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newBestHiPosition.x -= PlayerMove.playerSituate.forehandLowAfterLand.x;
                    }
                    else
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newBestHiPosition.x -= PlayerMove.playerSituate.backhandLowAfterLand.x;
                    }
                    Vector3 newFinalBestHiPosition = finalBestHight;
                    if (playPosition.x > finalBestHight.x)
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newFinalBestHiPosition.x -= PlayerMove.playerSituate.forehandLowAfterLand.x;
                    }
                    else
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newFinalBestHiPosition.x -= PlayerMove.playerSituate.backhandLowAfterLand.x;
                    }
                    // The falling point replaces the earlier one only if its stand point is closer
                    // to the runner and its shifted x lies inside the fixed x band.
                    if ((GameLogic.player.position - newBestHiPosition).magnitude > (GameLogic.player.position - newFinalBestHiPosition).magnitude)
                    {
                        if (newFinalBestHiPosition.x < 5.54711f && newFinalBestHiPosition.x > -4.366076f)
                        {
                            bestHiPosition = finalBestHight;
                            isAfterFall = true;
                        }
               
                    }
                }
                else
                {
                    Vector3 playPosition = GameLogic.AIplayer.position;
                    Vector3 newBestHiPosition = bestHiPosition;
                    if (playPosition.x < bestHiPosition.x)
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newBestHiPosition.x += PlayerMove.playerSituate.forehandLowAfterLand.x;
                    }
                    else
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newBestHiPosition.x += PlayerMove.playerSituate.backhandLowAfterLand.x;
                    }
                    Vector3 newFinalBestHiPosition = finalBestHight;
                    if (playPosition.x < finalBestHight.x)
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newFinalBestHiPosition.x += PlayerMove.playerSituate.forehandLowAfterLand.x;
                    }
                    else
                    {
                        //应当计算左右站位，看是左边近点还是右边近点。
                        newFinalBestHiPosition.x += PlayerMove.playerSituate.backhandLowAfterLand.x;
                    }
                    // The AI comparison matches the player's, using the AI's position and the
                    // added offsets.
                    if ((GameLogic.AIplayer.position - newBestHiPosition).magnitude > (GameLogic.AIplayer.position - newFinalBestHiPosition).magnitude)
                    {
                        // As for the player, the shifted falling point must lie inside the x band.
                        if (newFinalBestHiPosition.x < 5.54711f && newFinalBestHiPosition.x > -4.366076f)
                        {
                            isAfterFall = true;
                            bestHiPosition = finalBestHight;
                        }
                    }
                }
            }
        }
        // The x and z are set on every path and y is left at 0, so callers get a ground-level
        // point.
        return bestHiPosition;
    }

    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static Vector3 GetPlayerVolleyStandPosition(Vector3 tennisVelocity, Vector3 tennisPosition)
    {
        //首先求出最小加速度值
        float tennisMinAccerlate = PhysicsCalculate.g;
        // Backspin changes the downward acceleration from the start of the flight: g minus the
        // upward spin force divided by the ball mass.
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            tennisMinAccerlate = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }
        //首先求出网子的位置，然后反回，判断是否可以打到,以水平分量为底求计算时间。
        Vector3 netPosition = Vector3.zero;
        // Time for the ball to reach the net plane, computed from the constant z speed.
        float firstTime = (TennisSpace.middleMiddle.z - tennisPosition.z) / tennisVelocity.z;
        netPosition.x = tennisPosition.x + tennisVelocity.x * firstTime;
        // Projectile height at the net: y + vy·t − a·t²/2.
        netPosition.y = tennisPosition.y + tennisVelocity.y * firstTime - tennisMinAccerlate * Mathf.Pow(firstTime, 2) / 2;
        netPosition.z = tennisPosition.z + tennisVelocity.z * firstTime;
        //获取落网后的速度。
        Vector3 netVelocity = tennisVelocity;
        // Vertical speed at the net, vy − a·t, which is the starting speed for the second leg.
        netVelocity.y = tennisVelocity.y - tennisMinAccerlate * firstTime;
        //获取加速度
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
        {
            // Topspin changes the acceleration only after the net, so before the net a topspin
            // ball falls with plain g.
            tennisMinAccerlate = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
        }

        //求第二个落点，看是否会过界.
        float justZposition = TennisSpace.closetHitZPosition_player;
        // Advances the ball from the net to the player's closest hit z with the same projectile
        // formula.
        float t1 = (justZposition - TennisSpace.middleMiddle.z) / tennisVelocity.z;
        netPosition.x = netPosition.x + netVelocity.x * t1;
        netPosition.y = netPosition.y + netVelocity.y * t1 - tennisMinAccerlate * Mathf.Pow(t1, 2) / 2f;
        netPosition.z = netPosition.z + netVelocity.z * t1;
        netVelocity.y = netVelocity.y - tennisMinAccerlate * t1;


        //判断是否可以最后接球
        if (netPosition.y < TennisSpace.game_hit_fail_high.volleyLowestHigh)
        {
            return Vector3.zero;
        }
        // If the ball is still rising, the start point moves to the apex. The rise time is vy / a
        // and the height gain is a·t²/2, which equals vy·t − a·t²/2 at that time.
        if (netVelocity.y > 0)
        {
            float t2 = netVelocity.y / tennisMinAccerlate;
            netPosition.x = netPosition.x + netVelocity.x * t2;
            netPosition.y = netPosition.y + Mathf.Pow(t2, 2) * tennisMinAccerlate / 2;
            netPosition.z = netPosition.z + netVelocity.z * t2;
            netVelocity.y = 0;
        }
        float downHigh = TennisSpace.game_hit_fail_high.volleyLowestHigh;
        float highHigh = TennisSpace.game_hit_fail_high.volleyLargestHigh;
        float minZ = 0.0f;
        float maxZ = 0.0f;
        if (netPosition.y < downHigh)
        {
            return Vector3.zero;
        }
        else
        {		                //找到对应的高度，求出两个解
            // Solves a/2·t² − vy·t + (down − y) = 0 for the time the ball falls to the lowest
            // volley height. Here vy ≤ 0 and c1 ≤ 0, so the plus root is non-negative. Example: a
            // = 9.8, vy = 0, y = 1.5, down = 0.5 gives t = √19.6 / 9.8 ≈ 0.45 s.
            float a1 = tennisMinAccerlate / 2;
            float b1 = -netVelocity.y;
            float c1 = downHigh - netPosition.y;
            float t2 = (-b1 + Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b1, 2) - 4 * a1 * c1))) / (2 * a1);
            // maxZ is the z at the lowest volley height, and minZ is the z at the highest one.
            // These names match the z order when vz is positive.
            maxZ = netPosition.z + t2 * netVelocity.z;

            float a2 = tennisMinAccerlate / 2;
            float b2 = -netVelocity.y;
            float c2 = highHigh - netPosition.y;
            // A ball already under the high height can be hit from this point on.
            float t3 = netPosition.y < highHigh ? 0 : (-b2 + Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b2, 2) - 4 * a2 * c2))) / (2 * a2);
            // If the ball is already under the highest volley height, t3 = 0, so minZ is the
            // current start z.
            minZ = netPosition.z + t3 * netVelocity.z;
        }
        //首先找到能到达的最佳落点，找到站位点，如果站位点在限定的区域内，就用它。
        Vector3 finalStandPosition = Vector3.zero;
        // If sideways speed is almost zero, x is taken from the ball's current position and z from
        // the player, clamped to [minZ, maxZ].
        if (Mathf.Abs(tennisVelocity.x) < 0.1f)
        {//平行拍，只有一个1做准
            finalStandPosition.x = tennisPosition.x;
            finalStandPosition.z = GameLogic.player.position.z;
            if (finalStandPosition.z < minZ)
            {
                finalStandPosition.z = minZ;
            }
            else if (finalStandPosition.z > maxZ)
            {
                finalStandPosition.z = maxZ;
            }

        }
        else
        {
            float k = tennisVelocity.z / tennisVelocity.x;
            // The line through the ball's current position along its velocity is z = k·x + c1. The
            // player is projected onto it as in the after-bounce search.
            float c1 = tennisPosition.z - k * tennisPosition.x;

            float a1 = k, b1 = -1, c2 = c1;
            float X1 = GameLogic.player.position.x;
            float Y1 = GameLogic.player.position.z;
            finalStandPosition.z = (a1 * a1 * Y1 - a1 * b1 * X1 - b1 * c2) / (a1 * a1 + b1 * b1);
            if (finalStandPosition.z < minZ)
            {
                finalStandPosition.z = minZ;
            }
            else if (finalStandPosition.z > maxZ)
            {
                finalStandPosition.z = maxZ;
            }
            // x is recovered from the clamped z so the stand point stays on the ball's path.
            finalStandPosition.x = (finalStandPosition.z - c1) / k;
        }
        //返回站位点
        return finalStandPosition;
    }
    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static Vector3 GetAIPlayerVolleyStandPosition(Vector3 tennisVelocity, Vector3 tennisPosition)
    {
        //首先求出最小加速度值
        float tennisMinAccerlate = PhysicsCalculate.g;
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            tennisMinAccerlate = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }

        //首先求出网子的位置，然后反回，判断是否可以打到,以水平分量为底求计算时间。
        Vector3 netPosition = Vector3.zero;
        // The AI version follows the player version step for step, but uses the AI's closest hit z
        // and the AI's position.
        float firstTime = (TennisSpace.middleMiddle.z - tennisPosition.z) / tennisVelocity.z;
        netPosition.x = tennisPosition.x + tennisVelocity.x * firstTime;
        netPosition.y = tennisPosition.y + tennisVelocity.y * firstTime - tennisMinAccerlate * Mathf.Pow(firstTime, 2) / 2;
        netPosition.z = tennisPosition.z + tennisVelocity.z * firstTime;
        //获取落网后的速度。
        Vector3 netVelocity = tennisVelocity;
        netVelocity.y = tennisVelocity.y - tennisMinAccerlate * firstTime;
        //获取加速度
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
        {
            tennisMinAccerlate = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
        }

        //求第二个落点，看是否会过界.
        float justZposition = TennisSpace.closetHitZPosition_AIplayer;
        float t1 = (justZposition - TennisSpace.middleMiddle.z) / tennisVelocity.z;
        netPosition.x = netPosition.x + netVelocity.x * t1;
        netPosition.y = netPosition.y + netVelocity.y * t1 - tennisMinAccerlate * Mathf.Pow(t1, 2) / 2f;
        netPosition.z = netPosition.z + netVelocity.z * t1;
        netVelocity.y = netVelocity.y - tennisMinAccerlate * t1;


        //判断是否可以最后接球
        if (netPosition.y < TennisSpace.game_hit_fail_high.volleyLowestHigh)
        {
            return Vector3.zero;
        }
        if (netVelocity.y > 0)
        {
            float t2 = netVelocity.y / tennisMinAccerlate;
            netPosition.x = netPosition.x + netVelocity.x * t2;
            netPosition.y = netPosition.y + Mathf.Pow(t2, 2) * tennisMinAccerlate / 2;
            netPosition.z = netPosition.z + netVelocity.z * t2;
            netVelocity.y = 0;
        }
        float downHigh = TennisSpace.game_hit_fail_high.volleyLowestHigh;
        float highHigh = TennisSpace.game_hit_fail_high.volleyLargestHigh;
        float minZ = 0.0f;
        float maxZ = 0.0f;
        if (netPosition.y < downHigh)
        {
            return Vector3.zero;
        }
        else
        {		                //找到对应的高度，求出两个解
            float a1 = tennisMinAccerlate / 2;
            float b1 = -netVelocity.y;
            float c1 = downHigh - netPosition.y;
            float t2 = (-b1 + Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b1, 2) - 4 * a1 * c1))) / (2 * a1);
            // The z order is swapped here: minZ comes from the later time at the lowest height,
            // and maxZ from the time at the highest height. This matches a ball moving toward
            // negative z.
            minZ = netPosition.z + t2 * netVelocity.z;

            float a2 = tennisMinAccerlate / 2;
            float b2 = -netVelocity.y;
            float c2 = highHigh - netPosition.y;
            // A ball already under the high height can be hit from this point on.
            float t3 = netPosition.y < highHigh ? 0 : (-b2 + Mathf.Sqrt(Mathf.Abs(Mathf.Pow(b2, 2) - 4 * a2 * c2))) / (2 * a2);
            maxZ = netPosition.z + t3 * netVelocity.z;
        }
        //首先找到能到达的最佳落点，找到站位点，如果站位点在限定的区域内，就用它。
        Vector3 finalStandPosition = Vector3.zero;
        // Same clamping as the player version: z is held inside [minZ, maxZ].
        if (Mathf.Abs(tennisVelocity.x) < 0.1f)
        {//平行拍，只有一个1做准
            finalStandPosition.x = tennisPosition.x;
            finalStandPosition.z = GameLogic.AIplayer.position.z;
            if (finalStandPosition.z < minZ)
            {
                finalStandPosition.z = minZ;
            }
            else if (finalStandPosition.z > maxZ)
            {
                finalStandPosition.z = maxZ;
            }

        }
        else
        {
            float k = tennisVelocity.z / tennisVelocity.x;
            float c1 = tennisPosition.z - k * tennisPosition.x;

            float a1 = k, b1 = -1, c2 = c1;
            float X1 = GameLogic.AIplayer.position.x;
            float Y1 = GameLogic.AIplayer.position.z;
            finalStandPosition.z = (a1 * a1 * Y1 - a1 * b1 * X1 - b1 * c2) / (a1 * a1 + b1 * b1);
            if (finalStandPosition.z < minZ)
            {
                finalStandPosition.z = minZ;
            }
            else if (finalStandPosition.z > maxZ)
            {
                finalStandPosition.z = maxZ;
            }
            finalStandPosition.x = (finalStandPosition.z - c1) / k;
        }
        //返回站位点
        return finalStandPosition;
    }

    /// <summary>
    ///  get landPostion of the velocity very accurately ,only use the y sub direction.
    ///  		like a tiger fly dowm from the big mountion.
    ///  		v = gt																												
    ///  		t = v / g  
    ///  		h = vt - 1/2gt^2 ,so ,t = sqrt(2h/g)
    ///  		s = (v + vt / 2) * t
    ///  		when v = 0 ,
    ///  		s = sqrt(2h/g) * t 
    /// </summary>
    public static Vector3 GetLandPositionWithVelocity(Vector3 velocity, Vector3 currentPosition, bool getLandPosition)
    {
        //根据反拍还是正手来获取加速度，求出网子的位置，然后求出放置地方后的速度。
        float tennisMinAccerlate = PhysicsCalculate.g;//加速度
        // For topspin, the ball first flies to the net under plain g. Its position and velocity
        // there become the new start, and the spin acceleration applies only after that. Vector3
        // is a struct, so the caller's values do not change.
        if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
        {
            Vector3 netPosition = currentPosition;
            float firstTime = (TennisSpace.middleMiddle.z - currentPosition.z) / velocity.z;
            netPosition.x = currentPosition.x + velocity.x * firstTime;
            netPosition.z = TennisSpace.middleMiddle.z;
            netPosition.y = currentPosition.y + velocity.y * firstTime - PhysicsCalculate.g * Mathf.Pow(firstTime, 2) / 2;
            velocity.y = velocity.y - PhysicsCalculate.g * firstTime;
            currentPosition = netPosition;
            tennisMinAccerlate = PhysicsCalculate.g - TennisScript.topspinAddforce.y / GameControl.Tennis.mass;
        }
        else if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
        {
            // Backspin applies its acceleration to the whole flight.
            tennisMinAccerlate = PhysicsCalculate.g - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
        }

        Vector3 finalResult = Vector3.zero;
        float time = 0;
        // A rising ball lands after the time to its apex plus the time to fall from the apex
        // height.
        if (velocity.y >= 0)
        {
            float v1 = velocity.y / tennisMinAccerlate;
            // The apex height is y + vy² / 2a; here that is written as 0.5·v1²·a + y, where v1 is
            // a time. Example: a = 9.8, vy = 4.9 and y = 1 give an apex time of 0.5 s, a height of
            // 2.225, a fall of 0.674 s and a total of 1.174 s.
            float t2 = Mathf.Sqrt((0.5f * v1 * v1 * tennisMinAccerlate + currentPosition.y) * 2 / tennisMinAccerlate);
            time = v1 + t2;

        }
        else
        {
            // A falling ball lands at the positive root of y + vy·t − a·t²/2 = 0, which is (vy +
            // √(vy² + 2ay)) / a. Example: vy = −2, y = 1 gives (−2 + 4.858) / 9.8 ≈ 0.292 s.
            time = (Mathf.Sqrt(Mathf.Pow(velocity.y, 2) + 2 * tennisMinAccerlate * currentPosition.y) + velocity.y) / tennisMinAccerlate;
        }

        // x and z move in a straight line, and finalResult.y stays 0 as the ground point.
        finalResult.x = currentPosition.x + velocity.x * time;
        finalResult.z = currentPosition.z + velocity.z * time;
        // Only the vertical speed changes; the returned velocity keeps the x and z given or set at
        // the net.
        velocity.y = velocity.y - tennisMinAccerlate * time;

        if (getLandPosition == true)
        {
            return finalResult;
        }
        else
        {
            return velocity;
        }
    }


    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static Vector3 GetLandPositionOrLandVelocityWithForce(Vector3 Force, float mass, float time, Vector3 currentPosition, bool getLandPosition)
    {
        // The impulse gives the velocity: v = F·t / m. Example: F = (0, 3, 6), t = 0.1, m = 0.06
        // gives (0, 5, 10).
        Vector3 tennisVelocity = Force * time / mass;
        return GetLandPositionWithVelocity(tennisVelocity, currentPosition, getLandPosition);
    }

    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static void SetPlayerStandArea()
    {
        Vector3 playerPosition = GameLogic.player.position;
        // The zones are tested from the largest z threshold down. Each later test runs only when
        // all earlier ones failed, and the first two zones map to the same stand type.
        if (playerPosition.z > TennisSpace.playerRunToBottomZ)//如果位置比落地还要再的话，就用正常的站位（比如高球等等）
        {
            TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_BOTTOM_USE_AFTER_LAND;
        }
        else if (playerPosition.z >= TennisSpace.playerAfterLandZ)//如果在附近1.5米处，都用落地用的。
        {
            TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_BOTTOM_USE_AFTER_LAND;
        }
        else if (playerPosition.z >= TennisSpace.playerAfterLandOrVolleyZ1)//如果只和左右的点近一些，就用攻防兼备的球。
        {
            TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_BOTTOM_USE_AFTER_LAND_OR_VOLLEY;
        }
        else if (playerPosition.z >= TennisSpace.playerAfterLandOrVolleyZ2)//如果只和左右的点近一些，就用攻防兼备的球。
        {
            // In this band, the zone also depends on the player's current fly pattern and on
            // whether the last chosen hit was a volley.
            if (Player.currentMethod == TennisScript.TennisFlyPattern.HIT_BACKSPIN || TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
            {
                TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND;
            }
            else
            {
                TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_FAR_FROM_BOTTOM_USE_VOLLEY_OR_AFTER_LAND;
            }
        }
        else if (playerPosition.z >= TennisSpace.PlayerCloseNetPosition.z + 0.3f)//如果与前面的点近一些，就用攻防兼备的球。
        {
            TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND;
        }
        else
        {
            TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_NET_USE_BLOCK;
        }
    }

    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static Vector3 GetPlayerBestStandPositionAndSetHitMethod(Vector3 Force, float mass, float time, Vector3 currentPosition, TennisScript.TennisFlyPattern currentMethod)
    {
        // The zone must be set first, because the switch below reads
        // TennisSpace.playerCurrentStandPosition.
        SetPlayerStandArea();
        Vector3 tennisVelocity = Force * time / mass;
        // Both shared results are cleared so values from the previous ball cannot leak into this
        // search.
        TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_NULL;
        isAfterFall = false;
        Vector3 heightestPosition1 = GetLandPositionOrLandVelocityWithForce(Force, mass, time, currentPosition, true);
        // If the first landing lies outside these fixed bounds, no hit method is chosen and the
        // player keeps the current position.
        if (heightestPosition1.z > 27.10065f ||
            heightestPosition1.x > 5.780257f ||
            heightestPosition1.x < -4.567162f)
        {
            TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_NULL;
            return GameLogic.player.position;
        }
        // playerCurrentHitMethod was NULL before this call, and the test just after reads it. The
        // returned point is used only when a high-pressure method is now set.
        Vector3 playerHightPoint = GetPlayerHighPressureHighAndLow(tennisVelocity);
        if (TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH
            || TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW)
        {
            return playerHightPoint;
        }
        switch (TennisSpace.playerCurrentStandPosition)
        {
            case TennisSpace.PlayerStandPosition.PLAYER_STAND_BOTTOM_USE_AFTER_LAND:
                TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;
                return GetPlayerOrAIafterLandStandPosition(Force, mass, time, currentPosition, currentMethod, true);
            // Both of these zones compare a volley with an after-bounce hit.
            case TennisSpace.PlayerStandPosition.PLAYER_STAND_FAR_FROM_BOTTOM_USE_VOLLEY_OR_AFTER_LAND:
            case TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_BOTTOM_USE_AFTER_LAND_OR_VOLLEY:
                //使用计算判断
                Vector3 afterStandPosition = GetPlayerOrAIafterLandStandPosition(Force, mass, time, currentPosition, currentMethod, true);
                Vector3 volleyStandPosition = GetPlayerVolleyStandPosition(tennisVelocity, currentPosition);
                // The unshifted points are kept for returning; the shifted copies are used only to
                // compare distances.
                Vector3 oldStandPosition1 = afterStandPosition;
                Vector3 oldStandPosition2 = volleyStandPosition;
                // A volley point at a greater x than the player uses the left-hand volley offset,
                // otherwise the right-hand one. After-bounce points use backhand on the greater-x
                // side.
                if (volleyStandPosition.x > GameLogic.player.position.x)
                {
                    volleyStandPosition.x -= PlayerMove.playerSituate.lefthandVolley.x;
                }
                else
                {
                    volleyStandPosition.x -= PlayerMove.playerSituate.rightVolley.x;
                }
                if (afterStandPosition.x > GameLogic.player.position.x)
                {
                    afterStandPosition.x -= PlayerMove.playerSituate.backhandLowAfterLand.x;

                }
                else
                {
                    afterStandPosition.x -= PlayerMove.playerSituate.forehandLowAfterLand.x;
                }
                //忽略高度
                afterStandPosition.y = 0;
                volleyStandPosition.y = 0;

                //选择靠后的站位点。
                if (oldStandPosition2.magnitude > 0.1f)
                {
                    if (afterStandPosition.magnitude > 0.1f)
                    {
                        // The stand point nearer the player wins, and the matching hit method is
                        // recorded.
                        if ((volleyStandPosition - GameLogic.player.position).magnitude < (afterStandPosition - GameLogic.player.position).magnitude)
                        {
                            TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY;
                            return oldStandPosition2;
                        }
                        else
                        {
                            TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;
                            return oldStandPosition1;

                        }
                    }
                    else
                    {
                        TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY;
                        return oldStandPosition2;
                    }
                }
                else
                {
                    if (afterStandPosition.magnitude > 0.1f)
                    {
                        TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;
                        return oldStandPosition1;
                    }
                    else
                    {
                        // Neither candidate exists, so control falls to the after-bounce default
                        // after the switch.
                        break;
                    }
                }
            case TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND:
                //求出四点，然后求出站位，挑选站位最小的点
                Vector3 blockStandAndHitPosition = GetPlayerBlockStandPosition(Force, mass, time, currentPosition, currentMethod, tennisVelocity);
                if (TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK)
                {
                    return blockStandAndHitPosition;
                }

                Vector3 volleyStandPosition2 = GetPlayerVolleyStandPosition(tennisVelocity, currentPosition);
                Vector3 oldStandPosition = volleyStandPosition2;
                volleyStandPosition2.y = 0;
                float reachTimeV = 0f;
                if (volleyStandPosition2.x > GameLogic.player.position.x)
                {
                    volleyStandPosition2.x -= PlayerMove.playerSituate.lefthandVolley.x;
                    reachTimeV = PlayerAnimationControl.leftHandVolleyReachHitTime;
                }
                else
                {
                    volleyStandPosition2.x -= PlayerMove.playerSituate.rightVolley.x;
                    reachTimeV = PlayerAnimationControl.rightHandVolleyReachHitTime;
                }
                // Volley reach time uses the run speed plus the volley speed bonus, then adds the
                // left- or right-hand volley animation time.
                float reachTimeBeforeHit = (volleyStandPosition2 - GameLogic.player.position).magnitude / (PlayerMove.runSpeed + PlayerMove.velloyAddspeed) + reachTimeV;
                // The ball's time to the volley z is measured from the ball's live position, not
                // from currentPosition.
                float realReachTimeOfBall = Mathf.Abs((volleyStandPosition2.z - GameControl.Tennis.position.z) / tennisVelocity.z);

                //高手往前计算落地后的反弹求站位点。
                float reachTimeAfterLand = 1000f;
                // When the player gets to the volley z no later than the ball, a volley is
                // returned at once.
                if (reachTimeBeforeHit <= realReachTimeOfBall)
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY;
                    return oldStandPosition;
                }

                //计算落地后击球是否合适。
                Vector3 afterLandPosition = GetPlayerOrAIafterLandStandPosition(Force, mass, time, currentPosition, currentMethod, true);
                Vector3 AfterStandPositionOld = afterLandPosition;
                float reachTimeA = 0f;
                if (afterLandPosition.x > GameLogic.player.position.x)
                {
                    afterLandPosition.x -= PlayerMove.playerSituate.backhandLowAfterLand.x;
                    reachTimeA = PlayerAnimationControl.backhandAfterLandReachHitTime;
                }
                else
                {
                    afterLandPosition.x -= PlayerMove.playerSituate.forehandLowAfterLand.x;
                    reachTimeA = PlayerAnimationControl.forehandAfterLandReachHitTime;
                }
                reachTimeAfterLand = (afterLandPosition - GameLogic.player.position).magnitude / PlayerMove.runSpeed + reachTimeA;
                float realReachTimeOfBallF = Mathf.Abs((afterLandPosition.z - GameControl.Tennis.position.z) / tennisVelocity.z);
                // The after-bounce hit wins only if the player reaches it before the ball and
                // faster than the volley.
                if (reachTimeAfterLand < realReachTimeOfBallF && reachTimeAfterLand < reachTimeBeforeHit)
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;
                    return AfterStandPositionOld;
                }
                else if (oldStandPosition.magnitude > 0.1f)
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY;
                    return oldStandPosition;
                }
                else if (reachTimeBeforeHit <= reachTimeAfterLand)
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY;
                    return oldStandPosition;
                }
                else
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;
                    // The after-bounce point is computed again, so isAfterFall may be set again.
                    return GetPlayerOrAIafterLandStandPosition(Force, mass, time, currentPosition, currentMethod, true);
                }
            case TennisSpace.PlayerStandPosition.PLAYER_STAND_CLOSE_NET_USE_BLOCK:
                Vector3 blockStandAndHitPosition2 = GetPlayerBlockStandPosition(Force, mass, time, currentPosition, currentMethod, tennisVelocity);
                // A block result shorter than 1 counts as no block: the method is cleared and the
                // zero vector is returned.
                if (blockStandAndHitPosition2.magnitude < 1)
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_NULL;
                    return Vector3.zero;
                }
                else
                {
                    TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK;
                    return blockStandAndHitPosition2;
                }
        }
        // Reached through the break above, or for any zone value the switch does not list.
        TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;
        return GetPlayerOrAIafterLandStandPosition(Force, mass, time, currentPosition, currentMethod, true);
    }

    /// <summary>
    /// implent some operation,then calculata the place at very accurately.
    /// </summary>
    public static void SetAIPlayerStandArea()
    {
        Vector3 playerPosition = GameLogic.AIplayer.position;
        // Mirrors SetPlayerStandArea for the AI on the other side of the net. The comparisons run
        // the other way, so zones are tested from the smallest z up.
        if (playerPosition.z < TennisSpace.AIRunToBottomZ)//如果位置比落地还要再的话，就用正常的站位（比如高球等等）
        {
            TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND;
        }
        else if (playerPosition.z <= TennisSpace.AIplayerAfterLandZ)//如果在附近1.5米处，都用落地用的。
        {
            TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND;
        }
        else if (playerPosition.z <= TennisSpace.AIplayerAfterLandOrVolleyZ1)//如果只和左右的点近一些，就用攻防兼备的球。
        {
            TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_BOTTOM_USE_AFTER_LAND_OR_VOLLEY;
        }
        else if (playerPosition.z <= TennisSpace.AIplayerAfterLandOrVolleyZ2)//如果只和左右的点近一些，就用攻防兼备的球。
        {
            // The AI's zone in this band depends on its own fly pattern and its last chosen hit
            // method.
            if (AIPlayerMove.AIplayerHitMethod == TennisScript.TennisFlyPattern.HIT_BACKSPIN || TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY)
            {
                TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND;
            }
            else
            {
                TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_FAR_FROM_BOTTOM_USE_VOLLEY_OR_AFTER_LAND;
            }
        }
        else if (playerPosition.z <= TennisSpace.AIPlayerCloseNetPosition.z - 0.3f)//如果与前面的点近一些，就用攻防兼备的球。
        {
            TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND;
        }
        else
        {
            TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_CLOSE_NET_USE_BLOCK;
        }
    }
}
