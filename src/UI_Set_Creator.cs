/*
 * Builds the choose-set screen from the UI/ChooseSet prefab on first use and shows it behind the
 * loading overlay. WaitShow yields a frame, instantiates only when no UI_ChooseSet instance is
 * registered, and switches the new screen off. It then hides the overlay and, after disapperTime
 * less 0.35 seconds, calls Show with the world-tour, ranking, store and buy-coin references. The
 * button methods do nothing while no instance exists.
 */
using UnityEngine;
using System.Collections;

public class UI_Set_Creator : MonoBehaviour {
	public UI_WorldTour uiWorldTour;
	public UI_Ranking uiRanking;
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
		yield return null;
		if( MonoInstance<UI_ChooseSet>.instance==null){
			creator.createUI(transform,"UI/ChooseSet");

			// Reads the instance right after createUI; the prefab's Awake is expected to have
			// registered it by then.
			MonoInstance<UI_ChooseSet>.instance.gameObject.SetActiveRecursively(false);
			
		}
		uiGameLoading.Hide();
		yield return new WaitForSeconds( UI_GameLoading.disapperTime - 0.35f);
		MonoInstance<UI_ChooseSet>.instance.Show(uiWorldTour,uiRanking, uiStoreCreator ,uiBuyCoin);
	}
	public void hide(){
		if( creator.willDestroy)
			creator.desdroyUI();
	}
	
	public bool isShowing(){
		return MonoInstance<UI_ChooseSet>.instance!=null && MonoInstance<UI_ChooseSet>.instance.gameObject.active;
	}
	
	//-------------------------------- set all button enable -------------------------
	public void SetButtonEnable(bool enable)
	{
		if(MonoInstance<UI_ChooseSet>.instance !=null){
			MonoInstance<UI_ChooseSet>.instance.SetButtonEnable(enable);
		}
	}
	//-------------public -----------------
	public void enableButtons(){
		if(MonoInstance<UI_ChooseSet>.instance!=null){
			MonoInstance<UI_ChooseSet>.instance.SetButtonEnable(true);
		}
	}
	public void disableButtons(){
		if(MonoInstance<UI_ChooseSet>.instance!=null){
			MonoInstance<UI_ChooseSet>.instance.SetButtonEnable(false);
		}
	}
}
