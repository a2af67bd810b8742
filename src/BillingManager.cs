using UnityEngine;


public class BillingManager : MonoBehaviour  {
	
	public static BillingManager instance ;
	public static string[] GOODS_ID = new string[GOODS_COUNT] {//tennis_product_1 = 200k coins for 1.99$;
		//tennis_product_2 = 550k coins for 4.99$;
		//tennis_product_3 = 1,200k coins for 9.99$;
		//tennis_product_4 = 2,600k coins for 19.99$;
		//tennis_product_5 = 7,000k coins for 49.99$;
		//tennis_product_6 = 15,000k coins for 99.99$;
		"tennis_product_1",
		"tennis_product_2",
		"tennis_product_3",
		"tennis_product_4",
		"tennis_product_5",
		"tennis_product_6"};
	//1.99 4.99 9.99 19.99 49.99 99.99
	public static float[] GOODS_PRICE = new float[GOODS_COUNT] { 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f};
	public static int[] COINS_ADD = new int[GOODS_COUNT] { 200000, 550000, 1200000, 2600000, 7000000, 15000000};
	public const int GOODS_COUNT = 6;
	
	private void Awake() {
		if(instance != null) {
			Destroy(this.gameObject);
		} else {
			instance = this;
			this.gameObject.name = this.GetType().ToString();
			DontDestroyOnLoad(this);
			
			createBilling();
		}
	}
	void OnDestroy() {
		if(this == instance) {
			instance = null;
		}
	}
	
	
	public void createBilling()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		if(AndroidUnityInteract.currentActivity != null) {
			AndroidUnityInteract.currentActivity.Call("internalStartBilling");
		}
		#endif
	}
	
	public void closeBilling()
	{
#if UNITY_ANDROID && !UNITY_EDITOR
		if(AndroidUnityInteract.currentActivity != null) {
			AndroidUnityInteract.currentActivity.Call("internalEndBilling");
		}
#endif
	}
	
	
	public void callBilling(int id)
	{
		if(id < 0 || id >= GOODS_ID.Length) {
			Debug.LogError("callBilling error: wrong id");
			return;
		}	
		
		#if UNITY_ANDROID && !UNITY_EDITOR
		if(AndroidUnityInteract.currentActivity != null) {
			AndroidUnityInteract.currentActivity.Call("purchase", id);
		}	
		#endif
	}

	public void onPurcaseSuccess(string purchaseSku)
	{
		Debug.Log("unity: onPurcaseSuccess " + purchaseSku);
		for(int i = 0; i < GOODS_ID.Length; ++i) {
			if(purchaseSku.Equals(GOODS_ID[i]) == true) {
				_doAddCoins(i);
				return;
			}
		}
		Debug.LogError("onPurcaseSuccess, but goods id return error");
	}
	
	public void _doAddCoins(int index)
	{
		GameData.savePlayerSumCoin( GameData.readPlayerSumCoin()+ COINS_ADD[index] );
		GameData.Save();
		
		UI_buyCoin.coinChange = true;
			UI_Store.coinChange = true;
			UI_ChooseSet.coinChange = true;
			UI_TourInfo.coinChange = true;
		
		GameObject currWindow;
		
		currWindow = GameObject.Find("UI_BuyCoin");
		if(currWindow != null) {
			currWindow.SendMessage("addCoins", SendMessageOptions.DontRequireReceiver);
		}
		
		currWindow = GameObject.Find("ChooseSet");
		if(currWindow != null) {
			currWindow.SendMessage("addCoins", SendMessageOptions.DontRequireReceiver);
		}
		
		currWindow = GameObject.Find("TourInfo");
		if(currWindow != null) {
			currWindow.SendMessage("addCoins", SendMessageOptions.DontRequireReceiver);
		}
	
		currWindow = GameObject.Find("UI_Store");
		if(currWindow != null) {
			currWindow.SendMessage("addCoins", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void UnityPlayerdFinished()
	{
		GameData.savePlayerSumCoin( GameData.readPlayerSumCoin() + 4000 );
		GameData.Save();
		
		UI_buyCoin.coinChange = true;
		UI_Store.coinChange = true;
		UI_ChooseSet.coinChange = true;
		UI_TourInfo.coinChange = true;
		
		string[] windowNames = { "UI_BuyCoin", "ChooseSet", "TourInfo", "UI_Store" };
		foreach(string windowName in windowNames) {
			GameObject window = GameObject.Find(windowName);
			if(window != null) {
				window.SendMessage("addCoins", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
