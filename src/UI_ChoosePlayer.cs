/*
 * A character selection screen that polls its buttons each frame. The gender buttons and the arrow
 * buttons pass their clicks on to UI_ChoosePlayerList, which shows the candidate list. Next writes
 * the gender and the chosen AI index to GameData and then opens the screen that fits the caller.
 * Show must run before the screen is used, because it sets the caller, the two screen references
 * and the default gender.
 */
using UnityEngine;

public class UI_ChoosePlayer : MonoInstance<UI_ChoosePlayer> 
{
	public UI_WorldTour uiWorldTour;
	public UI_Select_Player_Creator uiSelectPlayer;
	public UI_ChoosePlayerList uiChoosePlayerList;
	
	//在哪里调用选人界面，0为快速游戏的选人，1为世界旅行的选人
	public enum WhichCall
	{
		QuickPlay = 0, WorldTour = 1
	}
	/// <summary>
	/// Set only by Show; Next reads it to pick the following screen.
	/// </summary>
	WhichCall whichCall;
	//gui文件
	public MyButton btBack;
	public MyButton btFemale;
	public MyButton btMale;
	public MyButton btNext;
	//主角纹理
	public Texture[] males = new Texture[2];
	public Texture[] females = new Texture[2];
	//左右箭头
	public MyButton btLeft;
	public MyButton btRight;
	public GUITexture textureMale;
	public GUITexture textureFemale;
	
	/// <summary>
	/// Static and reset to true by each Show. Next saves it to GameData as 1 for true and -1 for
	/// false.
	/// </summary>
	public static bool showMale = true;
	
	// Update is called once per frame
	void Update () 
	{
		if(btBack.isClicked==true)
		{
			btBack.isClicked = false;
			//向上层隐藏
			Hide();
			uiWorldTour.uiCtrl.uiMainMenu.show();
		}
		// Escape does the same as Back, with no button state involved.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//向上层隐藏
			Hide();
			uiWorldTour.uiCtrl.uiMainMenu.show();
		}
		
		if(btFemale.isClicked==true)
		{
			showMale = false;
			
			uiChoosePlayerList.ShowFemale();
			
			// In both texture pairs, index 1 marks the selected gender and index 0 the unselected
			// one.
			textureMale.texture = males[0];
			textureFemale.texture = females[1];
			
			btFemale.isClicked = false;
		}
		if(btMale.isClicked==true)
		{
			showMale = true;
			
			uiChoosePlayerList.ShowMale();
			
			textureMale.texture = males[1];
			textureFemale.texture = females[0];          
			
			btMale.isClicked = false;
		}
		
		if(btNext.isClicked==true)
		{
			btNext.isClicked = false;
			
			//保存存进来的人物为男还是女
			if(showMale == true)
			{
				GameData.saveIsBoyPlaying(1);
			}
			else
			{
				GameData.saveIsBoyPlaying(-1);
			}
			
			GameData.saveHasChoosePlayer(1);
			//把选的AI存进去
			if(UI_ChoosePlayerList.choosePlayerNumber>=0)	//如果是在编辑选人，要存编辑人物的索引
			{
				GameData.saveChooseWhichPlayer(UI_ChoosePlayerList.AI_rand[UI_ChoosePlayerList.choosePlayerNumber]);
			}
			else	//如果选中人物，但是没编辑，要存选中的左边的人物
			{
				GameData.saveChooseWhichPlayer(UI_ChoosePlayerList.AI_rand[UI_ChoosePlayerList.currentLeftNumber-1]);
			}
			
			// With an unknown caller, no screen is opened, but this screen still hides.
			switch(whichCall)
			{
				case WhichCall.QuickPlay:
					uiSelectPlayer.Show();
					break;
				case WhichCall.WorldTour:
					uiWorldTour.uiChooseSet.Show();
					break;
				default:
					break;
			}
			
			Hide();
		}
		
		if(btLeft.isClicked==true)
		{
			btLeft.isClicked = false;
			
			// The left arrow passes MOVE_RIGHT and the right arrow passes MOVE_LEFT to the list.
			uiChoosePlayerList.ClickedNextTexture(UI_ChoosePlayerList.runObject.MOVE_RIGHT);
		}
		if(btRight.isClicked==true)
		{
			btRight.isClicked = false;
	
			uiChoosePlayerList.ClickedNextTexture(UI_ChoosePlayerList.runObject.MOVE_LEFT);
		}
	}
	
	public void Show(WhichCall currentCall, UI_WorldTour uiWorldTour1, UI_Select_Player_Creator uiSelectPlayer1)
	{
		uiWorldTour = uiWorldTour1;
		uiSelectPlayer = uiSelectPlayer1;
		showMale = true;
		whichCall = currentCall;
		gameObject.SetActiveRecursively(true);
		uiChoosePlayerList.Show();
		SetButtonEnable(true);
		textureMale.texture = males[1];
		textureFemale.texture = females[0];
	}
	
	/// <summary>
	/// Besides itself and the list, Hide hides the parent's UI_Choose_Player_Creator, found by type
	/// name; the parent must carry that component.
	/// </summary>
	public void Hide()
	{
		SetButtonEnable(false);
		uiChoosePlayerList.Hide();
		gameObject.SetActiveRecursively(false);
		(gameObject.transform.parent.gameObject.GetComponent("UI_Choose_Player_Creator") as UI_Choose_Player_Creator).hide();
	}
	
	/// <summary>
	/// Only the back, gender and next buttons are changed here; the arrow buttons keep whatever
	/// state they have.
	/// </summary>
	public void SetButtonEnable(bool enable)
	{
		if(enable == true)
		{
			btBack.button_state = MyButton.ButtonState.NORMAL;
			btFemale.button_state = MyButton.ButtonState.NORMAL;
			btMale.button_state = MyButton.ButtonState.NORMAL;
			btNext.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			btBack.button_state = MyButton.ButtonState.DISABLE;
			btFemale.button_state = MyButton.ButtonState.DISABLE;
			btMale.button_state = MyButton.ButtonState.DISABLE;
			btNext.button_state = MyButton.ButtonState.DISABLE;
		}
	}
	
}
