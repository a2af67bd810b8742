/*
 * A settings panel with two pairs of exclusive buttons, 0VS0/4VS4 and Sets3/Sets5, that store a
 * choice in GameData. Each pair's second-slot texture marks the selected button. Show enables
 * input, paints both pairs from the stored values and calls Init on the toggle switches. Hide
 * disables input before deactivating the object. Update only reacts while SetButtonEnable(true)
 * has set inputEnable.
 */
using UnityEngine;

public class UI_ChooseSetObject : MonoBehaviour {
	/// <summary>
	/// Show calls Init on exactly this many MoveButtons entries, so the array needs at least three
	/// assigned elements.
	/// </summary>
	public const int MoveButtonsNumber=3;
	public MyButton bt0VS0;
	public MyButton bt4VS4;
	public MyButton btSets3;
	public MyButton btSets5;
	public GUITexture gui0VS0;
	public GUITexture gui4VS4;
	public GUITexture guiSets3;
	public GUITexture guiSets5;

	private bool inputEnable;
	/// <summary>
	/// In each texture pair, index 1 is the selected look and index 0 the unselected look.
	/// </summary>
	public Texture[] guis0VS0=new Texture2D[2];
	public Texture[] guis4VS4=new Texture2D[2];
	public Texture[] guisSets3=new Texture2D[2];
	public Texture[] guisSets5=new Texture2D[2];
	public UI_MoveTheButton[] MoveButtons=new UI_MoveTheButton[UI_ChooseSetObject.MoveButtonsNumber];

	// Update is called once per frame
	void  Update() {
		if(!inputEnable)
			return;
		// Clearing isClicked consumes the click so it is handled only once. The saved value is -1
		// for 0VS0 and 1 for 4VS4.
		if (bt0VS0.isClicked)
		{
			bt0VS0.isClicked = false;
			GameData.saveNumberOfGames(-1);
			gui4VS4.texture=guis4VS4[0];
			gui0VS0.texture=guis0VS0[1];
		}
		
		if (bt4VS4.isClicked)
		{	
			bt4VS4.isClicked = false;
			GameData.saveNumberOfGames(1);
			gui4VS4.texture=guis4VS4[1];
			gui0VS0.texture=guis0VS0[0];
		}

		// Sets3 saves 1 and Sets5 saves -1, and readNumberOfSets returning true lights Sets3.
		if (btSets3.isClicked)
		{
			btSets3.isClicked = false;
			GameData.saveNumberOfSets(1);
			guiSets3.texture=guisSets3[1];
			guiSets5.texture=guisSets5[0];
		}
		if (btSets5.isClicked)
		{	
			btSets5.isClicked = false;
			GameData.saveNumberOfSets(-1);
			guiSets3.texture=guisSets3[0];
			guiSets5.texture=guisSets5[1];

		}
	}



	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
		// A true result from readNumberOfGames selects 4VS4, which matches the 1 saved by its
		// button.
		if(GameData.readNumberOfGames())
		{
			gui4VS4.texture=guis4VS4[1];
			gui0VS0.texture=guis0VS0[0];
		}
		else
		{
			gui4VS4.texture=guis4VS4[0];
			gui0VS0.texture=guis0VS0[1];
		}


		if(GameData.readNumberOfSets())
		{
			guiSets3.texture=guisSets3[1];
			guiSets5.texture=guisSets5[0];
		}
		else
		{
			guiSets3.texture=guisSets3[0];
			guiSets5.texture=guisSets5[1];
		}
		// Init moves each toggle knob to match the stored setting, so all three switches show the
		// current values whenever the panel opens.
		for(int i=0;i<UI_ChooseSetObject.MoveButtonsNumber;i++)
		{
			MoveButtons[i].Init();
		}

	}
	public void Hide()
	{
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
	}

	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			inputEnable = true;
			bt0VS0.button_state = MyButton.ButtonState.NORMAL;
			bt4VS4.button_state = MyButton.ButtonState.NORMAL;
			btSets3.button_state = MyButton.ButtonState.NORMAL;
			btSets5.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			inputEnable = false;
			bt0VS0.button_state = MyButton.ButtonState.DISABLE;
			bt4VS4.button_state = MyButton.ButtonState.DISABLE;
			btSets3.button_state = MyButton.ButtonState.DISABLE;
			btSets5.button_state = MyButton.ButtonState.DISABLE;
	
		}
	}



}
