/*
 * A scrolling leaderboard. Show builds one row per rank from GameData arrays under a single
 * parent, and Hide destroys the rows. Update handles Back and Escape, drags the parent for touches
 * inside the ranking camera's viewport, and turns fast swipes into a decelerating fling. SetGrid
 * then springs the list back so row 0 and row 31 sit within firstScoresPosition and
 * endScoresPosition. The trigger flags and the static currentRunObject are the shared state that
 * chooses which motion runs each frame.
 */
using UnityEngine;

public class UI_Ranking : MonoBehaviour {

	public UI_Set_Creator uiChooseSet;
	public MyButton btBack;
	public RankingItem rankingItem;
	public GameObject objectRankingItemList;
	/// <summary>
	/// Index 0 is the top row and index 31 the bottom row. The scroll bounds in Update and SetGrid
	/// test these two.
	/// </summary>
	public RankingItem[] rankingItemList = new RankingItem[32];
	public Texture[] upDownTexture = new Texture[3];
	public enum runObject
	{
		MOVE_TOP,
		MOVE_DOWN,
		NULL,
	};

	/// <summary>
	/// This is static, so every UI_Ranking instance shares the spring-back direction.
	/// </summary>
	public static runObject currentRunObject = runObject.NULL;

	private float runSlow = 1.0f;
	private Vector3 runspeed = Vector3.zero;	
	/// <summary>
	/// Vertical gap between rows: row i is created at y = 0.0253 - 0.1293*i, so row 3 sits at
	/// -0.3626.
	/// </summary>
	public static float Dy=0.1293f; 
	
	public static Vector3 firstScoresPosition=new Vector3(0.0f, 0.0253f, 15.0f);
	public static Vector3 endScoresPosition=new Vector3(0.0f, -0.843f, 15.0f);
	/// <summary>
	/// Sets the range searched by GetTopMoveObject and GetDownMoveObject: 32 - 6 + 1 = 27.
	/// </summary>
	public static int showNumber=6;
	private Vector3 accSpeed =Vector3.zero;
	/// <summary>
	/// Only the magnitude 2 is kept; each fling resets its sign to oppose the motion.
	/// </summary>
	private Vector3 acc=new Vector3 (0.0f, 2.0f, 0.0f);
	
	public Vector3 ScoresPositionTemp=firstScoresPosition;
	
	public Camera rankingCam;
	
	private Vector3 touchBeginPosition=Vector3.zero;
	private Vector3 touchEndPosition=Vector3.zero;
	private Vector3 touchDeltaPosition=Vector3.zero;
	
	private float accTime;
	private float accCurrentTime;
	private bool touchPictureArea=false;
	private bool beginAccRunTrigger=false;
	private bool beginUniformRunTrigger=false;
	private float touchTime;

	void Start () {
		// Scrolling only ever translates this parent, so rows keep their spacing.
		objectRankingItemList.transform.position=Vector3 .zero;
	}


	void  Update () {
	
		if(btBack.isClicked)
		{
			btBack.isClicked = false;
			Hide();
			uiChooseSet.Show();
		}
		if (Input.GetKeyDown(KeyCode.Escape)){
			Hide();
			uiChooseSet.Show();
		}


		//judge if in the up and down menu
		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				// A touch starting inside the camera's viewport begins a drag and cancels any
				// fling or spring-back in progress.
				if(JudgeIfTouchInCamera(Input.GetTouch(0).position))
				{
					touchTime=0.0f;
					touchPictureArea=true;
					touchBeginPosition=Input.GetTouch(0).position;
					beginAccRunTrigger=false;
					beginUniformRunTrigger=false;
				}
			}

		}

		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Moved&&touchPictureArea)
			{
				touchTime+=Time.deltaTime;
				// The vertical drag is divided by screen width, not height, and applied at 1.5
				// times that.
				touchDeltaPosition.y=Input.GetTouch(0).deltaPosition.y/Screen.width;
				if(Mathf.Abs(touchDeltaPosition.y)>0)
				{

					if(touchDeltaPosition.y>0)
					{
						// Dragging up is allowed while row 31 is below the end position plus 0.15,
						// and dragging down while row 0 is above the top position minus 0.15. This
						// caps overscroll at about 0.15 plus one frame's step.
						if(rankingItemList[31].transform.position.y<endScoresPosition.y+0.15f)
						{
							moveAll(0.0f,1.5f*touchDeltaPosition.y,0.0f);
						}

					}
					else
					{
						if(rankingItemList[0].transform.position.y>firstScoresPosition.y-0.15f)
						{
							moveAll(0.0f,1.5f*touchDeltaPosition.y,0.0f);
						}
					}

				}
			}
		}

		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Ended&&touchPictureArea)
			{
				touchTime+=Time.deltaTime;
				touchPictureArea=false;
				touchEndPosition=Input.GetTouch(0).position;
				// Measured in screen heights per second over the whole touch: 600 px on a 1200 px
				// screen in 0.25 s gives 2.0. Above 1.0 a fling starts; otherwise the list only
				// springs back.
				float flingSpeed=Mathf.Abs(touchEndPosition.y-touchBeginPosition.y)/Screen.height/touchTime;
				if(flingSpeed>1.0f)
				{
					// Starting speed is 0.5 + flingSpeed/10 in the swipe's direction. With flingSpeed
					// 2 that is 0.6, and with a of 2 it stops after 0.3 s.
					accSpeed.y=(touchEndPosition.y-touchBeginPosition.y)>0?(0.5f+flingSpeed/10f):-(0.5f+flingSpeed/10f);
					// The deceleration points against the motion, and accTime is the time until
					// the speed reaches zero.
					if(accSpeed.y< 0.0f)
					{
						acc.y=Mathf.Abs(acc.y);
					}
					else
					{
						acc.y=-Mathf.Abs(acc.y);
					}
					accTime=Mathf.Abs(accSpeed.y/acc.y);
					accCurrentTime=0.0f;
					beginAccRunTrigger=true;
				}
				else
				{
					SetGrid();
				}
			}
		}

		// A spring-back in progress takes priority over a fling.
		if(beginUniformRunTrigger)
		{

			if(currentRunObject==runObject.MOVE_TOP)
			{
				// The list moves at runspeed until the next step would pass the bound. A final
				// exact step then lands row 0 on firstScoresPosition.y.
				if(rankingItemList[0].transform.position.y+runspeed.y*Time.deltaTime<firstScoresPosition.y)
				{
					moveAll(0.0f,runspeed.y*Time.deltaTime,0.0f);
				}
				else
				{
					moveAll(0.0f,firstScoresPosition.y-rankingItemList[0].transform.position.y,0.0f);
					beginUniformRunTrigger=false;
				}
			}
			else if(currentRunObject==runObject.MOVE_DOWN)
			{
				// Same as above, downward, until row 31 lands on endScoresPosition.y.
				if(rankingItemList[31].transform.position.y+runspeed.y*Time.deltaTime>endScoresPosition.y)
				{
					moveAll(0.0f,runspeed.y*Time.deltaTime,0.0f);
				}
				else
				{
					moveAll(0.0f,endScoresPosition.y-rankingItemList[31].transform.position.y,0.0f);
					beginUniformRunTrigger=false;
				}

			}
		}
		else if(beginAccRunTrigger)
		{
			accCurrentTime+=Time.deltaTime;
			if(accCurrentTime<accTime)
			{
				// A positive acc means the list is moving down. The fling stops and springs back
				// early once row 0 sinks 0.3 below its top slot, or when moving up, once row 31
				// rises 0.3 above its end slot.
				if(acc.y>0)
				{
					if(rankingItemList[0].transform.position.y>firstScoresPosition.y-0.3f)
					{
						moveAll(0.0f,accSpeed.y*Time.deltaTime,0.0f);	
					}
					else
					{
						beginAccRunTrigger=false;
						SetGrid();
					}

				}
				else
				{
					if(rankingItemList[31].transform.position.y<endScoresPosition.y+0.3f)
					{
						moveAll(0.0f,accSpeed.y*Time.deltaTime,0.0f);	
					}
					else
					{
						beginAccRunTrigger=false;
						SetGrid();
					}
				}
				// The speed is updated after this frame's move, so each frame uses the speed from
				// the start of the frame.
				accSpeed.y+=acc.y*Time.deltaTime;
			}
			else
			{
				// When the fling time runs out, SetGrid decides whether a spring-back is needed.
				SetGrid();
				beginAccRunTrigger=false;
			}
		}

	}

	/// <summary>
	/// If row 0 is below its top slot, the list springs up at runSlow; otherwise, if row 31 is
	/// above its end slot, it springs down. The top check wins when both are out, and nothing
	/// starts when both fit.
	/// </summary>
	private void SetGrid()
	{

		//top and End
		if(rankingItemList[0].transform.position.y<firstScoresPosition.y)
		{
			currentRunObject=runObject.MOVE_TOP;
			runspeed.y=runSlow;
			beginAccRunTrigger=false;
			beginUniformRunTrigger=true;
		}
		else if(rankingItemList[31].transform.position.y>endScoresPosition.y)
		{
			runspeed.y=-runSlow;
			currentRunObject=runObject.MOVE_DOWN;
			beginAccRunTrigger=false;
			beginUniformRunTrigger=true;
		}
	}

	public void moveAll(float dx,float dy,float dz)
	{
		objectRankingItemList.transform.Translate(new Vector3(dx,dy,dz));
	}

	public bool JudgeIfTouchInCamera(Vector3 pos)
	{
		// The camera rect is in viewport fractions, so it is scaled to pixels. For example, x 0.1
		// and width 0.8 on a 1000 px screen give 100..900, with both edges counted as inside.
		Vector2 startPoint=new Vector2(rankingCam.rect.x*Screen.width,rankingCam.rect.y*Screen.height);
		Vector2 endPoint=new Vector2((rankingCam.rect.x+rankingCam.rect.width)*Screen.width,
		(rankingCam.rect.y+rankingCam.rect.height)*Screen.height);
		if(pos.x>=startPoint.x&&pos.x<=endPoint.x&&pos.y>=startPoint.y&&pos.y<=endPoint.y)
		{
			return true;
		}
		else
		{
			return false;	
		}
	}

	private void CreateRankingItem()
	{
		// scoresRank[i] is used as the index of the player holding rank i, for looking up both
		// score and name.
		int[] scoresRank=GameData.readWorldRanking();
		int[] AIscores=GameData.readAICurrentScores();
		bool boyTrigger=GameData.readIsBoyPlaying();
		int[] rankingScoresTemp = GameData.readRankingScores() ;
		int[] scoresRankingBeforeTemp = GameData.readScoresRankingBefore() ;
		int currentPlayer=GameData.readChooseWhichPlayer();
		for(int i=0;i<GlobalDefine.AI_NUMBER;i++)
		{

			rankingItemList[i]=Instantiate(rankingItem) as RankingItem;
			rankingItemList[i].transform.parent=objectRankingItemList.transform;
			ScoresPositionTemp=firstScoresPosition;
			ScoresPositionTemp.y-=Dy*i;
			rankingItemList[i].transform.position=ScoresPositionTemp;
			rankingItemList[i].Ranking.text=(i+1).ToString();
			rankingItemList[i].scores.text=AIscores[scoresRank[i]].ToString();
	
			if(boyTrigger)
			{
				rankingItemList[i].name.text=AIPlayerInfo.AI_Man_Name[scoresRank[i]];
			}
			else
			{
				rankingItemList[i].name.text=AIPlayerInfo.AI_Girl_Name[scoresRank[i]];
			}
			// The current player's row is labelled "You" instead of a name.
			if(scoresRank[i]==currentPlayer)
			{
				rankingItemList[i].name.text="You";
				rankingItemList[i].ShowPlayer();
			}
			else
			{
				rankingItemList[i].ShowAI();
			}
		}
		for(int i=0;i<GlobalDefine.AI_NUMBER;i++)
		{
		
			// rankingScoresTemp[i] is used as a 1-based rank, so rank 5 updates row index 4. A
			// larger earlier rank number selects texture 0, an equal one texture 1 and a smaller
			// one texture 2.
			if(scoresRankingBeforeTemp[i]>rankingScoresTemp[i])
			{
				rankingItemList[rankingScoresTemp[i]-1].upDown.texture=upDownTexture[0];
			}
			else if(scoresRankingBeforeTemp[i]==rankingScoresTemp[i])
			{
				rankingItemList[rankingScoresTemp[i]-1].upDown.texture=upDownTexture[1];
			}
			else
			{
				rankingItemList[rankingScoresTemp[i]-1].upDown.texture=upDownTexture[2];
			}
		}
	}

	private void DestroyRankingItem()
	{
		for(int i=0;i<GlobalDefine.AI_NUMBER;i++)
		{
			Destroy(rankingItemList[i].gameObject);
		}
	}


	/// <summary>
	/// Rows are destroyed here so that the next Show rebuilds them from current data.
	/// </summary>
	public void Hide()
	{
		SetButtonEnable(false);
		DestroyRankingItem();
		gameObject.SetActiveRecursively(false);
	}

	public void Show()
	{
		SetButtonEnable(true);
		gameObject.SetActiveRecursively(true);
		CreateRankingItem();	
	}

	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			btBack.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			btBack.button_state = MyButton.ButtonState.DISABLE;
		}
	}

	/// <summary>
	/// Returns the 1-based index of the first row not above the top slot less 0.01, clamped to
	/// 1..27. For example, if rows 0-2 are above it, the result is 4.
	/// </summary>
	public int GetTopMoveObject()
	{
		int k=1;
		while(k<=32-showNumber+1)
		{

			if(rankingItemList[k-1].transform.position.y>firstScoresPosition.y-0.01f)
			{
				k++;
			}
			else
			{
				break;
			}
		}
		int temp=k;
		if(temp<1)
			temp=1;
		if(temp>32-showNumber+1)
			temp=32-showNumber+1;
		return temp;
	}

	/// <summary>
	/// Searches from 27 down for a row at or above the top slot plus 0.01 and returns its 1-based
	/// index, or 1 if none is found.
	/// </summary>
	public int GetDownMoveObject()
	{
		int k=1;
		k=32-showNumber+1;

		while(k>=1)
		{

			if(rankingItemList[k-1].transform.position.y<firstScoresPosition.y+0.01f)
			{
				k--;
			}
			else
			{
				break;
			}
		}
		if(k<1)
			k=1;
		return k;
	}
}
