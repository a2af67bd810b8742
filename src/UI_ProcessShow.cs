/*
 * Shows tournament bracket progress. Show colours the bracket segments red up to the current match
 * and black after it, and MoveTennis places a marker on the previous round's slot for Update to
 * move to the current one. The path has three legs: horizontal to a turn x, vertical to the target
 * y, then horizontal to the end, after which the looping tennis animation plays. On the first
 * match the slot is picked at random into the static randNum and the marker only animates in
 * place. Later matches derive each round's slot by dividing randNum.
 */
using UnityEngine;

public class UI_ProcessShow : MonoBehaviour {
	public GameObject firstHorizontal;
	public GameObject firstVertical;
	/// <summary>
	/// Six horizontal and five vertical bracket segments by round; Show recolours them from the
	/// current match.
	/// </summary>
	public UI_TourInfoChangeTexture[] objectHorizontalBlack = new UI_TourInfoChangeTexture[6];

	public UI_TourInfoChangeTexture[] objectverticalBlack = new UI_TourInfoChangeTexture[5];


	public Transform transformTennis;
	public GameObject objectTennis;
	Vector3 startMovePosition = Vector3.zero;
	Vector3 secondMovePosition = Vector3.zero;
	Vector3 endMovePosition = Vector3.zero;
	


	/// <summary>
	/// Marker speeds in world units per second; the first horizontal leg from 0.084 to 0.10187
	/// takes about 0.36 s.
	/// </summary>
	float XrunSpeed = 0.05f;
	float YrunSpeed = 0.04f;
	bool runTriggle = false;
	
	enum runState
	{
		runStep1,
		runStep2_up,
		runStep2_down,
		runStep3,
		NULL
		
	}
	
	/// <summary>
	/// Leg in progress; Update does nothing unless runTriggle is set, and it resets both when the
	/// move ends.
	/// </summary>
	runState currentRunState = runState.NULL;
		
	/// <summary>
	/// Slot picked on the first match; being static, it survives later Show calls, and it stays 0
	/// if no first match ran.
	/// </summary>
	static int randNum = 0;
	void Update()
	{
		if(runTriggle)
		{
			switch (currentRunState) {
			case runState.runStep1:
				// Each leg moves until it reaches its target, then snaps to it, so the overshoot
				// of the last frame step is dropped.
				if(transformTennis.position.x < secondMovePosition.x )
				{
					transformTennis.Translate(XrunSpeed * Time.deltaTime,0,0);
				}
				else
				{
					transformTennis.position = new Vector3(secondMovePosition.x,transformTennis.position.y,transformTennis.position.z);
					// The vertical direction is chosen once, from which side of the target y the
					// marker is on.
					if(transformTennis.position.y > secondMovePosition.y)
					{
						currentRunState = runState.runStep2_down;
					}
					else
					{
						currentRunState = runState.runStep2_up;
					}
				}
				break;
			case runState.runStep2_up:
				if(transformTennis.position.y < secondMovePosition.y )
				{
					transformTennis.Translate(0, YrunSpeed * Time.deltaTime,0);
				}
				else
				{
					transformTennis.position = new Vector3(secondMovePosition.x,secondMovePosition.y,transformTennis.position.z);	
					currentRunState = runState.runStep3;
				}
				break;
			case runState.runStep2_down:
				if(transformTennis.position.y > secondMovePosition.y )
				{
					transformTennis.Translate(0,-YrunSpeed * Time.deltaTime,0);
				}
				else
				{
					transformTennis.position = new Vector3(secondMovePosition.x,secondMovePosition.y,transformTennis.position.z);	
					currentRunState = runState.runStep3;
				}
				break;
			case runState.runStep3:
				if(transformTennis.position.x < endMovePosition.x )
				{
					transformTennis.Translate(
						XrunSpeed * Time.deltaTime,0,0);
				}
				else
				{
					transformTennis.position = new Vector3(endMovePosition.x,endMovePosition.y,transformTennis.position.z);
					currentRunState = runState.NULL;
					runTriggle = false;
					// The animation starts only after the whole move.
					playTennisAni();
				}
				break;
			case runState.NULL:
				break;
			default:
				break;
			}
		}
	}
	
	void playTennisAni()
	{
		// Sets the legacy tennis clip to loop and crossfades into it over 0.1 s.
		objectTennis.animation["tennis"].wrapMode = WrapMode.Loop;
		objectTennis.animation.CrossFade("tennis",0.1f);
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		// Raises counters below their first value, 0 for grand slam and 1 for WT_1000, so the
		// loops and MoveTennis get a starting round.
		if(GameRule.GSCurrentMatch < 0)
		{
			GameRule.GSCurrentMatch = 0;
		}
		
		if(GameRule.WT1000CurrentMatch < 1)
		{
			GameRule.WT1000CurrentMatch = 1;
		}
		
		
		switch (GameRule.currentGameMode) {
		case GameRule.GameMode.GRAND_SLIM:
			
			// Horizontal segments 0 to the match and vertical segments 0 to match-1 turn red and
			// the rest turn black; match 2 reds horizontals 0-2 and verticals 0-1.
			for(int i=0; i<= GameRule.GSCurrentMatch && i < 6; i++)
			{
				objectHorizontalBlack[i].ChangeRed();
			}
			for(int i=0; i<= GameRule.GSCurrentMatch - 1 && i  < 5; i++)
			{
				objectverticalBlack[i].ChangeRed();
			}
			
			for(int i=GameRule.GSCurrentMatch + 1; i< 6; i++)
			{
				objectHorizontalBlack[i].ChangeBlack();
			}
			for(int i=GameRule.GSCurrentMatch ; i< 5; i++)
			{
				objectverticalBlack[i].ChangeBlack();
			}
			break;
		case GameRule.GameMode.WT_1000:
			// WT_1000 hides the first segments and starts at index 1, leaving index 0 unchanged;
			// match 3 reds horizontals 1-3 and verticals 1-2.
			firstHorizontal.SetActiveRecursively(false);
			firstVertical.SetActiveRecursively(false);
			for(int i=1; i<= GameRule.WT1000CurrentMatch && i  < 6; i++)
			{
				objectHorizontalBlack[i].ChangeRed();
			}
			for(int i=1; i<= GameRule.WT1000CurrentMatch -1 && i < 5; i++)
			{
				objectverticalBlack[i].ChangeRed();
			}
			
			for(int i=GameRule.WT1000CurrentMatch + 1; i<6; i++)
			{
				objectHorizontalBlack[i].ChangeBlack();
			}
			for(int i=GameRule.WT1000CurrentMatch ; i<5; i++)
			{
				objectverticalBlack[i].ChangeBlack();
			}
			break;
		default:
			break;
		}
		
		MoveTennis();

	}
	void MoveTennis()
	{
		float round32X = 0.084F;
		// Each round's y array is half the size of the one before, and slot k is fed by slots 2k
		// and 2k+1 of the previous round, which is why randNum is divided by 2, 4, 8 and 16.
		float[] round32Y = {
			0.62F, 0.613F, 0.596F, 0.588F, 0.57F, 0.562F, 0.546F, 0.538F,
			0.521F, 0.513F, 0.496F, 0.488F, 0.472F, 0.463F, 0.447F, 0.438F,
			0.42F, 0.412F, 0.396F, 0.388F, 0.372F, 0.363F, 0.346F, 0.338F,
			0.322F, 0.312F, 0.297F, 0.288F, 0.272F, 0.263F, 0.247F, 0.237F
		};
		// Each turn x lies between this round's x and the next round's x, and the vertical leg
		// runs there.
		float round32TurnX = 0.10187F;
		
		float round16X = 0.118F;
		float[] round16Y = {
			0.616F, 0.591F, 0.567F, 0.542F, 0.516F, 0.491F, 0.467F, 0.442F,
			0.416F, 0.391F, 0.367F, 0.342F, 0.316F, 0.291F, 0.267F, 0.242F
		};
		float round16TurnX = 0.1331F;
		
		float round8X = 0.15F;
		float[] round8Y = { 0.605F, 0.5534F, 0.504F, 0.4535F, 0.404F, 0.355F, 0.305F, 0.255F };
		float round8TurnX = 0.166F;
		
		float round4X = 0.183F;
		float[] round4Y = { 0.58F, 0.48F, 0.38F, 0.28F };
		float round4TurnX = 0.1957F;
		
		float round2X = 0.212F;
		float[] round2Y = { 0.53F, 0.33F };
		float round2TurnX = 0.226F;
		
		float finalX = 0.25F;
		float finalY = 0.43F;
		
		// Movement is on by default; the first-match cases turn it off and only place the marker.
		runTriggle = true;
		currentRunState = runState.runStep1;
			

		switch (GameRule.currentGameMode) {

		case GameRule.GameMode.GRAND_SLIM:
			switch (GameRule.GSCurrentMatch) {
			// On the first grand-slam match, seeds from the clock and picks one of 32 slots to
			// animate on.
			case 0:
				runTriggle = false;
				Random.seed = (int)System.DateTime.Now.Ticks;
				randNum = Random.Range(0,32);
				if(randNum > 31)
					randNum = 31;
				startMovePosition.x = round32X;
				startMovePosition.y = round32Y[randNum];
				playTennisAni();
				break;
			case 1:
				startMovePosition.x = round32X;
				startMovePosition.y = round32Y[randNum];
				endMovePosition.x = round16X;
				// For example, randNum 13 walks slots 13, 6, 3, 1 and 0 through the rounds before
				// the final.
				endMovePosition.y = round16Y[randNum/2];
				secondMovePosition.x = round32TurnX;
				// The turn point shares the end's y, so the marker reaches the target row before
				// its last horizontal leg.
				secondMovePosition.y = endMovePosition.y;
				break;
			case 2:
				startMovePosition.x = round16X;
				startMovePosition.y = round16Y[randNum/2];
				endMovePosition.x = round8X;
				endMovePosition.y = round8Y[randNum/4];
				secondMovePosition.x = round16TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			case 3:
				startMovePosition.x = round8X;
				startMovePosition.y = round8Y[randNum/4];
				endMovePosition.x = round4X;
				endMovePosition.y = round4Y[randNum/8];
				secondMovePosition.x = round8TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			case 4:
				startMovePosition.x = round4X;
				startMovePosition.y = round4Y[randNum/8];
				endMovePosition.x = round2X;
				endMovePosition.y = round2Y[randNum/16];
				secondMovePosition.x = round4TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			case 5:
				startMovePosition.x = round2X;
				startMovePosition.y = round2Y[randNum/16];
				endMovePosition.x = finalX;
				endMovePosition.y = finalY;
				secondMovePosition.x = round2TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			default:
				break;
			}
			break;
		case GameRule.GameMode.WT_1000:
			switch (GameRule.WT1000CurrentMatch)
			{
			// WT_1000 starts at the 16-slot round, so each divisor is one step smaller.
			case 1:
				runTriggle = false;
				Random.seed = (int)System.DateTime.Now.Ticks;
				randNum = Random.Range(0,16);
				if(randNum > 15)
					randNum = 15;
				startMovePosition.x = round16X;
				startMovePosition.y = round16Y[randNum];
				playTennisAni();
				break;
			case 2:
				startMovePosition.x = round16X;
				startMovePosition.y = round16Y[randNum];
				endMovePosition.x = round8X;
				endMovePosition.y = round8Y[randNum/2];
				secondMovePosition.x = round16TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			case 3:
				startMovePosition.x = round8X;
				startMovePosition.y = round8Y[randNum/2];
				endMovePosition.x = round4X;
				endMovePosition.y = round4Y[randNum/4];
				secondMovePosition.x = round8TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			case 4:
				startMovePosition.x = round4X;
				startMovePosition.y = round4Y[randNum/4];
				endMovePosition.x = round2X;
				endMovePosition.y = round2Y[randNum/8];
				secondMovePosition.x = round4TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			case 5:
				startMovePosition.x = round2X;
				startMovePosition.y = round2Y[randNum/8];
				endMovePosition.x = finalX;
				endMovePosition.y = finalY;
				secondMovePosition.x = round2TurnX;
				secondMovePosition.y = endMovePosition.y;
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
		
		// All points use the marker's current z, so only x and y change; the marker then jumps to
		// the start.
		startMovePosition.z = transformTennis.position.z;
		secondMovePosition.z = startMovePosition.z;
		endMovePosition.z = startMovePosition.z;
		transformTennis.position = startMovePosition;
	}

}
