/*
 * Runs the between-games menu of a single match: continue, withdraw, sound toggle and, in the tour
 * modes, save and quit. Show syncs the sound icon with the stored setting, lays out the buttons
 * for the game mode and enables them. Continue resumes play at GAME_BEGIN_SERVE. Withdraw hands
 * control to the Withdraw dialog tagged SINGLE_GAME_OVER. Save and quit either charges coins and
 * writes the tour save slot, or disables the buttons and opens the buy-coin dialog. While the
 * small full-screen view is showing, Update only lets Escape close it.
 */
using UnityEngine;

public class SingleGameOver : MonoBehaviour {
	public enum voiceStates
	{
		on,
		off,
	};

	public GameOver_UI		uiGameOver;
	public UI_SetBuyCoin_Creator		uiBuyCoin;
public Withdraw uiWithdraw;

	public MyButton btWithdraw;
	public MyButton btVoice;
	public MyButton btContinue;
	public MyButton btSaveAndQuit;

	public GameObject objectVoiceOn;
	public GameObject objectVoiceOff;
	public GameObject objectContinue;
	public GameObject objectSaveAndQuit;
	public GameObject objectWithdraw;

	//on or off
	public voiceStates currentVoice;

	void Update () {
		if (AndroidUnityInteract.isFullScreenSmallShowing ()) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				AndroidUnityInteract.hideFullScreenSmall ();
			}
			return ;
		}
		// Withdraw takes priority, so continue is not checked in the same frame. This menu stays
		// up underneath, and Withdraw's No path calls Show here again.
		if (btWithdraw.isClicked) {
			uiWithdraw.Show (Withdraw.WithdrawCall.SINGLE_GAME_OVER);
			btWithdraw.isClicked = false;
		}
		else if(btContinue.isClicked || Input.GetButtonUp ("Play") || Input.GetKeyDown(KeyCode.Escape)) {
			btContinue.isClicked = false;
			Time.timeScale = GlobalDefine.timeScaleSpeed;
			GameState.SetGameState(GameState.gameState.GAME_BEGIN_SERVE);
			Hide();
		}

		//save and quit
		if (btSaveAndQuit.isClicked) {
			btSaveAndQuit.isClicked = false;
			int sumRich = GameData.readPlayerSumCoin();
			// Saving costs GameRule.saveCostCoin; a balance equal to the cost is enough and drops
			// to 0.
			if (sumRich >= GameRule.saveCostCoin) {
				GameData.savePlayerSumCoin(sumRich - GameRule.saveCostCoin);
				SaveAndQuitWorldTour();
			}
			else{
				// The buttons stay disabled after the coin dialog opens; only another Show call
				// enables them again.
				SetButtonEnable(false);
				if (UI_SetBuyCoin_Creator.instance != null) {
					UI_SetBuyCoin_Creator.instance.Show();
				}
			}
		}
		//设置声音是否开启
		if (btVoice.isClicked) {
			btVoice.isClicked = false;
			// Each branch keeps currentVoice, the stored sound value (1 on, -1 off), the audio
			// effects and the two icons in step.
			switch(currentVoice)
			{
			case voiceStates.on:
				currentVoice = voiceStates.off;
				GameData.saveSound(-1);
				AudioController.instance.TurnOffEffect();
				objectVoiceOn.active = false;
				objectVoiceOff.active = true;
				break;
			case voiceStates.off:
				currentVoice = voiceStates.on;
				GameData.saveSound(1);
				AudioController.instance.TurnOnEffect();
				objectVoiceOn.active = true;
				objectVoiceOff.active = false;
				break;
			}
		}
	}

	public void Show () {
		if (GameData.readShouldShowFullScreenSmall ()) {
			AndroidUnityInteract.showFullScreenSmall ();
		}
		gameObject.SetActiveRecursively (true);
		SetButtonEnable (true);

		// currentVoice is rebuilt from stored data on every Show, so the toggle always starts from
		// the saved setting.
		if(GameData.readSound()){
			currentVoice = voiceStates.on;
			objectVoiceOn.active = true;
			objectVoiceOff.active = false;
		}
		else{
			currentVoice = voiceStates.off;
			objectVoiceOn.active = false;
			objectVoiceOff.active = true;
		}

		// Quick play has no save, so save and quit is hidden and the two remaining buttons move
		// closer together; the tour modes show all three. Each button keeps its current z.
		switch(GameRule.currentGameMode){
		case GameRule.GameMode.QUICK_PLAYER:
			objectSaveAndQuit.active = false;

			objectContinue.transform.position = new Vector3(0.56f, 0.19f, objectContinue.transform.position.z);
			objectWithdraw.transform.position = new Vector3(0.21f, 0.19f, objectWithdraw.transform.position.z);
			break;
		case GameRule.GameMode.WT_1000:
		case GameRule.GameMode.GRAND_SLIM:
			objectSaveAndQuit.active = true;

			objectContinue.transform.position = new Vector3(0.7f, 0.19f, objectContinue.transform.position.z);
			objectWithdraw.transform.position = new Vector3(0.1f, 0.19f, objectWithdraw.transform.position.z);
			break;
		}

		AndroidUnityInteract.showFeatureView (AndroidUnityInteract.FeatureViewPosType.MIDDLE_LONG);

		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	/// <summary>
	/// Disables this menu's buttons and hides the game-over UI it sits in, instead of deactivating
	/// its own object.
	/// </summary>
	public void Hide () {
		SetButtonEnable (false);
		uiGameOver.Hide ();
		AndroidUnityInteract.hideFeatureView ();
	}

	/// <summary>
	/// Enabling turns save and quit on only in the tour modes, matching Show's layout; disabling
	/// turns all four buttons off.
	/// </summary>
	void SetButtonEnable(bool enable){
		if(enable){
			if (GameRule.currentGameMode == GameRule.GameMode.GRAND_SLIM || GameRule.currentGameMode == GameRule.GameMode.WT_1000) {
				btSaveAndQuit.button_state = MyButton.ButtonState.NORMAL;
			}
			btContinue.button_state = MyButton.ButtonState.NORMAL;
			btWithdraw.button_state = MyButton.ButtonState.NORMAL;
			btVoice.button_state = MyButton.ButtonState.NORMAL;
		}
		else{
			btSaveAndQuit.button_state = MyButton.ButtonState.DISABLE;
			btContinue.button_state = MyButton.ButtonState.DISABLE;
			btWithdraw.button_state = MyButton.ButtonState.DISABLE;
			btVoice.button_state = MyButton.ButtonState.DISABLE;
		}
	}

	/// <summary>
	/// Writes the running match into the tour save slot given by readWorldTourMode, then leaves for
	/// the main menu opened on the continue-next-match screen. The slot receives scores, set and
	/// game counts, match number, opponents, server and statistics.
	/// </summary>
	public void SaveAndQuitWorldTour(){
		int savePos = GameData.readWorldTourMode();
		GameData.saveWorldTourSaveGameOption (savePos);
		GameData.saveWorldTourSaveState (savePos, 1);
		GameData.saveWorldTourSaveScoresAI (savePos, GameInning.AI_player_scores);
		GameData.saveWorldTourSaveScoresPlayer (savePos, GameInning.player_scores);
		GameData.saveWorldTourSaveBigInningAI (savePos, GameInning.AIPlayerWinBigInningNum);
		GameData.saveWorldTourSaveBigInningPlayer (savePos, GameInning.PlayerWinBigInningNum);
		GameData.saveWorldTourSaveSmallInningAI (savePos, GameInning.AIPlayerWinSmallInningNum);
		GameData.saveWorldTourSaveSmallInningPlayer (savePos, GameInning.PlayerWinSmallInningNum);
		// WorldTourMode[savePos] true selects the WT1000 match counter; false selects the Grand
		// Slam one.
		if (GameRule.WorldTourMode [savePos]) {
			GameData.saveWorldTourSaveCurrentMatchNumber (savePos, GameRule.WT1000CurrentMatch);
		} else {
			GameData.saveWorldTourSaveCurrentMatchNumber (savePos, GameRule.GSCurrentMatch);
		}
		GameData.saveWorldTourSaveAINumber (savePos, UI_TourInfo.playerVsAI [0, 1]);
		// Flattens the 16-by-2 opponent table into 32 entries per slot: column 0 into entries 0-15
		// and column 1 into entries 16-31.
		for (int i=0; i<16; i++) {
			GameData.worldTourSaveAIPLayers [savePos, i] = UI_TourInfo.playerVsAI [i, 0];
			GameData.worldTourSaveAIPLayers [savePos, i + 16] = UI_TourInfo.playerVsAI [i, 1];
		}
		GameData.saveWorldTourSaveAIPlayers (savePos);
		// The server is stored as 1 for the player and -1 for the AI.
		switch (GameRule.serve_player) {
		case GameRule.servePlayer.PLAYER:
			GameData.saveWorldTourSaveAIPlayerServer (savePos, 1);
			break;
		case GameRule.servePlayer.AI_PLAYER:
			GameData.saveWorldTourSaveAIPlayerServer (savePos, -1);
			break;
		}
		GameData.saveWorldTourSaveStatists (savePos);
		GameData.saveWorldTourStatistInfo (savePos);
		GameData.saveWorldTourSaveIsSetDetermineVictory (savePos);
		Time.timeScale = GlobalDefine.timeScaleSpeed;
		Hide ();

		UI_Control.loadMainFirstUI = UI_Control.loadFirstUI.FIRST_UI_WORLD_TOUR_CONTINUE_NEXT_MATCH;
		GameControl.UnloadResources ();
		GameControl.LoadCurrentApplication (UI_Loading.LoadScene.mainMenu);
	}
}
