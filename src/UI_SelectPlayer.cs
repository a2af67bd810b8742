/*
 * Controls quick play's opponent selection screen around the SelectPlayerItemList carousel. Update
 * polls the buttons while input is enabled: the arrows start carousel runs, Next saves the centred
 * card's AI and opens ground selection, and Back, Escape and Store leave the screen. Show receives
 * the neighbouring screens and builds the cards, and Hide tears down the cards, the feature view
 * and the parent creator.
 */
using UnityEngine;

public class UI_SelectPlayer : MonoInstance<UI_SelectPlayer> {
	
	public UI_QuickPlay					uiQuickPlay;
	public UI_Store_Creator 			uiStoreCreator;
	public UI_BuyCoin_Creator			uiBuyCoin;
	public SelectPlayerItemList			uiSelectPlayerItemList;
	public MyButton						btBack;
	public MyButton						btChooseLeft;
	public MyButton						btChooseRight;
	public MyButton 					btNext;
	public MyButton 					btStore;
	public GameObject					guiVS;
	

	private  bool 						inputEnable = false;
	
	private  void Update () {
		
		if( inputEnable )
		{
			if( btNext.isClicked )
			{
				// The saved AI index belongs to card currentLeftNumber, which ClickedNextTexture
				// sets to the target before a run finishes.
				GameData.saveCurrentAIDressNumber( SelectPlayerItemList.AI_rand[SelectPlayerItemList.currentLeftNumber-1] );
				btNext.isClicked = false;
				uiQuickPlay.uiSelectGround.Show();
				Hide();
			}
			
			if(btChooseLeft.isClicked)
			{
				// The left arrow moves the cards right so the card left of the slot comes in; the
				// right arrow does the reverse.
				uiSelectPlayerItemList.ClickedNextTexture( SelectPlayerItemList.runObject.MOVE_RIGHT );
				btChooseLeft.isClicked = false;
			}
			
			if(btChooseRight.isClicked)
			{
				uiSelectPlayerItemList.ClickedNextTexture( SelectPlayerItemList.runObject.MOVE_LEFT );
				btChooseRight.isClicked = false;
			}
			
			if( btBack.isClicked )
			{
				Hide();
				btBack.isClicked = false;
				uiQuickPlay.backShow();
			}
			
			if( btStore.isClicked )
			{
				btStore.isClicked = false;
				Hide();
				uiStoreCreator.Show(UI_Store_Creator.WhichCall.QUICKPLAY_SELECT_PLAYER);
			}
			
			//pay keyback event
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Hide();
				uiQuickPlay.backShow();
			}
		}
	}
	
	/// <summary>
	/// The other screens are stored before input is enabled, since Update uses them.
	/// uiSelectPlayerItemList.Show reshuffles and rebuilds the 31 cards on each call.
	/// </summary>
	public void Show(UI_QuickPlay uiQuick,UI_Store_Creator uiStore,UI_BuyCoin_Creator uiBuy)
	{
		uiQuickPlay = uiQuick;
		uiStoreCreator = uiStore;
		uiBuyCoin = uiBuy;
		
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
		uiSelectPlayerItemList.Show();
		
		AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.MIDDLE_LONG);
	}
	
	/*-------------------------------------------------------------
	set button interactive.
	-------------------------------------------------------------*/
	public void SetButtonEnable(bool enable)
	{
		// Enables or disables the carousel's touch input together with this screen's own buttons.
		if(enable)
		{
			uiSelectPlayerItemList.SetButtonEnable(true);
			inputEnable = true;
			btStore.button_state = MyButton.ButtonState.NORMAL;
			btBack.button_state = MyButton.ButtonState.NORMAL;	
			btChooseLeft.button_state = MyButton.ButtonState.NORMAL;
			btChooseRight.button_state = MyButton.ButtonState.NORMAL;
			btNext.button_state = MyButton.ButtonState.NORMAL;
		}
		else 
		{
			inputEnable = false;
			uiSelectPlayerItemList.SetButtonEnable(false);
			btStore.button_state = MyButton.ButtonState.DISABLE;
			btBack.button_state = MyButton.ButtonState.DISABLE;	
			btChooseLeft.button_state = MyButton.ButtonState.DISABLE;
			btChooseRight.button_state = MyButton.ButtonState.DISABLE;
			btNext.button_state = MyButton.ButtonState.DISABLE;
		}
	}
	
	/// <summary>
	/// Destroys the cards first, then disables input, deactivates the object and hides the feature
	/// view. The parent object must carry a UI_Select_Player_Creator, whose hide is called last.
	/// </summary>
	private void Hide()
	{
		uiSelectPlayerItemList.Hide();
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
		
		AndroidUnityInteract.hideFeatureView();
		
		((UI_Select_Player_Creator) transform.parent.gameObject.GetComponent("UI_Select_Player_Creator") ).hide();
	}
}
