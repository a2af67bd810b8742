/*
 * Chooses and shows the playing or training interface when the scene starts, and saves world tour
 * progress when the application is paused. Awake publishes the component in the static instance.
 * Start deactivates every child except the root, then shows the playing UI for tour and quick
 * modes or the training UI for training mode. OnApplicationPause saves game data and, for Grand
 * Slam or WT 1000 events, writes a save state for the current event: -1 when a game over is
 * pending, 1 mid-match, or 0 during training launched from one of those tours. The last two also
 * write a full match snapshot through SaveWorldTour.
 */
using UnityEngine;

public class UI_Playing_Controller : MonoBehaviour
{
	public UI_GameOver_UI_Creator uiGameOver;
	public UI_Playing_Creator uiPlaying;
	public UI_Tranning_Creator uiTrainningCtrl;
	public static UI_Playing_Controller instance;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		// Clearing every child first means only the sub-UI chosen below is visible.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		// There is no default case, so any other mode leaves every child inactive.
		switch (GameRule.currentGameMode) 
		{
		case GameRule.GameMode.WT_1000:
		case GameRule.GameMode.GRAND_SLIM:
		case GameRule.GameMode.QUICK_PLAYER:
		{
			uiTrainningCtrl.Hide();
			uiPlaying.Show(this);	
			break;	
		}
		case GameRule.GameMode.TRANNING:
		{
			uiPlaying.Hide();
			uiTrainningCtrl.Show(this);	
			break;
		}
		}
	}
	
	public void ShowGameOver()
	{
		gameObject.active = true;
		uiGameOver.Show(this);
	}



	#region Pause or quite the game
	/// <summary>
	/// Unity calls this on both pause (true) and resume (false); the body doesn't check
	/// pauseStatus, so the saves run in both cases.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		GameData.Save();
		if(GameRule.shouldShowGameOver)
		{
			//Pause the game, while the game is over
			if(GameRule.currentGameMode == GameRule.GameMode.GRAND_SLIM || 
                    GameRule.currentGameMode == GameRule.GameMode.WT_1000)
			{
                int currentEvent = GameData.readWorldTourMode();
				GameData.saveWorldTourSaveState(currentEvent, -1);
			}
		}
		else
		{
			if(GameRule.currentGameMode == GameRule.GameMode.GRAND_SLIM ||
				GameRule.currentGameMode == GameRule.GameMode.WT_1000)
			{
				int currentEvent =  GameData.readWorldTourMode();
				GameData.saveWorldTourSaveState(currentEvent, 1);
				SaveWorldTour();
			}
			// Training remembers the mode it came from in lastGameMode, so a tour interrupted by
			// training is saved with state 0.
			if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)
			{
				if(GameRule.lastGameMode == GameRule.GameMode.GRAND_SLIM ||
						GameRule.lastGameMode == GameRule.GameMode.WT_1000)
				{
					int currentEvent =  GameData.readWorldTourMode();
					GameData.saveWorldTourSaveState(currentEvent, 0);
					SaveWorldTour();
				}
			}
		}
	}

	public void SaveWorldTour()
	{
		int currentEvent =  GameData.readWorldTourMode();

		GameData.saveWorldTourSaveGameOption(currentEvent);

		// All points and sets at zero means a new match is beginning, so the opponent's dress may
		// be swapped.
		if (GameInning.AIPlayerWinBigInningNum == 0 && 
			GameInning.PlayerWinBigInningNum == 0 && 
			GameInning.player_scores == 0 && 
			GameInning.AI_player_scores == 0) //To change another dress for a new match
		{
			// The number-of-games setting decides which game count marks that start: 4–4 or 0–0.
			if(GameData.readNumberOfGames())
			{
				if(GameInning.AIPlayerWinSmallInningNum == 4 && GameInning.PlayerWinSmallInningNum == 4)
				{
					// Random.Range on ints excludes the maximum, so index is 0 to 14. Row 0's
					// column 1 is swapped with that row's, for example row 7; if index is 0,
					// nothing changes.
					int index = Random.Range(0, 15);
					int temp = UI_TourInfo.playerVsAI[0, 1];
					UI_TourInfo.playerVsAI[0, 1] = UI_TourInfo.playerVsAI[index, 1];
					UI_TourInfo.playerVsAI[index, 1] = temp;
					GameData.saveCurrentAIDressNumber((UI_TourInfo.playerVsAI[0, 1]));
				}
			} 
			else 
			{
				if(GameInning.AIPlayerWinSmallInningNum == 0 && GameInning.PlayerWinSmallInningNum == 0)
				{
					int index = Random.Range(0, 15);
					int temp = UI_TourInfo.playerVsAI[0, 1];
					UI_TourInfo.playerVsAI[0, 1] = UI_TourInfo.playerVsAI[index, 1];
					UI_TourInfo.playerVsAI[index, 1] = temp;
					GameData.saveCurrentAIDressNumber((UI_TourInfo.playerVsAI[0, 1]));
				}
			}
		}

		GameData.saveWorldTourSaveScoresAI(currentEvent, GameInning.AI_player_scores);
		GameData.saveWorldTourSaveScoresPlayer(currentEvent, GameInning.player_scores);

		GameData.saveWorldTourSaveBigInningAI(currentEvent, GameInning.AIPlayerWinBigInningNum);
        GameData.saveWorldTourSaveBigInningPlayer(currentEvent, GameInning.PlayerWinBigInningNum);
        GameData.saveWorldTourSaveSmallInningAI(currentEvent, GameInning.AIPlayerWinSmallInningNum);
        GameData.saveWorldTourSaveSmallInningPlayer(currentEvent, GameInning.PlayerWinSmallInningNum);
			
		// The per-event flag chooses which match counter is saved: WT 1000's or Grand Slam's.
		if(GameRule.WorldTourMode[currentEvent])
		{
			GameData.saveWorldTourSaveCurrentMatchNumber(currentEvent, GameRule.WT1000CurrentMatch);
		}
		else
		{
			GameData.saveWorldTourSaveCurrentMatchNumber(currentEvent, GameRule.GSCurrentMatch);
		}

		GameData.saveWorldTourSaveAINumber(currentEvent, UI_TourInfo.playerVsAI[0,1]);
		
		// The 16 by 2 table is flattened into 32 slots, column 0 into slots 0–15 and column 1 into
		// slots 16–31. For example, i = 3 fills slot 3 with playerVsAI[3,0] and slot 19 with
		// playerVsAI[3,1].
		for (int i = 0; i < 16; ++i) 
		{
			GameData.worldTourSaveAIPLayers[currentEvent,i] = UI_TourInfo.playerVsAI[i,0];
			GameData.worldTourSaveAIPLayers[currentEvent,i + 16] = UI_TourInfo.playerVsAI[i,1];
		}
		
		GameData.saveWorldTourSaveAIPlayers(currentEvent);
		
		// The server is stored as 1 for the player and -1 for the AI; any other value writes
		// nothing.
		switch (GameRule.serve_player) 
		{
		case GameRule.servePlayer.PLAYER:
		{
			GameData.saveWorldTourSaveAIPlayerServer(currentEvent, 1);
			break;
		}
		case GameRule.servePlayer.AI_PLAYER:
		{
			GameData.saveWorldTourSaveAIPlayerServer(currentEvent, -1);
			break;
		}
		}	

		GameData.saveWorldTourSaveStatists(currentEvent);	
		GameData.saveWorldTourStatistInfo(currentEvent);
		GameData.saveWorldTourSaveIsSetDetermineVictory(currentEvent);
	}
	#endregion
}
