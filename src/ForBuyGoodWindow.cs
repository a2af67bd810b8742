/*
 * A confirmation window for buying one store item. Show records the item's category, its index and
 * the player's gender, turns on only the matching preview object, and takes the price from Store's
 * cost arrays for costCoin and the cost text. Update checks the two buttons every frame. Yes runs
 * DealWithBuy, refreshes the store list and hides the window, while No or Escape hides it and
 * re-enables the list's buttons. DealWithBuy reads the fields that Show set, so Show must run
 * first.
 */
using UnityEngine;

public class ForBuyGoodWindow : MonoBehaviour {
	public MyButton btYes;
	public MyButton btNo;
	public StoreItemList storeItemList;
	public UI_BuyCoin_Creator uiBuyCoin;
	public GUIText textCost;
	public GameObject objectCap;
	public GameObject objectGirlClothes;
	public GameObject objectManClothes;
	public GameObject objectRacket;
	public GameObject objectScarf;
	/// <summary>
	/// Price set by Show, which DealWithBuy compares with the saved coin total.
	/// </summary>
	private int costCoin;
	private StoreItemList.ShowPart ShowPart;
	private int currentIndex;
	/// <summary>
	/// Read from GameData in Show; it picks the man or girl clothes and which save calls
	/// DealWithBuy makes.
	/// </summary>
	private bool isBoy = true;
	// Update is called once per frame
	void Update () {
		if(btYes.isClicked){
			// Clearing the flag before acting keeps the purchase from running again on the next
			// frame.
			btYes.isClicked = false;
			DealWithBuy();
			// Runs after DealWithBuy, so it sees the coin total and equipment already saved.
			storeItemList.ReflashStore();
			Hide();
		}
		// Escape cancels the same way as No; only the No flag needs clearing.
		if(btNo.isClicked || Input.GetKeyDown(KeyCode.Escape)){
			btNo.isClicked = false;
			Hide();
			storeItemList.SetAllButtonEnable(true);
		}
	}

	public void Show(StoreItemList.ShowPart currentShowPart, int index, UI_BuyCoin_Creator uiBuyCoin1) //show the window, and show the chioce in window
	{
		this.uiBuyCoin = uiBuyCoin1;
		isBoy = GameData.readIsBoyPlaying();
		ShowPart = currentShowPart;
		currentIndex = index;

		gameObject.SetActiveRecursively(true);
		setButtonEnable(true);		//set the two button enabled
		textCost.text = "Prize: "; //set the prize text
		// There is no default case, so any other part keeps the previous costCoin and leaves the
		// text at "Prize: ".
		switch(currentShowPart){
		// Only clothes depend on gender. For example, a girl choosing index 2 gets
		// girlClothesTexture[2], and girlClothesCost[2] becomes costCoin.
		case StoreItemList.ShowPart.CLOTHES:{
			objectRacket.active = false;
			objectCap.active = false;
			objectGirlClothes.active = false;
			objectScarf.active = false;
			objectManClothes.active = false;
			if(isBoy){
				objectManClothes.active = true;
				objectGirlClothes.active = false;
				objectManClothes.guiTexture.texture = storeItemList.manClothesTexture[index];
				textCost.text += GameRule.GetCoinString(Store.manClothesCost[index]);
				costCoin = Store.manClothesCost[index];
			}
			else{
				objectGirlClothes.active = true;
				objectManClothes.active = false;
				objectGirlClothes.guiTexture.texture = storeItemList.girlClothesTexture[index];
				textCost.text += GameRule.GetCoinString(Store.girlClothesCost[index]);
				costCoin = Store.girlClothesCost[index];
			}
		}break;
		case StoreItemList.ShowPart.CAP:{
			objectCap.active = true;
			objectGirlClothes.active = false;
			objectScarf.active = false;
			objectManClothes.active = false;
			objectRacket.active = false;
			objectCap.guiTexture.texture = storeItemList.capTexture[index];
			textCost.text += GameRule.GetCoinString(Store.capCost[index]);
			costCoin = Store.capCost[index];
		}break;
		case StoreItemList.ShowPart.RACKET:{
			objectCap.active = false;
			objectGirlClothes.active = false;
			objectScarf.active = false;
			objectManClothes.active = false;
			objectRacket.active = true;
			objectRacket.guiTexture.texture = storeItemList.racketTexture[index];
			textCost.text += GameRule.GetCoinString(Store.racketCost[index]);
			costCoin = Store.racketCost[index];
		}break;
		case StoreItemList.ShowPart.SCARF:{
			objectCap.active = false;
			objectGirlClothes.active = false;
			objectScarf.active = true;
			objectManClothes.active = false;
			objectRacket.active = false;
			objectScarf.guiTexture.texture = storeItemList.scarfTexture[index];
			textCost.text += GameRule.GetCoinString(Store.scarfCost[index]);
			costCoin = Store.scarfCost[index];
		}break;
		}
	}

	void DealWithBuy(){//buy the good
		int currentSumCoin = GameData.readPlayerSumCoin();
		// With 50 coins and costCoin 80, nothing is saved: the store is hidden and the coin-buying
		// window opens with the store as its caller.
		if(currentSumCoin < costCoin){
			//not enough coin
			storeItemList.uiStore.HideNotReturn();
			uiBuyCoin.Show(UI_buyCoin.WhichCall.UI_STORE);
		}else{
			// The reduced total is saved before the equipment is recorded.
			currentSumCoin -= costCoin;
			GameData.savePlayerSumCoin(currentSumCoin);
			//save to the game data all the item to the game data
			if(isBoy){
				// Unlike in Show, caps, rackets and scarves are saved separately for each gender,
				// with 1 stored for the bought index.
				switch(ShowPart){
				case StoreItemList.ShowPart.CAP:{GameData.saveManCapEquip(currentIndex,1);}break;
				case StoreItemList.ShowPart.RACKET:{GameData.saveManRacketEquip(currentIndex,1);}break;
				case StoreItemList.ShowPart.CLOTHES:{GameData.saveManClothesEquip(currentIndex,1);}break;
				case StoreItemList.ShowPart.SCARF:{GameData.saveManScarfEquip(currentIndex,1);}break;
				}
			}
			else{
				switch(ShowPart){
				case StoreItemList.ShowPart.CAP:{GameData.saveGirlCapEquip(currentIndex,1);}break;
				case StoreItemList.ShowPart.RACKET:{GameData.saveGirlRacketEquip(currentIndex,1);}break;
				case StoreItemList.ShowPart.CLOTHES:{GameData.saveGirlClothesEquip(currentIndex,1);}break;
				case StoreItemList.ShowPart.SCARF:{GameData.saveGirlScarfEquip(currentIndex,1);}break;
				}
			}
			//set current state and choosed
			if(storeItemList.storeItemList[currentIndex].currentItemState == StoreItem.ItemState.BUY_HAVE_EQUIP){
				storeItemList.storeItemList[currentIndex].SetStateShow(StoreItem.ItemState.EQUIP_HAVE_EQUIP);
			}else if(storeItemList.storeItemList[currentIndex].currentItemState == StoreItem.ItemState.BUY_NOT_EQUIP){
				storeItemList.storeItemList[currentIndex].SetStateShow(StoreItem.ItemState.EQUIP_NOT_EQUIP);
			}

			// The list's buttons are re-enabled here only on a successful purchase.
			storeItemList.SetAllButtonEnable(true);
		}
	}

	public void Hide(){
		// The buttons are disabled before the window is deactivated.
		setButtonEnable(false); //set the two button disabled
		gameObject.SetActiveRecursively(false);
	}

	void setButtonEnable(bool enable){ //set buttons enable
		if(enable){
			btYes.button_state = MyButton.ButtonState.NORMAL;
			btNo.button_state = MyButton.ButtonState.NORMAL;
		}else{
			btYes.button_state = MyButton.ButtonState.DISABLE;
			btNo.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
