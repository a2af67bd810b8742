using UnityEngine;

/// <summary>
/// Main menu: quick play, world tour, store and settings, and the quit dialog (also on Escape).
/// </summary>
public class UI_MainMenu : MonoBehaviour {

	public MyButton btQuickPlay;
	public MyButton btWorldTour;
	public MyButton btStore;
	public MyButton btSetting;
	public MyButton btQuit;

	public UI_QuickPlay uiQuickPlay;
	public UI_WorldTour uiWorldTour;
	public UI_Store_Creator uiStoreCreator;
	public UI_Setting uiSetting;
	public UI_QuitGame uiQuitGame;

	bool inputEnable = false;

	/// <summary>
	/// Set when input comes back on, so the Escape or tap that returned to the menu is not read a
	/// second time in the same frame (it would reopen the quit dialog at once).
	/// </summary>
	bool skipFrame = false;

	void Update()
	{
		if(!inputEnable)
		{
			return;
		}
		if(skipFrame)
		{
			skipFrame = false;
			return;
		}

		if(btQuickPlay.isClicked)
		{
			btQuickPlay.isClicked = false;
			Hide();
			uiQuickPlay.Show();
			return;
		}
		if(btWorldTour.isClicked)
		{
			btWorldTour.isClicked = false;
			Hide();
			uiWorldTour.Show();
			return;
		}
		if(btStore.isClicked)
		{
			btStore.isClicked = false;
			Hide();
			uiStoreCreator.Show(UI_Store_Creator.WhichCall.MAIN_MEANU);
			return;
		}
		if(btSetting.isClicked)
		{
			btSetting.isClicked = false;
			Hide();
			uiSetting.Show();
			return;
		}
		// The quit dialog opens over the menu; it disables the menu's buttons itself.
		if(btQuit.isClicked || Input.GetKeyDown(KeyCode.Escape))
		{
			btQuit.isClicked = false;
			uiQuitGame.show();
		}
	}

	public void show()
	{
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
	}

	public void Hide()
	{
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
	}

	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			inputEnable = true;
			skipFrame = true;
			btQuickPlay.button_state = MyButton.ButtonState.NORMAL;
			btWorldTour.button_state = MyButton.ButtonState.NORMAL;
			btStore.button_state = MyButton.ButtonState.NORMAL;
			btSetting.button_state = MyButton.ButtonState.NORMAL;
			btQuit.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			inputEnable = false;
			btQuickPlay.button_state = MyButton.ButtonState.DISABLE;
			btWorldTour.button_state = MyButton.ButtonState.DISABLE;
			btStore.button_state = MyButton.ButtonState.DISABLE;
			btSetting.button_state = MyButton.ButtonState.DISABLE;
			btQuit.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
