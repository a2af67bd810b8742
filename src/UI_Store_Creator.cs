/*
 * Opens the store screen from the UI/UI_Store prefab and, on closing, returns to the screen that
 * opened it. Show records the caller in whichCall and starts WaitShow. WaitShow instantiates the
 * store if needed, hides the loading overlay, waits, reactivates the background and shows the
 * store. hide destroys the screen and reopens the caller, while HideNotReturn only destroys it.
 */
using UnityEngine;
using System.Collections;

public class UI_Store_Creator : MonoBehaviour {

	//用于区分方法
	public enum WhichCall{
		/// <summary>
		/// Selects which screen hide reopens.
		/// </summary>
		QUICKPLAY_SELECT_PLAYER,
		QUICKPLAY_SELECT_GROUND,
		WORLDTOUR,
		MAIN_MEANU,
	}
	
	public UI_Select_Player_Creator uiSelectPlayer;
	public UI_SelectGround uiSelectGround;
	public UI_Set_Creator uiChooseSet;
	public UI_MainMenu uiMainMenu;
	public UI_GameLoading uiGameLoading;
	public UI_BuyCoin_Creator uiBuyCoin;
	public GameObject objectBackground;	//according to before windows
	public WhichCall whichCall;
	
	public UICreator creator=new UICreator();

	public void Show(WhichCall currentCall)
	{
		whichCall=currentCall;
		uiGameLoading.Show();
		StartCoroutine(WaitShow());
	}
	IEnumerator WaitShow(){
		yield return null;
		// Set here after the frame wait, not in Show as the other creators do; its getter ignores
		// the value either way.
		creator.willDestroy=false; 		//just hide ,don't destroy
		if( MonoInstance<UI_Store>.instance==null){
			creator.createUI(transform,"UI/UI_Store");

			MonoInstance<UI_Store>.instance.gameObject.SetActiveRecursively(false);
			
		}
		uiGameLoading.Hide();
		yield return new WaitForSeconds( UI_GameLoading.disapperTime - 0.35f);
		objectBackground.SetActiveRecursively(true);
		MonoInstance<UI_Store>.instance.Show(uiBuyCoin);
	}
	
	public void hide(){
		if( creator.willDestroy)
			creator.desdroyUI();

			// Runs whether or not the screen was destroyed; the indentation does not tie it to the
			// if above.
			switch(whichCall)
			{
				case WhichCall.QUICKPLAY_SELECT_GROUND:
					uiSelectGround.Show();
				break;
				case WhichCall.QUICKPLAY_SELECT_PLAYER:
					uiSelectPlayer.Show();
				break;
				case WhichCall.WORLDTOUR:
					uiChooseSet.Show();
				break;
				case WhichCall.MAIN_MEANU:
					uiMainMenu.show();
				break;
			}
	}
	
	public void HideNotReturn(){
		if( creator.willDestroy)
			creator.desdroyUI();
	}
	public bool isShowing(){
		return MonoInstance<UI_Store>.instance!=null && MonoInstance<UI_Store>.instance.gameObject.active;
	}

	//-------------- public all enable or disable ------------
	public void enableButtons(){
		if(MonoInstance<UI_Store>.instance!=null){
			MonoInstance<UI_Store>.instance.SetButtonEnable(true);
		}
	}
	public void disableButtons(){
		if(MonoInstance<UI_Store>.instance!=null){
			MonoInstance<UI_Store>.instance.SetButtonEnable(false);
		}
	}
	//-------------- public set the first buy enable or disable ------------
	public void SetButtonEnable(bool enable)
	{
		if(MonoInstance<UI_Store>.instance !=null){
			// Unlike enableButtons, this also toggles every button in the store's item list.
			MonoInstance<UI_Store>.instance.storeItemList.SetAllButtonEnable(enable);
			MonoInstance<UI_Store>.instance.SetButtonEnable(enable);
		}
	}
}
