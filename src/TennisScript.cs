/*
 * Drives the ball object. Each physics step adds a downward topspin push or an upward backspin
 * push according to currentTennisFlyPattern, and each frame keeps the ball above the ground and
 * stops it once it leaves the court's z range. Static fields share the rigidbody, hit methods and
 * fly patterns with other classes, so SetTennisBounce needs Start to have stored the rigidbody
 * first.
 */
using UnityEngine;

public class TennisScript : MonoBehaviour 
{
	public enum TennisFlyPattern
	{ HIT_SERVE_ZHENGPAI,HIT_SERVE_BACKSPIN,
	HIT_FAQIU0,HIT_FAQIU1,HIT_FAQIU2,HIT_FAQIU3,HIT_FAQIU4,
	
	  HIT_TOUCH_NO_MOVE,HIT_TOPSPIN,HIT_BACKSPIN,HIT_ZHENGPAI,
	  HIT_NULL};
	
	public enum playerHitMethod 
	{ 
		PLAYER_HIT_METHOD_NULL,
		PLAYER_HIT_METHOD_AFTER_LAND,
		PLAYER_HIT_METHOD_BLOCK,
		PLAYER_HIT_METHOD_VOLLEY,
		PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH,
		PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW};//normal volley
	public enum AIplayerHitMethod 
	{ 
		AIPLAYER_HIT_METHOD_NULL,
		AIPLAYER_HIT_METHOD_AFTER_LAND,
		AIPLAYER_HIT_METHOD_BLOCK,
		AIPLAYER_HIT_METHOD_VOLLEY,
		AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH,
		AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW};//normal volley
	

	/// <summary>
	/// Topspin pulls the ball down with 6 units of extra force; backspin lifts it by 1, and the
	/// backspin flight solves in GameLogic, PhysicsCalculate and TennisHitForce read this value.
	/// </summary>
	public static Vector3 topspinAddforce = new Vector3(0,-6.0f,0);
	public static Vector3 backspinAddforce = new Vector3(0,1.0f,0);
	public static float currentTennisSpeed =0.0f;
	public static float speedServeForTrail = 100;
	public static float speedHitForTrail = 95;

	public static Rigidbody staticRigidbody = null;
	public static playerHitMethod playerCurrentHitMethod = playerHitMethod.PLAYER_HIT_METHOD_NULL;
	public static AIplayerHitMethod AIplayerCurrentHitMethod = AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL;
	//上次击球方式
	public static TennisFlyPattern lastTennisFlyPattern = TennisFlyPattern.HIT_NULL;
	//记录当前击球方式
	public static TennisFlyPattern currentTennisFlyPattern = TennisFlyPattern.HIT_NULL;

	public static TrailRenderer tr;
	public static float trTime;



	void Start () 
	{
		// Rigidbody
		staticRigidbody = rigidbody;

		//Trail Renderer
		tr = GetComponent("TrailRenderer") as TrailRenderer;
		// The trail's configured time is kept in trTime, and the trail is switched off by setting
		// its time to 0.
		trTime = tr.time;
		tr.time = 0;
	}
	
	
	void Update () 
	{
		// A ball that dips below y 0 is put back at y 0.2.
		if(transform.position.y<0)//keep the tennis from falling through the ground
			transform.position = new Vector3(transform.position.x,0.2f,transform.position.z);

		if(GameControl.gameOver==false)
		{
			//如果出界返回，选择回到网面上此时state已经处于INTER_TURN
			if(transform.position.z<-10.99632f || transform.position.z>36.02718f)
			{
				// While the game runs, a ball past either z limit is stopped and set to y 0.
				rigidbody.velocity = Vector3.zero;
				transform.position = new Vector3(transform.position.x,0,transform.position.z);
			}
		}
	}
	 

	void FixedUpdate () 
	{
		switch(currentTennisFlyPattern)
		{
			case TennisFlyPattern.HIT_TOPSPIN:
			// Topspin pushes only on one side of middleMiddle.z: below it while the ball is not
			// running to the player, and above it while it is.
			if(GameControl.tennisRunningToPlayer==false)
			{
				if(transform.position.z<TennisSpace.middleMiddle.z)
					staticRigidbody.AddForce(topspinAddforce);
			}
			else
			{
				if(transform.position.z>TennisSpace.middleMiddle.z)
					staticRigidbody.AddForce(topspinAddforce);
			}
			break;

			case TennisFlyPattern.HIT_BACKSPIN:
			staticRigidbody.AddForce(backspinAddforce);//add a force
			break;
		}
	}

	public static void SetCurrentHitMethod(TennisFlyPattern currentMethod)
	{
		// The previous pattern is saved before it is overwritten.
		lastTennisFlyPattern = currentTennisFlyPattern;
		currentTennisFlyPattern = currentMethod;
	}
	public static void SetTennisBounce(Vector3 startPosition,Vector3 addForce)
	{
		staticRigidbody.position = startPosition;
		// The velocity is cleared so the added force acts from rest.
		staticRigidbody.velocity = Vector3.zero;
		staticRigidbody.AddForce(addForce);
	}
}
