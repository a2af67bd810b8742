/*
 * Opens the quick-play flow: Show activates this object and the wide-top background, then opens a
 * sub-screen; backShow returns to the main menu.
 */
using UnityEngine;

public class UI_QuickPlay : MonoBehaviour {
	
	//parent ui
	public UI_Select_Player_Creator uiSelectPlayer;
	public UI_SelectGround			uiSelectGround;
	public UI_Choose_Player_Creator uiChoosePlayer;
	public UI_Background 			uiBackground;
	public UI_Control				uiCtrl;
	
	public void Show()
	{
		gameObject.active = true;
		
		uiBackground.Show(UI_Background.ShowStyle.showWideTop);
		// Players who have not yet chosen their own character go to character choice first; the
		// rest go straight to opponent selection.
		if( GameData.readHasChoosePlayer() == false)
		{
			uiChoosePlayer.Show(UI_ChoosePlayer.WhichCall.QuickPlay);
		}
		else
		{
			uiSelectPlayer.Show();
		}
	}
	
	public void backShow()
	{
		gameObject.active = false;
		uiCtrl.uiMainMenu.show();
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}
