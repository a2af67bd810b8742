/*
 * Runs a horizontally looping carousel of 32 player cards, four of which sit in visible slots
 * starting at showPicturePos[0]. Show shuffles which portrait and name each card gets, builds the
 * cards, lays them out and records the slot positions. LateUpdate turns the first touch into a
 * drag, a decelerating fling after a fast swipe, or a tap that highlights the clicked card. Taps
 * and slow swipes snap at once through SetGrid; a fling also ends in SetGrid, which starts a
 * constant-speed run until the card nearest slot 0 lands exactly on it. MoveAll and
 * RecyleTheItemPositions keep the loop closed by shifting any card that passes ±distance by the
 * full loop width.
 */
using UnityEngine;

public class UI_ChoosePlayerList : MonoBehaviour
{
	public enum runObject
	{
		MOVE_LEFT,
		MOVE_RIGHT,
		NULL
	}
	
	/// <summary>
	/// PLAYERNUMBER and setNumber are both 32 and are used interchangeably as the card count; with
	/// xSpace 0.25 the loop is 32 * 0.25 = 8 units wide.
	/// </summary>
	public const int PLAYERNUMBER = 32;
	public const int showNumber = 4;
	public const int setNumber = 32;
    public UI_Control uiCtrl;
    public UI_ChoosePlayerItem setItemTemp;
    public Texture[] manTexture = new Texture[PLAYERNUMBER];
    public Texture[] girlTexture = new Texture[PLAYERNUMBER];
	public int loadTextureNum = 5;
	
	public UI_ChoosePlayerItem[] setItemList = new UI_ChoosePlayerItem[PLAYERNUMBER];
	private ChoosePlayerItem choosePlayerItem;
	public Camera setCam;
	/// <summary>
	/// Permutation of 0..31 filled by RandAI; card i shows portrait and name number AI_rand[i].
	/// Because it is static, every instance shares the latest shuffle.
	/// </summary>
	public static int[] AI_rand= new int[PLAYERNUMBER];
	/// <summary>
	/// 0-based index of the highlighted card; it is -1 until set, and InitPos and Init reset it to
	/// 0.
	/// </summary>
	public static int choosePlayerNumber = -1;
	
	[HideInInspector]
	public bool isChoosingWorldTour;
	public static bool hasInit = false;
	
	private float xSpace = 0.25f;
	/// <summary>
	/// Positions of the four visible slots, copied from the first four cards in Init; only slot 0
	/// is used as the alignment target.
	/// </summary>
	private Vector3[] showPicturePos = new Vector3[showNumber];
	/// <summary>
	/// Snap speed in units per second; its sign is set for each direction.
	/// </summary>
	private float runSlow = 0.6f;
	private Vector3 runspeed = Vector3.zero;
	private Vector3 accSpeed = Vector3.zero;
	/// <summary>
	/// Fling deceleration magnitude; LateUpdate flips its sign so it opposes the fling.
	/// </summary>
	private Vector3 acc = new Vector3(2.0f,0,0);
	/// <summary>
	/// The constant-speed snap is checked before the fling, so it takes precedence. SetGrid and
	/// ClickedNextTexture clear the fling when they start a snap, and a touch-begin clears both
	/// motions.
	/// </summary>
	private static bool beginUniformRunTrigger = false;
	public static bool beginAccRunTrigger = false;
	/// <summary>
	/// 1-based index of the card meant for slot 0, wrapped into 1..32.
	/// </summary>
	public static int currentLeftNumber = 1;
	/// <summary>
	/// 1-based index of the card furthest left, refreshed by SetMinLeftNum.
	/// </summary>
	private int currentLowestNum = 1;
    public static runObject currentRunObject = runObject.NULL;
    /// <summary>
    /// Must stay above half the loop width (8 / 2 = 4), or a wrapped card would wrap straight back;
    /// 5.1 past either side triggers a wrap of 8 units.
    /// </summary>
    private float distance = 5.1f;
	private Vector3 touchDeltaPosition = Vector3.zero;
	private Vector3 touchBeginPosition = Vector3.zero;
	private Vector3 touchEndPosition = Vector3.zero;
	private float accTime;
	private float accCurrentTime;
	private bool touchPictureArea;
	private float touchTime;
	
	void LateUpdate()
	{
		//触屏开始阶段
		if(Input.touchCount > 0)
		{
			// A touch that starts inside setCam's viewport begins a gesture. Any running motion
			// stops, and every card's click flag is cleared so a later tap reads only fresh
			// clicks.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if(JudgeIfTouchInCamera(Input.GetTouch(0).position))
				{
					touchBeginPosition = Input.GetTouch(0).position;
					touchPictureArea = true;
					touchTime = 0;
					beginAccRunTrigger = false;
					beginUniformRunTrigger = false;
					isChoosingWorldTour = true;
					for(int i=0;i<PLAYERNUMBER;i++)
						setItemList[i].btChoose.isClicked = false;
				}
			}
		}
		
		//触屏移动阶段
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved && touchPictureArea)
			{
				touchTime += Time.deltaTime;
				touchDeltaPosition.x = Input.GetTouch(0).deltaPosition.x / Screen.width;
				float tmpLength = Input.GetTouch(0).deltaPosition.magnitude/GlobalDefine.GetDPI(); //物理上滑动距离,不能一滑动就弹出!
				// The drag scrolls by the finger's horizontal travel as a fraction of screen
				// width, times 1.5. Moves under 0.006 after the DPI division are ignored as
				// jitter.
				if(tmpLength > 0.006f)
				{
					MoveAll(touchDeltaPosition.x * 1.5f,0,0);
				}
				if(tmpLength > 0.1f)
				{
					isChoosingWorldTour = false;
				}
			}
		}
		
		//触屏结束阶段判断选择图片滑动或弹回
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended && touchPictureArea)
			{
				touchTime += Time.deltaTime;
				touchEndPosition = Input.GetTouch(0).position;
				touchPictureArea = false;
				float touchDis = (touchEndPosition - touchBeginPosition).magnitude/GlobalDefine.GetDPI(); //滑动的绝对距离
				float ratioTouchDis = Mathf.Abs(touchEndPosition.x - touchBeginPosition.x)/Screen.width; //滑动的X的距离
				float ratioTouchSpeed = ratioTouchDis/touchTime; //滑动速度
				// A release within 0.1 of the start (DPI-scaled) is a tap. The last card by index
				// whose button reports a click becomes the selection, and then the strip snaps.
				if(touchDis < 0.1f)
				{
					if(isChoosingWorldTour)
					{
						for(int i=0;i<PLAYERNUMBER;i++)
						{
							if(setItemList[i].btChoose.isClicked)
							{
								choosePlayerNumber = i;
							}
						}
						if(choosePlayerNumber>=0)
						{
							ShowChoosed(choosePlayerNumber);
						}
					}
					SetGrid();
				}
				else
				{
                    // A swipe faster than one screen width per second flings. Example: half the
                    // screen in 0.25 s gives speed 2, so accSpeed = ±(0.3 + 2 / 5) = ±0.7 with acc
                    // 2 opposing it. The fling then lasts 0.7 / 2 = 0.35 s before SetGrid snaps.
                    if (ratioTouchSpeed > 1.0f)
                    {
                        accSpeed.x = (touchEndPosition.x - touchBeginPosition.x > 0) ?
                            (0.3f + ratioTouchSpeed / 5.0f) : (-(0.3f + ratioTouchSpeed / 5.0f));
                        if (accSpeed.x < 0)
                        {
                            acc.x = Mathf.Abs(acc.x); //物块移动的方向与加速度方向相反
                        }
                        else
                        {
                            acc.x = -Mathf.Abs(acc.x);
                        }
                        accTime = Mathf.Abs(accSpeed.x / acc.x); //用求解t = v/a公式求解 
                        accCurrentTime = 0;
                        beginAccRunTrigger = true;
                    }
                    else
                    {
                        SetGrid();
                    }
                }
			}
		}
		
		//匀速跑阶段
		if(beginUniformRunTrigger)
		{
			// Guards against currentLeftNumber below 1, which would index setItemList[-1].
			if(currentLeftNumber < 1)
			{
				return;
			}
			switch(currentRunObject)
			{
			case runObject.MOVE_LEFT:
				// Steps toward slot 0 until the next step would pass it. SetPlayerInRightPos then
				// lays the whole strip out exactly, which absorbs the partial final step instead
				// of overshooting.
				if(setItemList[currentLeftNumber-1].transform.position.x + runspeed.x*Time.deltaTime > showPicturePos[0].x)
				{
					MoveAll(runspeed.x*Time.deltaTime,0,0);
				}
				else //忽略非对齐带来的差值
				{
					SetPlayerInRightPos();
					beginUniformRunTrigger = false;
				}
				break;
			case runObject.MOVE_RIGHT:
				if(setItemList[currentLeftNumber-1].transform.position.x + runspeed.x*Time.deltaTime < showPicturePos[0].x)
				{
					MoveAll(runspeed.x*Time.deltaTime,0,0);
				}
				else
				{
					SetPlayerInRightPos();
					beginUniformRunTrigger = false;
				}
				break;
			default:
				break;
			}
		}
		else if(beginAccRunTrigger)
		{
			// Each frame the position advances with the current speed, and then the speed shrinks
			// by acc. The fling stops at accTime, when the speed has fallen to about zero, and
			// hands over to SetGrid.
			accCurrentTime += Time.deltaTime;
			if(accCurrentTime < accTime)
			{
				MoveAll(accSpeed.x * Time.deltaTime,0,0);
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
	/// Rebuilds every card position from the leftmost card so that card currentLeftNumber lands
	/// exactly on slot 0. Example: with leftmost card 30 and target 2, the offset is (2 + 32 - 30)
	/// % 32 = 4. Card 30 then starts 1.0 left of slot 0, and cards 31, 32, 1 and 2 follow at 0.25
	/// steps, putting card 2 on the slot.
	/// </summary>
	public void SetPlayerInRightPos() //匀速运动恰好到达位图对齐位置或触屏运动停靠在对齐位置调用
	{
		SetMinLeftNum();
		Vector3 tmpPos = showPicturePos[0];
		tmpPos.x = showPicturePos[0].x - (currentLeftNumber + setNumber - currentLowestNum) % PLAYERNUMBER * xSpace;
		for(int i = currentLowestNum - 1; i < currentLowestNum - 1 + setNumber; i++)
		{
			setItemList[(i + setNumber)%setNumber].transform.position =
				new Vector3( (tmpPos.x + (i - (currentLowestNum - 1)) * xSpace),tmpPos.y,tmpPos.z);
		}
	}
	
	/// <summary>
	/// Lays the cards out in index order from showPicturePos[0] as it stands at call time. Any card
	/// beyond distance moves to the left end of the loop, card 0 is highlighted and both indices
	/// reset.
	/// </summary>
	public void InitPos()
	{
		Vector3 tmpPos = showPicturePos[0];
		currentLeftNumber = 1;
		choosePlayerNumber = 0;
		for(int i = 0; i < setNumber; i++)
		{
			setItemList[i].transform.position =
				new Vector3( (tmpPos.x + xSpace * i),tmpPos.y,tmpPos.z);
			if(setItemList[i].transform.position.x > distance)
			{
				RecyleTheItemPositions(setItemList[i].transform,true);
			}
			if(i == 0)
			{
                setItemList[i].Choosed(true);
			}
			else
			{
                setItemList[i].Choosed(false);
			}
				
		}
		SetMinLeftNum();
		SetButtonDisable();
	}
	
	/// <summary>
	/// Linear scan for the smallest x; ties keep the lower index.
	/// </summary>
	public void SetMinLeftNum()
	{
		currentLowestNum = 1;
		float minPos = setItemList[0].transform.position.x;
		for(int i=1; i < setNumber; i++)
		{
			if(setItemList[i].transform.position.x < minPos)
			{
				currentLowestNum = i+1;
				minPos = setItemList[i].transform.position.x;
			}
		}
	}
	
	/// <summary>
	/// Show calls this after CreateSetItem, so the slot positions come from the first four cards as
	/// InitPos placed them.
	/// </summary>
	private void Init()
	{
		choosePlayerNumber = 0;
		beginUniformRunTrigger = false;
		beginAccRunTrigger = false;
		currentLeftNumber = 1;
		currentRunObject = runObject.NULL;
		touchPictureArea = false;
		for(int i = 0; i < setNumber && i < showNumber; i++)
		{
			showPicturePos[i] = setItemList[i].transform.position;
		}		
	}
	
	/// <summary>
	/// Enables only the four visible cards' buttons, starting at currentLeftNumber and wrapping.
	/// For currentLeftNumber 31 the enabled indices are 30, 31, 0 and 1.
	/// </summary>
	public void SetButtonDisable()
	{
		int startIndex = currentLeftNumber-1; 
		for(int i = 0; i < setNumber; i++)
		{
			setItemList[i].btChoose.button_state = MyButton.ButtonState.DISABLE;
		}
		for(int i = startIndex; i < startIndex + showNumber; i ++)
			setItemList[i%setNumber].btChoose.button_state = MyButton.ButtonState.NORMAL;
	}
	
	/// <summary>
	/// Picks the card nearest slot 0 as the target (ties keep the lower index) and starts the
	/// constant-speed snap toward it. The snap moves leftward when that card lies to the right of
	/// the slot.
	/// </summary>
	public void SetGrid()
	{
		float nearestDistance = Mathf.Abs(setItemList[0].transform.position.x - showPicturePos[0].x);
		currentLeftNumber = 1;
		for(int i = 1; i < PLAYERNUMBER; i++)
		{
			if( Mathf.Abs(setItemList[i].transform.position.x - showPicturePos[0].x) < nearestDistance)
			{
				nearestDistance = Mathf.Abs(setItemList[i].transform.position.x - showPicturePos[0].x);
				currentLeftNumber = i+1;
			}
		}
		if(setItemList[currentLeftNumber-1].transform.position.x > showPicturePos[0].x)
		{
			currentRunObject = runObject.MOVE_LEFT;
			runspeed.x = -runSlow;
		}	
		else
		{
			runspeed.x = runSlow;
			currentRunObject = runObject.MOVE_RIGHT;
		}
		beginUniformRunTrigger = true;
		beginAccRunTrigger = false;
		SetButtonDisable();
	}
	
	/// <summary>
	/// Arrow-button step. It is ignored while a snap runs; otherwise it retargets to the
	/// neighbouring card and starts the snap in the given direction.
	/// </summary>
	public void ClickedNextTexture(runObject runMode)
	{
		if(beginUniformRunTrigger) 
		{
			return;
		}
		switch(runMode)
		{
			case runObject.MOVE_LEFT:
			{
				currentLeftNumber = GetLeftMoveObject();
				runspeed = new Vector3(-runSlow,0,0);
				break;
			}
			case runObject.MOVE_RIGHT:
			{
				currentLeftNumber = GetRigntMoveObject();
				runspeed =new Vector3(runSlow,0,0);
				break;
			}
		}
		beginUniformRunTrigger = true;
		beginAccRunTrigger = false;
		currentRunObject = runMode;
		SetButtonDisable();
	}
	
	/// <summary>
	/// Walks right from the leftmost card, in index order, to the first card more than 0.01 right
	/// of slot 0, and returns it as a wrapped 1-based index.
	/// </summary>
	public int GetLeftMoveObject()
	{
		int cardNumber = currentLowestNum;
		while(setItemList[(cardNumber-1+ setNumber)% setNumber].transform.position.x < showPicturePos[0].x+0.01f)
		{
			cardNumber++;
		}
		return (cardNumber - 1 + 2*setNumber)% setNumber + 1; 
	}
	
	/// <summary>
	/// Starts at the card just before the leftmost in index order, and walks left to the first card
	/// more than 0.01 left of slot 0. Adding 2 * setNumber keeps the modulo non-negative as
	/// cardNumber falls below zero.
	/// </summary>
	public int GetRigntMoveObject()
	{
		int cardNumber = (setNumber + currentLowestNum - 1)% setNumber;
		while(setItemList[(cardNumber - 1 + 2*setNumber)% setNumber].transform.position.x > showPicturePos[0].x-0.01f)
		{
			cardNumber--;
		}
		return (cardNumber - 1 + 2*setNumber)% setNumber + 1; 
	}
	
	/// <summary>
	/// Reloads portraits straight from Resources for cards 1 to loadTextureNum and 30 to 32
	/// (1-based). Paths are the prefix plus the card number, not looked up through AI_rand. Assets
	/// no longer referenced are then freed.
	/// </summary>
	public void InitCurrentTexture(bool isBoy)
	{
		if(isBoy)
		{
			for(int i = 1; i <= loadTextureNum; i++)
			{
                setItemList[i-1].AIPhoto.texture = Resources.Load(Store.manFaceDir + i) as Texture;
			}
			for(int i = 30; i <= setNumber; i++)
			{
                setItemList[i-1].AIPhoto.texture = Resources.Load(Store.manFaceDir + i) as Texture;
			}
		}
		else
		{
			for(int i = 1; i <= loadTextureNum; i++)
			{
                setItemList[i-1].AIPhoto.texture = Resources.Load(Store.girlFaceDir + i) as Texture;
			}
			for(int i = 30; i <= setNumber; i++)
			{
                setItemList[i-1].AIPhoto.texture = Resources.Load(Store.girlFaceDir + i) as Texture;
			}
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Translating this object moves every card parented to it. Each card past ±distance then jumps
	/// 8 units to the opposite end.
	/// </summary>
	private void MoveAll(float dx, float dy, float dz)
	{
		transform.Translate(new Vector3(dx,dy,dz));
		for(int i = 0; i < setNumber; i++)
		{
			if(setItemList[i].transform.position.x > distance)
			{
				RecyleTheItemPositions(setItemList[i].transform,true);
			}
			else if(setItemList[i].transform.position.x < -distance)
			{
				RecyleTheItemPositions(setItemList[i].transform,false);
			}
		}
		// A wrap changes the leftmost card, which the arrow moves walk from.
		SetMinLeftNum();
	}
	
	private void RecyleTheItemPositions(Transform Item,bool toLeft)
	{
		// A destroyed or missing transform is skipped.
		if(Item)
		{
			if(toLeft)
			{
				Item.position = new Vector3(Item.position.x - xSpace * setNumber,Item.position.y,Item.position.z);
			}
			else
			{
				Item.position = new Vector3(Item.position.x + xSpace * setNumber,Item.position.y,Item.position.z);
			}
		}
	}
	
	private void ShowChoosed(int playerIndex)
	{
		for(int i = 0; i < setNumber; i++)
		{
			setItemList[i].Choosed(false);
		}
        setItemList[playerIndex].Choosed(true);
	}

	/// <summary>
	/// Converts setCam's normalized viewport rect to pixels and tests inclusive bounds. For
	/// example, rect x 0.1 and width 0.8 on a 1000-pixel-wide screen accept x from 100 to 900.
	/// </summary>
	public bool JudgeIfTouchInCamera(Vector3 pos)
	{
		Vector2 leftDown = new Vector2(setCam.rect.x * Screen.width,setCam.rect.y * Screen.height);
		Vector2 rightUp = new Vector2((setCam.rect.x + setCam.rect.width)*Screen.width,(setCam.rect.y+setCam.rect.height)*Screen.height);
		if(pos.x >= leftDown.x && pos.x <= rightUp.x && pos.y >= leftDown.y && pos.y <= rightUp.y)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Destroys the card objects; the array keeps the destroyed references until Show rebuilds
	/// them.
	/// </summary>
	private void DestroySetItem()
	{
		for(int i = 0; i < setNumber; i++)
		{
			Destroy(setItemList[i].gameObject);
		}
	}
	
	/// <summary>
	/// Each clone is offset 0.25 * i from the template's position and gets its portrait and name
	/// through AI_rand, so RandAI must run first. InitPos then lays the clones out again.
	/// </summary>
	private void CreateSetItem() 
	{
		bool isBoy = GameData.readIsBoyPlaying();
		for(int i = 0; i < setNumber; i++)
		{
			setItemList[i] = Instantiate(setItemTemp) as UI_ChoosePlayerItem;
			setItemList[i].transform.parent = gameObject.transform;
			setItemList[i].transform.position = new Vector3(setItemList[i].transform.position.x + xSpace * i,
				setItemList[i].transform.position.y,setItemList[i].transform.position.z);
			setItemList[i].btChoose.renderCamera = setCam;
			choosePlayerItem = setItemList[i].gameObject.GetComponent("ChoosePlayerItem") as ChoosePlayerItem;
			choosePlayerItem.renderCamera = setCam;
			choosePlayerItem.textureIndex = i;
			if(isBoy)
			{
				setItemList[i].AIPhoto.texture = manTexture[AI_rand[i]];
				setItemList[i].playerName.text = AIPlayerInfo.AI_Man_Name[AI_rand[i]];
			}
			else
			{
				setItemList[i].AIPhoto.texture = girlTexture[AI_rand[i]];
                setItemList[i].playerName.text = AIPlayerInfo.AI_Girl_Name[AI_rand[i]];
			}
		}
        InitPos();
	}
    
	
	public void ShowMale()
	{
		for(int i = 0; i < setNumber; i++)
		{
			setItemList[i].AIPhoto.texture = manTexture[AI_rand[i]];
            setItemList[i].playerName.text = AIPlayerInfo.AI_Man_Name[AI_rand[i]];
		}
        InitPos();
	}
	
	public void ShowFemale()
	{
		for(int i = 0; i < setNumber; i++)
		{
			setItemList[i].AIPhoto.texture = girlTexture[AI_rand[i]];
			setItemList[i].playerName.text = AIPlayerInfo.AI_Girl_Name[AI_rand[i]];
		}
        InitPos();
	}
	
	/// <summary>
	/// Order matters: the shuffle feeds CreateSetItem, and Init reads the created cards' positions.
	/// </summary>
	public void Show()
	{
		RandAI();
		CreateSetItem();
		Init();
	}

	public void Hide()
	{
		DestroySetItem();
	}
	
	/// <summary>
	/// Fisher–Yates shuffle of 0..31 into AI_rand. Each step picks one of the i + 1 values still in
	/// the pool and moves the pool's last value into the gap. The generator is seeded from the
	/// current tick count cast to int.
	/// </summary>
	private void RandAI()
	{
		int[] AI_init= new int[]{ 
			0,1,2,3,4,5,6,7,8,9,
			10,11,12,13,14,
			15,16,17,18,19,
			20,21,22,23,24,
			25,26,27,28,29,
			30,31};
		Random.seed = (int)(System.DateTime.Now.Ticks);
		for(int i = 31; i >= 0; i--)
		{
			int rand = Random.Range(0,i+1);
			AI_rand[i] = AI_init[rand];
			AI_init[rand] = AI_init[i];
		}
	}
}
