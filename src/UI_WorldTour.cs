using UnityEngine;

/// <summary>
/// World-tour entry, the twin of UI_QuickPlay: the choose-player screen first when no player has
/// been chosen, otherwise the tournament choice.
/// </summary>
public class UI_WorldTour : MonoBehaviour {

	public UI_Set_Creator			uiChooseSet;
	public UI_Choose_Player_Creator	uiChoosePlayer;
	public UI_TourInfo				uiTourInfo;
	public UI_Background			uiBackground;
	public UI_Control				uiCtrl;

	public void Show()
	{
		gameObject.active = true;

		uiBackground.Show(UI_Background.ShowStyle.showWideTop);
		// The choose-player screen's Next goes on to uiChooseSet.
		if( GameData.readHasChoosePlayer() == false)
		{
			uiChoosePlayer.Show(UI_ChoosePlayer.WhichCall.WorldTour);
		}
		else
		{
			uiChooseSet.Show();
		}
	}
}
