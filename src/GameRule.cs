using UnityEngine;

/// <summary>
/// Rules of the match: the game mode, who serves and from which court, the tennis scoring of
/// points, games, sets and match, and the tables of the 14 world tour tournaments with their
/// prize money.
/// </summary>
public class GameRule
{
	//=====================================
	// Mode
	public static GameMode			currentGameMode		=	GameMode.QUICK_PLAYER;
	/// <summary>
	/// The mode before the last SaveGameMode call; training started before a tour match returns to
	/// it.
	/// </summary>
	public static GameMode			lastGameMode		=	GameMode.QUICK_PLAYER;
	/// <summary>
	/// Sets needed in a tour match: best of 3 or best of 5.
	/// </summary>
	public static GameWinMode		currentGameWinMode	=	GameWinMode.THREE_TWO_WIN;
	
	//=====================================
	// Serve
	public static servePlace		serve_place			=	servePlace.SERVE_PLACE_4_RIGHT;
	public static servePlayer		serve_player		=	servePlayer.PLAYER;
	public static servePlayer		firstServePlayer	=	servePlayer.PLAYER;
	/// <summary>
	/// Faults of the current point; the second one is a double fault.
	/// </summary>
	public static int				currentServeFailNum	=	0;
	
	//=====================================
	// Score
	/// <summary>
	/// The side that lost the last point.
	/// </summary>
	public static failPlayer		fail_Player			=	failPlayer.PLAYER;
	/// <summary>
	/// The side that won the last match (PLAYER means the player won).
	/// </summary>
	public static failPlayer		lastWinner			=	failPlayer.PLAYER;
	/// <summary>
	/// A tie-break is being played: the points are plain counts.
	/// </summary>
	public static bool				isSetDetermineVictory	=	false;
	/// <summary>
	/// A set at 6-6 games is decided by a tie-break.
	/// </summary>
	public static bool				isDetermineEnable	=	true;
	/// <summary>
	/// The match is over.
	/// </summary>
	public static bool				shouldShowGameOver	=	false;
	/// <summary>
	/// Quick play is one set of this many games at most (1, 3 or 5): the first to win more than
	/// half of them wins the match.
	/// </summary>
	public static int				quickPlayerSetNumber	=	1;
	
	//=====================================
	// Coins
	/// <summary>
	/// Coins for winning a quick play match of 1, 3 and 5 games.
	/// </summary>
	public static int[]				quickPlayAddMoney	=	{20000, 50000, 100000};
	/// <summary>
	/// Coins that Save and Quit costs in a tour match.
	/// </summary>
	public static int				saveCostCoin		=	10000;
	
	//=====================================
	// Tour progress and prizes
	/// <summary>
	/// Round reached in a grand slam: 0 = round of 32 ... 5 = champion.
	/// </summary>
	public static int				GSCurrentMatch		=	0;
	/// <summary>
	/// Round reached in a WT 1000: 1 = round of 16 ... 5 = champion.
	/// </summary>
	public static int				WT1000CurrentMatch	=	1;
	
	public static int				coinGSChampionPlace	=	0;
	public static int				coinGSSecondPlace	=	0;
	public static int				coinGSFourPlace		=	0;
	public static int				coinGSEightPlace	=	0;
	public static int				coinGSSixteenPlace	=	0;
	public static int				coinGSThirtyTwoPlace	=	0;
	
	public static int				coinWTChampionPlace	=	0;
	public static int				coinWTSecondPlace	=	0;
	public static int				coinWTFourPlace		=	0;
	public static int				coinWTEightPlace	=	0;
	public static int				coinWTSixteenPlace	=	0;
	
	public static int				playerBeforeMatchRanking	=	0;
	public static int				playerAfterMatchRanking		=	0;
	
	//=====================================
	// The 14 tournaments
	/// <summary>
	/// Court of each tournament, an index into Store.ground: 0 and 3 hard, 1 grass, 2 clay.
	/// </summary>
	public static int[]		WorldTourGroud			=	{0, 3, 3, 2, 2, 2, 2, 1, 0, 0, 3, 0, 0, 3};
	/// <summary>
	/// Colour of a hard court, an index into Store.court_texture1/2.
	/// </summary>
	public static int[]		WorldTourGroundColor	=	{0, 1, 2, 0, 0, 0, 0, 0, 3, 4, 0, 1, 2, 3};
	/// <summary>
	/// true: a WT 1000 tournament; false: a grand slam.
	/// </summary>
	public static bool[]	WorldTourMode			=	{false, true, true, true, true, true, false, false, true, true, false, true, true, true};
	/// <summary>
	/// Total prize money of each tournament.
	/// </summary>
	public static int[]		WorldTourSumCoin		=	{2560000, 960000, 960000, 960000, 960000, 960000, 2560000, 2560000, 960000, 960000, 2560000, 960000, 960000, 960000};
	public static int[]		WorldTourBuyIn			=	{200000, 100000, 100000, 100000, 100000, 100000, 200000, 200000, 100000, 100000, 200000, 100000, 100000, 100000};
	public static string[]	WorldTourNameFirstPart	=	{"Bluewater", "Sandstone", "Palm Coast", "Red Cliff", "Sierra", "Old Forum", "Riverbank", "Greenfield", "Maple", "Lakeside", "Harborview", "Eastgate", "Nightlight", "Crown"};
	public static string[]	WorldTourNameSecondPart	=	{"Grand Slam", "World Tour 1000", "World Tour 1000", "World Tour 1000", "World Tour 1000", "World Tour 1000", "Grand Slam", "Grand Slam", "World Tour 1000", "World Tour 1000", "Grand Slam", "World Tour 1000", "World Tour 1000", "World Tour 1000"};
	
	//=====================================
	public static void SaveGameMode(GameMode mode)
	{
		lastGameMode		=	currentGameMode;
		currentGameMode		=	mode;
	}
	
	/// <summary>
	/// Coins as text with thousands separators, e.g. 1200000 gives "1,200,000".
	/// </summary>
	public static string GetCoinString(int coin)
	{
		return coin.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Prize money of each round of the current tournament, worked out again from its total, so a
	/// tour resumed in a later run pays as one begun in this run.
	/// </summary>
	public static void CalculateLeftScores()
	{
		int mode	=	GameData.readWorldTourMode();
		int totalPrize	=	WorldTourSumCoin[mode];
		if(WorldTourMode[mode])
		{
			coinWTChampionPlace		=	totalPrize / 3;
			coinWTSecondPlace		=	totalPrize / 6;
			coinWTFourPlace			=	totalPrize / 12;
			coinWTEightPlace		=	totalPrize / 24;
			coinWTSixteenPlace		=	totalPrize / 48;
		}
		else
		{
			coinGSChampionPlace		=	totalPrize / 4;
			coinGSSecondPlace		=	totalPrize / 8;
			coinGSFourPlace			=	totalPrize / 16;
			coinGSEightPlace		=	totalPrize / 32;
			coinGSSixteenPlace		=	3 * totalPrize / 128;
			coinGSThirtyTwoPlace	=	3 * totalPrize / 256;
		}
	}
	
	//=====================================
	// Serve
	public static void ChangeServePlayer(servePlayer player)
	{
		serve_player	=	player;
		if(Playing_UI.uiPlayingInstance)
		Playing_UI.uiPlayingInstance.ChangeServeGUIPlace();
	}
	
	/// <summary>
	/// The server serves from the right (deuce) court when an even number of points has been
	/// played in the game or tie-break, and from the left court otherwise.
	/// </summary>
	public static void SetServePlace()
	{
		bool fromRight	=	(GameInning.player_scores + GameInning.AI_player_scores) % 2 == 0;
		if(serve_player == servePlayer.PLAYER)
		{
			serve_place	=	fromRight ? servePlace.SERVE_PLACE_4_RIGHT : servePlace.SERVE_PLACE_3_LEFT;
		}
		else
		{
			serve_place	=	fromRight ? servePlace.SERVE_PLACE_1_RIGHT : servePlace.SERVE_PLACE_2_LEFT;
		}
	}
	
	/// <summary>
	/// Default target of the player's serve: the middle of the service line across the net, the -x
	/// box from place 3 and the +x box from place 4 (the caller moves it 0.5 into the box).
	/// </summary>
	public static Vector3 GetDestinationPoint()
	{
		Vector3 boxSide;
		if(serve_place == servePlace.SERVE_PLACE_3_LEFT)
		{
			boxSide	=	TennisSpace.rightSecondTop;
		}
		else
		{
			boxSide	=	TennisSpace.leftSecondTop;
		}
		Vector3 destination	=	TennisSpace.middleSecondTop;
		destination.x	=	(TennisSpace.middleSecondTop.x + boxSide.x) / 2;
		return destination;
	}
	
	/// <summary>
	/// Runs after a faulted serve has been stopped. After one fault the same side serves again from
	/// the same court; after a double fault the server loses the point.
	/// </summary>
	public static void ServeFailRestartServe()
	{
		if(currentServeFailNum < 2)
		{
			GameState.SetGameState(GameState.gameState.GAME_BEGIN_SERVE);
		}
		else
		{
			if(serve_player == servePlayer.PLAYER)
				fail_Player	=	failPlayer.PLAYER;
			else
				fail_Player	=	failPlayer.AI_PLAYER;
			GameState.SetGameState(GameState.gameState.GAME_OVER);
		}
	}
	
	//=====================================
	// Scoring
	/// <summary>
	/// Gives the point just played to the side that did not lose it (fail_Player) and moves the
	/// game, set and match on. Normal game: point indices 0..4 (0, 15, 30, 40, AD); deuce is 3-3,
	/// advantage 4-3, and the game goes at 4 points with a lead of 2. Tie-break: plain counts,
	/// first to 7 with a lead of 2. After a game both points are 0 again.
	/// </summary>
	public static void CountPlayerAndAIplayerScores()
	{
		bool playerWon	=	fail_Player == failPlayer.AI_PLAYER;
		if(playerWon)
			GameInning.TotalPointWon_player++;
		else
			GameInning.TotalPointWon_AI++;
		
		if(isSetDetermineVictory)
		{
			if(playerWon)
				GameInning.player_scores++;
			else
				GameInning.AI_player_scores++;
			int wonPoints	=	playerWon ? GameInning.player_scores : GameInning.AI_player_scores;
			int lostPoints	=	playerWon ? GameInning.AI_player_scores : GameInning.player_scores;
			if(wonPoints >= 7 && wonPoints - lostPoints >= 2)
			{
				WinGame(playerWon);
			}
			else if((GameInning.player_scores + GameInning.AI_player_scores) % 2 == 1)
			{
				// In a tie-break the serve passes after the first point, then after every two.
				ChangeServePlayer(OtherSide(serve_player));
			}
			return;
		}
		
		// A break point: the receiver wins the game if it wins this point.
		bool playerServing	=	serve_player == servePlayer.PLAYER;
		int serverPoints	=	playerServing ? GameInning.player_scores : GameInning.AI_player_scores;
		int receiverPoints	=	playerServing ? GameInning.AI_player_scores : GameInning.player_scores;
		if(receiverPoints == 4 || (receiverPoints == 3 && serverPoints < 3))
		{
			if(playerServing)
			{
				GameInning.BreakPointsSum_AI++;
				if(!playerWon)
					GameInning.BreakPointsSuccess_AI++;
			}
			else
			{
				GameInning.BreakPointsSum_player++;
				if(playerWon)
					GameInning.BreakPointsSuccess_player++;
			}
		}
		
		int winnerPoints	=	playerWon ? GameInning.player_scores : GameInning.AI_player_scores;
		int loserPoints		=	playerWon ? GameInning.AI_player_scores : GameInning.player_scores;
		if(winnerPoints == 4 || (winnerPoints == 3 && loserPoints < 3))
		{
			WinGame(playerWon);
		}
		else if(loserPoints == 4)
		{
			// The advantage is lost: back to deuce.
			GameInning.player_scores	=	3;
			GameInning.AI_player_scores	=	3;
		}
		else if(playerWon)
		{
			GameInning.player_scores++;
		}
		else
		{
			GameInning.AI_player_scores++;
		}
	}
	
	/// <summary>
	/// A game (or the tie-break) is won: points back to 0-0, the game counted, the serve passed on
	/// and the set checked. At 6-6 with tie-breaks on, the tie-break starts and the games stay 6-6.
	/// </summary>
	private static void WinGame(bool playerWon)
	{
		bool wasTieBreak	=	isSetDetermineVictory;
		int tieBreakPoints	=	GameInning.player_scores + GameInning.AI_player_scores;
		GameInning.player_scores		=	0;
		GameInning.AI_player_scores		=	0;
		if(playerWon)
			GameInning.PlayerWinSmallInningNum++;
		else
			GameInning.AIPlayerWinSmallInningNum++;
		GameInning.SetsStatistic_player[GameInning.currentSetsNumber]	=	GameInning.PlayerWinSmallInningNum;
		GameInning.SetsStatistic_AI[GameInning.currentSetsNumber]		=	GameInning.AIPlayerWinSmallInningNum;
		GameOver_UI.currentGameOverMode	=	GameOver_UI.ShowGameOverMode.SINGLE_GAME_OVER;
		
		// After a tie-break the side that received its first point serves. The serve changed after
		// its first point and then every two, so the last point's server tells who that was, also
		// for a tie-break resumed from a saved match.
		if(wasTieBreak)
			ChangeServePlayer(tieBreakPoints / 2 % 2 == 0 ? OtherSide(serve_player) : serve_player);
		else
			ChangeServePlayer(OtherSide(serve_player));
		
		int wonGames	=	playerWon ? GameInning.PlayerWinSmallInningNum : GameInning.AIPlayerWinSmallInningNum;
		int lostGames	=	playerWon ? GameInning.AIPlayerWinSmallInningNum : GameInning.PlayerWinSmallInningNum;
		bool setWon;
		if(currentGameMode == GameMode.QUICK_PLAYER)
			setWon	=	wonGames > quickPlayerSetNumber / 2;
		else
			setWon	=	wasTieBreak || (wonGames >= 6 && wonGames - lostGames >= 2);
		
		if(setWon)
		{
			WinSet(playerWon);
		}
		else if(isDetermineEnable && wonGames == 6 && lostGames == 6)
		{
			isSetDetermineVictory	=	true;
		}
	}
	
	/// <summary>
	/// A set is won. The match ends when the winner has the sets it needs (quick play: one);
	/// otherwise the next set starts at 0-0, or 4-4 with short sets.
	/// </summary>
	private static void WinSet(bool playerWon)
	{
		isSetDetermineVictory	=	false;
		if(playerWon)
			GameInning.PlayerWinBigInningNum++;
		else
			GameInning.AIPlayerWinBigInningNum++;
		
		int wonSets		=	playerWon ? GameInning.PlayerWinBigInningNum : GameInning.AIPlayerWinBigInningNum;
		int setsToWin	=	3;
		if(currentGameMode == GameMode.QUICK_PLAYER)
			setsToWin	=	1;
		else if(currentGameWinMode == GameWinMode.THREE_TWO_WIN)
			setsToWin	=	2;
		
		if(wonSets >= setsToWin)
		{
			lastWinner			=	playerWon ? failPlayer.PLAYER : failPlayer.AI_PLAYER;
			shouldShowGameOver	=	true;
			GameOver_UI.currentGameOverMode	=	GameOver_UI.ShowGameOverMode.ALL_GAME_OVER;
		}
		else
		{
			GameInning.currentSetsNumber++;
			int startGames	=	GameData.readNumberOfGames() ? 4 : 0;
			GameInning.PlayerWinSmallInningNum		=	startGames;
			GameInning.AIPlayerWinSmallInningNum	=	startGames;
		}
	}
	
	private static servePlayer OtherSide(servePlayer player)
	{
		if(player == servePlayer.PLAYER)
			return servePlayer.AI_PLAYER;
		return servePlayer.PLAYER;
	}
	
	//=====================================
	/// <summary>
	/// WORLD_TOUR is another name of WT_1000.
	/// </summary>
	public enum GameMode
	{
		TRANNING,
		QUICK_PLAYER,
		GRAND_SLIM,
		WT_1000,
		WORLD_TOUR	=	WT_1000
	}
	
	public enum GameWinMode
	{
		THREE_TWO_WIN,
		FIVE_THREE_WIN
	}
	
	/// <summary>
	/// Places 1 and 2 are the AI's, 3 and 4 the player's; RIGHT is the deuce court.
	/// </summary>
	public enum servePlace
	{
		SERVE_PLACE_1_RIGHT,
		SERVE_PLACE_2_LEFT,
		SERVE_PLACE_3_LEFT,
		SERVE_PLACE_4_RIGHT
	}
	
	public enum servePlayer
	{
		PLAYER,
		AI_PLAYER
	}
	
	public enum failPlayer
	{
		PLAYER,
		AI_PLAYER
	}
}
