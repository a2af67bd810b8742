using UnityEngine;

/// <summary>
/// One shop entry. Its ItemState pairs a button mode (BUY, EQUIP, or NULL for no button) with
/// whether the entry is the selected one.
/// </summary>
public class StoreItem : MonoBehaviour {
	public enum ItemState{ //different state of item
		BUY_NOT_EQUIP,
		BUY_HAVE_EQUIP,
		EQUIP_NOT_EQUIP,
		EQUIP_HAVE_EQUIP,
		NULL_NOT_EQUIP,
		NULL_HAVE_EQUIP,
		NULL,
	}
	//the button to choose or buy
	public MyButton btChoose;
	public MyButton btBuy;
	//the object add some property or just text
	public GUIText textAddForce;
	public GUIText textCost;
	public GameObject objectCap;
	public GameObject objectRacket;
	public GameObject objectClothes_man;
	public GameObject objectClothes_girl;
	public GameObject objectScarf;
	public GameObject objectChoosed; 
	public GameObject objectBuyButton;
	public GameObject objectTextAddForce;
	public GameObject objectTextureMoney;
	public GameObject objectTextMoeny;

	//the texture for chioced or no
	public Texture[] buysTexture = new Texture[2];
	public Texture[] equipsTexture = new Texture[2];
    //the relative texture for contral
	public Camera renderCamera;
	public GUITexture mainChildTexture;
	public Vector2 relativeWidthHeight;
	public bool isTextureItSelf;
	//current state
	public ItemState currentItemState = ItemState.NULL;
	// Use this for initialization
	void Start () {
		// Fall back to this object's own GUITexture when no child texture is assigned.
		if(mainChildTexture == null){
			mainChildTexture = guiTexture;
			isTextureItSelf = true;
		}
		if(mainChildTexture == null){
			Debug.LogError("add guitexture to " + name);
			return;
		}
		if(mainChildTexture.pixelInset.width < 0 || mainChildTexture.pixelInset.height < 0){
			Debug.LogWarning(mainChildTexture.name + "'s  pixelInset.width or height could't < 0");
		}
		if(renderCamera == null){
			// Size is stored as a fraction of the screen or camera, e.g. a 128 px inset on a 1024
			// px wide screen gives 0.125.
			relativeWidthHeight = new Vector2(mainChildTexture.pixelInset.width/Screen.width,mainChildTexture.pixelInset.height/Screen.height);
		}
		else{
			relativeWidthHeight = new Vector2(mainChildTexture.pixelInset.width/renderCamera.pixelWidth,mainChildTexture.pixelInset.height/renderCamera.pixelHeight);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isInScreen()){
			// Checking the texture's active and enabled flags avoids re-activating every frame;
			// SetStateShow is re-applied because SetActiveRecursively turns on every child,
			// including the buy button and selected mark the state may hide.
			if(mainChildTexture.gameObject.active == false || mainChildTexture.enabled == false){
				gameObject.SetActiveRecursively(true);
				mainChildTexture.enabled = true;
				SetStateShow(currentItemState);
			}
		}else{
			if(mainChildTexture.gameObject.active == true && mainChildTexture.enabled == true){
				// Children are turned off but the root stays active so Update keeps running and
				// can show the entry again; the disabled texture marks it hidden when it is the
				// root's own.
				gameObject.SetActiveRecursively(false);
				gameObject.active = true;
				mainChildTexture.enabled = false;
			}
		}
	}

	/// <summary>
	/// Stores the state and applies it. NULL has no case, so it changes nothing on screen.
	/// </summary>
	public void SetStateShow(ItemState currentState){//use the item state to set where the show move to texture
		currentItemState = currentState;
		switch(currentState){
		case ItemState.BUY_NOT_EQUIP:
			objectBuyButton.active = true;
			objectBuyButton.guiTexture.texture = buysTexture[0];
			btBuy.activedTexture = buysTexture[1];
			btBuy.button_state = MyButton.ButtonState.NORMAL;
			objectChoosed.active = false;
			break;
		case ItemState.BUY_HAVE_EQUIP:
			objectBuyButton.active = true;
			btBuy.button_state = MyButton.ButtonState.NORMAL;
			objectBuyButton.guiTexture.texture = buysTexture[0];
			btBuy.activedTexture = buysTexture[1];
			objectChoosed.active = true;
			break;
		case ItemState.EQUIP_NOT_EQUIP:
			objectBuyButton.active = true;
			btBuy.button_state = MyButton.ButtonState.NORMAL;
			objectBuyButton.guiTexture.texture = equipsTexture[0];
			btBuy.activedTexture = equipsTexture[1];
			objectChoosed.active = false;
			break;
		case ItemState.EQUIP_HAVE_EQUIP:
			objectBuyButton.active = true;
			btBuy.button_state = MyButton.ButtonState.NORMAL;
			objectBuyButton.guiTexture.texture = equipsTexture[0];
			btBuy.activedTexture = equipsTexture[1];
			objectChoosed.active = true;
			break;
		case ItemState.NULL_NOT_EQUIP:
			objectBuyButton.active = false;
			objectChoosed.active = false;
			break;
		case ItemState.NULL_HAVE_EQUIP:
            objectBuyButton.active = false;
			objectChoosed.active = true;
			break;
		}
	}

	/// <summary>
	/// Drops only the selected half of the state and keeps the button mode; states already not
	/// selected stay unchanged.
	/// </summary>
	public void SetNotChooseNextState(){ //use for when one item ps not choosed to set the current state
		//use for change it to notchose is according to the item previous(current)st
		//because of once he was in the notchoose, no one can give him notchoose,but self
		//neccessary, becaus the button coalesce when one choosed, the former one will back to
		//its previous state(will click, change all, when it won't click should believe this state)
		switch(currentItemState){
		case ItemState.BUY_HAVE_EQUIP:
			currentItemState = ItemState.BUY_NOT_EQUIP;
			break;
		case ItemState.EQUIP_HAVE_EQUIP:
			currentItemState = ItemState.EQUIP_NOT_EQUIP;
			break;
		case ItemState.NULL_HAVE_EQUIP:
			currentItemState = ItemState.NULL_NOT_EQUIP;
			break;
		}
		SetStateShow(currentItemState);
	}
	/// <summary>
	/// Adds the selected half of the state and keeps the button mode; already selected states stay
	/// unchanged.
	/// </summary>
	public void SetChoosedNextState(){ //use for when one item click to set current state
		switch(currentItemState){
		case ItemState.BUY_NOT_EQUIP:
			currentItemState = ItemState.BUY_HAVE_EQUIP;
			break;
		case ItemState.EQUIP_NOT_EQUIP:
			currentItemState = ItemState.EQUIP_HAVE_EQUIP;
			break;
		case ItemState.NULL_NOT_EQUIP:
			currentItemState = ItemState.NULL_HAVE_EQUIP;
			break;
		}
		SetStateShow(currentItemState);
	}

	/// <summary>
	/// Positions are in viewport units. Off past the right or top edge beyond 1.0, or the left or
	/// bottom edge beyond -0.5, after allowing for half the scale and the stored pixel size.
	/// </summary>
	bool isInScreen(){ //whether this item can be seen
		float currentRelativeWidth = mainChildTexture.transform.localScale.x*0.5f;
		float currentRelativeHeight = mainChildTexture.transform.localScale.y*0.5f;
		if(mainChildTexture.transform.position.x - currentRelativeWidth > 1.0f ||
			mainChildTexture.transform.position.y - currentRelativeHeight > 1.0f ){
			return false;
		}
		
		if(mainChildTexture.transform.position.x + relativeWidthHeight.x + currentRelativeWidth < -0.5f ||
			mainChildTexture.transform.position.y + relativeWidthHeight.y + currentRelativeHeight < -0.5f){
			return false;
		}
		return true;
	}
}
