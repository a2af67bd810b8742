/*
 * On start, stores this object's transform and its hand transform in GameLogic's static fields,
 * and exposes static swing values.
 */
using UnityEngine;

public class Player : MonoBehaviour {


    public Transform hand;
    public Transform frontRacketPoint;
    public Transform backRacketPoint;
    public static TennisScript.TennisFlyPattern currentMethod;
    public static float actionTime;

    public static float largestZSpeed = 35f;
    // Use this for initialization
    void Start () {
        // Start runs once before the first frame, so GameLogic's fields stay unset until then.
        GameLogic.playerHandTransform = hand;
        GameLogic.player = this.transform;
	}
	
	
}
