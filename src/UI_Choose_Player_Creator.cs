/*
 * Opens the choose-player screen behind a loading overlay. Show raises the overlay and starts
 * WaitShow, which waits one frame and instantiates the UI/ChoosePlayer prefab if no instance is
 * registered yet. It then hides the overlay and waits before calling the screen's Show. The
 * remaining methods forward button state to the registered instance when it exists.
 */
using UnityEngine;
using System.Collections;

public class UI_Choose_Player_Creator : MonoBehaviour {
	public UI_WorldTour uiWorldTour;
	public UI_Select_Player_Creator uiSelectPlayer;
	public UI_GameLoading uiGameLoading;
	public GameObject objectBackground;	//according to before windows
	
	public UICreator creator=new UICreator();

	public void Show(UI_ChoosePlayer.WhichCall currentCall){
		creator.willDestroy=false; 		//just hide ,don't destroy
		uiGameLoading.Show();
		StartCoroutine(WaitShow(currentCall));
	}
	IEnumerator WaitShow(UI_ChoosePlayer.WhichCall currentCall){
		yield return null;
		if( MonoInstance<UI_ChoosePlayer>.instance==null){
			creator.createUI(transform,"UI/ChoosePlayer");

			// Kept inactive until the delayed Show call below.
			MonoInstance<UI_ChoosePlayer>.instance.gameObject.SetActiveRecursively(false);
		}
		uiGameLoading.Hide();
		// Starts the screen 0.35 seconds before the overlay's disapperTime has passed.
		yield return new WaitForSeconds( UI_GameLoading.disapperTime - 0.35f);
		MonoInstance<UI_ChoosePlayer>.instance.Show(currentCall, uiWorldTour,uiSelectPlayer );
	}
	
	public void hide(){
		if( creator.willDestroy)
			creator.desdroyUI();
	}
	
	public bool isShowing(){
		return MonoInstance<UI_ChoosePlayer>.instance!=null && MonoInstance<UI_ChoosePlayer>.instance.gameObject.active;
	}
	
	
	//-------------public
	public void enableButtons(){
		if(MonoInstance<UI_ChoosePlayer>.instance!=null){
			MonoInstance<UI_ChoosePlayer>.instance.SetButtonEnable(true);
		}
	}
	public void disableButtons(){
		if(MonoInstance<UI_ChoosePlayer>.instance!=null){
			MonoInstance<UI_ChoosePlayer>.instance.SetButtonEnable(false);
		}
	}
	public void SetButtonEnable(bool enable){
		if(MonoInstance<UI_ChoosePlayer>.instance!=null){
			MonoInstance<UI_ChoosePlayer>.instance.SetButtonEnable(enable);
		}
	}
}
