/*
 * A yes/no confirmation dialog that polls its two MyButton click flags and the Escape key every
 * frame and sends control back to the screen that opened it. Show stores the opener in the static
 * currentWhoShowMe, which each branch of Update switches on; UI_SERVE_CHOOSE is the only caller
 * handled, and any other value falls through with no effect.
 */
using UnityEngine;

public class UI_CancelWorldTour : MonoBehaviour 
{
	public UI_TourInfo uiTourInfo;
	public UI_WorldTour uiWorldTour;
	public UI_ServeReady uiServe;
	
	public MyButton btYes;
	public MyButton btNo;

	public enum WhoShowMe
	{
		UI_SERVE_CHOOSE
	};
	public static WhoShowMe currentWhoShowMe;
	
	// Update is called once per frame
	void Update () 
	{
		if(btYes.isClicked == true)
		{
			// Yes first settles the remaining scores through GameRule, then restores the normal
			// time scale and leaves the serve screen for the tour info screen.
			GameRule.CalculateLeftScores();
			switch(currentWhoShowMe)
			{
				case WhoShowMe.UI_SERVE_CHOOSE:
					Time.timeScale = GlobalDefine.timeScaleSpeed;
					Hide();	
					uiServe.Hide();
					uiWorldTour.uiTourInfo.Show();
					break;
			}
			// The flag is cleared by hand; if it stayed true, the same branch would run again on
			// the next frame.
			btYes.isClicked = false;
		}
		
		if(btNo.isClicked==true)
		{
			switch(currentWhoShowMe)
			{
				case WhoShowMe.UI_SERVE_CHOOSE:
					Hide();	
					Time.timeScale = GlobalDefine.timeScaleSpeed;
					uiServe.coin.active = true;
					break;
			}
			btNo.isClicked = false;
		}
		
		// Escape, unlike No, leaves Time.timeScale as it is and re-enables the serve screen's
		// buttons.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch(currentWhoShowMe)
			{
				case WhoShowMe.UI_SERVE_CHOOSE:
					Hide();
					uiServe.SetButtonEnable(true);
					uiServe.coin.active = true;
					break;
			}
						
		}
		
		
	}
	public void Show(WhoShowMe whoShowMe)
	{
		currentWhoShowMe = whoShowMe;
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
	}
	public void Hide()
	{
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
	}
	
	private void SetButtonEnable(bool enable)
	{
		if(enable == true)
		{
			btYes.button_state = MyButton.ButtonState.NORMAL;
			btNo.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			btYes.button_state = MyButton.ButtonState.DISABLE;
			btNo.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
