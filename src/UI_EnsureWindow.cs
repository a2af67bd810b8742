/*
 * A yes/no confirmation window driven by polling two MyButtons; closing it, by either button or
 * Escape, hides it and re-enables the buy-coin window's buttons. Confirming buy1500 only saves
 * GameData.
 */
using UnityEngine;

public class UI_EnsureWindow : MonoBehaviour {
	
	public enum HowMuch{				   buy1500=0,};
	
	public MyButton btYes;
	public MyButton btNo;
	
	public GUIText coinNumber;
	private HowMuch currentBuy;
	
	public UI_buyCoin uiBuyCoin;
	
	
	// Update is called once per frame
	void Update () {
			if(btNo.isClicked||Input.GetKeyDown(KeyCode.Escape)){
					// MyButton never clears isClicked, so it is reset here to avoid acting again
					// next frame.
					btNo.isClicked = false;
					Hide();
					uiBuyCoin.SetButtonEnable(true);
			}
			
			if(btYes.isClicked){
					switch(currentBuy){
					case HowMuch.buy1500:
						GameData.Save();
						break;
					default:
						break;
					}
					Hide();
					uiBuyCoin.SetButtonEnable(true);
					btYes.isClicked = false;
			}
	}
	
	public void Show(HowMuch buyHowMuch)
	{
			currentBuy = buyHowMuch;
			
			gameObject.SetActiveRecursively(true);
			
			SetButtonEnable(true);
			

			switch(currentBuy){
			case HowMuch.buy1500:
				coinNumber.text = "1500 bucks?";
					break;
			default:
					break;
			}
	}
	
	public void Hide()
	{
			
			SetButtonEnable(false);
		
			gameObject.SetActiveRecursively(false);
	}
	
	public void SetButtonEnable(bool enable)
	{
			// Assigns button_state directly, so the buttons stop or resume taking input without
			// SetState's visual changes.
			if(enable==true)
			{
					btYes.button_state = MyButton.ButtonState.NORMAL;
					btNo.button_state = MyButton.ButtonState.NORMAL;
			}
			else
			{
					btYes.button_state=MyButton.ButtonState.DISABLE;
					btNo.button_state=MyButton.ButtonState.DISABLE;
			}
	}
}
