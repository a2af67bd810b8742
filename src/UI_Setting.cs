/*
 * The settings screen. Show enables input, shows the background without top sides, hides the reset
 * dialog and opens the choose-set panel. Back or Escape hides this screen and returns to the main
 * menu. Reset disables input here and opens UI_WithdrawData, whose exits call Show again.
 * SetButtonEnable passes the enable state to the toggle switches, the choose-set panel and the
 * screen's own buttons.
 */
using UnityEngine;

public class UI_Setting : MonoBehaviour {

	public MyButton btBack;
	public MyButton btReset;
	public UI_ChooseSetObject uiChooseSetObject;
	public UI_MoveTheButton[] uiMove;
	public UI_Background uiBackground;
	public UI_Control uiCtrl;
	public UI_WithdrawData uiWithdata;
	bool inputEnable=false;
	// Update is called once per frame
	void  Update() {
		if(inputEnable)
		{
			if(btBack.isClicked)
			{
				btBack.isClicked=false;
				Hide();
				uiCtrl.uiMainMenu.show();
			}
			if (Input.GetKeyDown(KeyCode.Escape)){
				
				Hide();
				uiCtrl.uiMainMenu.show();
				
			}
			if(btReset.isClicked)
			{
				btReset.isClicked=false;
				// Input stays off while the dialog is open; it comes back when the dialog calls
				// Show on this screen.
				SetButtonEnable(false);
				uiWithdata.Show();
			}
		}
	}
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
		uiBackground.Show(UI_Background.ShowStyle.showWithoutTopSides);
		uiWithdata.Hide();
		uiChooseSetObject.Show();
	}

	public void Hide()
	{
		SetButtonEnable(false);
		uiChooseSetObject.Hide();
		gameObject.SetActiveRecursively(false);
		// Hide itself brings up the main menu.
		uiCtrl.uiMainMenu.show();
	}
	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			inputEnable = true;
			for(int i=0;i<uiMove.Length;i++)
			{
				uiMove[i].SetButtonEnable(true);
			}
			uiChooseSetObject.SetButtonEnable(true);
			btBack.button_state = MyButton.ButtonState.NORMAL;
			btReset.button_state = MyButton.ButtonState.NORMAL;

		}
		else
		{
			inputEnable = false;
			uiChooseSetObject.SetButtonEnable(false);
			for(int i=0;i<uiMove.Length;i++)
			{
				uiMove[i].SetButtonEnable(false);;
			}
			btBack.button_state = MyButton.ButtonState.DISABLE;
			btReset.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
