/*
 * Drives a camera through a small state machine that each LateUpdate reads from the static
 * main_carema_state, which other code can set. Start places the camera at a fixed opening pose and
 * works out line and curve coefficients once, from fixed poses and court values in TennisSpace. In
 * the follow state, the camera's target z is a linear map of the followed transform's z, and its
 * height is a curve y = k·z² + b through two fixed poses. Field of view comes from a similar
 * curve, and the camera eases toward the target each frame. Rotation is set only by Start and by
 * the init state.
 */
using UnityEngine;



public class MainCamera : MonoBehaviour {
	
	/// <summary>
	/// Only INIT_POSITION and START_FOLLOW_PLAYER have cases in LateUpdate, so in the other two
	/// states LateUpdate leaves the camera alone.
	/// </summary>
	public enum mainCameraState {
		CAMERA_STATE_NO_MOVE,
		CAMERA_STATE_INIT_POSITION,
		CAMERA_STATE_START_ACITION,
		CAMERA_STATE_START_FOLLOW_PLAYER
	};
	

    private Quaternion currentTargetRotation;
	
	/// <summary>
	/// Public and static, so one value is shared by every instance and can be set from outside.
	/// Start resets it to START_ACITION.
	/// </summary>
	public static mainCameraState main_carema_state = mainCameraState.CAMERA_STATE_START_ACITION;
	
	private Vector3 currentTargetPosition = Vector3.zero;
    private float playZLargestFieldOfView = 23;// on the player position is - ZlargestPosition
    private Quaternion playHighRotation = Quaternion.Euler(20.19289f, 180, 0.009185791f);
    private float playHighFieldOfView = 23f;
    private Vector3 playHighPosition = new Vector3(0.5462f, 10.29672f, 44.86079f);//z (43, 48)

    private Vector3 playLowPosition = new Vector3(0.5462f, 7.113943f, 32.95557f);
    private float playLowFieldOfView = 30;
    private float playZLowestFieldOfView = 30;
	
	public static Vector3 ZlargestPosition = new Vector3 (0.5462f, 11.41873f, 48.9618f);
    public static Vector3 ZlowestPosition = new Vector3(0.5462f, 7.032913f, 30.2014f); // <= (7.032513, 31.2014)

    private float positionSmooth_ZLargest = 3.0f;
    private float positionSmooth_Zmiddle = 1.0f;
    private float positionSmooth_Zlow = 3.0f;
	private float positionSmooth_all = 4f;
    private float positionSmooth_runBack = 2;
	
	
	private Vector3 playerStartPosition = new Vector3 (0.5462f, 0.7487143f, 18.27634f);
    private Quaternion playerStartRotation = Quaternion.Euler(352.0955f, 180f, 0.009185791f);
    private float playerStartFieldOfView = 30;
    private Vector3 playerEndPosition = new Vector3 (0.5462f, 10.56995f, 46.83429f);
    private Quaternion playerEndRotation = Quaternion.Euler(380.1929f, 180f, 0.009185791f);
    private float playerEndFieldOfView = 23f;
	
    private float playerLargestPosition;
    private float playerRunToBottomPosition;
    private float playerBottonMiddle = TennisSpace.middleSecondBottom.z;
    private float playerBottom;      //player runToEnd fieldofview
    private float playerSecondBottom;     // player runToBottonMiddle
    private float playerCloestNet;   //player run to middle fieldofview
	
	public static Transform follow;
	public Transform tennisTrans;
	private float Zradio_ZLargest; //>play z half length
	private float Kradio_ZLargest;
	private float Bradio_ZLargest;
	private float tempZdistance;
	private float Kradio_ZLarge; //< play z half length
	private float Bradio_ZLarge;
	private float Zradio_large; // y = kx + b
	private float Kradio_allFieldOfView; //all field of view
	private float Bradio_allFieldOfView;

	void Start(){
		//init
		main_carema_state = mainCameraState.CAMERA_STATE_START_ACITION;
		transform.position = playerStartPosition;
		transform.rotation = playerStartRotation;
        camera.fieldOfView = playerStartFieldOfView;
        this.playerLargestPosition = TennisSpace.ZlargePosition;
        this.playerRunToBottomPosition = TennisSpace.PlayerBottomPosition.z;
        this.playerSecondBottom = TennisSpace.middleSecondBottom.z;
        this.playerCloestNet = TennisSpace.closetHitZPosition_player;
		currentTargetPosition = transform.position;
		
		
		// Camera z moved per unit of player z beyond playerRunToBottomPosition. It is chosen so
		// that a player at playerLargestPosition puts the camera at ZlargestPosition.z.
		Zradio_ZLargest = (ZlargestPosition.z - playHighPosition.z) / (playerLargestPosition - playerRunToBottomPosition);
		// k and b of y = k·z² + b through the high pose and ZlargestPosition: k is the y
		// difference over the z² difference, then b is solved from the high point.
		Kradio_ZLargest = (ZlargestPosition.y - playHighPosition.y) / (Mathf.Pow(ZlargestPosition.z, 2) - Mathf.Pow(playHighPosition.z, 2));
		Bradio_ZLargest = playHighPosition.y - Kradio_ZLargest * Mathf.Pow(playHighPosition.z, 2);
		
		// Same kind of slope for the near side. A player at playerCloestNet maps to
		// ZlowestPosition.z, and one at playerRunToBottomPosition maps to playHighPosition.z.
		Zradio_large = (playHighPosition.z - ZlowestPosition.z) / (playerRunToBottomPosition - playerCloestNet);
		Kradio_ZLarge = (playHighPosition.y - ZlowestPosition.y) / (Mathf.Pow(playHighPosition.z, 2) - Mathf.Pow(ZlowestPosition.z, 2));
		Bradio_ZLarge = playHighPosition.y - Kradio_ZLarge * Mathf.Pow(playHighPosition.z, 2);

		// Field of view through z 44.86 → 23 and z 30.20 → 30. This gives k ≈
		// (23−30)/(2012.5−912.1) ≈ −0.00636 and b ≈ 35.8, so a camera at z 30.20 gets 35.8 − 5.8 =
		// 30.
		Kradio_allFieldOfView = (playHighFieldOfView - playLowFieldOfView) / (Mathf.Pow(playHighPosition.z, 2) - Mathf.Pow(ZlowestPosition.z, 2));
		Bradio_allFieldOfView = playHighFieldOfView - Kradio_allFieldOfView * Mathf.Pow(playHighPosition.z, 2);
	}
	void LateUpdate(){
		switch (main_carema_state) {
            case mainCameraState.CAMERA_STATE_INIT_POSITION:
                {	
				animation.Stop();
				transform.position = playHighPosition;
				transform.rotation = playHighRotation;
				camera.fieldOfView = playHighFieldOfView;
				
				main_carema_state = mainCameraState.CAMERA_STATE_START_FOLLOW_PLAYER;
			}break;
            case mainCameraState.CAMERA_STATE_START_FOLLOW_PLAYER:
                {
                    if (follow)
                    {
                        // Taken when the ball's z exceeds the followed transform's z by at least
                        // hitLength + 1. For example, with hitLength 2 the gap must be 3 or more.
                        if ((tennisTrans.position.z - follow.position.z) >= GameLogic.hitLength + 1)
                        {
                            //fail
                            transform.position = Vector3.Lerp(transform.position, playHighPosition, Time.deltaTime * positionSmooth_runBack);
                            // Field of view follows the camera's current z rather than a target,
                            // and the checks below then hold it within 23–30.
                            camera.fieldOfView = Kradio_allFieldOfView * transform.position.z * transform.position.z + Bradio_allFieldOfView;


                            if (camera.fieldOfView < playZLargestFieldOfView)
                            {
                                camera.fieldOfView = playZLargestFieldOfView;
                            }
                            else if (camera.fieldOfView > playZLowestFieldOfView)
                            {
                                camera.fieldOfView = playZLowestFieldOfView;
                            }

                        }
                        else if (follow.position.z >= playerRunToBottomPosition)
                        {
                            //longer  
                            tempZdistance = follow.position.z - playerRunToBottomPosition;
                            // A player exactly at playerRunToBottomPosition gives
                            // playHighPosition.z, and each further unit of player z adds
                            // Zradio_ZLargest.
                            currentTargetPosition.z = tempZdistance * Zradio_ZLargest + playHighPosition.z;
                            currentTargetPosition.y = Kradio_ZLargest * currentTargetPosition.z * currentTargetPosition.z + Bradio_ZLargest;
                            // fieldOfView the same
                            transform.position = Vector3.Lerp(transform.position, currentTargetPosition, Time.deltaTime * positionSmooth_ZLargest);
                        }
                        else
                        {
                            tempZdistance = follow.position.z - playerCloestNet;
                            currentTargetPosition.z = tempZdistance * Zradio_large + ZlowestPosition.z;
                            currentTargetPosition.y = Kradio_ZLarge * currentTargetPosition.z * currentTargetPosition.z + Bradio_ZLarge;
                            // Here field of view is set straight from the target z, with no 23–30
                            // clamp and no easing, while position is eased.
                            camera.fieldOfView = Kradio_allFieldOfView * currentTargetPosition.z * currentTargetPosition.z + Bradio_allFieldOfView;
                            // Vector3.Lerp clamps its factor to 1, so each frame closes about
                            // 4·deltaTime of the gap (0.067 at 60 fps) and never overshoots.
                            transform.position = Vector3.Lerp(transform.position, currentTargetPosition, Time.deltaTime * positionSmooth_all);
                        }
                    }
                } break;
        
		}
		
		
  	}

	
	
}
