/*
 * Confirms a withdrawal from the match; the screen that opens it records itself in the static
 * withdraw_call. Yes pays, in the tour modes only, a coin amount fixed by the round reached and
 * rounded to whole thousands, then ends the match. Quick play then shows QuickPlayGameOver as a
 * loss with time stopped, and the tour modes show AllGameOver. No or Escape hides the dialog, and
 * Back returns to the screen named by withdraw_call.
 */
using UnityEngine;

public class Withdraw : MonoBehaviour {
	public enum WithdrawCall{
		SINGLE_GAME_OVER,
		GAME_PAUSE,
		GAME_ESCAPE,
	};

	public static WithdrawCall withdraw_call = WithdrawCall.GAME_PAUSE;

	public SingleGameOver	uiSingleGameOver;
	public GamePause		uiGamePause;
	public GameOver_UI		uiGameOver;
	public AllGameOver uiAllGameOver;
	public QuickPlayGameOver uiQuickPlayOver;

	public MyButton btYes;
	public MyButton btNo;

	public GameObject objectText1;
	public GameObject objectText2;
	public GameObject objectText3;
	
	void Update () {
		if (btYes.isClicked) {
			AndroidUnityInteract.hideFeatureView ();
			if(GameRule.currentGameMode == GameRule.GameMode.GRAND_SLIM
			   || GameRule.currentGameMode == GameRule.GameMode.WT_1000){
				// leftScores comes from the current round's place reward. A round with no matching
				// case, such as WT1000CurrentMatch 0, leaves it at 0 and pays nothing.
				GameRule.CalculateLeftScores();
				int leftScores = 0;
				switch(GameRule.currentGameMode){
				case GameRule.GameMode.GRAND_SLIM:
					switch(GameRule.GSCurrentMatch){
					case 0:
						leftScores = GameRule.coinGSThirtyTwoPlace;
						break;
					case 1:
						leftScores = GameRule.coinGSSixteenPlace;
						break;
					case 2:
						leftScores = GameRule.coinGSEightPlace;
						break;
					case 3:
						leftScores = GameRule.coinGSFourPlace;
						break;
					case 4:
						leftScores = GameRule.coinGSSecondPlace;
						break;
					case 5:
						leftScores = GameRule.coinGSChampionPlace;
						break;
					}
					break;
				case GameRule.GameMode.WT_1000:
					switch(GameRule.WT1000CurrentMatch){
					case 1:
						leftScores = GameRule.coinWTSixteenPlace;
						break;
					case 2:
						leftScores = GameRule.coinWTEightPlace;
						break;
					case 3:
						leftScores = GameRule.coinWTFourPlace;
						break;
					case 4:
						leftScores = GameRule.coinWTSecondPlace;
						break;
					case 5:
						leftScores = GameRule.coinWTChampionPlace;
						break;
					}
					break;
				}
				// Rounds to thousands, upward only when the remainder is over 400: 2450 becomes
				// 3000 and 2400 becomes 2000.
				if(leftScores%1000 > 400){
					leftScores = (leftScores+1000)/1000*1000;
				}
				else{
					leftScores = leftScores/1000*1000;
				}
				GameData.savePlayerSumCoin(GameData.readPlayerSumCoin()+(leftScores/1000*1000));
			}
			
			// All three callers end the match the same way.
			switch (withdraw_call) {
			case WithdrawCall.SINGLE_GAME_OVER:
			case WithdrawCall.GAME_PAUSE:
			case WithdrawCall.GAME_ESCAPE:
				CallGamePauseWithdraw();
				break;
			}
			btYes.isClicked = false;
		}
		if (btNo.isClicked) {
			Hide ();
			Back();
			btNo.isClicked = false;
		}
		// Escape does the same as No, whichever screen opened the dialog.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Hide ();
			Back();
			btNo.isClicked = false;
		}
	}

	void CallGamePauseWithdraw(){
		switch (GameRule.currentGameMode) {
		case GameRule.GameMode.QUICK_PLAYER:
			UI_Control.loadMainFirstUI = UI_Control.loadFirstUI.FIRST_UI_QUICK_PLAY;

			Hide ();
			uiGamePause.Hide ();
			if(UI_Playing_Controller.instance != null){
				UI_Playing_Controller.instance.uiPlaying.Hide ();
			}
			Time.timeScale = 0;
			// A quick-play withdrawal counts as a loss, so QuickPlayGameOver shows YOU LOSE with
			// no coins; time stays at 0 until one of its buttons restores it.
			GameRule.lastWinner = GameRule.failPlayer.AI_PLAYER;
			uiQuickPlayOver.Show ();
			break;
		case GameRule.GameMode.WT_1000:
		case GameRule.GameMode.GRAND_SLIM:
			Hide ();
			uiGamePause.Hide ();
			uiAllGameOver.Show ();
			break;
		}
	}

	void Back(){
		switch (withdraw_call) {
		case WithdrawCall.GAME_PAUSE:
			uiGamePause.Show ();
			break;
		case WithdrawCall.SINGLE_GAME_OVER:
			uiSingleGameOver.Show ();
			break;
		case WithdrawCall.GAME_ESCAPE:
			// This path is opened by Escape during play, so No resumes the game in the state
			// recorded before the dialog.
			uiGameOver.Hide ();
			Time.timeScale = GlobalDefine.timeScaleSpeed;
			GameState.SetGameState (GameState.lastGameState);
			break;
		}
	}
	
	/// <summary>
	/// SetActiveRecursively(true) reactivates all three texts, so each call then hides the ones
	/// that do not fit the mode: quick play keeps only text 3, and the tour modes keep texts 1 and
	/// 2.
	/// </summary>
	public void Show (WithdrawCall currentWithdrawCall) {
		withdraw_call = currentWithdrawCall;
		gameObject.SetActiveRecursively (true);
		SetButtonEnable (true);
		switch (GameRule.currentGameMode) {
		case GameRule.GameMode.QUICK_PLAYER:
			objectText1.active = false;
			objectText2.active = false;
			break;
		case GameRule.GameMode.WT_1000:
		case GameRule.GameMode.GRAND_SLIM:
			objectText3.active = false;
			break;
		}
	}

	public void Hide () {
		SetButtonEnable (false);
		gameObject.SetActiveRecursively (false);
	}

	void SetButtonEnable(bool enable){
		if(enable){
			btYes.button_state = MyButton.ButtonState.NORMAL;
			btNo.button_state = MyButton.ButtonState.NORMAL;
		}
		else{
			btYes.button_state = MyButton.ButtonState.DISABLE;
			btNo.button_state = MyButton.ButtonState.DISABLE;
		}
	}
}
