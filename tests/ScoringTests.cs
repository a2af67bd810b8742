/*
 * Drives the scoring one point at a time, the way a finished rally is counted. It checks points,
 * games, sets, tie-breaks, the end of a match and the serve order. The constructor resets every
 * counter and starts a FIVE_THREE_WIN grand-slam match with tie-breaks on and the player serving.
 * Point sets the loser, counts the score and places the next serve; Points and Games repeat it.
 */
using Xunit;

/// <summary>Points, games, sets and match as the match counts them after each point, and who serves from where.</summary>
public class ScoringTests
{
	public ScoringTests()
	{
		Kit.Fresh();
		GameRule.currentGameMode = GameRule.GameMode.GRAND_SLIM;
		GameRule.currentGameWinMode = GameRule.GameWinMode.FIVE_THREE_WIN;
		GameRule.isDetermineEnable = true;
		GameRule.isSetDetermineVictory = false;
		GameRule.shouldShowGameOver = false;
		GameRule.currentServeFailNum = 0;
		GameRule.ChangeServePlayer(GameRule.servePlayer.PLAYER);
		GameInning.player_scores = GameInning.AI_player_scores = 0;
		GameInning.PlayerWinSmallInningNum = GameInning.AIPlayerWinSmallInningNum = 0;
		GameInning.PlayerWinBigInningNum = GameInning.AIPlayerWinBigInningNum = 0;
		GameInning.currentSetsNumber = 0;
		GameInning.SetsStatistic_player = new int[5];
		GameInning.SetsStatistic_AI = new int[5];
		// Placing the serve here gives the first point its court, SERVE_PLACE_4_RIGHT for the
		// player, as the serve test checks.
		GameRule.SetServePlace();
	}

	/// <summary>A point ended, as GameState.DoGameOverWork counts it.</summary>
	static void Point(bool playerWins)
	{
		// fail_Player names the side that lost the point, so a player win marks the AI.
		GameRule.fail_Player = playerWins ? GameRule.failPlayer.AI_PLAYER : GameRule.failPlayer.PLAYER;
		GameRule.CountPlayerAndAIplayerScores();
		GameRule.SetServePlace();
	}

	static void Points(bool playerWins, int n) { for (int i = 0; i < n; i++) Point(playerWins); }

	/// <summary>
	/// Each game is taken from 0-0 with straight points, so four points close it; Games(true, 2) is
	/// 8 points.
	/// </summary>
	static void Games(bool playerWins, int n) { Points(playerWins, 4 * n); }

	static void Score(int player, int ai)
	{
		Assert.Equal(player, GameInning.player_scores);
		Assert.Equal(ai, GameInning.AI_player_scores);
	}

	static void GamesAre(int player, int ai)
	{
		Assert.Equal(player, GameInning.PlayerWinSmallInningNum);
		Assert.Equal(ai, GameInning.AIPlayerWinSmallInningNum);
	}

	[Fact]
	public void FourPointsFromLoveWinTheGame()
	{
		Points(true, 3);
		Score(3, 0);
		GamesAre(0, 0);
		// At 3-0 the fourth point wins the game. The score returns to 0-0 and the game is counted
		// in slot 0 of SetsStatistic_player.
		Point(true);
		Score(0, 0);
		GamesAre(1, 0);
		Assert.Equal(1, GameInning.SetsStatistic_player[0]);
	}

	[Fact]
	public void DeuceGoesToAdvantageAndBackAndAGameNeedsTwoClear()
	{
		Points(true, 3);
		Points(false, 3);
		Score(3, 3);
		// From 3-3, 4-3 is an advantage. Losing the next point brings the score back to 3-3, not
		// to 4-4.
		Point(true);
		Score(4, 3);
		Point(false);
		Score(3, 3);
		Point(false);
		Score(3, 4);
		GamesAre(0, 0);
		Point(false);
		Score(0, 0);
		GamesAre(0, 1);
	}

	[Fact]
	public void ASetGoesAtSixFourAndSevenFiveButNotSixFive()
	{
		// The games go 5-0, then 5-4, then 6-4, which closes the first set. Its games go to slot 0
		// and currentSetsNumber moves to 1.
		Games(true, 5);
		Games(false, 4);
		Games(true, 1);
		Assert.Equal(1, GameInning.PlayerWinBigInningNum);
		Assert.Equal(6, GameInning.SetsStatistic_player[0]);
		Assert.Equal(4, GameInning.SetsStatistic_AI[0]);
		Assert.Equal(1, GameInning.currentSetsNumber);
		GamesAre(0, 0);

		// In the second set the AI leads 5-0 and the player levels at 5-5. At 5-6 the set is still
		// open, and 5-7 closes it. With sets at 1-1, the FIVE_THREE_WIN match is not yet over.
		Games(false, 5);
		Games(true, 5);
		Games(false, 1);
		GamesAre(5, 6);
		Assert.Equal(0, GameInning.AIPlayerWinBigInningNum);
		Games(false, 1);
		Assert.Equal(1, GameInning.AIPlayerWinBigInningNum);
		Assert.Equal(7, GameInning.SetsStatistic_AI[1]);
		Assert.Equal(2, GameInning.currentSetsNumber);
		Assert.False(GameRule.shouldShowGameOver);
	}

	[Fact]
	public void SixAllStartsATieBreakWonBySevenPointsAndTwoClear()
	{
		// Six rounds of one game each bring 6-6 and switch on the tie-break.
		for (int i = 0; i < 6; i++) { Games(true, 1); Games(false, 1); }
		GamesAre(6, 6);
		Assert.True(GameRule.isSetDetermineVictory);
		GameRule.servePlayer first = GameRule.serve_player;
		// The serve passes after the first point and then after every two points: first server,
		// other, other, first.
		Point(true);
		Assert.NotEqual(first, GameRule.serve_player);
		Point(false);
		Assert.NotEqual(first, GameRule.serve_player);
		Point(true);
		Assert.Equal(first, GameRule.serve_player);
		// After 2-1 the points run to 5-1, 5-6, 6-6 and 7-6. Seven points are not enough without a
		// two-point lead, and 8-6 ends the tie-break.
		Points(true, 3);
		Points(false, 5);
		Point(true);
		Score(6, 6);
		Point(true);
		Score(7, 6);
		Assert.True(GameRule.isSetDetermineVictory);
		Point(true);
		Score(0, 0);
		// Winning the tie-break clears the flag and records the set as 7-6. The next set opens
		// with the side that received first in the tie-break serving.
		Assert.False(GameRule.isSetDetermineVictory);
		Assert.Equal(1, GameInning.PlayerWinBigInningNum);
		Assert.Equal(7, GameInning.SetsStatistic_player[0]);
		Assert.Equal(6, GameInning.SetsStatistic_AI[0]);
		Assert.NotEqual(first, GameRule.serve_player);
	}

	[Fact]
	public void AResumedTieBreakHandsTheNextSetToItsFirstReceiver()
	{
		// Resumed at 6-6 in the tie-break, 3-2 in points: the player serves the 6th point, so the
		// AI served the first.
		GameInning.PlayerWinSmallInningNum = GameInning.AIPlayerWinSmallInningNum = 6;
		GameRule.isSetDetermineVictory = true;
		GameInning.player_scores = 3;
		GameInning.AI_player_scores = 2;
		GameRule.ChangeServePlayer(GameRule.servePlayer.PLAYER);
		// Four player points take 3-2 to 7-2 and end the tie-break. The AI served its first point,
		// so the player opens the next set.
		Points(true, 4);
		Assert.Equal(1, GameInning.PlayerWinBigInningNum);
		Assert.Equal(GameRule.servePlayer.PLAYER, GameRule.serve_player);
	}

	[Fact]
	public void WithoutTieBreaksSixAllPlaysOnToTwoGamesClear()
	{
		GameRule.isDetermineEnable = false;
		// Without tie-breaks, 6-6 is an ordinary game score: 7-6 leaves the set open and 8-6
		// closes it, leaving 8 in slot 0.
		for (int i = 0; i < 6; i++) { Games(true, 1); Games(false, 1); }
		Assert.False(GameRule.isSetDetermineVictory);
		Games(true, 1);
		Assert.Equal(0, GameInning.PlayerWinBigInningNum);
		Games(true, 1);
		Assert.Equal(1, GameInning.PlayerWinBigInningNum);
		Assert.Equal(8, GameInning.SetsStatistic_player[0]);
	}

	[Fact]
	public void ATourMatchEndsWhenASideHasItsSets()
	{
		// lastWinner starts as the player, so the assert below shows that the end of the match
		// sets it to the AI. The test expects the match to be over once one side has two sets.
		GameRule.currentGameWinMode = GameRule.GameWinMode.THREE_TWO_WIN;
		GameRule.lastWinner = GameRule.failPlayer.PLAYER;
		// A 6-0 set only brings the single-game-over screen.
		Games(false, 6);
		Assert.False(GameRule.shouldShowGameOver);
		Assert.Equal(GameOver_UI.ShowGameOverMode.SINGLE_GAME_OVER, GameOver_UI.currentGameOverMode);
		Games(false, 6);
		Assert.True(GameRule.shouldShowGameOver);
		Assert.Equal(GameRule.failPlayer.AI_PLAYER, GameRule.lastWinner);
		Assert.Equal(GameOver_UI.ShowGameOverMode.ALL_GAME_OVER, GameOver_UI.currentGameOverMode);
		Assert.Equal(2, GameInning.AIPlayerWinBigInningNum);
	}

	[Fact]
	public void AQuickPlayMatchEndsAtMoreThanHalfItsGames()
	{
		GameRule.currentGameMode = GameRule.GameMode.QUICK_PLAYER;
		// With three games to play, a side needs two. At 1-1 nothing is over, and the player's
		// second game ends the match.
		GameRule.quickPlayerSetNumber = 3;
		GameRule.lastWinner = GameRule.failPlayer.AI_PLAYER;
		Games(true, 1);
		Games(false, 1);
		Assert.False(GameRule.shouldShowGameOver);
		Games(true, 1);
		Assert.True(GameRule.shouldShowGameOver);
		Assert.Equal(GameRule.failPlayer.PLAYER, GameRule.lastWinner);
		Assert.Equal(GameOver_UI.ShowGameOverMode.ALL_GAME_OVER, GameOver_UI.currentGameOverMode);
	}

	[Fact]
	public void TheServerChangesCourtEachPointAndTheServePassesAfterAGame()
	{
		// The server alternates between right and left courts each point. After the player's serve
		// game ends at 4-1, the AI serves, starting from SERVE_PLACE_1_RIGHT.
		Assert.Equal(GameRule.servePlace.SERVE_PLACE_4_RIGHT, GameRule.serve_place);
		Point(true);
		Assert.Equal(GameRule.servePlace.SERVE_PLACE_3_LEFT, GameRule.serve_place);
		Point(false);
		Assert.Equal(GameRule.servePlace.SERVE_PLACE_4_RIGHT, GameRule.serve_place);
		Assert.Equal(GameRule.servePlayer.PLAYER, GameRule.serve_player);
		Points(true, 3);
		Assert.Equal(GameRule.servePlayer.AI_PLAYER, GameRule.serve_player);
		Assert.Equal(GameRule.servePlace.SERVE_PLACE_1_RIGHT, GameRule.serve_place);
		Point(false);
		Assert.Equal(GameRule.servePlace.SERVE_PLACE_2_LEFT, GameRule.serve_place);
	}

	[Fact]
	public void AFirstFaultServesAgainAndADoubleFaultLosesThePoint()
	{
		// With the AI serving and the player marked as loser, a first fault sends play back to
		// GAME_BEGIN_SERVE without changing fail_Player.
		GameRule.ChangeServePlayer(GameRule.servePlayer.AI_PLAYER);
		GameRule.fail_Player = GameRule.failPlayer.PLAYER;
		GameState.SetGameState(GameState.gameState.GAME_RUNNING);
		GameRule.currentServeFailNum = 1;
		GameRule.ServeFailRestartServe();
		Assert.Equal(GameState.gameState.GAME_BEGIN_SERVE, GameState.currentGameState);
		Assert.Equal(GameRule.failPlayer.PLAYER, GameRule.fail_Player);

		// A second fault ends the point against the server: fail_Player turns to the AI, and
		// counting gives the player 1-0.
		GameRule.currentServeFailNum = 2;
		GameRule.ServeFailRestartServe();
		Assert.Equal(GameState.gameState.GAME_OVER, GameState.currentGameState);
		Assert.Equal(GameRule.failPlayer.AI_PLAYER, GameRule.fail_Player);
		GameRule.CountPlayerAndAIplayerScores();
		Score(1, 0);
	}
}
