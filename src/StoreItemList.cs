using UnityEngine;

/// <summary>
/// The store's strip of items for one part (racket, clothes, cap or scarf) of the player's
/// gender, cloned from a template StoreItem. Each entry shows whether it can be bought, equipped
/// or is worn; Buy opens ForBuyGoodWindow, Equip dresses the store model and saves the outfit.
/// </summary>
public class StoreItemList : MonoBehaviour {
	public enum ShowPart{
		CLOTHES,
		CAP,
		RACKET,
		SCARF,
	};

	/// <summary>
	/// Entries visible at once; the strip scrolls only when there are more.
	/// </summary>
	public const int showNumber = 4;
	float xSpace = 0.25f;

	public StoreItem storeItemTemp;
	/// <summary>
	/// The entries of the part shown, indexed like the Store cost arrays of that part.
	/// </summary>
	public StoreItem[] storeItemList = new StoreItem[0];

	public Texture[] manClothesTexture = new Texture[GlobalDefine.MAN_CLOTHES_NUMBER];
	public Texture[] girlClothesTexture = new Texture[GlobalDefine.GIRL_CLOTHES_NUMBER];
	public Texture[] capTexture = new Texture[GlobalDefine.CAP_NUMBER];
	public Texture[] racketTexture = new Texture[GlobalDefine.RACKET_NUMBER];
	public Texture[] scarfTexture = new Texture[GlobalDefine.SCARF_NUMBER];

	public UI_Store uiStore;
	public UI_BuyCoin_Creator uiBuyCoin;
	public ForBuyGoodWindow forBuyGoodWindow;
	public model_man modelMan;
	public model_girl modelGirl;

	ShowPart currentPart = ShowPart.RACKET;
	bool isBoy = true;
	/// <summary>
	/// Index of the selected entry, -1 for none.
	/// </summary>
	int chooseIndex = -1;
	bool inputEnable = false;

	/// <summary>
	/// Slot of the first entry: the template's position when the list is built.
	/// </summary>
	Vector3 firstItemPosition = Vector3.zero;
	Vector3 touchBeginPosition = Vector3.zero;
	bool isDragging = false;

	// Buttons set isClicked in their Update, so the clicks are read here after them.
	void LateUpdate () {
		if(!inputEnable){
			return;
		}
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began){
				touchBeginPosition = touch.position;
				isDragging = false;
			}
			else if(touch.phase == TouchPhase.Moved){
				Vector3 touchPosition = touch.position;
				// Beyond 0.1 inch the touch drags the strip instead of tapping an entry.
				if((touchPosition - touchBeginPosition).magnitude / GlobalDefine.GetDPI() > 0.1f){
					isDragging = true;
				}
				if(isDragging){
					MoveAll(touch.deltaPosition.x / Screen.width);
				}
			}
			else if(touch.phase == TouchPhase.Ended && isDragging){
				isDragging = false;
				for(int i = 0; i < storeItemList.Length; i++){
					storeItemList[i].btChoose.isClicked = false;
					storeItemList[i].btBuy.isClicked = false;
				}
			}
		}

		for(int i = 0; i < storeItemList.Length; i++){
			if(storeItemList[i].btBuy.isClicked){
				storeItemList[i].btBuy.isClicked = false;
				storeItemList[i].btChoose.isClicked = false;
				BuyOrEquip(i);
				break;
			}
			if(storeItemList[i].btChoose.isClicked){
				storeItemList[i].btChoose.isClicked = false;
				Choose(i);
			}
		}
	}

	/// <summary>
	/// Rebuilds the strip for one part; the worn entry starts selected.
	/// </summary>
	public void Show(ShowPart part, UI_BuyCoin_Creator uiBuyCoin1){
		uiBuyCoin = uiBuyCoin1;
		currentPart = part;
		isBoy = GameData.readIsBoyPlaying();
		DestroyItems();

		int number = ItemNumber();
		storeItemList = new StoreItem[number];
		firstItemPosition = storeItemTemp.transform.position;
		for(int i = 0; i < number; i++){
			StoreItem item = Instantiate(storeItemTemp) as StoreItem;
			item.transform.parent = transform;
			item.transform.position = new Vector3(firstItemPosition.x + xSpace * i, firstItemPosition.y, firstItemPosition.z);
			item.gameObject.SetActiveRecursively(true);
			ShowPicture(item, i);
			item.textCost.text = GameRule.GetCoinString(ItemCost(i));
			item.textAddForce.text = ItemAddString(i);
			storeItemList[i] = item;
		}
		// The template only serves for cloning.
		storeItemTemp.gameObject.SetActiveRecursively(false);

		chooseIndex = WornIndex();
		SetItemStates();
		SetAllButtonEnable(true);
	}

	/// <summary>
	/// Enables or disables the entries and the store's own buttons together, e.g. while the buy
	/// window is open.
	/// </summary>
	public void SetAllButtonEnable(bool enable){
		inputEnable = enable;
		MyButton.ButtonState state = enable ? MyButton.ButtonState.NORMAL : MyButton.ButtonState.DISABLE;
		for(int i = 0; i < storeItemList.Length; i++){
			storeItemList[i].btChoose.button_state = state;
			storeItemList[i].btBuy.button_state = state;
		}
		uiStore.SetButtonEnable(enable);
	}

	/// <summary>
	/// Shows the entries' states again from the saved data, e.g. after a purchase.
	/// </summary>
	public void ReflashStore(){
		SetItemStates();
	}

	void SetItemStates(){
		int[] equip = ReadEquip();
		int worn = WornIndex();
		for(int i = 0; i < storeItemList.Length; i++){
			bool choosed = (i == chooseIndex);
			StoreItem.ItemState state;
			// Worn: no button; bought (equip state 1 or 2): Equip; otherwise Buy.
			if(i == worn){
				state = choosed ? StoreItem.ItemState.NULL_HAVE_EQUIP : StoreItem.ItemState.NULL_NOT_EQUIP;
			}
			else if(equip[i] > 0){
				state = choosed ? StoreItem.ItemState.EQUIP_HAVE_EQUIP : StoreItem.ItemState.EQUIP_NOT_EQUIP;
			}
			else{
				state = choosed ? StoreItem.ItemState.BUY_HAVE_EQUIP : StoreItem.ItemState.BUY_NOT_EQUIP;
			}
			storeItemList[i].SetStateShow(state);
		}
	}

	void Choose(int index){
		if(chooseIndex >= 0 && chooseIndex < storeItemList.Length){
			storeItemList[chooseIndex].SetNotChooseNextState();
		}
		chooseIndex = index;
		storeItemList[index].SetChoosedNextState();
	}

	void BuyOrEquip(int index){
		Choose(index);
		switch(storeItemList[index].currentItemState){
		case StoreItem.ItemState.BUY_HAVE_EQUIP:
			// The window re-enables the buttons when it closes.
			SetAllButtonEnable(false);
			forBuyGoodWindow.Show(currentPart, index, uiBuyCoin);
			break;
		case StoreItem.ItemState.EQUIP_HAVE_EQUIP:
			Equip(index);
			SetItemStates();
			break;
		}
	}

	/// <summary>
	/// Puts the entry on the store model and writes it into the worn outfit (slots as in
	/// model_man / model_girl), then saves. A cap and a scarf are never worn together.
	/// </summary>
	void Equip(int index){
		if(isBoy){
			int[] dress = GameData.PlayerCurrentAddress;
			switch(currentPart){
			case ShowPart.CLOTHES:
				// Pictures 0 and 1 are vests whose cloth follows the skin in slot 0, worn without
				// the clothes neck; the others are polos with it. The sleeve is never shown.
				if(index < 2){
					dress[1] = Store.AI_Man_Clothes[index, dress[0]];
					dress[3] = GlobalDefine.NOT;
				}
				else{
					dress[1] = Store.AI_Man_Picture_to_clothes[index];
					dress[3] = 0;
				}
				dress[2] = GlobalDefine.NOT;
				modelMan.dressClothes(index);
				break;
			case ShowPart.CAP:
				dress[5] = index;
				dress[6] = GlobalDefine.NOT;
				modelMan.dressCap(index);
				break;
			case ShowPart.RACKET:
				dress[10] = index;
				modelMan.dressRacket(index);
				break;
			case ShowPart.SCARF:
				dress[6] = index;
				dress[5] = GlobalDefine.NOT;
				modelMan.dressScarf(index);
				break;
			}
		}
		else{
			int[] dress = GameData.playerGirlCurrentDress;
			switch(currentPart){
			case ShowPart.CLOTHES:
				// The cloth of a picture follows the skin in slot 0.
				dress[1] = Store.AI_Girl_picture_to_clothes[index, dress[0]];
				modelGirl.dressClothes(index);
				break;
			case ShowPart.CAP:
				dress[3] = index;
				dress[4] = GlobalDefine.NOT;
				modelGirl.dressCap(index);
				break;
			case ShowPart.RACKET:
				dress[6] = index;
				modelGirl.dressRacket(index);
				break;
			case ShowPart.SCARF:
				dress[4] = index;
				dress[3] = GlobalDefine.NOT;
				modelGirl.dressScarf(index);
				break;
			}
		}
		// The outfit fields are what the match dresses the player from; Save keeps them.
		GameData.Save();
	}

	/// <summary>
	/// The worn entry of the part shown, -1 for none. Clothes are worn by cloth and listed by
	/// picture.
	/// </summary>
	int WornIndex(){
		if(isBoy){
			int[] dress = GameData.readBoyPlayerCurrentDress();
			switch(currentPart){
			case ShowPart.CLOTHES:
				return dress[1] < 0 ? GlobalDefine.NOT : Store.AI_Man_clothes_to_Picture[dress[1]];
			case ShowPart.CAP:
				return dress[5];
			case ShowPart.RACKET:
				return dress[10];
			default:
				return dress[6];
			}
		}
		else{
			int[] dress = GameData.readGirlPlayerCurrentDress();
			switch(currentPart){
			case ShowPart.CLOTHES:
				return dress[1] < 0 ? GlobalDefine.NOT : Store.AI_Girl_clothes_to_picture[dress[1]];
			case ShowPart.CAP:
				return dress[3];
			case ShowPart.RACKET:
				return dress[6];
			default:
				return dress[4];
			}
		}
	}

	int[] ReadEquip(){
		switch(currentPart){
		case ShowPart.CLOTHES:
			return isBoy ? GameData.readManClothesEquip() : GameData.readGirlClothesEquip();
		case ShowPart.CAP:
			return isBoy ? GameData.readManCapEquip() : GameData.readGirlCapEquip();
		case ShowPart.RACKET:
			return isBoy ? GameData.readManRacketEquip() : GameData.readGirlRacketEquip();
		default:
			return isBoy ? GameData.readManScarfEquip() : GameData.readGirlScarfEquip();
		}
	}

	int ItemNumber(){
		switch(currentPart){
		case ShowPart.CLOTHES:
			return isBoy ? GlobalDefine.MAN_CLOTHES_NUMBER : GlobalDefine.GIRL_CLOTHES_NUMBER;
		case ShowPart.CAP:
			return GlobalDefine.CAP_NUMBER;
		case ShowPart.RACKET:
			return GlobalDefine.RACKET_NUMBER;
		default:
			return GlobalDefine.SCARF_NUMBER;
		}
	}

	int ItemCost(int index){
		switch(currentPart){
		case ShowPart.CLOTHES:
			return isBoy ? Store.manClothesCost[index] : Store.girlClothesCost[index];
		case ShowPart.CAP:
			return Store.capCost[index];
		case ShowPart.RACKET:
			return Store.racketCost[index];
		default:
			return Store.scarfCost[index];
		}
	}

	string ItemAddString(int index){
		switch(currentPart){
		case ShowPart.CLOTHES:
			return isBoy ? Store.manAddSpeedStr[index] : Store.girlAddSpeedStr[index];
		case ShowPart.CAP:
			return Store.capAddForceStr[index];
		case ShowPart.RACKET:
			return Store.racketAddForceStr[index];
		default:
			return Store.scarfAddSpeedStr[index];
		}
	}

	/// <summary>
	/// Shows only the picture object of the part, with the entry's texture.
	/// </summary>
	void ShowPicture(StoreItem item, int index){
		item.objectClothes_man.active = (currentPart == ShowPart.CLOTHES && isBoy);
		item.objectClothes_girl.active = (currentPart == ShowPart.CLOTHES && !isBoy);
		item.objectCap.active = (currentPart == ShowPart.CAP);
		item.objectRacket.active = (currentPart == ShowPart.RACKET);
		item.objectScarf.active = (currentPart == ShowPart.SCARF);
		switch(currentPart){
		case ShowPart.CLOTHES:
			if(isBoy){
				item.objectClothes_man.guiTexture.texture = manClothesTexture[index];
			}
			else{
				item.objectClothes_girl.guiTexture.texture = girlClothesTexture[index];
			}
			break;
		case ShowPart.CAP:
			item.objectCap.guiTexture.texture = capTexture[index];
			break;
		case ShowPart.RACKET:
			item.objectRacket.guiTexture.texture = racketTexture[index];
			break;
		case ShowPart.SCARF:
			item.objectScarf.guiTexture.texture = scarfTexture[index];
			break;
		}
	}

	/// <summary>
	/// Drags the strip by dx of the screen width, keeping the first entry between its start slot
	/// and the place where the last entry fills the last visible slot.
	/// </summary>
	void MoveAll(float dx){
		int number = storeItemList.Length;
		if(number <= showNumber){
			return;
		}
		float firstX = storeItemList[0].transform.position.x + dx;
		float minX = firstItemPosition.x - (number - showNumber) * xSpace;
		if(firstX > firstItemPosition.x){
			firstX = firstItemPosition.x;
		}
		if(firstX < minX){
			firstX = minX;
		}
		for(int i = 0; i < number; i++){
			Vector3 position = storeItemList[i].transform.position;
			storeItemList[i].transform.position = new Vector3(firstX + xSpace * i, position.y, position.z);
		}
	}

	void DestroyItems(){
		for(int i = 0; i < storeItemList.Length; i++){
			if(storeItemList[i] != null){
				Destroy(storeItemList[i].gameObject);
			}
		}
		storeItemList = new StoreItem[0];
	}
}
