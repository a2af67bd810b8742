using UnityEngine;

/// <summary>
/// Pause screen of the match, with Continue, Withdraw and Voice. Opened by GameOver_UI in
/// GAME_PAUSE mode, and again by Withdraw when its No or Escape returns here.
/// </summary>
public class GamePause : MonoBehaviour {
	public GameOver_UI uiGameOver;
	public Withdraw uiWithdraw;

	public MyButton btContinue;
	public MyButton btWithdraw;
	public MyButton btVoice;

	public GameObject objectVoiceOn;
	public GameObject objectVoiceOff;

	bool inputEnable = false;
	/// <summary>
	/// Set by Show: the Escape that opened this screen (pause, or No on Withdraw) must not also
	/// resume in the same frame.
	/// </summary>
	bool skipFrame = false;

	void Update () {
		if(skipFrame){
			skipFrame = false;
			return;
		}
		if(!inputEnable){
			return;
		}
		// Withdraw wins over Continue in the same frame; Escape and "Play" also count as
		// Continue.
		if(btWithdraw.isClicked){
			btWithdraw.isClicked = false;
			// The dialog returns here through Show (No) or hides this screen (Yes).
			SetButtonEnable(false);
			uiWithdraw.Show(Withdraw.WithdrawCall.GAME_PAUSE);
		}
		else if(btContinue.isClicked || Input.GetButtonUp("Play") || Input.GetKeyDown(KeyCode.Escape)){
			btContinue.isClicked = false;
			// Back to the speed and the state the match had before Playing_UI paused it.
			Time.timeScale = GlobalDefine.timeScaleSpeed;
			GameState.SetGameState(GameState.lastGameState);
			Hide();
			uiGameOver.Hide();
		}
		//sound on or off
		if(btVoice.isClicked){
			btVoice.isClicked = false;
			// Sound is stored as 1 for on and -1 for off.
			if(GameData.readSound()){
				GameData.saveSound(-1);
				AudioController.instance.TurnOffEffect();
			}
			else{
				GameData.saveSound(1);
				AudioController.instance.TurnOnEffect();
			}
			ShowVoice();
		}
	}

	public void Show () {
		gameObject.SetActiveRecursively(true);
		SetButtonEnable(true);
		skipFrame = true;
		ShowVoice();
		AndroidUnityInteract.showFeatureView(AndroidUnityInteract.FeatureViewPosType.MIDDLE_LONG);
	}

	public void Hide () {
		SetButtonEnable(false);
		gameObject.SetActiveRecursively(false);
		AndroidUnityInteract.hideFeatureView();
	}

	void ShowVoice(){
		bool soundOn = GameData.readSound();
		objectVoiceOn.active = soundOn;
		objectVoiceOff.active = !soundOn;
	}

	void SetButtonEnable(bool enable){
		inputEnable = enable;
		if(enable){
			btContinue.button_state = MyButton.ButtonState.NORMAL;
			btWithdraw.button_state = MyButton.ButtonState.NORMAL;
			btVoice.button_state = MyButton.ButtonState.NORMAL;
		}
		else{
			btContinue.button_state = MyButton.ButtonState.DISABLE;
			btWithdraw.button_state = MyButton.ButtonState.DISABLE;
			btVoice.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
