/*
 * Runs a horizontally scrolling picker of SETNUMBER cards, with four visible at a time, and turns
 * a tap on an unlocked card into a saved tour choice. Show builds the cards under this object and
 * records the four fixed slot positions. Init then derives currentLeftNumber, the 1-based number
 * of the card on slot 0, and SetButtonEnable turns touch handling on or off. LateUpdate drags the
 * parent with the finger and starts a slowing fling on a fast release; otherwise SetGrid picks the
 * card nearest slot 0 and starts a steady glide, which SetGroundInRightPos ends with an exact
 * snap. currentLeftNumber, the run triggers and currentRunObject are static, so every instance
 * shares them.
 */
using UnityEngine;
using System.Collections;

public class UI_ChooseSetList : MonoBehaviour
{

	public const int SETNUMBER = 14;
	public const int showNumber = 4;
	public const int setNumber = 14;
	/// <summary>
	/// Filled by CreateSetItem with one clone of setItemTemp per tour; array index i is tour i,
	/// while currentLeftNumber counts from 1.
	/// </summary>
	public UI_ChooseSetItem[] setItemList = new UI_ChooseSetItem[SETNUMBER];
	/// <summary>
	/// Gap in world units between neighbouring cards; the layout, the slot-0 number in Init and the
	/// snap in SetGroundInRightPos all assume this one spacing.
	/// </summary>
	float xSpace = 0.25f;
	public Texture[] ground = new Texture[SETNUMBER];
	public Texture[] cup = new Texture[2];
	public Texture[] winCup = new Texture[2];
	public UI_ChooseSet uiChooseSet;
	public UI_ChooseSetItem setItemTemp;
	public Color32 normalColor = new Color32(128,128,128,128);
	public Color32 choosedColor = new Color32(75,75,75,128);
	public Camera setCam;
	public int chooseWorldTourNumber;
	public bool isChoosingWorldTour;

	/// <summary>
	/// Must stay between 1 and setNumber-showNumber+1 (11) so that SetButtonDisable's window of
	/// four stays inside setItemList.
	/// </summary>
	public static int currentLeftNumber = 1;
	/// <summary>
	/// World positions of the four visible slots, captured once in CreateSetItem; MoveAll moves the
	/// parent, so these stay fixed as marks while the cards slide past.
	/// </summary>
	Vector3[] showPicturePos = new Vector3[showNumber];
	/// <summary>
	/// Glide speed in world units per second for SetGrid and ClickedNextTexture; a card 0.1 off
	/// slot 0 arrives in about 0.17 s.
	/// </summary>
	float runSlow = 0.6f;
	Vector3 runspeed = Vector3.zero;
	Vector3 accSpeed = Vector3.zero;
	/// <summary>
	/// Magnitude of the fling slowdown; LateUpdate flips its sign on each fling so it always
	/// opposes accSpeed.
	/// </summary>
	Vector3 acc = new Vector3(2,0,0);
	float accTime;
	float accCurrentTime;
	Vector3 touchDeltaPosition = Vector3.zero;
	Vector3 touchBeginPosition = Vector3.zero;
	Vector3 touchEndPosition = Vector3.zero;
	
	static bool beginUniformRunTrigger = false;
	public static bool hasInit = false;
	
	
	public static bool beginAccRunTrigger = false;
	public static runObject currentRunObject = runObject.NULL;
	public static float betweenTwoPictureLength;
	
	bool touchPictureArea = false;
	float touchTime = 0;
	
	bool inputEnable = false;
	void LateUpdate()
	{
		if(inputEnable)
		{
				if(Input.touchCount>0)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						// Only touches inside setCam's viewport start a drag or a tap; the later
						// phases are ignored unless this set touchPictureArea.
						if(JudgeIfTouchInCamera(Input.GetTouch(0).position))
						{
							touchBeginPosition = Input.GetTouch(0).position;
							touchPictureArea = true;
							touchTime = 0;
							// A new touch cancels any glide or fling and counts as a tap until it
							// moves too far.
							beginAccRunTrigger = false;
							beginUniformRunTrigger = false;
							isChoosingWorldTour = true;
							chooseWorldTourNumber = -1;
							
							for(int i=0; i<setNumber; i++)
							{
								setItemList[i].btChoose.isClicked = false;
							}
							
							// Preselects the visible card under the finger, skipping any card
							// whose lock value is not negative.
							for(int i=currentLeftNumber; i <= setNumber && i < currentLeftNumber + showNumber; i++)
							{
								if(setItemList[i-1].btChoose.isTouchEnter == true && GameData.worldTourLock[i-1] < 0)
								{
									chooseWorldTourNumber = i - 1;
								}
							}
						}
						
					}
				}
				
				
				if(Input.touchCount>0)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						if(touchPictureArea == true)
						{
							touchTime += Time.deltaTime;
							// Horizontal movement as a fraction of screen width; moves under 0.6%
							// of the width are ignored.
							touchDeltaPosition.x = Input.GetTouch(0).deltaPosition.x / Screen.width;
							float normDelt;
							// The per-frame movement is divided by GlobalDefine.GetDPI(); once a
							// single frame exceeds 0.1, the touch is a drag and no card is chosen
							// on release.
							normDelt = Input.GetTouch(0).deltaPosition.magnitude / GlobalDefine.GetDPI();
							
							if(Mathf.Abs(touchDeltaPosition.x) > 6.0f / 1000.0f)
							{
								if(touchDeltaPosition.x > 0)
								{
									// A right drag is allowed only while card 0 is left of slot 1,
									// and a left drag only while the last card is right of slot 2,
									// so roughly one slot at most can be empty at either end.
									if(setItemList[0].transform.position.x < showPicturePos[1].x)
									{
										MoveAll(touchDeltaPosition.x * 1.5f,0,0);
									}
									
									
								}
								else
								{
									if(setItemList[setNumber-1].transform.position.x > showPicturePos[showNumber-2].x)
									{
										MoveAll(touchDeltaPosition.x * 1.5f,0,0);
									}
								}
								
							}
							
							
							if(normDelt > 0.1f)//100/1000
							{
								isChoosingWorldTour = false;
							}
						}					
					}
				}
				
				
				if(Input.touchCount>0)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						if(touchPictureArea == true)
						{
							touchTime += Time.deltaTime;
							touchEndPosition = Input.GetTouch(0).position;
							touchPictureArea = false;
							float CompareToClickLength;
							// Total travel on the same GetDPI scale; anything under 0.1 counts as
							// a tap.
							CompareToClickLength = (touchEndPosition - touchBeginPosition).magnitude / GlobalDefine.GetDPI();
							
							float touchDistance = Mathf.Abs(touchEndPosition.x - touchBeginPosition.x) / Screen.width;
							
							// Screen widths per second; touchTime holds only the Moved frames plus
							// this final frame.
							float runSpeed = touchDistance / touchTime;
							
							
							
							// For a tap, snap to the grid; if the finger never passed the drag
							// threshold, choose the clicked card, while a clicked locked card
							// calls AndroidUnityInteract.showUnlockSets instead.
							if(CompareToClickLength < 0.1f)
							{
								SetGrid();
								if(isChoosingWorldTour == true)
								{
									for (int j = 0; j < 14; j++) 
									{
										if(setItemList[j].btChoose.isClicked == true)
										{
											if(GameData.readWorldTourLock()[j] < 0)
											{
												chooseWorldTourNumber = j;
											}
											else
											{
												AndroidUnityInteract.showUnlockSets();
											}
										}
									}
									
									// -1 means no unlocked card was pressed; otherwise the choice
									// is saved with its court and highlighted, and BeginMatch
									// presses the next button half a second later.
									if( chooseWorldTourNumber != -1)
									{
										
										GameData.saveWorldTourMode(chooseWorldTourNumber);
										GameData.saveNumberOfCourt(GameRule.WorldTourGroud[chooseWorldTourNumber]);
										ShowChoosed(chooseWorldTourNumber);

										StartCoroutine(BeginMatch(0.5f));
									}
								}
							}
							else if(runSpeed > 1.0f )
							{
								// For example, runSpeed 2 gives a start speed of 0.7 + 0.4 = 1.1
								// toward the drag side; with acc 2 the fling stops after accTime =
								// 0.55 s.
								accSpeed.x = (touchEndPosition.x - touchBeginPosition.x) > 0 ? (0.7f+runSpeed/5f) : -(0.7f+runSpeed/5f);
								if(accSpeed.x < 0)
								{
									acc.x = Mathf.Abs(acc.x);
								}
								else
								{
									acc.x = -Mathf.Abs(acc.x);
								}
								accTime = Mathf.Abs(accSpeed.x / acc.x);
								accCurrentTime = 0;
								beginAccRunTrigger = true;
							}
							else
							{
								// A slow release settles onto the nearest card.
								SetGrid();
							}
						}					
					}
				}
		}
		// Glides and flings keep running while input is disabled, so ClickedNextTexture and
		// SetGrid still animate.
		if(beginUniformRunTrigger)
		{
			if(currentLeftNumber < 1)
			{
				return;
			}
			
			switch (currentRunObject) {
			case runObject.MOVE_LEFT:
				// When the next step would pass slot 0, the cards are snapped instead, so the lead
				// card lands exactly on it.
				if(setItemList[currentLeftNumber - 1].transform.position.x + runspeed.x * Time.deltaTime  > showPicturePos[0].x)
				{
					
					MoveAll(runspeed.x * Time.deltaTime,0,0);
				}
				else
				{
					
					SetGroundInRightPos();
					beginUniformRunTrigger = false;
				}
				break;
			case runObject.MOVE_RIGHT:
				if(setItemList[currentLeftNumber - 1].transform.position.x + runspeed.x * Time.deltaTime < showPicturePos[0].x)
				{
			
					MoveAll(runspeed.x * Time.deltaTime,0,0);
				}
				else
				{
				
					SetGroundInRightPos();
					beginUniformRunTrigger = false;
				}
				break;
			default:
				break;
			}
		}
		else if(beginAccRunTrigger)
		{
			accCurrentTime += Time.deltaTime;
			if(accCurrentTime < accTime)
			{
				// A positive acc means the list is flying left, so it stops when the last card
				// reaches slot 2; otherwise it stops when card 0 reaches slot 1, and SetGrid then
				// settles it.
				if(acc.x > 0)
				{
					if(setItemList[setNumber-1].transform.position.x > showPicturePos[showNumber-2].x)
					{
						MoveAll(accSpeed.x * Time.deltaTime,0,0);
					}
					else
					{
						beginAccRunTrigger = false;
						SetGrid();
					}
				}
				else
				{
					if(setItemList[0].transform.position.x < showPicturePos[1].x)
					{
						MoveAll(accSpeed.x * Time.deltaTime,0,0);
					}
					else
					{
						beginAccRunTrigger = false;
						SetGrid();
					}
				}
				accSpeed.x += acc.x * Time.deltaTime;
			}
			else
			{
				// Once the fling time is used up, SetGrid settles the list and clears
				// beginAccRunTrigger.
				SetGrid();
			}
		}
		

	
	}
	IEnumerator BeginMatch(float waitTime)
	{

		yield return new WaitForSeconds(waitTime);
		uiChooseSet.btNext.isClicked = true;
	}
	
	
	/// <summary>
	/// Sets each card's world position directly without moving the parent; with currentLeftNumber
	/// 3, index 2 sits on slot 0 and index 0 at slot0.x - 0.5.
	/// </summary>
	public void SetGroundInRightPos()
	{
		for(int i=0; i<setNumber; i++)
		{
			
			setItemList[i].transform.position = new Vector3(
				showPicturePos[0].x + ( i + 1 - currentLeftNumber) * xSpace, 
				showPicturePos[0].y, 
				showPicturePos[0].z);
		}
	}
	
	void Init()
	{
		beginUniformRunTrigger = false;
		
		
		beginAccRunTrigger = false;
		
		// The card on slot 0 leads the window CreateSetItem laid out, as in SetGroundInRightPos.
		currentLeftNumber = (int)((showPicturePos[0].x - setItemList[0].transform.position.x) / xSpace + 0.5f) + 1;
		
		currentRunObject = runObject.NULL;
		
		touchPictureArea = false;
		
		
		SetButtonDisable();
	}
	
	/// <summary>
	/// Disables every card, then enables the four starting at index currentLeftNumber - 1.
	/// </summary>
	public void SetButtonDisable()
	{
		int minBountLowIndex = currentLeftNumber -1 ;
		
		for(int i = 0; i < setNumber; i ++)
		{ 
			setItemList[i].btChoose.button_state = MyButton.ButtonState.DISABLE;
		}
		for( int i = minBountLowIndex ; i< minBountLowIndex + showNumber ; i++)
		{
			setItemList[i].btChoose.button_state = MyButton.ButtonState.NORMAL;
		}
		
	}
	
	
	/// <summary>
	/// Scans indices 0 to 10 for the card nearest slot 0; even spacing makes the distances fall and
	/// then rise, so the scan stops at the first rise. For example, index 3 at slot0.x + 0.1 gives
	/// currentLeftNumber 4 and a leftward glide.
	/// </summary>
	public void SetGrid()
	{
		float nearlestDis = UnityEngine.Mathf.Abs(setItemList[0].transform.position.x - showPicturePos[0].x);
		currentLeftNumber = 1;
		for(int i=1;i<setNumber-showNumber+1;i++)
		{
			if(UnityEngine.Mathf.Abs(setItemList[i].transform.position.x - showPicturePos[0].x) < nearlestDis)
			{
				nearlestDis = UnityEngine.Mathf.Abs(setItemList[i].transform.position.x - showPicturePos[0].x);
				currentLeftNumber = i+1;
			}
			else
			{
				break;
			}
		}
		
		
		
		if(setItemList[currentLeftNumber - 1].transform.position.x > showPicturePos[0].x)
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
	/// Steps one card toward runMode; the target comes from where the cards are, not from
	/// currentLeftNumber, and at either end it equals currentLeftNumber, so nothing starts.
	/// </summary>
	public void ClickedNextTexture(runObject runMode)
	{

		int normStop = 0;
		
		

		switch (runMode) {
		case runObject.MOVE_LEFT:
			normStop = GetLeftMoveObject();
			if(currentLeftNumber != normStop)
			{
				runspeed = new Vector3(-runSlow,0,0);
			}
			break;
		case runObject.MOVE_RIGHT:
			normStop = GetRigntMoveObject();
			if(currentLeftNumber != normStop)
			{
				runspeed = new Vector3(runSlow,0,0);
			}
			break;
		default:
			break;
		}
		if(normStop != currentLeftNumber)
		{
			currentLeftNumber = normStop;
			beginUniformRunTrigger = true;		
			beginAccRunTrigger = false;
			currentRunObject = runMode;
		}
		
		SetButtonDisable();
		

	}
	
	/// <summary>
	/// Returns the 1-based number of the first card at least 0.01 right of slot 0, capped at 11;
	/// with number 3 on slot 0 it returns 4.
	/// </summary>
	public int GetLeftMoveObject()
	{
		int leftNumber = 1;
		while(leftNumber <= setNumber-showNumber+1 && setItemList[leftNumber-1].transform.position.x < showPicturePos[0].x + 0.01f)
		{
			leftNumber ++;
		}

		int returnLeftNumber = leftNumber;
		if(returnLeftNumber < 1)
		{
			returnLeftNumber = 1;
		}
		if(returnLeftNumber > setNumber-showNumber+1)
		{
			returnLeftNumber = setNumber-showNumber+1;
		}
		return returnLeftNumber;
	}
	/// <summary>
	/// Scans down from 11 for the last card at least 0.01 left of slot 0, floored at 1; with number
	/// 3 on slot 0 it returns 2.
	/// </summary>
	public int GetRigntMoveObject()
	{
		
		int leftNumber = setNumber-showNumber+1;
		while(leftNumber >= 1 && setItemList[leftNumber-1].transform.position.x > showPicturePos[0].x - 0.01f)
		{
			leftNumber --;
		}
		
		
		int returnLeftNumber = leftNumber;
		if(returnLeftNumber < 1)
		{
			returnLeftNumber = 1;
		}
		return returnLeftNumber;
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Translates the parent, so all cards move together and showPicturePos stays put.
	/// </summary>
	void MoveAll(float dx,float dy,float dz)
	{
		transform.Translate(new Vector3(dx,dy,dz));
	}
	
	
	public bool JudgeIfTouchInCamera(Vector3 pos)
	{
		// Converts setCam's normalized viewport rect to pixels; touch positions share its
		// bottom-left origin, and the test includes the edges.
		Vector2 cameraPos = new Vector2(setCam.rect.x * Screen.width, setCam.rect.y * Screen.height);
		Vector2 cameraPosSecond = new Vector2((setCam.rect.x + setCam.rect.width) * Screen.width, 
		                                      (setCam.rect.y + setCam.rect.height) * Screen.height);
		
		return (pos.x >= cameraPos.x  && pos.x <= cameraPosSecond.x && pos.y >= cameraPos.y && pos.y <= cameraPosSecond.y);
	}
	
	
	void CreateSetItem()
	{
		int[] loadWorldTourLock = GameData.readWorldTourLock();
		
		int[] loadWorldTourWinChampion = GameData.readWorldTourWinChampion();
		
		int mode = GameData.readWorldTourMode();

		// A saved mode with a positive lock value falls back to tour 0 and is saved again.
		if(loadWorldTourLock[mode] > 0)
		{
			mode = 0;
			GameData.saveWorldTourMode(0);
		}
		
		// Index of the card placed at the template position: mode 7 gives 7, mode 12 is capped to
		// 10, and any mode below 4 gives 0.
		int showBeginIndex = mode;
		if(showBeginIndex > setNumber - showNumber)
		{
			showBeginIndex = setNumber - showNumber;
		}
		if(showBeginIndex < showNumber)
		{
			showBeginIndex = 0;
		}
		
		
		
		for (int i = 0; i < SETNUMBER; i++) 
		{
			setItemList[i] = Instantiate(setItemTemp) as UI_ChooseSetItem;
			setItemList[i].transform.parent = this.gameObject.transform;
			// Offsets each clone from the template by its distance from showBeginIndex, so that
			// card lands where the template sits.
			setItemList[i].transform.position = new Vector3(
				setItemList[i].transform.position.x + xSpace*(i-showBeginIndex),
				setItemList[i].transform.position.y,
				setItemList[i].transform.position.z);
			
			setItemList[i].btChoose.renderCamera = setCam;
			setItemList[i].prizeCost.text = i.ToString();
			
			
			((UIHideSwitcher)(setItemList[i].gameObject.GetComponent("UIHideSwitcher"))).renderCamera = setCam;
			setItemList[i].textureGround.texture = ground[i];
			
			setItemList[i].prizeCost.text = "Cost: " + GameRule.GetCoinString(GameRule.WorldTourBuyIn[i]);
			
			// Uses cup art index 1 for tours flagged in GameRule.WorldTourMode and 0 otherwise,
			// with the win version whenever the champion entry is not -1.
			if(GameRule.WorldTourMode[i] == true)
			{
				if(loadWorldTourWinChampion[i] == -1)
				{
					setItemList[i].textureLeftTopCup.texture = cup[1];
				}
				else
				{
					setItemList[i].textureLeftTopCup.texture = winCup[1];
				}
			}
			else
			{
				if(loadWorldTourWinChampion[i] == -1)
				{
					setItemList[i].textureLeftTopCup.texture = cup[0];
				}
				else
				{
					setItemList[i].textureLeftTopCup.texture = winCup[0];
				}
			}
			// Only a lock value of exactly 1 shows the lock.
			if(loadWorldTourLock[i] == 1)
			{
				setItemList[i].SetButtonLock(true);
			}
			else
			{
				setItemList[i].SetButtonLock(false);
			}
			
			if(mode == i)
			{
				setItemList[i].Choosed(true);
			}
			else
			{
				setItemList[i].Choosed(false);
			}
		
			setItemList[i].gameName_Top.text = GameRule.WorldTourNameFirstPart[i];
			setItemList[i].gameName_Down.text = GameRule.WorldTourNameSecondPart[i];
			
			
		}
		
		// showBeginIndex is at most 10, so all four slot positions are filled.
		for (int i = showBeginIndex; i < setNumber && i < showBeginIndex + showNumber; i++) {
			showPicturePos[i-showBeginIndex] = setItemList[i].transform.position;
		}
	}
	
	void ShowChoosed(int chooseWorldTourNumber)
	{
		for (int index = 0; index < SETNUMBER; index++) 
		{
			setItemList[index].Choosed(false);
		}
		
		setItemList[chooseWorldTourNumber].Choosed(true);
	}
	
	
	void DestroySetItem()
	{
		for(int i=0;i<SETNUMBER;i++)
		{
			Destroy(setItemList[i].gameObject);
		}
		// After the cards are freed, unloads assets no longer referenced and forces a collection.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public void Show()
	{
		// The cards must exist before Init reads card 0 and the slot positions.
		CreateSetItem();
		Init();
	}
	
	public void Hide()
	{
		DestroySetItem();
	}
	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			inputEnable = true;
		}
		else
		{
			inputEnable = false;
		}
	}
	
	
	public enum runObject
	{
		MOVE_LEFT,
		MOVE_RIGHT,
		NULL
	}
	
}
