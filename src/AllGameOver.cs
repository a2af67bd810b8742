using UnityEngine;

/// <summary>
/// End-of-match screen for the tours (GRAND_SLIM and WT_1000), the twin of QuickPlayGameOver.
/// A won match moves the tournament to its next round, or makes the player champion after the
/// last one; a lost match ends the tour and pays the prize of the round reached, as Withdraw
/// counts it. A withdrawn match arrives here already paid by Withdraw.
/// </summary>
public class AllGameOver : MonoBehaviour {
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

	/// <summary>
	/// The menu screen Next goes to: the tour's next match while the tour goes on, else the main
	/// menu.
	/// </summary>
	UI_Control.loadFirstUI nextFirstUI = UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU;

	void Update () {
		// While the small full-screen view is up, this screen ignores its buttons and Escape only
		// closes that view.
		if (AndroidUnityInteract.isFullScreenSmallShowing ()) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				AndroidUnityInteract.hideFullScreenSmall ();
			}
			return ;
		}
		if (btNext.isClicked) {
			btNext.isClicked = false;
			BackToMenu (nextFirstUI);
		}
		if (btBackToMenu.isClicked) {
			btBackToMenu.isClicked = false;
			BackToMenu (UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU);
		}
	}

	void BackToMenu(UI_Control.loadFirstUI firstUI){
		Hide ();
		// Play was frozen at timeScale 0 under this screen.
		Time.timeScale = GlobalDefine.timeScaleSpeed;

		UI_Control.loadMainFirstUI = firstUI;
		GameControl.UnloadResources ();
		GameControl.LoadCurrentApplication (UI_Loading.LoadScene.mainMenu);
	}

	public void Show(){
		if (GameData.readShouldShowFullScreenSmall ()) {
			AndroidUnityInteract.showFullScreenSmall ();
		}

		gameObject.SetActiveRecursively (true);
		fuzzy.active = true;

		int currentEvent = GameData.readWorldTourMode ();
		nextFirstUI = UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU;
		int prize = 0;
		// Only the scoring sets shouldShowGameOver, so a match that is not over by score was
		// withdrawn: it is lost and Withdraw has already paid the round reached.
		if (!GameRule.shouldShowGameOver) {
			GameRule.shouldShowGameOver = true;
			guiWhoWin.text = "YOU LOSE";
			prize = RoundPrize ();
		}
		else if (GameRule.lastWinner == GameRule.failPlayer.PLAYER) {
			guiWhoWin.text = "YOU WIN";
			// Round 5 is the title: grand slim plays rounds 0..4, WT_1000 rounds 1..4.
			int round;
			if (GameRule.currentGameMode == GameRule.GameMode.GRAND_SLIM) {
				GameRule.GSCurrentMatch++;
				round = GameRule.GSCurrentMatch;
			}
			else {
				GameRule.WT1000CurrentMatch++;
				round = GameRule.WT1000CurrentMatch;
			}
			if (round >= 5) {
				guiWhoWin.text = "CHAMPION";
				// Any value but -1 shows the won cup on the tournament card.
				GameData.readWorldTourWinChampion ()[currentEvent] = 1;
				prize = PayRoundPrize ();
			}
			else {
				nextFirstUI = UI_Control.loadFirstUI.FIRST_UI_WORLD_TOUR_CONTINUE_NEXT_MATCH;
			}
		}
		else {
			guiWhoWin.text = "YOU LOSE";
			prize = PayRoundPrize ();
		}
		earnedMoney.text = "+ " + GameRule.GetCoinString (prize);
		// The match is over, so there is nothing of it left to resume.
		GameData.saveWorldTourSaveState (currentEvent, -1);
		GameData.Save ();

		if (GameData.readIsBoyPlaying()) {
			scoresNameAI.text = AIPlayerInfo.AI_Man_Name[GameData.readCurrentAINumber()];
		}
		else {
			scoresNameAI.text = AIPlayerInfo.AI_Girl_Name[GameData.readCurrentAINumber()];
		}

		guiName_AI.text = scoresNameAI.text;
		// The tours show the sets won by each side as the match score.
		playerVSAIscores.text = GameInning.PlayerWinBigInningNum.ToString () + "  :  " + GameInning.AIPlayerWinBigInningNum.ToString ();

		guiFirstServe_Player.text = FirstServeRate (GameInning.firstServeSuccess_player, GameInning.firstServeSum_player);
		guiFirstServe_AI.text = FirstServeRate (GameInning.firstServeSuccess_AI, GameInning.firstServeSum_AI);

		guiAces_Player.text = GameInning.aces_player.ToString ();
		guiAces_AI.text = GameInning.aces_AI.ToString ();

		guiFastestServe_Player.text = GameInning.serveFastest_player.ToString ("F1") + "km/h";
		guiFastestServe_AI.text = GameInning.serveFastest_AI.ToString ("F1") + "km/h";

		guiTotalPointsWon_Player.text = GameInning.TotalPointWon_player.ToString ();
		guiTotalPointsWon_AI.text = GameInning.TotalPointWon_AI.ToString ();

		guiBreakPoint_Player.text = GameInning.BreakPointsSuccess_player.ToString () + "/" + GameInning.BreakPointsSum_player.ToString ();
		guiBreakPoint_AI.text = GameInning.BreakPointsSuccess_AI.ToString () + "/" + GameInning.BreakPointsSum_AI.ToString ();

		// Hide removes this feature view again.
		AndroidUnityInteract.showFeatureView (AndroidUnityInteract.FeatureViewPosType.MIDDLE_LONG);
	}

	public void Hide(){
		gameObject.SetActiveRecursively (false);
		AndroidUnityInteract.hideFeatureView ();
	}

	/// <summary>
	/// First serves in, as a whole percent. With no first serves the rate would divide by zero, so
	/// "--" is shown instead.
	/// </summary>
	string FirstServeRate(int success, int sum){
		if(sum == 0){
			return "--";
		}
		return (100 * success / sum).ToString("F1") + "%";
	}

	/// <summary>
	/// Works out the prize money of the tournament again and pays the prize of the round reached.
	/// </summary>
	int PayRoundPrize(){
		GameRule.CalculateLeftScores();
		int prize = RoundPrize();
		GameData.savePlayerSumCoin(GameData.readPlayerSumCoin() + prize);
		return prize;
	}

	/// <summary>
	/// The prize of the round reached, counted as Withdraw counts it: grand slim round 0..5 pays
	/// 32nd place..champion, WT_1000 round 1..5 pays 16th place..champion, rounded to whole
	/// thousands (a remainder above 400 rounds up).
	/// </summary>
	int RoundPrize(){
		int leftScores = 0;
		switch(GameRule.currentGameMode){
		case GameRule.GameMode.GRAND_SLIM:
			switch(GameRule.GSCurrentMatch){
			case 0: leftScores = GameRule.coinGSThirtyTwoPlace; break;
			case 1: leftScores = GameRule.coinGSSixteenPlace; break;
			case 2: leftScores = GameRule.coinGSEightPlace; break;
			case 3: leftScores = GameRule.coinGSFourPlace; break;
			case 4: leftScores = GameRule.coinGSSecondPlace; break;
			case 5: leftScores = GameRule.coinGSChampionPlace; break;
			}
			break;
		case GameRule.GameMode.WT_1000:
			switch(GameRule.WT1000CurrentMatch){
			case 1: leftScores = GameRule.coinWTSixteenPlace; break;
			case 2: leftScores = GameRule.coinWTEightPlace; break;
			case 3: leftScores = GameRule.coinWTFourPlace; break;
			case 4: leftScores = GameRule.coinWTSecondPlace; break;
			case 5: leftScores = GameRule.coinWTChampionPlace; break;
			}
			break;
		}
		if(leftScores%1000 > 400){
			leftScores = (leftScores+1000)/1000*1000;
		}
		else{
			leftScores = leftScores/1000*1000;
		}
		return leftScores;
	}
}
