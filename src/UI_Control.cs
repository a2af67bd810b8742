using UnityEngine;

/// <summary>
/// Root of the main-menu scene: holds the main menu and the loading overlay, and at start opens the
/// screen that the last match asked for through loadMainFirstUI.
/// </summary>
public class UI_Control : MonoBehaviour {

	public enum loadFirstUI
	{
		FIRST_UI_MAIN_MENU,
		FIRST_UI_QUICK_PLAY,
		FIRST_UI_WORLD_TOUR_CONTINUE_NEXT_MATCH
	}

	/// <summary>
	/// Static, so a match sets it before loading the menu scene; Start reads it and puts it back to
	/// the main menu.
	/// </summary>
	public static loadFirstUI loadMainFirstUI = loadFirstUI.FIRST_UI_MAIN_MENU;

	public UI_MainMenu uiMainMenu;
	public UI_GameLoading uiGameLoading;
	public UI_QuickPlay uiQuickPlay;
	public UI_WorldTour uiWorldTour;

	void Start()
	{
		switch(loadMainFirstUI)
		{
		case loadFirstUI.FIRST_UI_MAIN_MENU:
			uiMainMenu.show();
			break;
		case loadFirstUI.FIRST_UI_QUICK_PLAY:
			uiMainMenu.Hide();
			uiQuickPlay.Show();
			break;
		case loadFirstUI.FIRST_UI_WORLD_TOUR_CONTINUE_NEXT_MATCH:
			// Back to the draw of the saved event, which leads on to its next match.
			uiMainMenu.Hide();
			uiWorldTour.uiTourInfo.Show();
			break;
		}
		loadMainFirstUI = loadFirstUI.FIRST_UI_MAIN_MENU;
	}
}
