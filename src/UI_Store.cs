/*
 * A store screen with four category tabs, a coin total and a rewarded video button. A tab click
 * swaps the highlight textures and sends the matching part to StoreItemList. Tab and back input is
 * read only while inputEnable is true, which SetButtonEnable toggles. The coin text refreshes when
 * other code sets the static coinChange. While ObjectButton is active, the video button's state is
 * checked again about once per TimeUpdate seconds of real time.
 */
using UnityEngine;

public class UI_Store : MonoInstance<UI_Store>
{
	/// <summary>
	/// Static so that other code can request a refresh; Update redraws the coin total and clears
	/// the flag.
	/// </summary>
	public static  bool coinChange = false;
	
	public Camera_model cameraModel;
	public StoreItemList storeItemList;

	public UI_BuyCoin_Creator uiBUY;
	
	public MyButton btBack;
	public MyButton btClothes;
	public MyButton btRacket;
	public MyButton btCap;
	public MyButton btScarf;
	
	public GUITexture racketButtonFront;
	public GUITexture racketBack;
	public GUITexture clothesButtonFront;
	public GUITexture clothesBack;
	public GUITexture capButtonFront;
	public GUITexture capBack;
	public GUITexture scarfButtonFront;
	public GUITexture scarfBack;
	
	public Texture[] buttonBackground = new Texture[2];
	public Texture[] racketButton = new Texture[2];
	public Texture[] clothesButton = new Texture[2];
	public Texture[] capButton = new Texture[2];
	public Texture[] scarfButton = new Texture[2];
	
	public GUIText guiTextSumCoin;
	
	public bool inputEnable = true;
	
	/// <summary>
	/// Seconds between video readiness checks. The check is measured against
	/// Time.realtimeSinceStartup, so it keeps running when Time.timeScale is zero.
	/// </summary>
	float TimeUpdate = 1.0f;
	
	public ForBuyGoodWindow forBuyGoodWindow;
	
	float LastUpdateTime;
	
	public GameObject ObjectButton;
	
	public MyButton btMovie;
	public GUITexture guiMovie;
	public Texture[] MovieTextures;
	
	public enum WhichButton
	{
		clothes = 0,racket =1,cap =2,scarf =3
	}
	
	void Update()
	{
		// Example: LastUpdateTime 10.2 and a current time of 11.3 differ by 1.1, which is at least
		// 1.0, so the state refreshes and the timer restarts at 11.3.
		if(ObjectButton.active==true && (Time.realtimeSinceStartup - LastUpdateTime >= TimeUpdate))
		{
			LastUpdateTime = Time.realtimeSinceStartup;
			UpdateMovieState();
		}
		
		// This button is read outside the inputEnable check, so it is polled even while the other
		// buttons are disabled.
		if(btMovie.isClicked==true)
		{
			btMovie.isClicked = false;
			
			AndroidUnityInteract.PlayUnityAds();
		}
		
		if(inputEnable==true)
		{
			// Both Back and Escape hide the store and its creator through Hide.
			if(btBack.isClicked==true || Input.GetKeyDown(KeyCode.Escape))
			{		
				Hide();
				btBack.isClicked = false;
			}
			if(btClothes.isClicked==true)
			{
				btClothes.isClicked = false;
				changeButtonColor(WhichButton.clothes);
			}
			if(btRacket.isClicked==true)
			{
				btRacket.isClicked = false;
				changeButtonColor(WhichButton.racket);
			}
			if(btCap.isClicked==true)
			{
				btCap.isClicked = false;
				changeButtonColor(WhichButton.cap);		
			}
			if(btScarf.isClicked==true)
			{
				btScarf.isClicked = false;
				changeButtonColor(WhichButton.scarf);
			}
		}
		
		if(coinChange==true)
		{
            guiTextSumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
			coinChange = false;
			// When the player has become ad free, the feature view is hidden here as well.
			if(AndroidUnityInteract.getAdFree()==true)
			{
				AndroidUnityInteract.hideFeatureView();
			}
		}
	}
	
	void addCoins()
	{
        guiTextSumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
	}
	
	/// <summary>
	/// uiBUY is stored first, because changeButtonColor passes it on to StoreItemList. The racket
	/// tab is the default on every Show.
	/// </summary>
	public void Show(UI_BuyCoin_Creator uiBuy)
	{
		uiBUY = uiBuy;
		SetButtonEnable(true);
		gameObject.SetActiveRecursively(true);
		cameraModel.Show();
		changeButtonColor(WhichButton.racket);
		storeItemList.Show(StoreItemList.ShowPart.RACKET, uiBuy);
		
		guiTextSumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
		
		// The purchase window always starts hidden, even though activating this object recursively
		// just switched it on.
		forBuyGoodWindow.gameObject.SetActiveRecursively(false);
		
		storeItemList.uiBuyCoin = uiBuy;
		
		AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.MIDDLE_LONG);
		
		// When ads cannot be shown, the video button's object is switched off. That also stops
		// Update's timed readiness check, which runs only while ObjectButton is active.
		if(AndroidUnityInteract.CanShowAdsVersion()==true)
		{
		}
		else
		{
			ObjectButton.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Hide also hides the feature view and calls the creator's hide; HideNotReturn leaves the
	/// feature view alone and calls the creator's HideNotReturn instead.
	/// </summary>
	public void Hide()
	{
		AndroidUnityInteract.hideFeatureView();
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
		(gameObject.transform.parent.gameObject.GetComponent("UI_Store_Creator") as UI_Store_Creator).hide();
	}
	
	public void HideNotReturn()
	{
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
		(gameObject.transform.parent.gameObject.GetComponent("UI_Store_Creator") as UI_Store_Creator).HideNotReturn();
	}
	
	/// <summary>
	/// Enabling also redraws the coin total and lets the video button follow ad readiness.
	/// Disabling forces the video button to DISABLE.
	/// </summary>
	public void SetButtonEnable(bool enable)
	{
		if(enable == true)
		{
            guiTextSumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
			inputEnable = true;
			
			btBack.button_state = MyButton.ButtonState.NORMAL;
			btClothes.button_state = MyButton.ButtonState.NORMAL;
			btRacket.button_state = MyButton.ButtonState.NORMAL;
			btCap.button_state = MyButton.ButtonState.NORMAL;
			btScarf.button_state = MyButton.ButtonState.NORMAL;
			
			UpdateMovieState();
		}
		else
		{
			inputEnable = false;
			
			btBack.button_state = MyButton.ButtonState.DISABLE;
			btClothes.button_state = MyButton.ButtonState.DISABLE;
			btRacket.button_state = MyButton.ButtonState.DISABLE;
			btCap.button_state = MyButton.ButtonState.DISABLE;
			btScarf.button_state = MyButton.ButtonState.DISABLE;
			btMovie.button_state = MyButton.ButtonState.DISABLE;
		}
	}
	
	/// <summary>
	/// In every texture pair, index 0 is the selected look and index 1 the unselected look; exactly
	/// one tab gets index 0 each time.
	/// </summary>
	void changeButtonColor(WhichButton whichButton)
	{
		switch(whichButton)
		{
			case WhichButton.clothes:
				racketButtonFront.texture = racketButton[1];
				racketBack.texture = buttonBackground[1];
				clothesButtonFront.texture = clothesButton[0];
				clothesBack.texture = buttonBackground[0];
				capButtonFront.texture = capButton[1];
				capBack.texture = buttonBackground[1];
				scarfButtonFront.texture = scarfButton[1];
				scarfBack.texture = buttonBackground[1];
				storeItemList.Show(StoreItemList.ShowPart.CLOTHES, uiBUY);
				break;
			case WhichButton.racket:
				racketButtonFront.texture = racketButton[0];
				racketBack.texture = buttonBackground[0];
				clothesButtonFront.texture = clothesButton[1];
				clothesBack.texture = buttonBackground[1];
				capButtonFront.texture = capButton[1];
				capBack.texture = buttonBackground[1];
				scarfButtonFront.texture = scarfButton[1];
				scarfBack.texture = buttonBackground[1];
				storeItemList.Show(StoreItemList.ShowPart.RACKET, uiBUY);
				break;
			case WhichButton.cap:
				racketButtonFront.texture = racketButton[1];
				racketBack.texture = buttonBackground[1];
				clothesButtonFront.texture = clothesButton[1];
				clothesBack.texture = buttonBackground[1];
				capButtonFront.texture = capButton[0];
				capBack.texture = buttonBackground[0];
				scarfButtonFront.texture = scarfButton[1];
				scarfBack.texture = buttonBackground[1];
				storeItemList.Show(StoreItemList.ShowPart.CAP, uiBUY);
				break;
			case WhichButton.scarf:
				racketButtonFront.texture = racketButton[1];
				racketBack.texture = buttonBackground[1];
				clothesButtonFront.texture = clothesButton[1];
				clothesBack.texture = buttonBackground[1];
				capButtonFront.texture = capButton[1];
				capBack.texture = buttonBackground[1];
				scarfButtonFront.texture = scarfButton[0];
				scarfBack.texture = buttonBackground[0];
				storeItemList.Show(StoreItemList.ShowPart.SCARF, uiBUY);
				break;
		}
	}
	
	/// <summary>
	/// When an ad is ready, the video button gets texture 0 and becomes clickable; otherwise it
	/// gets texture 1 and is disabled.
	/// </summary>
	void UpdateMovieState()
	{
		if(AndroidUnityInteract.IsUnityAdsReady()==true)
		{
			guiMovie.texture = MovieTextures[0];
			btMovie.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			guiMovie.texture = MovieTextures[1];
			btMovie.button_state = MyButton.ButtonState.DISABLE;
		}
	}

}
