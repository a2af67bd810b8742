/*
 * Shows the end-of-match screen for quick play and sends the player back to the main menu. Show
 * awards coins on a win, fills the player-versus-AI statistics from GameInning and opens the
 * feature view. Update then waits for one of two buttons. Both buttons restore the time scale,
 * hide the screen, unload resources and reload the main menu scene; they differ only in which
 * first UI that menu opens with. While the small full-screen view is showing, Update ignores the
 * buttons and lets Escape close that view. Withdraw opens this screen with the time scale at 0, so
 * the restore here is what lets time run again.
 */
using UnityEngine;




public class QuickPlayGameOver : MonoBehaviour {
	public MyButton btNext;
	public MyButton btBackToMenu;
	public GUIText guiWhoWin;
	public GameObject fuzzy;
	public GUIText scoresNameAI;
	public GUIText playerVSAIscores;
	public GUIText guiName_AI;
	public GUIText guiFirstServe_Player;
	public GUIText guiFirstServe_AI;
	public GUIText guiAces_Player;
	public GUIText guiAces_AI;
	public GUIText guiFastestServe_Player;
	public GUIText guiFastestServe_AI;
	public GUIText guiTotalPointsWon_Player;
	public GUIText guiTotalPointsWon_AI;
	public GUIText guiBreakPoint_Player;
	public GUIText guiBreakPoint_AI;
	public GUIText earnedMoney;

	void Start () {
		
	}
	
	void Update () {
		// Returns early so no click is handled under the small full-screen view; a pending
		// isClicked flag is left set and is acted on once the view closes.
		if (AndroidUnityInteract.isFullScreenSmallShowing ()) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				AndroidUnityInteract.hideFullScreenSmall ();
			}
			return ;
		}
		if (btNext.isClicked) {
			btNext.isClicked = false;
			Hide ();
			Time.timeScale = GlobalDefine.timeScaleSpeed;

			// Set before loading so the main menu scene opens on the quick-play screen; the other
			// button differs only in this value.
			UI_Control.loadMainFirstUI = UI_Control.loadFirstUI.FIRST_UI_QUICK_PLAY;
			GameControl.UnloadResources ();
			GameControl.LoadCurrentApplication (UI_Loading.LoadScene.mainMenu);
		}
		if (btBackToMenu.isClicked) {
			btBackToMenu.isClicked = false;
			Hide ();
			Time.timeScale = GlobalDefine.timeScaleSpeed;
			
			UI_Control.loadMainFirstUI = UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU;
			GameControl.UnloadResources ();
			GameControl.LoadCurrentApplication (UI_Loading.LoadScene.mainMenu);
		}
	}
	
	public void Show(){
		if (GameData.readShouldShowFullScreenSmall ()) {
			AndroidUnityInteract.showFullScreenSmall ();
		}
		
		gameObject.SetActiveRecursively (true);
		fuzzy.active = true;
		switch (GameRule.lastWinner) {
		case GameRule.failPlayer.PLAYER:
			guiWhoWin.text = "YOU WIN";
			// Coins are paid only on a win and depend on match length: 1, 3 or 5 sets map to
			// quickPlayAddMoney index 0, 1 or 2. Any other set count pays nothing and leaves the
			// earnedMoney text as it was.
			switch (GameRule.quickPlayerSetNumber) {
			case 1:
				GameData.savePlayerSumCoin (GameData.readPlayerSumCoin () + GameRule.quickPlayAddMoney [0]);
				earnedMoney.text = "+ " + GameRule.GetCoinString (GameRule.quickPlayAddMoney [0]);
				break;
			case 3:
				GameData.savePlayerSumCoin (GameData.readPlayerSumCoin () + GameRule.quickPlayAddMoney [1]);
				earnedMoney.text = "+ " + GameRule.GetCoinString (GameRule.quickPlayAddMoney [1]);
				break;
			case 5:
				GameData.savePlayerSumCoin (GameData.readPlayerSumCoin () + GameRule.quickPlayAddMoney [2]);
				earnedMoney.text = "+ " + GameRule.GetCoinString (GameRule.quickPlayAddMoney [2]);
				break;
			}
			break;
		case GameRule.failPlayer.AI_PLAYER:
			guiWhoWin.text = "YOU LOSE";
			earnedMoney.text = "+ 0";
			break;
		}
		if (GameData.readIsBoyPlaying()) {
			scoresNameAI.text = AIPlayerInfo.AI_Man_Name[GameData.readCurrentAINumber()];
		}
		else {
			scoresNameAI.text = AIPlayerInfo.AI_Girl_Name[GameData.readCurrentAINumber()];
		}
		
		guiName_AI.text = scoresNameAI.text;
		// Only set index 0 is used, shown as a single "player  :  AI" score.
		playerVSAIscores.text = GameInning.SetsStatistic_player[0].ToString () + "  :  " + GameInning.SetsStatistic_AI[0].ToString ();
		
		// A zero serve count shows "--" instead of dividing by zero; otherwise, for example, 6
		// successes out of 8 serves show 75.0%.
		if (GameInning.firstServeSum_player == 0) {
			guiFirstServe_Player.text = "--";
		}
		else {
			guiFirstServe_Player.text = (100 * GameInning.firstServeSuccess_player / GameInning.firstServeSum_player).ToString ("F1") + "%";
		}
		if (GameInning.firstServeSum_AI == 0) {
			guiFirstServe_AI.text = "--";
		}
		else {
			guiFirstServe_AI.text = (100 * GameInning.firstServeSuccess_AI / GameInning.firstServeSum_AI).ToString ("F1") + "%";
		}
		
		guiAces_Player.text = GameInning.aces_player.ToString ();
		guiAces_AI.text = GameInning.aces_AI.ToString ();
		
		guiFastestServe_Player.text = GameInning.serveFastest_player.ToString ("F1") + "km/h";
		guiFastestServe_AI.text = GameInning.serveFastest_AI.ToString ("F1") + "km/h";
		
		guiTotalPointsWon_Player.text = GameInning.TotalPointWon_player.ToString ();
		guiTotalPointsWon_AI.text = GameInning.TotalPointWon_AI.ToString ();
		
		guiBreakPoint_Player.text = GameInning.BreakPointsSuccess_player.ToString () + "/" + GameInning.BreakPointsSum_player.ToString ();
		guiBreakPoint_AI.text = GameInning.BreakPointsSuccess_AI.ToString () + "/" + GameInning.BreakPointsSum_AI.ToString ();

		AndroidUnityInteract.showFeatureView (AndroidUnityInteract.FeatureViewPosType.MIDDLE_LONG);
	}

	public void Hide(){
		gameObject.SetActiveRecursively (false);
		AndroidUnityInteract.hideFeatureView ();
	}
}
