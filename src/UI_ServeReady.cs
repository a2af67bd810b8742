/*
 * Drives the ready screen that pairs the player with the current AI opponent. Show fills in both
 * faces and the AI name and marks the tour's save state as -1. Update polls the Ready and Back
 * buttons and Escape, and Hide tears the screen down. SaveCurrentMatchInfo writes the current
 * match, the opponent and all 16 pairings into GameData, both when the player backs out and
 * whenever the app pauses or resumes.
 */
using UnityEngine;

public class UI_ServeReady : MonoBehaviour {

	public UI_Control uiCtrl;

	public MyButton btReady;
	public MyButton btBack;

	public GUITexture TextureAI;
	public GUITexture TexturePlayer;
	public GUIText playerName;
	
	public UI_TourInfo uiTourInfo;
	
	public GameObject coin;
	public GameObject objectServe;
	
	public CoinRotate coinRotate;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(btReady.isClicked )
		{
			btReady.isClicked=false;
			// Ready works once per showing: the button stays disabled while the coin spins.
			SetButtonEnable(false);
			
			coinRotate.LetCoinRotate();//控制硬币旋转
		}
		if(btBack.isClicked || Input.GetKeyDown(KeyCode.Escape))
		{
			btBack.isClicked=false;
			//back to TourInfo
			
			//save
			SaveCurrentMatchInfo();
			
			uiTourInfo.Show();
			Hide();
		}
	}
	
	
	//---------- show ---------
	public void Show()
	{
		btReady.show();
		SetButtonEnable(true);
		gameObject.SetActiveRecursively(true);
		// Must follow the recursive activation, which would otherwise leave objectServe switched
		// on.
		objectServe.active = false;
		//save WorldTourSaveState
		GameData.saveWorldTourSaveState( GameData.readWorldTourMode(), -1 );
		
		//set picture
		int currentAINumber=GameData.readCurrentAINumber();
		int currentPlayer=GameData.readChooseWhichPlayer();
		
		if(GameData.readIsBoyPlaying())
		{
			// Face assets are numbered from 1, so index 0 loads file 1.
			TextureAI.texture=(Texture) Resources.Load(Store.manFaceDir+(currentAINumber+1).ToString() );
			playerName.text = AIPlayerInfo.AI_Man_Name[currentAINumber];//电脑的名字
			TexturePlayer.texture=(Texture) Resources.Load(Store.manFaceDir+(currentPlayer+1).ToString() );
		}
		else
		{
			TextureAI.texture=(Texture) Resources.Load(Store.girlFaceDir+(currentAINumber+1).ToString() );
			playerName.text = AIPlayerInfo.AI_Girl_Name[currentAINumber];//电脑的名字
			TexturePlayer.texture=(Texture) Resources.Load(Store.girlFaceDir+(currentPlayer+1).ToString() );
		}
		
		AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.Bottom_Left);
	}
	//--------------- hide ------------------
	public void Hide()
	{
		AndroidUnityInteract.hideFeatureView();
		
		coinRotate.Stop();
		btReady.hide();
		SetButtonEnable(false);
		
		gameObject.SetActiveRecursively(false);
	}
	//-------------------------- set Button Enable--------------
	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			btReady.button_state=MyButton.ButtonState.NORMAL;
		}
		else
		{
			btReady.button_state=MyButton.ButtonState.DISABLE;
		}
	}
	
	/// <summary>
	/// Called on both pause and resume, so the match info is written each time.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		GameData.Save();
		SaveCurrentMatchInfo();
	}
	
	public void SaveCurrentMatchInfo()
	{
		int currentMode=GameData.readWorldTourMode();
		
		// -1 is what Show stored; leaving through Back or a pause turns it into 0.
		if(GameData.readWorldTourSaveState(currentMode)==-1)
		{
			GameData.saveWorldTourSaveState(currentMode, 0 );
		}
		
		//save current_match
		if(GameRule.WorldTourMode[currentMode])
		{
			GameData.saveWorldTourSaveCurrentMatchNumber( currentMode, GameRule.WT1000CurrentMatch);
		}
		else
		{
			GameData.saveWorldTourSaveCurrentMatchNumber( currentMode, GameRule.GSCurrentMatch);
		}
		
		//save AI number
		GameData.saveWorldTourSaveAINumber( currentMode, UI_TourInfo.playerVsAI[0,1] );
		//save AI player list
		for(int i=0;i<16;i++)
		{
			// Flattens the 16 pairs into 32 slots: pair 3 fills slots 3 and 19.
			GameData.worldTourSaveAIPLayers[currentMode, i]=UI_TourInfo.playerVsAI[i,0];
			GameData.worldTourSaveAIPLayers[currentMode, i+16]=UI_TourInfo.playerVsAI[i,1];
		}
		GameData.saveWorldTourSaveAIPlayers(currentMode);
	}
}
