/*
 * Fills a statistics panel from GameInning and the stored AI choice: AI name, first serve rate,
 * aces, fastest serve, points won and break points, plus a scoreline that depends on the game
 * mode. The tour modes show per-set scores across five columns. Quick play shows a single "player
 * :  AI" line and repeats the AI name. Show only reads shared state and activates the panel; Hide
 * deactivates it.
 */
using UnityEngine;

public class TheSamePart : MonoBehaviour {
	public GUIText guiSetsPlayer;
	public GUIText guiSetsAI;
	public GUIText scoresNameAI;
	public GUIText guiName_Player;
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
	public GameObject objectPlayerSets;
	public GameObject objectAISets;
	public GameObject objectPlayerVSAI;
	public GUIText textPlayerVSAI;
	public GUIText textAIName;

	public void Show(){
		gameObject.SetActiveRecursively(true);
		if (GameData.readIsBoyPlaying()) {
			scoresNameAI.text = AIPlayerInfo.AI_Man_Name [GameData.readCurrentAINumber ()];
		} else {
			scoresNameAI.text = AIPlayerInfo.AI_Girl_Name [GameData.readCurrentAINumber ()];
		}

		guiName_AI.text = scoresNameAI.text;
		
		// lastSet is the index of the last set to list. If the current set has no games yet (0:0,
		// or 4:4 when readNumberOfGames is true), step back one so an empty set is not shown.
		// Example: currentSetsNumber 2 at 0:0 lists sets 0 and 1, then dashes.
		int lastSet = GameInning.currentSetsNumber;
		if (GameData.readNumberOfGames ()) {
			if(GameInning.AIPlayerWinSmallInningNum == 4 && GameInning.PlayerWinSmallInningNum == 4){
				lastSet--;
			}
		} else {
			if(GameInning.AIPlayerWinSmallInningNum == 0 && GameInning.PlayerWinSmallInningNum == 0){
				lastSet--;
			}
		}

		switch (GameRule.currentGameMode) {
		case GameRule.GameMode.WT_1000:
		case GameRule.GameMode.GRAND_SLIM:
			objectPlayerSets.SetActiveRecursively(true);
			objectAISets.SetActiveRecursively(true);
			objectPlayerVSAI.SetActiveRecursively(false);

			// Cleared first because the loop below appends; without this, each Show would add onto
			// the previous scores.
			guiSetsAI.text = string.Empty;
			guiSetsPlayer.text = string.Empty;
			for(int setIndex=0; setIndex<=lastSet; setIndex++){
				guiSetsAI.text += "   " + GameInning.SetsStatistic_AI[setIndex].ToString ();
				guiSetsPlayer.text += "   " + GameInning.SetsStatistic_player[setIndex].ToString ();
			}
			// Pads to five columns with 4 - lastSet dashes, so lastSet -1 (first set still empty)
			// shows five dashes and lastSet 4 shows none.
			for(int setIndex=lastSet+1; setIndex<5; setIndex++){
				guiSetsAI.text += "   " + '-';
				guiSetsPlayer.text += "   " + '-';
			}
			break;
		case GameRule.GameMode.QUICK_PLAYER:
			objectPlayerSets.SetActiveRecursively(false);
			objectAISets.SetActiveRecursively(false);
			objectPlayerVSAI.SetActiveRecursively(true);

			// Quick play uses only set index 0.
			textPlayerVSAI.text = GameInning.SetsStatistic_player[0].ToString () + "  :  " + GameInning.SetsStatistic_AI[0].ToString ();
			if (GameData.readIsBoyPlaying()) {
				textAIName.text = AIPlayerInfo.AI_Man_Name [GameData.readCurrentAINumber ()];
			} else {
				textAIName.text = AIPlayerInfo.AI_Girl_Name [GameData.readCurrentAINumber ()];
			}
			break;
		}
		
		// "--" is shown when no serve has been counted, avoiding a division by zero; otherwise,
		// for example, 3 successes out of 4 give 75.0%.
		if (GameInning.firstServeSum_player == 0) {
			guiFirstServe_Player.text = "--";
		}
		else{
			guiFirstServe_Player.text = (100 * GameInning.firstServeSuccess_player / GameInning.firstServeSum_player).ToString("F1") + "%";
		}
		if (GameInning.firstServeSum_AI == 0) {
			guiFirstServe_AI.text = "--";
		}
		else{
			guiFirstServe_AI.text = (100 * GameInning.firstServeSuccess_AI / GameInning.firstServeSum_AI).ToString("F1") + "%";
		}
		
		guiAces_Player.text = GameInning.aces_player.ToString();
		guiAces_AI.text = GameInning.aces_AI.ToString();

		guiFastestServe_Player.text = GameInning.serveFastest_player.ToString("F1") + "km/h";
		guiFastestServe_AI.text = GameInning.serveFastest_AI.ToString("F1") + "km/h";

		guiTotalPointsWon_Player.text = GameInning.TotalPointWon_player.ToString();
		guiTotalPointsWon_AI.text = GameInning.TotalPointWon_AI.ToString();

		// Break points read as successes over chances, for example 2/5.
		guiBreakPoint_Player.text = GameInning.BreakPointsSuccess_player.ToString () + "/" + GameInning.BreakPointsSum_player.ToString ();
		guiBreakPoint_AI.text = GameInning.BreakPointsSuccess_AI.ToString () + "/" + GameInning.BreakPointsSum_AI.ToString ();
	}

	public void Hide(){
		gameObject.SetActiveRecursively(false);
	}
}
