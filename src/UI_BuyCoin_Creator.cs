/*
 * Creates the buy-coin screen from the UI/UI_BuyCoin prefab under this object the first time it is
 * needed. It then forwards show and button-state calls to the screen's single registered instance.
 * The button methods check MonoInstance<UI_buyCoin>.instance first, so they do nothing before the
 * screen exists.
 */
using UnityEngine;


//add in UI Manager
//buy coin will call (0 = quickPlay_select_play,1=quickPlay_select_Ground,2=worldTour)
public class UI_BuyCoin_Creator : MonoBehaviour {
	
	public UI_Store_Creator uiStore;
	public UI_TourInfo uiTourInfo;
	public UI_Select_Player_Creator uiSelectPlayer;
	public UI_SelectGround uiSelectGround;
	public UI_Set_Creator uiChooseSet;

	public UICreator creator=new UICreator();
		
	public void Show(UI_buyCoin.WhichCall currentCall){
		creator.willDestroy=false; 		//just hide ,don't destroy
		if( MonoInstance<UI_buyCoin>.instance==null){
			creator.createUI(transform,"UI/UI_BuyCoin");
		}
		// Runs on the same frame as createUI, relying on the prefab's Awake having registered the
		// instance during instantiation.
		MonoInstance<UI_buyCoin>.instance.Show(currentCall, uiStore, uiTourInfo, uiSelectPlayer, uiSelectGround, uiChooseSet);

	}
	
	public void hide(){
		// willDestroy reads true whatever was assigned, so this always destroys the screen.
		if( creator.willDestroy)
			creator.desdroyUI();
	}
	
	public bool isShowing(){
		return MonoInstance<UI_buyCoin>.instance!=null && MonoInstance<UI_buyCoin>.instance.gameObject.active;
	}

	
	//--------------- ok --------------------
	public void SetButtonEnable(bool enable)
	{
		if(MonoInstance<UI_buyCoin>.instance !=null){
			MonoInstance<UI_buyCoin>.instance.SetButtonEnable(enable);
		}
	}
	//-------------public -----------------
	public void enableButtons(){
		if(MonoInstance<UI_buyCoin>.instance!=null){
			MonoInstance<UI_buyCoin>.instance.SetButtonEnable(true);
		}
	}
	public void disableButtons(){
		if(MonoInstance<UI_buyCoin>.instance!=null){
			MonoInstance<UI_buyCoin>.instance.SetButtonEnable(false);
		}
	}
}
