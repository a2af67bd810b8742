/*
 * Runs a horizontal carousel of 31 AI opponent cards, each spaced xSpace apart and parented to
 * this object. Show shuffles the AI indices, builds the cards and lays them out, then records card
 * 1's position as the single display slot; Hide destroys the cards. Update turns touch drags into
 * direct movement, fast swipes into a slowing fling, and taps or slow releases into a snap, while
 * ClickedNextTexture starts a constant-speed run of one card. Runs end in SetPlayerInRightPos
 * placing one card exactly on the slot. Static fields let UI_SelectPlayer read the centred card.
 */
using UnityEngine;

public class SelectPlayerItemList : MonoBehaviour
{
	public enum runObject
	{
		MOVE_LEFT,
		MOVE_RIGHT,
		NULL
	}
	
	public const int showNumber = 1;//show number must be is odd
	/// <summary>
	/// Card count: positions wrap by AINumber * xSpace (31 * 1.2 = 37.2 units), and the 1-based
	/// card numbers used below run from 1 to 31.
	/// </summary>
	public const int AINumber = 31;
	
	public UI_Control						uiCtrl;
	public GUITexture 						youTexture;
	private SelectPlayerItem				selectPlayerItem;
	public SelectPlayerItem 				currentItem;
	/// <summary>
	/// Filled by Show with copies of currentItem. Indices here are 0-based, while currentLeftNumber
	/// and currentLowestNum are 1-based.
	/// </summary>
	public SelectPlayerItem[] 				playerItemList = new SelectPlayerItem[AINumber];
	public Camera 							setCam;
	
	public int 								loadTextureNum = 2;//TextureNum
	/// <summary>
	/// AI_rand[i] is the AI index shown on card i+1. It is static so UI_SelectPlayer can read the
	/// chosen card's AI after this list hides.
	/// </summary>
	public static int[]						AI_rand = new int[AINumber];
	
	/// <summary>
	/// Static and 1-based: UI_SelectPlayer reads AI_rand[currentLeftNumber-1] on Next, so it has to
	/// name the card on the slot once movement stops.
	/// </summary>
	public static int						currentLeftNumber = 1;//current picture display that position.
	/// <summary>
	/// Refreshed by SetMinLeftNum after each MoveAll and before each re-layout; the arrow searches
	/// walk from this card.
	/// </summary>
	private int								currentLowestNum = 1;//current picture List,First number.
	
	private float							xSpace = 1.2f;
	/// <summary>
	/// Display slot positions, filled from the first showNumber cards in Init; index 0 is the point
	/// cards are snapped to.
	/// </summary>
	private Vector3[]						showPicturePos = new Vector3[1];
	//---------------------
	private static bool						beginUniformRunTrigger = false;//driver all objects run
	public static bool						beginAccRunTrigger = false;
	
	/// <summary>
	/// Constant speed in units per second, used by arrow runs and by SetGrid snaps.
	/// </summary>
	private float							runSlow = 1.6f;
	private Vector3							runspeed = Vector3.zero;
	private float							runQuick = 3.0f;
	/// <summary>
	/// Fling state: accSpeed starts at ±runQuick and acc is given the opposite sign, so the speed
	/// reaches zero after accTime = 3.0/2.0 = 1.5 s. That covers about 3*1.5 - 0.5*2*1.5² = 2.25
	/// units, a little under two cards.
	/// </summary>
	private Vector3							accSpeed = Vector3.zero;
	private Vector3							acc = new Vector3(2.0f,0.0f,0.0f);
	private float							accTime;
	private float							accCurrentTime;
	public static runObject 				currentRunObject = runObject.NULL;
	
	private Vector3							touchDeltaPosition = Vector3.zero;
	private Vector3							touchBeginPosition = Vector3.zero;
	private Vector3							touchEndPosition = Vector3.zero;
	/// <summary>
	/// Wrap bounds: a card whose world x passes ±24.1 is moved 37.2 units to the other end, which
	/// keeps the 31 cards in one ring.
	/// </summary>
	private float							distance = 24.1f;
	/// <summary>
	/// Set only by a touch that begins inside setCam's viewport; without it, Moved and Ended phases
	/// are ignored.
	/// </summary>
	private bool							touchPictureArea = false;
	/// <summary>
	/// Sums frame time over Moved and Ended frames only, so stationary frames are not counted
	/// toward the swipe duration.
	/// </summary>
	private float							touchTime = 0.0f;
	//-----------------------
	private bool							inputEnable = false;
	void Update () 
	{
		// inputEnable gates only the touch handling; runs and flings that have already started
		// keep animating while it is false.
		if( inputEnable )
		{
			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					// A touch that starts inside the carousel camera halts any fling or run, so
					// the finger takes over.
					if(JudgeIfTouchInCamera(Input.GetTouch(0).position))
					{
						touchBeginPosition = Input.GetTouch(0).position;
						touchPictureArea = true;
						touchTime  = 0.0f;
						beginAccRunTrigger = false;
						beginUniformRunTrigger = false;
					}
				}
			}
			
			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved && touchPictureArea)
				{
					touchTime += Time.deltaTime;
					// Drag movement is the horizontal pixel delta as a fraction of screen width,
					// applied as world units. Frames whose movement, divided by
					// GlobalDefine.GetDPI(), is 0.006 or less do not move the cards.
					touchDeltaPosition.x = Input.GetTouch(0).deltaPosition.x / Screen.width;
					float touchMoveLength = (Input.GetTouch(0).deltaPosition.magnitude/GlobalDefine.GetDPI());
					if( touchMoveLength > 0.006f )
					{
						MoveAll(touchDeltaPosition.x , 0.0f,0.0f);
					}
				}
			}
			
			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended && touchPictureArea)
				{
					touchTime += Time.deltaTime;
					touchEndPosition = Input.GetTouch(0).position;
					touchPictureArea = false;
					float touchMoveLength = (touchEndPosition-touchBeginPosition).magnitude/GlobalDefine.GetDPI();
					
					// A release whose total travel, divided by GetDPI(), is under 0.1 counts as a
					// tap and only snaps to the nearest card.
					if ( touchMoveLength < 0.1f ) 
					{
						SetGrid();
					}
					else if( (Mathf.Abs(touchEndPosition.x - touchBeginPosition.x)/Screen.width) / touchTime > 1f )
					{
						// A swipe faster than one screen width per second flings. For example, 540
						// px across a 1080 px screen in 0.3 s gives 0.5/0.3 ≈ 1.67 > 1. The
						// direction follows the swipe's sign, and acc is set to oppose it.
						accSpeed.x = (touchEndPosition.x-touchBeginPosition.x)>0? runQuick : -runQuick;
						
						if(accSpeed.x<0)
						{
							acc.x = Mathf.Abs(acc.x);
						}
						else
						{
							acc.x =-Mathf.Abs(acc.x);
						}
						accTime = Mathf.Abs(accSpeed.x/acc.x);
						accCurrentTime = 0.0f;
						beginAccRunTrigger = true;
	
					}
					else 
					{
						// Slower releases snap to the nearest card without a fling.
						SetGrid();
					}
				}
			}
		}
		
		
		// Checked before the fling, so a run takes precedence when both triggers are set.
		if (beginUniformRunTrigger)
		{
			// Card number 0 would index playerItemList at -1, so the run stops here.
			if(currentLeftNumber<1)
				return;
			
			switch (currentRunObject)
			{
			case runObject.MOVE_LEFT:
				// Keeps stepping while the next frame's move leaves the target card on its
				// original side of the slot. The frame that would cross the slot instead snaps
				// every card to exact spacing and ends the run. For example, with the target 0.05
				// right of the slot, runspeed -1.6 and dt 0.05: 0.05 - 0.08 goes past the slot, so
				// it snaps.
				if(playerItemList[currentLeftNumber-1].transform.position.x+ (runspeed.x * Time.deltaTime) > showPicturePos[0].x)
				{
					MoveAll( runspeed.x * Time.deltaTime , 0.0f,0.0f);
				}
				else
				{
					SetPlayerInRightPos();
					beginUniformRunTrigger = false;
				}
				break;
			case runObject.MOVE_RIGHT:
				if(playerItemList[currentLeftNumber-1].transform.position.x+ (runspeed.x * Time.deltaTime) < showPicturePos[0].x)
				{
					MoveAll( runspeed.x * Time.deltaTime , 0.0f,0.0f);
				}
				else
				{
					SetPlayerInRightPos();
					beginUniformRunTrigger = false;
				}
				break;	
			}
		}
		else if(beginAccRunTrigger)
		{
			// Explicit Euler integration: each frame moves at the current speed and then reduces
			// it. Once accTime has elapsed, SetGrid starts a uniform run to whichever card is
			// nearest.
			accCurrentTime += Time.deltaTime;
			if(accCurrentTime < accTime)
			{
				MoveAll(accSpeed.x*Time.deltaTime,0.0f,0.0f);
				accSpeed.x += acc.x * Time.deltaTime;
			}
			else
			{
				beginAccRunTrigger = false;
				SetGrid();
			}
		}
	}

	/// <summary>
	/// Starts an arrow run of one card. MOVE_LEFT targets the first card right of the slot and runs
	/// left at runSlow; MOVE_RIGHT targets the first card left of it and runs right. It is ignored
	/// while a run is in progress and cancels any fling. currentLeftNumber is set to the target at
	/// once, before the cards arrive.
	/// </summary>
	public void ClickedNextTexture(runObject runMode)
	{
		if(beginUniformRunTrigger)return;

		switch(runMode)
		{
		case SelectPlayerItemList.runObject.MOVE_LEFT:
			currentLeftNumber = GetLeftMoveObject();
			runspeed = new Vector3(-runSlow,0.0f,0.0f);
			break;
		case SelectPlayerItemList.runObject.MOVE_RIGHT:
			currentLeftNumber = GetRigntMoveObject();
			runspeed = new Vector3(runSlow,0.0f,0.0f);
			break;	
		}
		beginUniformRunTrigger = true;
		beginAccRunTrigger = false;
		currentRunObject = runMode;
	}
	
	/// <summary>
	/// Translates this object, which parents the cards, then moves any card whose world x passed
	/// ±distance to the other end of the ring. For example, a card pushed to 24.3 goes to 24.3 -
	/// 37.2 = -12.9.
	/// </summary>
	private void MoveAll(float dx,float dy, float dz)
	{
		this.transform.Translate(new Vector3(dx,dy,dz));
		
		for(int i=0;i<AINumber;i++)
		{
			if(playerItemList[i].transform.position.x > distance)
			{
				RecyleTheItemPositions(playerItemList[i].transform,true);
			}
			else if(playerItemList[i].transform.position.x < -distance)
			{
				RecyleTheItemPositions(playerItemList[i].transform,false);
			}
		}
		// A wrap changes the leftmost card, which the arrow moves walk from.
		SetMinLeftNum();
	}
	
	/// <summary>
	/// toLeft shifts the card by -31*1.2 = -37.2 units, and otherwise by +37.2. A null or destroyed
	/// Transform is skipped.
	/// </summary>
	private void RecyleTheItemPositions(Transform Item,bool toLeft)
	{
		if(Item)
		{
			if(toLeft)
			{
				Item.position  = new Vector3(Item.position.x -(AINumber)*xSpace,Item.position.y,Item.position.z);
			}
			else
			{
				Item.position  = new Vector3(Item.position.x +(AINumber)*xSpace,Item.position.y,Item.position.z);		
			}
		}
	}

	/// <summary>
	/// Rebuilds exact spacing in world space. Starting from the leftmost card, currentLowestNum,
	/// and going round the ring, cards are placed xSpace apart so that card currentLeftNumber lands
	/// on the slot. For example, with lowest 29 and current 2 the offset is (2+31-29)%31 = 4, so
	/// cards 29, 30, 31, 1 and 2 sit 4, 3, 2, 1 and 0 spacings left of the slot.
	/// </summary>
	public void SetPlayerInRightPos()
	{
		SetMinLeftNum();
		Vector3 pos = showPicturePos[0];
		pos.x = showPicturePos[0].x - ((currentLeftNumber + AINumber - currentLowestNum)%AINumber) *xSpace;
		for(int i=currentLowestNum-1;i < currentLowestNum-1 + AINumber;i ++)
		{
			playerItemList[(i+AINumber)%AINumber].transform.position = new Vector3( pos.x +(i - (currentLowestNum-1)) *xSpace ,pos.y, pos.z);
		}
	}
	
	/// <summary>
	/// Scans for the card with the smallest world x and stores its 1-based number; on a tie the
	/// lower number is kept.
	/// </summary>
	public void SetMinLeftNum()
	{
		currentLowestNum = 1;
		float x = playerItemList[0].transform.position.x;
		for(int i=1;i<AINumber;i++)
		{
			if(playerItemList[i].transform.position.x<x)
			{
				currentLowestNum = i + 1;
				x = playerItemList[i].transform.position.x;
			}
		}
	}

	/// <summary>
	/// Lays the cards out rightward from card 1's current position, xSpace apart, wrapping any past
	/// distance to the left. For example, with card 1 at x 0, card 21 at 24.0 stays, and card 22 at
	/// 25.2 moves to -12.0.
	/// </summary>
	public void InitPos()
	{
		Vector3 tempPos =  playerItemList[0].transform.position ;
		currentLeftNumber = 1;
		for(int i =0;i<AINumber;i++)
		{
			playerItemList[i].transform.position = new Vector3(tempPos.x + xSpace * i,tempPos.y,tempPos.z);
			if(playerItemList[i].transform.position.x > distance)
			{
				RecyleTheItemPositions(playerItemList[i].transform,true);
			}
		}
		
		SetMinLeftNum();
	}
	
	/// <summary>
	/// Order matters here. RandAI fills AI_rand before the cards read their names from it. InitPos
	/// lays the cards out before Init copies card 1's position as the slot, and Init then loads the
	/// portraits. The boy and girl branches differ only in face directory, name table and isBoy.
	/// </summary>
	public void Show()
	{
		RandAI();
		
		SetButtonEnable(true);
		if(GameData.readIsBoyPlaying())
		{
			youTexture.texture = (Texture)Resources.Load( Store.manFaceDir + (GameData.readChooseWhichPlayer()+1).ToString());
			for (int i = 0; i < AINumber; i++)
			{
				playerItemList[i] = (SelectPlayerItem)Instantiate(currentItem);
				playerItemList[i].transform.parent = gameObject.transform;
				playerItemList[i].playerName.text = AIPlayerInfo.AI_Man_Name[AI_rand[i]];
				selectPlayerItem =  (SelectPlayerItem)playerItemList[i].gameObject.GetComponent("SelectPlayerItem");
				selectPlayerItem.renderCamera = setCam;
				selectPlayerItem.textureIndex = AI_rand[i];
				selectPlayerItem.isBoy = true;
			}
		}
		else
		{
			youTexture.texture = (Texture)Resources.Load( Store.girlFaceDir + (GameData.readChooseWhichPlayer()+1).ToString());
			for (int i = 0; i < AINumber; i++)
			{
				playerItemList[i] = (SelectPlayerItem)Instantiate(currentItem);
				playerItemList[i].transform.parent = gameObject.transform;
				playerItemList[i].playerName.text = AIPlayerInfo.AI_Girl_Name[AI_rand[i]];
				selectPlayerItem =  (SelectPlayerItem)playerItemList[i].gameObject.GetComponent("SelectPlayerItem");
				selectPlayerItem.renderCamera = setCam;
				selectPlayerItem.textureIndex = AI_rand[i];
				selectPlayerItem.isBoy = false;
			}
		}
		InitPos();
		Init();
	}
	
	/// <summary>
	/// Destroys all 31 card objects while the array keeps its references, so the list has to be
	/// rebuilt by Show before it moves again.
	/// </summary>
	public void DestroyPlayerItem()
	{
		for (int i = 0; i < AINumber; i++)
		{
			Destroy(playerItemList[i].gameObject);
		}
	}
	
	public void Hide()
	{
		SetButtonEnable(false);
		DestroyPlayerItem();
	}
	
	/// <summary>
	/// Picks the card nearest the slot (on a tie the lower number is kept) and starts a uniform run
	/// toward it from whichever side it lies on. A card exactly on the slot gets MOVE_RIGHT and
	/// snaps on the next frame.
	/// </summary>
	public void SetGrid()
	{
		float min = Mathf.Abs(playerItemList[0].transform.position.x - (showPicturePos[0].x));
		currentLeftNumber = 1;
		for(int i =1;i<AINumber;i++)
		{
			if(Mathf.Abs(playerItemList[i].transform.position.x - showPicturePos[0].x) < min)
			{
				min = Mathf.Abs(playerItemList[i].transform.position.x - showPicturePos[0].x);
				currentLeftNumber = i + 1;
			}
		}

		if(playerItemList[currentLeftNumber-1].transform.position.x > showPicturePos[0].x)
		{
			currentRunObject = runObject.MOVE_LEFT;
			runspeed.x = -runSlow;
		}
		else
		{
			runspeed.x = runSlow;
			currentRunObject = runObject.MOVE_RIGHT;
		}
		beginAccRunTrigger = false;
		beginUniformRunTrigger = true;
	}
	
	//////////////////////////Init///////////////////////////
	//random the AI order
	private void RandAI()
	{
		// The last entry holds 31 as a spare, and the next line writes it over the player's own
		// index. When that index is in 0..30, the shuffled AIs are therefore 0..31 without the
		// player's choice.
		int[] randNum = new int[AINumber+1]{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,AINumber};
		int currentHaveNumber = GameData.readChooseWhichPlayer();
		randNum[currentHaveNumber] = randNum[AINumber];
		// Reseeded from the clock on every Show, so the order changes between visits.
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Range(0,i+1) may pick i itself, and the moved-down randNum[i] refills the taken slot, so
		// each of randNum[0..30] is used once.
		for(int i=30;i>=0;i--)
		{
			int randIndex = Random.Range(0,i+1);//get random number from 0 to i
			AI_rand[i] = randNum[randIndex];
			randNum[randIndex] = randNum[i];
		}
	}
	
	/// <summary>
	/// Clears motion and touch state and captures the display slot. It must follow InitPos, since
	/// showPicturePos[0] becomes card 1's laid-out position.
	/// </summary>
	private void Init()
	{
		beginUniformRunTrigger = false;
		beginAccRunTrigger = false;
		currentLeftNumber = 1;
		currentRunObject = runObject.NULL;
		touchPictureArea = false;
		//init show position
		for(int i =0;i < AINumber && i < showNumber;i++)
		{
			showPicturePos[i] = playerItemList[i].transform.position;
		}
		//init current Player Picture
		InitCurrentTexture();
	}

	/// <summary>
	/// The portrait for card i is resource AI_rand[i-1]+1 in the boy or girl face directory,
	/// matching the textureIndex given in Show.
	/// </summary>
	private void InitCurrentTexture()
	{
		if(GameData.readIsBoyPlaying() == true)
		{
			for(int i=1;i <= AINumber ;i++)
			{
				playerItemList[i-1].playerPicture.texture = (Texture)Resources.Load( Store.manFaceDir + (AI_rand[i-1]+1).ToString());
			}
		}
		else
		{
			for(int i=1;i <= AINumber ;i++)
			{
				playerItemList[i-1].playerPicture.texture = (Texture)Resources.Load( Store.girlFaceDir + (AI_rand[i-1]+1).ToString());
			}
		}
	}
	
	/// <summary>
	/// Walks rightward in ring order from the leftmost card, past cards at or left of the slot
	/// (within 0.01), and returns the first card to its right. For example, if the lowest card is 5
	/// and cards 5 to 12 are at or left of the slot, it returns 13.
	/// </summary>
	public int GetLeftMoveObject()
	{
		int cardNumber = currentLowestNum ;
		while(playerItemList[(cardNumber-1  + AINumber)%AINumber].transform.position.x < showPicturePos[0].x + 0.01f)
		{
			cardNumber ++;
		}
		// Folds cardNumber back into 1..31: 32 gives 1.
		return (cardNumber-1+2*AINumber)%AINumber+1;	
	}
	/// <summary>
	/// Mirrors the left search from the ring's right end. cardNumber starts at the card before the
	/// lowest one (0 stands for card 31) and steps down past cards at or right of the slot. For
	/// example, with lowest 1 it checks card 31, then 30, and returns the first card clearly left
	/// of the slot.
	/// </summary>
	public int GetRigntMoveObject()
	{
		int cardNumber = (AINumber + currentLowestNum-1)%AINumber ;
		while(playerItemList[(cardNumber-1+2*AINumber)%AINumber].transform.position.x > showPicturePos[0].x - 0.01f)
		{
			cardNumber --;
		}
		return (cardNumber-1+2*AINumber)%AINumber+1;
	}
	
	/*-------------------------------------------------------------
	get if touch in camera area.
	-------------------------------------------------------------*/
	public bool JudgeIfTouchInCamera(Vector3 pos)
	{
		// Converts setCam's normalized viewport rect to pixels and tests pos inclusively. For
		// example, a rect with x 0.1 and width 0.8 on a 1000 px screen accepts x from 100 to 900.
		Vector2 leftdown = new Vector2(setCam.rect.x * Screen.width,setCam.rect.y * Screen.height);
		Vector2 rightup = new Vector2((setCam.rect.x+setCam.rect.width)*Screen.width,
		                              (setCam.rect.y+setCam.rect.height)*Screen.height);
		return (pos.x>=leftdown.x && pos.x <= rightup.x && pos.y>=leftdown.y && pos.y <= rightup.y);
	}
	
	/*-------------------------------------------------------------
	set button interactive.
	-------------------------------------------------------------*/
	public void SetButtonEnable(bool enable)
	{
		// Only toggles inputEnable, which gates touch handling in Update.
		if(enable)
		{
			inputEnable = true;
		}
		else 
		{
			inputEnable = false;
		}
	}
	
}
