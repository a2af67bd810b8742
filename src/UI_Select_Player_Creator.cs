/*
 * Creates and opens the select-player screen from the UI/SelectPlayer prefab. Show puts up the
 * loading overlay and hands off to WaitShow, which lets one frame pass and builds the prefab only
 * when MonoInstance<UI_SelectPlayer>.instance is empty. It then drops the overlay and, after a
 * delay, shows the screen with the quick-play, store and buy-coin references.
 */
using UnityEngine;
using System.Collections;

// for QuickPlayResuort 
//this is a creator ,  only create UI_preFab;

public class UI_Select_Player_Creator : MonoBehaviour {

	public UI_QuickPlay uiQuickPlay;
	public UI_Store_Creator uiStoreCreator;
	public UI_BuyCoin_Creator uiBuyCoin;
	public UI_GameLoading uiGameLoading;
	
	public GameObject objectBackground;	//according to before windows

	public UICreator creator=new UICreator();

	public void Show(){
		creator.willDestroy=false; 		//just hide ,don't destroy
		uiGameLoading.Show();
		StartCoroutine(WaitShow());
	}
	IEnumerator WaitShow(){
		// One frame passes so the overlay can be drawn before the prefab loads.
		yield return null;
		if( MonoInstance<UI_SelectPlayer>.instance==null){
			creator.createUI(transform,"UI/SelectPlayer");

			MonoInstance<UI_SelectPlayer>.instance.gameObject.SetActiveRecursively(false);
		}
		uiGameLoading.Hide();
		yield return new WaitForSeconds( UI_GameLoading.disapperTime - 0.35f);
		MonoInstance<UI_SelectPlayer>.instance.Show(uiQuickPlay, uiStoreCreator, uiBuyCoin);
	}

	/// <summary>
	/// Destroys the created screen whenever willDestroy reads true, which its getter always
	/// returns.
	/// </summary>
	public void hide(){
		if( creator.willDestroy)
			creator.desdroyUI();
	}
	
	public bool isShowing(){
		return MonoInstance<UI_SelectPlayer>.instance!=null && MonoInstance<UI_SelectPlayer>.instance.gameObject.active;
	}


	//-------------public
	public void enableButtons(){
		if(MonoInstance<UI_SelectPlayer>.instance!=null){
			MonoInstance<UI_SelectPlayer>.instance.SetButtonEnable(true);
		}
	}
	public void disableButtons(){
		if(MonoInstance<UI_SelectPlayer>.instance!=null){
			MonoInstance<UI_SelectPlayer>.instance.SetButtonEnable(false);
		}
	}
	public void SetButtonEnable(bool enable){
		if(MonoInstance<UI_SelectPlayer>.instance!=null){
			MonoInstance<UI_SelectPlayer>.instance.SetButtonEnable(enable);
		}
	}
}
