/*
 * A confirmation dialog for resetting world tour data. Yes resets the data first; Yes, No and
 * Escape all hide the dialog and call uiSetting.Show, which re-enables the settings input.
 */
using UnityEngine;

public class UI_WithdrawData : MonoBehaviour {
	public MyButton btYes;
	public MyButton btNo;
	public UI_Setting uiSetting;
	public UI_Control uiCtrl;

	void Update () {
		if(btYes.isClicked)
		{
			btYes.isClicked=false;
			GameData.ResetWorldTourGameData();
			Hide();
			uiSetting.Show();

		}
		if(btNo.isClicked||Input.GetKeyDown(KeyCode.Escape))
		{
			Hide();
			uiSetting.Show();
			// No's click flag is cleared after Hide and Show, while Escape needs no clearing.
			btNo.isClicked=false;
		}
	}


	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
	}

	public void Hide()
	{
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
	}

	void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			btYes.button_state=MyButton.ButtonState.NORMAL;
			btNo.button_state=MyButton.ButtonState.NORMAL;
		}
		else
		{
			btYes.button_state=MyButton.ButtonState.DISABLE;
			btNo.button_state=MyButton.ButtonState.DISABLE;
		}
	}
}
