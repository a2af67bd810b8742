/*
 * Turns a screen swipe into a landing point on the far court for a backspin shot, and turns a
 * ball's velocity and racket tilt into the forces a hit should apply. The landing method splits
 * the swipe angle into bands. Same-side swipes slide a point along a sideline or baseline.
 * Cross-court swipes are remapped to a heading and intersected with an arc or a sideline. In the
 * steepest bands it draws an out-or-in result and updates static hit and out counters of the
 * class, so each call changes later draws. The force methods share one step: they build the
 * racket-face normal in the z-y plane by tilting the up vector, then rotate or project the ball's
 * force against it.
 */
using UnityEngine;

public partial class TennisHitForce {

    public static Vector3 NewGetTheInsideTennisCourtDestinationForBackspin(Vector3 fingerDirection, Vector3 tennisPosition, float leftMaxFingerDirection, float rightMaxFingerDirection)
    {
        bool isOut = false;

        // Three aim points across the court at one depth, the z halfway between middleSecondTop
        // and middleTop. Index 0 takes leftSecondTop's x, 1 is the midpoint of the two middle
        // points, and 2 takes rightSecondTop's x. They serve as fallback results and as targets
        // for the cross-court angles.
        Vector3[] boundPoints = new Vector3[3];
        boundPoints[0] = TennisSpace.leftSecondTop;
        boundPoints[0].z = (TennisSpace.middleSecondTop.z + TennisSpace.middleTop.z) / 2;
        boundPoints[1] = (TennisSpace.middleSecondTop + TennisSpace.middleTop) / 2;
        boundPoints[2] = TennisSpace.rightSecondTop;
        boundPoints[2].z = boundPoints[0].z;

        // Swipes shorter than 10 units, or with less than 2 units sideways, count as straight and
        // aim at the middle point.
        if (fingerDirection.magnitude < 10)
        {
            return boundPoints[1];
        }
        if(Mathf.Abs(fingerDirection.x) < 2)
        {
            return boundPoints[1];
        }

        // A swipe with almost no y part would make the Atan below divide by nearly zero, so the
        // sign of x picks the left or right aim point instead.
        if(Mathf.Abs(fingerDirection.y) < 0.001f)
        {
            if(fingerDirection.x > 0)
            {
                return boundPoints[2];
            }
            else
            {
                return boundPoints[0];
            }
        }

        // Swipe angle from the y axis, turned into degrees. Atan only
        // returns -90 to 90, so the sign of the angle gives the side. For example, x = 10 and y =
        // 10 gives 45.
        float fingerAngle = Mathf.Atan(fingerDirection.x / fingerDirection.y);
        fingerAngle *= Mathf.Rad2Deg;

        float touchNetModifyAngle = 0f;

        // Same-side case: the ball is at or on the larger-x side of middleMiddle and the angle is
        // 0 or below. Angles from 0 to -90 are cut into bands at -45 and -70. Each band moves the
        // target along one edge and ends where the next band starts, so the target has no jumps
        // except for the out shift.
        if (tennisPosition.x >= TennisSpace.middleMiddle.x && fingerAngle <= 0)//网左
        {


            float edgeAngle = -45f;
            float middleAngle = -70f;
            float cornerAngle = -90f;
            // Starting corner: leftSecondTop moved deltaX toward smaller z and 0.35 toward smaller
            // x, where deltaX is the x distance from leftSecondTop to middleMiddle.
            // touchNetModifyAngle is 0, so it adds nothing.
            Vector3 tempEdgePosition = TennisSpace.leftSecondTop;
            float tempDeltaX = Mathf.Abs(TennisSpace.leftSecondTop.x - TennisSpace.middleMiddle.x);
            tempEdgePosition.z -= tempDeltaX + touchNetModifyAngle;
            tempEdgePosition.x -= 0.35f;
            Vector3 otherDestinationTempInside = tempEdgePosition;
            if (fingerAngle > edgeAngle)
            {
                // Band 0 to -45: tempA maps the angle linearly onto 0..90. x moves from the middle
                // point's x at angle 0 (cos 1) to the corner's x at -45 (cos 0). For example,
                // -22.5 gives tempA 45 and cos about 0.707, so the point sits about 29% of the gap
                // away from the middle x.
                float tempA = Mathf.Abs(fingerAngle / edgeAngle * 90);
                tempDeltaX = Mathf.Abs(boundPoints[1].x - otherDestinationTempInside.x);
                otherDestinationTempInside.x -= Mathf.Cos(tempA * Mathf.Deg2Rad) * (tempDeltaX);
                return otherDestinationTempInside;
            }
            else if (fingerAngle > middleAngle)
            {
                // Band -45 to -70: tempA runs 0..90 across the band. Here tempDeltaX is still the
                // original deltaX, so 1 - cos raises z from the corner's z by up to deltaX,
                // reaching leftSecondTop's z at -70. At -57.5, tempA is 45 and z rises by about
                // 0.29 of deltaX.
                float tempA = Mathf.Abs((edgeAngle - fingerAngle) / (edgeAngle - middleAngle) * 90);
                otherDestinationTempInside.z += (1 - Mathf.Cos(tempA * Mathf.Deg2Rad)) * (tempDeltaX + touchNetModifyAngle);
                return otherDestinationTempInside;
            }
            else if (fingerAngle >= cornerAngle)
            {
                //---------------理论出界率计算相关
                float outModifyX = 0.7f;
                // Band -70 to -90: tempA runs 0..90, and 1 - sin brings z back from
                // leftSecondTop's z at -70 down to the corner's z at -90.
                float tempA = Mathf.Abs((fingerAngle - middleAngle) / (middleAngle - cornerAngle) * 90);
                bool tempIsOut = true;
                // Random.Range with int bounds gives 0..99, so tempRandom runs 0.00..0.99. A draw
                // under p_theoratical_out_edge proposes an out, but the out is cancelled if it
                // would push the running out ratio above that rate. The ratio divides by
                // hitCount_edge + 1, the count including this shot, so it never divides by zero.
                // Example: rate 0.2 with 1 out in 4 hits gives 2/5 = 0.4 > 0.2, so the shot stays
                // in.
                float tempRandom = Random.Range(0, 100) / 100.0f;
                float tempRealOutRatio = 0;
                if (tempRandom < (p_theoratical_out_edge))
                {
                    tempIsOut = true;
                    tempRealOutRatio = (outCount_edge + 1) / ((hitCount_edge + 1) * 1.0f);
                }
                else
                {
                    tempIsOut = false;
                    tempRealOutRatio = outCount_edge / ((hitCount_edge + 1) * 1.0f);
                }
                if (tempRealOutRatio > p_theoratical_out_edge)
                {
                    tempIsOut = false;
                }
                // The counters change only here, so outCount_edge / hitCount_edge follows the
                // share of shots in this band that were sent out.
                if (tempIsOut)
                {
                    outCount_edge++;
                    hitCount_edge++;
                }
                else
                {
                    hitCount_edge++;
                }

                // An out shot moves 0.7 toward larger x, which more than undoes the corner's 0.35
                // offset, before z is set.
                if (tempIsOut)
                {

                    otherDestinationTempInside.x += outModifyX;
                }

                otherDestinationTempInside.z += (1 - Mathf.Sin(tempA * Mathf.Deg2Rad)) * (tempDeltaX + touchNetModifyAngle);
                return otherDestinationTempInside;
            }
        }
        else if (tennisPosition.x <= TennisSpace.middleMiddle.x && fingerAngle >= 0)//网右
        {
            float edgeAngle = 45f;
            float middleAngle = 70f;
            float cornerAngle = 90f;
            Vector3 tempEdgePosition = TennisSpace.rightSecondTop;
            float tempDeltaX = Mathf.Abs(TennisSpace.leftSecondTop.x - TennisSpace.middleMiddle.x);
            tempEdgePosition.z -= tempDeltaX + touchNetModifyAngle;
            tempEdgePosition.x += 0.35f;
            Vector3 otherDestinationTempInside = tempEdgePosition;
            if (fingerAngle < edgeAngle)
            {
                float tempA = Mathf.Abs(fingerAngle / edgeAngle * 90);
                tempDeltaX = Mathf.Abs(boundPoints[1].x - otherDestinationTempInside.x);
                otherDestinationTempInside.x += Mathf.Cos(tempA * Mathf.Deg2Rad) * (tempDeltaX);
                return otherDestinationTempInside;
            }
            else if (fingerAngle < middleAngle)
            {
                float tempA = Mathf.Abs((fingerAngle - edgeAngle) / (middleAngle - edgeAngle) * 90);
                otherDestinationTempInside.z += (1 - Mathf.Cos(tempA * Mathf.Deg2Rad)) * (tempDeltaX + touchNetModifyAngle);
                return otherDestinationTempInside;
            }
            else if (fingerAngle <= cornerAngle)
            {
                //---------------理论出界率计算相关
                float outModifyX = 0.7f;
                // Same capped draw on the edge counters as on the other side. Here an out shot
                // moves 0.7 toward smaller x.
                float tempA = Mathf.Abs((fingerAngle - middleAngle) / (cornerAngle - middleAngle) * 90);
                bool tempIsOut = true;
                float tempRandom = Random.Range(0, 100) / 100.0f;
                float tempRealOutRatio = 0;
                if (tempRandom < (p_theoratical_out_edge))
                {
                    tempIsOut = true;
                    tempRealOutRatio = (outCount_edge + 1) / ((hitCount_edge + 1) * 1.0f);
                }
                else
                {
                    tempIsOut = false;
                    tempRealOutRatio = outCount_edge / ((hitCount_edge + 1) * 1.0f);
                }
                if (tempRealOutRatio > p_theoratical_out_edge)
                {
                    tempIsOut = false;
                }
                if (tempIsOut)
                {
                    outCount_edge++;
                    hitCount_edge++;
                }
                else
                {
                    hitCount_edge++;
                }

                if (tempIsOut)
                {
                    otherDestinationTempInside.x -= outModifyX;
                }

                otherDestinationTempInside.z += (1 - Mathf.Sin(tempA * Mathf.Deg2Rad)) * (tempDeltaX + touchNetModifyAngle);
                return otherDestinationTempInside;
            }
        }
        else
        {
            // Cross-court case, where the swipe points away from the ball's side. middleAngle and
            // otherMiddleAngle are the signed angles, seen from the ball, from the middle aim
            // point to the left and right aim points. The swipe angle is remapped onto these court
            // directions rather than used raw.
            float middleAngle = GetTheAngleWithNegative(boundPoints[1] - tennisPosition, boundPoints[0] - tennisPosition);
            float otherMiddleAngle = GetTheAngleWithNegative(boundPoints[1] - tennisPosition, boundPoints[2] - tennisPosition);


            if (fingerAngle < 0)
            {
                float tempEdgeAngle = -50;
                float tempMiddleAngle = -65;

                // For a negative swipe, the bands split at -50 and -65. tempOtherEdgeAngle is the
                // signed angle from the middle aim point to secondLeftTop.
                float tempOtherEdgeAngle = GetTheAngleWithNegative(boundPoints[1] - tennisPosition, TennisSpace.secondLeftTop - tennisPosition);
                // 0 to -50 is a linear scale, so -50 maps onto tempOtherEdgeAngle and -25 onto
                // half of it.
                if ((fingerAngle) > tempEdgeAngle)
                {
                    fingerAngle = tempOtherEdgeAngle * (fingerAngle) / (tempEdgeAngle);
                }
                else if ((fingerAngle) > tempMiddleAngle)
                {
                    // -50 to -65 eases from tempOtherEdgeAngle to middleAngle with 1 - cos and
                    // reaches middleAngle at -65. This band uses the middle out rate and counters.
                    float tempA = Mathf.Abs((tempEdgeAngle - (fingerAngle)) / (tempEdgeAngle - tempMiddleAngle) * 90);
                    fingerAngle = (tempOtherEdgeAngle) + (1 - Mathf.Cos(tempA * Mathf.Deg2Rad)) * (middleAngle - tempOtherEdgeAngle);

                    //出界理论出界率计算
                    float tempRandom = Random.Range(0, 100) / 100.0f;
                    float tempRealOutRatio = 0;
                    // Same capped draw as in the edge bands, on outCount_middle and
                    // hitCount_middle. The result stays in isOut and later picks how the landing
                    // point is built.
                    if (tempRandom < (p_theoratical_out_middle))
                    {
                        isOut = true;
                        tempRealOutRatio = (outCount_middle + 1) / ((hitCount_middle + 1) * 1.0f);
                    }
                    else
                    {
                        isOut = false;
                        tempRealOutRatio = outCount_middle / ((hitCount_middle + 1) * 1.0f);
                    }
                    if (tempRealOutRatio > p_theoratical_out_middle)
                    {
                        isOut = false;
                    }
                    if (isOut)
                    {
                        outCount_middle++;
                        hitCount_middle++;
                    }
                    else
                    {
                        hitCount_middle++;
                    }
                }
                else
                {
                    // -65 to -90: tempA runs 0..90 over the last 25 degrees. sin brings the angle
                    // from middleAngle at -65 back to tempOtherEdgeAngle at -90. This band uses
                    // the general out rate and counters.
                    float tempA = Mathf.Abs((tempMiddleAngle - (fingerAngle)) / (90 + tempMiddleAngle) * 90);
                    fingerAngle = (middleAngle) - Mathf.Sin(tempA * Mathf.Deg2Rad) * (middleAngle - tempOtherEdgeAngle);

                    //出界理论出界率计算
                    float tempRandom = Random.Range(0, 100) / 100.0f;
                    float tempRealOutRatio = 0;
                    if (tempRandom < (p_theoratical_out))
                    {
                        isOut = true;
                        tempRealOutRatio = (outCount + 1) / ((hitCount + 1) * 1.0f);
                    }
                    else
                    {
                        isOut = false;
                        tempRealOutRatio = outCount / ((hitCount + 1) * 1.0f);
                    }
                    if (tempRealOutRatio > p_theoratical_out)
                    {
                        isOut = false;
                    }
                    if (isOut)
                    {
                        outCount++;
                        hitCount++;
                    }
                    else
                    {
                        hitCount++;
                    }
                }
            }
            else
            {
                float tempEdgeAngle = 50;
                float tempMiddleAngle = 65;
                // A positive swipe mirrors the negative one, with bands at 50 and 65,
                // secondRightTop and otherMiddleAngle.
                float tempOtherEdgeAngle = GetTheAngleWithNegative(boundPoints[1] - tennisPosition, TennisSpace.secondRightTop - tennisPosition);

                if ((fingerAngle) < tempEdgeAngle)
                {
                    fingerAngle = tempOtherEdgeAngle * fingerAngle / tempEdgeAngle;
                }
                else if ((fingerAngle) < tempMiddleAngle)
                {
                    float tempA = Mathf.Abs((fingerAngle - tempEdgeAngle) / (tempMiddleAngle - tempEdgeAngle) * 90);
                    fingerAngle = (tempOtherEdgeAngle) + (otherMiddleAngle - tempOtherEdgeAngle) * (1 - Mathf.Cos(tempA * Mathf.Deg2Rad));

                    //出界理论出界率计算
                    float tempRandom = Random.Range(0, 100) / 100.0f;
                    float tempRealOutRatio = 0;
                    if (tempRandom < (p_theoratical_out_middle))
                    {
                        isOut = true;
                        tempRealOutRatio = (outCount_middle + 1) / ((hitCount_middle + 1) * 1.0f);
                    }
                    else
                    {
                        isOut = false;
                        tempRealOutRatio = outCount_middle / ((hitCount_middle + 1) * 1.0f);
                    }
                    if (tempRealOutRatio > p_theoratical_out_middle)
                    {
                        isOut = false;
                    }
                    if (isOut)
                    {
                        outCount_middle++;
                        hitCount_middle++;
                    }
                    else
                    {
                        hitCount_middle++;
                    }
                }
                else
                {
                    float tempA = Mathf.Abs((tempMiddleAngle - fingerAngle) / (90 - tempMiddleAngle) * 90);
                    fingerAngle = (otherMiddleAngle) - (otherMiddleAngle - tempOtherEdgeAngle) * Mathf.Sin(tempA * Mathf.Deg2Rad);


                    //出界理论出界率计算
                    float tempRandom = Random.Range(0, 100) / 100.0f;
                    float tempRealOutRatio = 0;
                    if (tempRandom < (p_theoratical_out))
                    {
                        isOut = true;
                        tempRealOutRatio = (outCount + 1) / ((hitCount + 1) * 1.0f);
                    }
                    else
                    {
                        isOut = false;
                        tempRealOutRatio = outCount / ((hitCount + 1) * 1.0f);
                    }
                    if (tempRealOutRatio > p_theoratical_out)
                    {
                        isOut = false;
                    }
                    if (isOut)
                    {
                        outCount++;
                        hitCount++;
                    }
                    else
                    {
                        hitCount++;
                    }
                }
            }

            //计算最终打球弧度并通过几何关系求落点
            float finalAngle = fingerAngle;

            // tennisTempAngle is the signed angle from the -z axis to the line from the ball to
            // the middle aim point. Adding the remapped swipe angle gives the shot heading
            // measured from -z.
            float tennisTempAngle = GetTheAngleWithNegative(new Vector3(0, 0, -1), boundPoints[1] - tennisPosition);
            float orientationAngle = tennisTempAngle + finalAngle;

            if (isOut)
            {
                float destZ = 0;
                float destX = 0;
                // For an out shot, the path is the line z = k x + b through the ball, with k =
                // cot(heading). The heading's sign picks a landing x 0.3 inside the left or right
                // corner, and z is read off the line.
                float tempK = 1 / Mathf.Tan(orientationAngle * Mathf.Deg2Rad);
                float tempB = tennisPosition.z - tempK * tennisPosition.x;
                if (orientationAngle < 0)
                {
                    destX = TennisSpace.leftSecondTop.x + 0.3f;//端线左边界
                }
                else
                {
                    destX = TennisSpace.rightSecondTop.x - 0.3f;//端线右边界
                }
                destZ = tempK * destX + tempB;

                // z is held at or above 0.2 below middleTop.z.
                if (destZ < TennisSpace.middleTop.z - 0.2f)
                {
                    destZ = TennisSpace.middleTop.z - 0.2f;
                }

                return new Vector3(destX, 0, destZ);
            }
            else
            {
                //能进场
                float p_x = TennisSpace.middleSecondTop.x;
                float p_z = TennisSpace.middleSecondTop.z;
                // The squared radius of a circle centred at middleSecondTop that passes through
                // leftSecondTop. An in shot lands on that arc.
                float radiusSquared = Mathf.Pow(TennisSpace.leftSecondTop.x - TennisSpace.middleSecondTop.x, 2) + Mathf.Pow(TennisSpace.leftSecondTop.z - TennisSpace.middleSecondTop.z, 2);

                float destX = 0, destZ = 0;
                // A heading within 0.1 degrees of -z is treated as straight, which avoids the huge
                // cot below. Inside the aim points' x range, the point is the smaller-z crossing
                // of the circle with x = ball x. Outside that range, the middle point's z is used
                // instead of the square root.
                if (Mathf.Abs(orientationAngle) < 0.1)
                {
                    if (tennisPosition.x > boundPoints[0].x || tennisPosition.x < boundPoints[2].x)
                    {
                        return new Vector3(tennisPosition.x, 0, boundPoints[1].z);
                    }
                    else
                    {
                        destZ = p_z - Mathf.Sqrt(radiusSquared - Mathf.Pow((tennisPosition.x - p_x), 2));
                        return new Vector3(tennisPosition.x, 0, destZ);
                    }
                }
                float tempK = 1 / Mathf.Tan(orientationAngle * Mathf.Deg2Rad);
                float tempB = tennisPosition.z - tempK * tennisPosition.x;

                // Substituting x = (z - b)/k into (x - p_x)² + (z - p_z)² = r² gives a z² + b' z +
                // c = 0. Here a = 1 + 1/k², b' = -2(p_z + b/k² + p_x/k) and c = (b/k + p_x)² +
                // p_z² - r².
                float tempA_Num = 1 + 1 / (tempK * tempK);
                float tempB_Num = -2 * (p_z + tempB / (tempK * tempK) + p_x / tempK);
                float tempC_Num = Mathf.Pow((tempB / tempK + p_x), 2) - radiusSquared + p_z * p_z;

                float tempB2_4AC = Mathf.Pow(tempB_Num, 2) - 4 * tempA_Num * tempC_Num;

                // A negative discriminant means the heading misses the arc. The point then takes
                // the middle aim point's z and the x where the line meets it, clamped to stay 0.5
                // inside leftSecondTop.x and rightSecondTop.x.
                if (tempB2_4AC < 0)
                {
                    destZ = boundPoints[1].z;
                    destX = (destZ - tempB) / tempK;

                    if (destX > TennisSpace.leftSecondTop.x - 0.5f)
                    {
                        destX = TennisSpace.leftSecondTop.x - 0.5f;
                    }
                    else if (destX < TennisSpace.rightSecondTop.x + 0.5f)
                    {
                        destX = TennisSpace.rightSecondTop.x + 0.5f;
                    }

                    return new Vector3(destX, 0, destZ);
                }
                else
                {

                    // The quadratic's a is always positive, so the minus root is the crossing with
                    // the smaller z.
                    destZ = (-tempB_Num - Mathf.Sqrt(tempB2_4AC)) / (2 * tempA_Num);
                    destX = (destZ - tempB) / tempK;

                    return new Vector3(destX, 0, destZ);
                }
            }
        }
        return boundPoints[1];
    }

    /// <summary>
    /// 计算击球力矩
    /// </summary>
    /// <param name="racquetForce"></param>
    /// <param name="racquetAngleWithPlane"></param>
    /// <returns></returns>
    public static float PlayerCalculateTheTorque(Vector3 racquetForce, float tennisRadius, float racquetAngleWithPlane)
    {
        // Force along the racket face in the z-y plane: z scaled by cos and y by sin of the tilt,
        // so tilt 0 uses only z and tilt 90 only y. Multiplied by tennisRadius, it gives the
        // torque about the ball's centre; x plays no part.
        float tempForce = racquetForce.z * Mathf.Cos(racquetAngleWithPlane * Mathf.Deg2Rad) + racquetForce.y * Mathf.Sin(racquetAngleWithPlane * Mathf.Deg2Rad);
        return tempForce * tennisRadius;//racquetAngleWithPlane >> racquetAngleWithPerpendicularFace
    }
    /// <summary>
    /// 计算假想添加的反作用力  来补偿去除的能量损失
    /// </summary>
    /// <param name="tennisSpeed"></param>
    /// <param name="tennisMass"></param>
    /// <param name="hitTime"></param>
    /// <param name="racquetAngleWithPlane"></param>
    /// <returns></returns>
    public static Vector3 PlayerSimulateTheTennisAntimissileWithoutLossingEnergy(Vector3 tennisSpeed, float tennisMass, float hitTime, float racquetAngleWithPlane)
    {
        // F is the force that removes momentum m·v within hitTime. A hitTime of 0 gives infinite
        // or NaN parts, since float division does not throw.
        Vector3 tempForce = tennisSpeed * tennisMass / hitTime;
        Vector3 tempPerpendicularPlaneVector = new Vector3(0, 1, 0);
        Vector2 preHitOrientation;
        // The face normal is up turned by 360 - tilt in the z-y plane. With up = (0,1,0) this is z
        // = -sin(tilt), y = cos(tilt), stored in .x and .y.
        float preHitForceAntimissileAngle = Mathf.Deg2Rad * (360 - racquetAngleWithPlane);//力的反作用力指向与挥拍平面垂直方向的夹角
        preHitOrientation.x = tempPerpendicularPlaneVector.z * Mathf.Cos(preHitForceAntimissileAngle) + tempPerpendicularPlaneVector.y * Mathf.Sin(preHitForceAntimissileAngle);
        preHitOrientation.y = tempPerpendicularPlaneVector.y * Mathf.Cos(preHitForceAntimissileAngle) - tempPerpendicularPlaneVector.z * Mathf.Sin(preHitForceAntimissileAngle);

        Vector2 racquetForce;
        // The racket's reaction -F as a (z, y) vector, compared with the normal in that same
        // order.
        racquetForce.x = -tempForce.z;
        racquetForce.y = -tempForce.y;
        float tempAngle = GetTheAngleWithVector2Negative(racquetForce, preHitOrientation);
        float finalAngle = 0;
        // Both branches equal -2 × tempAngle, wrapped into 0..360 when tempAngle is positive.
        if (tempAngle < 0)
        {
            finalAngle = -2 * tempAngle;
        }
        else
        {
            finalAngle = 360 - 2 * tempAngle;
        }
        Vector3 racquetHitForce = -tempForce;
        Vector3 finalRacquetForce = -tempForce;
        finalAngle *= Mathf.Deg2Rad;
        // This rotates -F about the x axis by finalAngle: z' = z cos + y sin, y' = y cos - z sin.
        // x stays -F.x.
        finalRacquetForce.z = racquetHitForce.z * Mathf.Cos(finalAngle) + racquetHitForce.y * Mathf.Sin(finalAngle);
        finalRacquetForce.y = racquetHitForce.y * Mathf.Cos(finalAngle) - racquetHitForce.z * Mathf.Sin(finalAngle);
        // Subtracting F adds what cancels the incoming momentum, so the turned return keeps its
        // full size. Example: tilt 0 and F = (0, -a, 0) give tempAngle 0, and finalAngle 360
        // leaves (0, a, 0), so the result is (0, 2a, 0). Any x part comes out as -2F.x.
        return finalRacquetForce - tempForce;
    }

    /// <summary>
    /// 计算假想力真实效果衰减后的补偿（适用于简化处理动量损失计算）
    /// </summary>
    /// <param name="tennisSpeed"></param>
    /// <param name="tennisMass"></param>
    /// <param name="hitTime"></param>
    /// <param name="racquetAngleWithPlane"></param>
    /// <param name="remainRadio">补偿后的力该乘的系数，由反弹时每次的第一次碰撞时动量的损失决定</param>
    /// <returns></returns>
    public static Vector3 PlayerSimulateTheTennisAntimissileWithLossingEnergy(Vector3 tennisSpeed, float tennisMass, float hitTime, float racquetAngleWithPlane, float remainRadio)
    {
        // remainRadio must lie in 0..1; any other value yields a zero force, not an error.
        if (remainRadio < 0 || remainRadio > 1)
        {
            return Vector3.zero;
        }
        Vector3 tempForce = tennisSpeed * tennisMass / hitTime;

        Vector3 tempPerpendicularPlaneVector = new Vector3(0, 1, 0);
        Vector2 preHitOrientation;
        float preHitForceAntimissileAngle = Mathf.Deg2Rad * (360 - racquetAngleWithPlane);//力的反作用力指向与挥拍平面垂直方向的夹角
        preHitOrientation.x = tempPerpendicularPlaneVector.z * Mathf.Cos(preHitForceAntimissileAngle) + tempPerpendicularPlaneVector.y * Mathf.Sin(preHitForceAntimissileAngle);
        preHitOrientation.y = tempPerpendicularPlaneVector.y * Mathf.Cos(preHitForceAntimissileAngle) - tempPerpendicularPlaneVector.z * Mathf.Sin(preHitForceAntimissileAngle);

        Vector2 racquetForce;
        racquetForce.x = -tempForce.z;
        racquetForce.y = -tempForce.y;
        float tempAngle = GetTheAngleWithVector2Negative(racquetForce, preHitOrientation);
        float finalAngle = 0;
        if (tempAngle < 0)
        {
            finalAngle = -2 * tempAngle;
        }
        else
        {
            finalAngle = 360 - 2 * tempAngle;
        }
        Vector3 racquetHitForce = -tempForce;
        Vector3 finalRacquetForce = -tempForce;
        finalAngle *= Mathf.Deg2Rad;
        finalRacquetForce.z = racquetHitForce.z * Mathf.Cos(finalAngle) + racquetHitForce.y * Mathf.Sin(finalAngle);
        finalRacquetForce.y = racquetHitForce.y * Mathf.Cos(finalAngle) - racquetHitForce.z * Mathf.Sin(finalAngle);
        // Only the returned part is scaled; the part cancelling the incoming momentum stays whole.
        // In the falling example with remainRadio 0.8, the result is (0, 1.8a, 0).
        return remainRadio * finalRacquetForce - tempForce;
    }

    /// <summary>
    /// 计算假想力真实效果衰减后的补偿/（适用于简化处理动量损失计算）并抵消x轴方向速度
    /// </summary>
    /// <param name="tennisSpeed"></param>
    /// <param name="tennisMass"></param>
    /// <param name="hitTime"></param>
    /// <param name="racquetAngleWithPlane"></param>
    /// <param name="remainRadio"></param>
    /// <returns></returns>
    public static Vector3 PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(Vector3 tennisSpeed, float tennisMass, float hitTime, float racquetAngleWithPlane, float remainRadio)
    {
        if (remainRadio < 0 || remainRadio > 1)
        {
            return Vector3.zero;
        }
        Vector3 tempForce = tennisSpeed * tennisMass / hitTime;
        // The x part is saved as -F.x and removed from F, so the rotation and the cancelling act
        // only in the z-y plane.
        Vector3 finalReturnForce = Vector3.zero;
        finalReturnForce.x = -tempForce.x;

        tempForce.x = 0;
        tennisSpeed.x = 0;
        Vector3 tempPerpendicularPlaneVector = new Vector3(0, 1, 0);
        Vector2 preHitOrientation;
        float preHitForceAntimissileAngle = Mathf.Deg2Rad * (360 - racquetAngleWithPlane);//力的反作用力指向与挥拍平面垂直方向的夹角
        preHitOrientation.x = tempPerpendicularPlaneVector.z * Mathf.Cos(preHitForceAntimissileAngle) + tempPerpendicularPlaneVector.y * Mathf.Sin(preHitForceAntimissileAngle);
        preHitOrientation.y = tempPerpendicularPlaneVector.y * Mathf.Cos(preHitForceAntimissileAngle) - tempPerpendicularPlaneVector.z * Mathf.Sin(preHitForceAntimissileAngle);

        Vector2 racquetForce;
        racquetForce.x = -tempForce.z;
        racquetForce.y = -tempForce.y;
        float tempAngle = GetTheAngleWithVector2Negative(racquetForce, preHitOrientation);
        float finalAngle = 0;
        if (tempAngle < 0)
        {
            finalAngle = -2 * tempAngle;
        }
        else
        {
            finalAngle = 360 - 2 * tempAngle;
        }
        Vector3 racquetHitForce = -tempForce;
        Vector3 finalRacquetForce = -tempForce;
        finalAngle *= Mathf.Deg2Rad;
        finalRacquetForce.z = racquetHitForce.z * Mathf.Cos(finalAngle) + racquetHitForce.y * Mathf.Sin(finalAngle);
        finalRacquetForce.y = racquetHitForce.y * Mathf.Cos(finalAngle) - racquetHitForce.z * Mathf.Sin(finalAngle);

        // Setting x before the scaled subtraction and restoring it after leaves x at exactly -F.x,
        // so sideways momentum is cancelled but not returned or scaled. Example: F = (b, -a, 0) at
        // tilt 0 with remainRadio 0.8 gives (-b, 1.8a, 0).
        finalRacquetForce.x = finalReturnForce.x;
        finalReturnForce = remainRadio * finalRacquetForce - tempForce;
        finalReturnForce.x = finalRacquetForce.x;//恢复x上的力
        return finalReturnForce;
    }

    /// <summary>
    /// 手指、手持球拍从剧球速度仿真出的力到球桌支持力（理论上等于不计算缓冲系数时，球桌对球的力） 输入为用仿真方法得出的假想力--》再计算出其造成的真实力的效果--》再反算出球桌支持力 hitForce需要先fix1s所代表的物理意义（默认也可以<代表1s，真正物理值要进行转换>）
    /// </summary>
    /// <param name="hitForce"></param>
    /// <param name="racquetAngleWithPlane"></param>
    /// <param name="remainRadio">见仿真函数说明</param>
    /// <returns></returns>
    public static Vector3 GetTheSupportForceFromPlayerHitForce(Vector3 hitForce, float racquetAngleWithPlane, float remainRadio)
    {
        if (remainRadio < 0 || remainRadio > 1)
        {
            return Vector3.zero;
        }
        // The hit force is scaled by remainRadio before it is projected.
        hitForce = remainRadio * hitForce;

        Vector3 tempPerpendicularPlaneVector = new Vector3(0, 1, 0);
        Vector2 preHitOrientation;
        float preHitForceAntimissileAngle = Mathf.Deg2Rad * (360 - racquetAngleWithPlane);//力的反作用力指向与挥拍平面垂直方向的夹角
        preHitOrientation.x = tempPerpendicularPlaneVector.z * Mathf.Cos(preHitForceAntimissileAngle) + tempPerpendicularPlaneVector.y * Mathf.Sin(preHitForceAntimissileAngle);
        preHitOrientation.y = tempPerpendicularPlaneVector.y * Mathf.Cos(preHitForceAntimissileAngle) - tempPerpendicularPlaneVector.z * Mathf.Sin(preHitForceAntimissileAngle);

        Vector2 racquetForce;
        // Here the (z, y) vector is the hit force itself, not its negative.
        racquetForce.x = hitForce.z;
        racquetForce.y = hitForce.y;
        float tempAngle = GetTheAngleWithVector2Negative(racquetForce, preHitOrientation);

        // Only a force less than 90 degrees from the normal presses into the face; anything else
        // returns zero. Example: tilt 0 and hit (1, 3, 4) give (z, y) = (4, 3) of length 5, with
        // cos 0.6 to normal (0, 1), so the support is (1, 3, 0).
        if (tempAngle < 90 && tempAngle > -90)
        {
            // The support force is the projection of the z-y part onto the normal. The sideways x
            // part is passed through unchanged.
            float supportY = racquetForce.magnitude * Mathf.Cos(tempAngle * Mathf.Deg2Rad);


            Vector3 supportV = Vector3.zero;
            supportV.x = hitForce.x;
            supportV.y = supportY * preHitOrientation.y;
            supportV.z = supportY * preHitOrientation.x;

            return supportV;
        }
        else
        {
            return Vector3.zero;
        }

    }
    /// <summary>
    /// 手指、手持球拍从剧球速度仿真出的力到球桌支持力（理论上等于不计算缓冲系数时，球桌对球的力） 输入为用仿真方法得出的假想力--》再计算出其造成的真实力的效果--》再反算出球桌支持力 hitForce需要先fix1s所代表的物理意义（默认也可以<代表1s，真正物理值要进行转换>）
    /// </summary>
    /// <param name="hitForce"></param>
    /// <param name="racquetAngleWithPlane"></param>
    /// <param name="remainRadio">见仿真函数说明</param>
    /// <returns></returns>
    public static Vector3 GetTheSupportForceFromAIPlayerHitForce(Vector3 hitForce, float racquetAngleWithPlane, float remainRadio)
    {
        if (remainRadio < 0 || remainRadio > 1)
        {
            return Vector3.zero;
        }
        hitForce = remainRadio * hitForce;
        // Here the normal comes from PhysicsCalculate.turnVector3WithTheAngle with 360 - tilt.
        // Normal and hit force are paired in (y, z) order, and the angle test and projection
        // follow the player version.
        Vector3 tempPerpendicularPlaneVector = PhysicsCalculate.turnVector3WithTheAngle(new Vector3(0, 1, 0), 360 - racquetAngleWithPlane, 1);

        Vector2 preHitOrientation;
        preHitOrientation.x = tempPerpendicularPlaneVector.y;
        preHitOrientation.y = tempPerpendicularPlaneVector.z;

        Vector2 racquetForce;
        racquetForce.x = hitForce.y;
        racquetForce.y = hitForce.z;
        float tempAngle = GetTheAngleWithVector2Negative(racquetForce, preHitOrientation);

        if (tempAngle < 90 && tempAngle > -90)
        {
            float supportY = racquetForce.magnitude * Mathf.Cos(tempAngle * Mathf.Deg2Rad);


            Vector3 supportV = Vector3.zero;
            supportV.x = hitForce.x;
            // Because of the (y, z) pairing, the result's y comes from the normal's .x and z from
            // its .y.
            supportV.y = supportY * preHitOrientation.x;
            supportV.z = supportY * preHitOrientation.y;

            return supportV;
        }
        else
        {
            return Vector3.zero;
        }

    }

    /// <summary>
    /// 直接根据速度和时间计算出冲量（无考虑速度损失）
    /// </summary>
    /// <param name="velocity"></param>
    /// <param name="mass"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public static Vector3 GetForceByMassAndVelocity(Vector3 velocity, float mass, float time)
    {
        // Returns the force that changes momentum by mass × velocity over the given time. A time
        // of 0 gives infinite or NaN parts.
        return mass * velocity / time;
    }
}
