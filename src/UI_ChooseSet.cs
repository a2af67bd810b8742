/*
 * Drives the world-tour set chooser screen. Each frame it polls its buttons, forwarding arrow
 * clicks to UI_ChooseSetList; on Next it stores the chosen tour's game mode, prize split and
 * court, then opens the tour info. Button handling runs only while inputEnable is set by
 * SetButtonEnable, and Show and Hide toggle it along with the list and the screen's objects. A
 * rewarded-ad button, refreshed once a second, and the coin label, refreshed when the static
 * coinChange flag is raised, are handled outside that gate.
 */
using UnityEngine;

public class UI_ChooseSet : MonoInstance<UI_ChooseSet> 
{
	public UI_WorldTour uiWorldTour;
	public UI_Ranking uiRanking;
	public UI_ChooseSetList chooseSetList;
	public UI_Store_Creator uiStoreCreator;
	public MyButton btBack;
	public MyButton btLeft;
	public MyButton btNext;
	public MyButton btRight;
	public MyButton btStore;
    public MyButton btRank;
	public UI_BuyCoin_Creator uiBuyCoin;
	public MyButton btBuyCoin;
	public	GUIText coin;
    public static bool coinChange = false;

	private bool inputEnable;
	public GameObject ObjectButton;
	
	public MyButton btMovie;
	public GUITexture guiMovie;
	public Texture[] MovieTextures;
	
	private float LastUpdateTime;
	private float TimeUpdate = 1.0f;
	
	
	void Update () 
	{
		// Polls ad readiness once per second of real time, and only while the ad button group is
		// active.
		if((ObjectButton.active)&&(Time.realtimeSinceStartup-LastUpdateTime >= TimeUpdate))
		{
			LastUpdateTime = Time.realtimeSinceStartup;
			UpdateMovieState();	
		}
		
		// The ad button is read even when inputEnable is false; SetButtonEnable(false) disables it
		// instead.
		if(btMovie.isClicked == true)
		{
			btMovie.isClicked = false;
			
			AndroidUnityInteract.PlayUnityAds();
			
		}
		
		if(inputEnable)
		{
			if (btBuyCoin.isClicked)
			{
				btBuyCoin.isClicked =false;
				Hide();
				uiBuyCoin.Show(UI_buyCoin.WhichCall.UI_WORLD_TOUR_SET_CHOOSE);
				SetButtonEnable(false);
			}
			// Back and Escape go to the main menu once a player has been chosen, and otherwise
			// return to the world tour screen.
			if (btBack.isClicked)
			{
				btBack.isClicked = false;
				Hide();
                if(GameData.readHasChoosePlayer())
                    uiWorldTour.uiCtrl.uiMainMenu.show();
                else
				    uiWorldTour.Show();
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Hide();
                if(GameData.readHasChoosePlayer())
                    uiWorldTour.uiCtrl.uiMainMenu.show();
                else
				    uiWorldTour.Show();
			}
			if (btRank.isClicked)
			{
				btRank.isClicked = false;
				Hide();
				uiRanking.Show();			
			}
			// The left arrow runs the list with MOVE_RIGHT and the right arrow with MOVE_LEFT.
			if (btLeft.isClicked)
			{
				chooseSetList.ClickedNextTexture(UI_ChooseSetList.runObject.MOVE_RIGHT);
				btLeft.isClicked = false;
			}
			if (btNext.isClicked)
			{
				int tourSumCoin = 0;
				GameRule.GSCurrentMatch = 0;
				GameRule.WT1000CurrentMatch = 1;
				// Grand-slam split example: tourSumCoin 2560 pays 640, 320, 160, 80, 60 and 30
				// from champion down. Integer division drops any remainder.
				if(GameRule.WorldTourMode[GameData.readWorldTourMode()] == false)
				{
					GameRule.SaveGameMode(GameRule.GameMode.GRAND_SLIM);
					tourSumCoin = GameRule.WorldTourSumCoin[GameData.readWorldTourMode()];
					GameRule.coinGSChampionPlace = tourSumCoin / 4;
					GameRule.coinGSSecondPlace = tourSumCoin / 8;
					GameRule.coinGSFourPlace = tourSumCoin / 16;
					GameRule.coinGSEightPlace = tourSumCoin / 32;
					GameRule.coinGSSixteenPlace = 3*tourSumCoin/128;
					GameRule.coinGSThirtyTwoPlace = 3*tourSumCoin/256;
				}
				else if(GameRule.WorldTourMode[GameData.readWorldTourMode()] == true)
				{
					GameRule.SaveGameMode(GameRule.GameMode.WT_1000);
					tourSumCoin = GameRule.WorldTourSumCoin[GameData.readWorldTourMode()];
					// WT_1000 split example: 2400 pays 800, 400, 200, 100 and 50.
					GameRule.coinWTChampionPlace = tourSumCoin/3;
					GameRule.coinWTSecondPlace = tourSumCoin / 6;
					GameRule.coinWTFourPlace = tourSumCoin / 12;
					GameRule.coinWTEightPlace = tourSumCoin / 24;
					GameRule.coinWTSixteenPlace = tourSumCoin / 48;
				}
				GameData.saveWorldTourMode(GameData.readWorldTourMode());
				GameData.saveNumberOfCourt(GameRule.WorldTourGroud[GameData.readWorldTourMode()]);
				btNext.isClicked = false;
                //当选择好一个新的球员时,重新计算分数和积分!
                GameData.ScoresSystemRanking();
                // The before-match rank is the freshly computed one for the chosen player, and the
                // after-match rank starts equal to it.
                GameRule.playerBeforeMatchRanking = GameData.scoresRanking[GameData.readChooseWhichPlayer()];
                GameRule.playerAfterMatchRanking = GameRule.playerBeforeMatchRanking;
				uiWorldTour.uiTourInfo.Show();
				Hide();
			}
			if(btRight.isClicked)
			{
				chooseSetList.ClickedNextTexture(UI_ChooseSetList.runObject.MOVE_LEFT);
				btRight.isClicked = false;
			}
			if(btStore.isClicked)
			{
				btStore.isClicked = false;
				Hide();
				uiStoreCreator.Show(UI_Store_Creator.WhichCall.WORLDTOUR);
			}
		}
		// coinChange lets other screens request a coin label refresh on the next frame.
		if(coinChange)
		{
			coin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
			coinChange = false;
            if (AndroidUnityInteract.getAdFree()) //购买免广告时隐藏交叉推广按钮
            {
                AndroidUnityInteract.hideFeatureView();
            }
		}
	}
	
	private void addCoins()
	{
		coin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
	}
	
	/// <summary>
	/// SetButtonEnable runs again after chooseSetList.Show so the freshly built list is enabled
	/// too. When ads are not allowed, the ad group is deactivated, which also stops the
	/// once-a-second refresh.
	/// </summary>
	public void Show(UI_WorldTour uiWorldTour1, UI_Ranking uiRanking1, UI_Store_Creator uiStoreCreator1, UI_BuyCoin_Creator uiBuyCoin1)
	{
		uiWorldTour = uiWorldTour1;
		uiRanking = uiRanking1;
		uiStoreCreator = uiStoreCreator1;
		uiBuyCoin = uiBuyCoin1;
		coin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
		chooseSetList.Show();
		SetButtonEnable(true);
        if (AndroidUnityInteract.CanShowAdsVersion())
        {
            return;
        }
        else
        {
            ObjectButton.SetActiveRecursively(false);
        }
	}
	
	/// <summary>
	/// Relies on the parent object carrying a UI_Set_Creator component, whose hide is called last.
	/// </summary>
	public void Hide()
	{
		SetButtonEnable(false);
		chooseSetList.Hide();
		gameObject.SetActiveRecursively(false);
		(gameObject.transform.parent.gameObject.GetComponent("UI_Set_Creator") as UI_Set_Creator).hide();
	}
	
	/// <summary>
	/// Enabling leaves btMovie to UpdateMovieState, which enables it only when an ad is ready;
	/// disabling forces it off.
	/// </summary>
	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			inputEnable = true;
			coin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
			chooseSetList.SetButtonEnable(true);
			btBuyCoin.button_state = MyButton.ButtonState.NORMAL;
			btBack.button_state = MyButton.ButtonState.NORMAL;
			btLeft.button_state = MyButton.ButtonState.NORMAL;
			btNext.button_state = MyButton.ButtonState.NORMAL;
			btRight.button_state = MyButton.ButtonState.NORMAL;
			btStore.button_state = MyButton.ButtonState.NORMAL;
			
			
			UpdateMovieState();
		}
		else
		{
			inputEnable = false;
			chooseSetList.SetButtonEnable(false);
			btBuyCoin.button_state = MyButton.ButtonState.DISABLE;
			btBack.button_state = MyButton.ButtonState.DISABLE;
			btLeft.button_state = MyButton.ButtonState.DISABLE;
			btNext.button_state = MyButton.ButtonState.DISABLE;
			btRight.button_state = MyButton.ButtonState.DISABLE;
			btStore.button_state = MyButton.ButtonState.DISABLE;
			btMovie.button_state = MyButton.ButtonState.DISABLE;
		}
	}
	
	/// <summary>
	/// MovieTextures[0] marks an ad as ready, and [1] as not ready.
	/// </summary>
	private void UpdateMovieState()
	{	
		if(AndroidUnityInteract.IsUnityAdsReady())
		{
			guiMovie.texture = MovieTextures[0];
			btMovie.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			guiMovie.texture = MovieTextures[1];
			btMovie.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
