/*
 * Drives quick play's ground and match-option screen by polling MyButton click flags every frame
 * while input is enabled, clearing each flag as it acts. Ground buttons store a groundNumber and
 * move a marker over the matching ground. Game buttons swap highlight textures and set
 * GameRule.quickPlayerSetNumber. Play saves settings and starts loading the match, while Back,
 * Escape and Store hide this screen before opening the next one.
 */
using UnityEngine;

public class UI_SelectGround : MonoBehaviour {
	
	public UI_QuickPlay 	uiQuickPlay;
	public UI_Control		uiCtrl;
	public UI_Store_Creator uiStoreCreator;
	//normal buttons
	public MyButton 		btBack;
	public MyButton			btStore;
	public MyButton			btPlay;
	//ground button
	public MyButton 		btGround1;
	public MyButton 		btGround2;
	public MyButton 		btGround3;
	//game button
	public MyButton			btGame1;
	public MyButton			btGame2;
	public MyButton			btGame3;
	//game UIs
	public Texture[]		texturesGame1 = new Texture[2];
	public Texture[]		texturesGame2 = new Texture[2];
	public Texture[]		texturesGame3 = new Texture[2];
	public GUITexture 		guiGame1;
	public GUITexture 		guiGame2;
	public GUITexture		guiGame3;
	//ground UIs
	public GameObject		objectGroundGrass;
	public GameObject		objectGroundHard;
	public GameObject		objectGroundRed;
	public GameObject		objectChoose;
	
	/// <summary>
	/// The ground choice saved on Play. Only 0, 7 and 3 are set here, and SetChoosed moves the
	/// marker only for those values.
	/// </summary>
	public int				groundNumber;
	
	private bool 			inputEnable = false;
	
	private void Update () 
	{
		if( inputEnable )
		{
			// Back hides this screen and reopens quick play's entry screen, which chooses between
			// character choice and opponent selection.
			if( btBack.isClicked )
			{
				hide();
				btBack.isClicked = false;
				uiQuickPlay.Show();
			}
			
			if(btStore.isClicked)
			{
				btStore.isClicked = false;
				hide();
				uiStoreCreator.Show(UI_Store_Creator.WhichCall.QUICKPLAY_SELECT_GROUND);
			}
			
			if( btPlay.isClicked )
			{
				// Mode, difficulty and ground are saved before the scene load. The screen is then
				// hidden, the loading screen shown, and unused assets released and memory
				// collected before GameControl.LoadCurrentApplication starts the load.
				GameRule.SaveGameMode(GameRule.GameMode.QUICK_PLAYER);
				
				btPlay.isClicked = false;
				Store.SetPlayerDifficulty();
				SaveParameter();
				hide();
				uiCtrl.uiGameLoading.Show();
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				GameControl.LoadCurrentApplication(UI_Loading.LoadScene.hardcourt);
			}
			
			//ground op
			if( btGround1.isClicked )
			{
				btGround1.isClicked = false;
				groundNumber = 0;
				SetChoosed();
			}
			
			if( btGround2.isClicked )
			{
				btGround2.isClicked = false;
				groundNumber = 7;
				SetChoosed();
			}
			
			if( btGround3.isClicked )
			{
				btGround3.isClicked = false;
				groundNumber = 3;
				SetChoosed();
			}
			
			// Escape does the same as Back but leaves btBack's flag untouched.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				hide();
				uiQuickPlay.Show();
			}
			
			//game op
			if( btGame1.isClicked)
			{
				// In each texture pair, index 1 marks the chosen option and index 0 the others;
				// the three options set quickPlayerSetNumber to 1, 3 or 5.
				btGame1.isClicked = false;
				guiGame1.texture = texturesGame1[1];
				guiGame2.texture = texturesGame2[0];
				guiGame3.texture = texturesGame3[0];
				GameRule.quickPlayerSetNumber = 1;
			}
			if( btGame2.isClicked)
			{
				btGame2.isClicked = false;
				guiGame1.texture = texturesGame1[0];
				guiGame2.texture = texturesGame2[1];
				guiGame3.texture = texturesGame3[0];
				GameRule.quickPlayerSetNumber = 3;
			}
			if( btGame3.isClicked)
			{
				btGame3.isClicked = false;
				guiGame1.texture = texturesGame1[0];
				guiGame2.texture = texturesGame2[0];
				guiGame3.texture = texturesGame3[1];
				GameRule.quickPlayerSetNumber = 5;
			}
		}
	}

	/// <summary>
	/// Resets to ground 0 and the first game option on each opening, so earlier choices are not
	/// kept.
	/// </summary>
	public void Show()
	{		
		groundNumber = 0;
		SetChoosed();
	
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
		
		guiGame1.texture = texturesGame1[1];
		guiGame2.texture = texturesGame2[0];
		guiGame3.texture = texturesGame3[0];
		GameRule.quickPlayerSetNumber = 1;
	}
	
	/// <summary>
	/// Moves the marker to the matching ground object's x and y while keeping its own z.
	/// </summary>
	public void SetChoosed()
	{
		switch (groundNumber)
		{
		case 0:
			objectChoose.transform.position = new Vector3(objectGroundHard.transform.position.x,objectGroundHard.transform.position.y,objectChoose.transform.position.z);
			break;
		case 7:
			objectChoose.transform.position = new Vector3(objectGroundGrass.transform.position.x,objectGroundGrass.transform.position.y,objectChoose.transform.position.z);
			break;
		case 3:
			objectChoose.transform.position = new Vector3(objectGroundRed.transform.position.x,objectGroundRed.transform.position.y,objectChoose.transform.position.z);
			break;
		}
	}
	
	private void hide()
	{
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
	}
	
	/*-------------------------------------------------------------
	set button interactive.
	-------------------------------------------------------------*/
	public void SetButtonEnable(bool enable)
	{
		// Sets the six listed buttons to NORMAL or DISABLE along with the inputEnable gate; the
		// three game option buttons depend on the gate only.
		if(enable)
		{
			inputEnable = true;
			btBack.button_state = MyButton.ButtonState.NORMAL;	
			btStore.button_state = MyButton.ButtonState.NORMAL;	
			btPlay.button_state = MyButton.ButtonState.NORMAL;
			btGround1.button_state = MyButton.ButtonState.NORMAL;
			btGround2.button_state = MyButton.ButtonState.NORMAL;
			btGround3.button_state = MyButton.ButtonState.NORMAL;
		}
		else 
		{
			inputEnable = false;
			btBack.button_state = MyButton.ButtonState.DISABLE;	
			btStore.button_state = MyButton.ButtonState.DISABLE;	
			btPlay.button_state = MyButton.ButtonState.DISABLE;
			btGround1.button_state = MyButton.ButtonState.DISABLE;
			btGround2.button_state = MyButton.ButtonState.DISABLE;
			btGround3.button_state = MyButton.ButtonState.DISABLE;
		}
	}
	
	/// <summary>
	/// Ground is the only value this screen saves itself; mode and difficulty are saved through
	/// GameRule and Store in Update.
	/// </summary>
	private void SaveParameter()
	{
		GameData.saveWorldTourMode(groundNumber);
	}
}
