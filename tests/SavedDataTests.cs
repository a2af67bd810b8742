/*
 * Checks three things: that a tour's purse splits into place prizes, that the world ranking orders
 * AI scores and keeps each entry's rank from the run before, and that GameData values come back
 * after saving, a half-played tour match among them. Each test starts from Kit.Fresh. Values are
 * written through save methods or straight into arrays that read methods hand back. They are then
 * read again, either directly or, after Kit.Restarted, by name through Kit.Call.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Tour prizes, the world ranking, and what the saved-data file keeps across a restart.</summary>
public class SavedDataTests
{
	public SavedDataTests() { Kit.Fresh(); }

	[Fact]
	public void CalculateLeftScoresSplitsTheTourPrizeAsTheTourChoiceDoes()
	{
		// Tour 0 is expected to pay the grand-slam prizes. Zeroing two of them first shows that
		// CalculateLeftScores writes them rather than leaving old values.
		GameData.saveWorldTourMode(0);
		GameRule.coinGSChampionPlace = GameRule.coinGSThirtyTwoPlace = 0;
		GameRule.CalculateLeftScores();
		// These fill a 32-player draw: 640000 + 320000 + 2×160000 + 4×80000 + 8×60000 + 16×30000 =
		// 2,560,000.
		Assert.Equal(new int[] { 640000, 320000, 160000, 80000, 60000, 30000 }, new int[] {
			GameRule.coinGSChampionPlace, GameRule.coinGSSecondPlace, GameRule.coinGSFourPlace,
			GameRule.coinGSEightPlace, GameRule.coinGSSixteenPlace, GameRule.coinGSThirtyTwoPlace });

		// Tour 1 fills the WT prizes instead, and their shares add up to 320000 + 160000 + 160000
		// + 160000 + 160000 = 960000.
		GameData.saveWorldTourMode(1);
		GameRule.coinWTChampionPlace = GameRule.coinWTSixteenPlace = 0;
		GameRule.CalculateLeftScores();
		Assert.Equal(new int[] { 320000, 160000, 80000, 40000, 20000 }, new int[] {
			GameRule.coinWTChampionPlace, GameRule.coinWTSecondPlace, GameRule.coinWTFourPlace,
			GameRule.coinWTEightPlace, GameRule.coinWTSixteenPlace });
		// The places of a 16-player draw share out the whole purse.
		Assert.Equal(GameRule.WorldTourSumCoin[1], GameRule.coinWTChampionPlace + GameRule.coinWTSecondPlace
			+ 2 * GameRule.coinWTFourPlace + 4 * GameRule.coinWTEightPlace + 8 * GameRule.coinWTSixteenPlace);
	}

	[Fact]
	public void TheRankingOrdersByScoreAndKeepsTheRanksBefore()
	{
		int[] scores = GameData.readAICurrentScores();
		// The writes land in the array that readAICurrentScores returns, and ScoresSystemRanking
		// is expected to rank from them. Entry 31 (3100) gets rank 1 and entry 0 (score 0) gets
		// rank 32.
		for (int i = 0; i < scores.Length; i++) scores[i] = 100 * i;
		GameData.ScoresSystemRanking();
		Assert.Equal(32, GameData.readRankingScores()[0]);
		Assert.Equal(1, GameData.readRankingScores()[31]);

		// With entries 3 and 7 tied at 5000, the lower index is listed first. Entry 3 had 300,
		// with 28 higher scores above it, so its previous rank is 29. Entry 31 drops from 1 to 3.
		scores[3] = scores[7] = 5000;
		GameData.ScoresSystemRanking();
		int[] ranking = GameData.readWorldRanking();
		Assert.Equal(new int[] { 3, 7, 31, 30 }, new int[] { ranking[0], ranking[1], ranking[2], ranking[3] });
		Assert.Equal(0, ranking[31]);
		Assert.Equal(1, GameData.readRankingScores()[3]);
		Assert.Equal(3, GameData.readRankingScores()[31]);
		Assert.Equal(29, GameData.readScoresRankingBefore()[3]);
		Assert.Equal(1, GameData.readScoresRankingBefore()[31]);
	}

	[Fact]
	public void SavedDataSurvivesARestart()
	{
		GameData.savePlayerSumCoin(123456);
		// saveIsTieBreak takes an int, and -1 is expected to read back as false.
		GameData.saveIsTieBreak(-1);
		GameData.saveManRacketEquip(2, 1);
		// Slot 10 of PlayerCurrentAddress is what readBoyPlayerCurrentDress returns at index 10
		// after the restart.
		GameData.PlayerCurrentAddress[10] = 2;
		GameData.readWorldTourLock()[3] = -1;
		GameData.readWorldTourWinChampion()[0] = 1;
		GameData.readAICurrentScores()[5] = 99999;
		GameData.Save();

		Type data = Kit.Restarted("GameData");
		Assert.Equal(123456, Kit.Call(data, "readPlayerSumCoin"));
		Assert.Equal(false, Kit.Call(data, "readIsTieBreak"));
		Assert.Equal(1, ((int[])Kit.Call(data, "readManRacketEquip"))[2]);
		Assert.Equal(2, ((int[])Kit.Call(data, "readBoyPlayerCurrentDress"))[10]);
		Assert.Equal(-1, ((int[])Kit.Call(data, "readWorldTourLock"))[3]);
		Assert.Equal(1, ((int[])Kit.Call(data, "readWorldTourWinChampion"))[0]);
		// The test expects entry 5, given 99999, to head the ranking that is read after the
		// restart.
		Assert.Equal(5, ((int[])Kit.Call(data, "readWorldRanking"))[0]);
	}

	[Fact]
	public void ASavedTourMatchResumesAtItsScore()
	{
		const int tour = 6;
		GameData.saveWorldTourMode(tour);
		// State 1 marks tour 6's slot as holding a match. The values after it are points 3-4,
		// games 6-6, sets 1-0 and, with -1, the AI to serve; the asserts below check each of them
		// back.
		GameData.saveWorldTourSaveState(tour, 1);
		GameData.saveWorldTourSaveScoresPlayer(tour, 3);
		GameData.saveWorldTourSaveScoresAI(tour, 4);
		GameData.saveWorldTourSaveSmallInningPlayer(tour, 6);
		GameData.saveWorldTourSaveSmallInningAI(tour, 6);
		GameData.saveWorldTourSaveBigInningPlayer(tour, 1);
		GameData.saveWorldTourSaveBigInningAI(tour, 0);
		GameData.saveWorldTourSaveAIPlayerServer(tour, -1);
		GameInning.currentSetsNumber = 1;
		GameInning.SetsStatistic_player = new int[] { 6, 6, 0, 0, 0 };
		GameInning.SetsStatistic_AI = new int[] { 2, 6, 0, 0, 0 };
		// saveWorldTourSaveStatists and saveWorldTourSaveIsSetDetermineVictory take no value and
		// store the current GameInning and GameRule fields, so those fields are set first.
		GameData.saveWorldTourSaveStatists(tour);
		GameRule.isSetDetermineVictory = true;
		GameData.saveWorldTourSaveIsSetDetermineVictory(tour);
		PlayerPrefs.Save();

		// Everything in memory is cleared after the reload, so only what PlayerPrefs kept can make
		// the asserts pass.
		PlayerPrefs.Reload();
		GameRule.isSetDetermineVictory = false;
		GameInning.currentSetsNumber = 0;
		GameInning.SetsStatistic_player = new int[5];
		GameInning.SetsStatistic_AI = new int[5];
		GameRule.currentGameMode = GameRule.GameMode.GRAND_SLIM;
		// InitGameParameter is expected to load the slot of the saved tour mode back into
		// GameInning and GameRule, and to spend that slot.
		GameControl.InitGameParameter();
		Time.timeScale = 1;

		Assert.Equal(new int[] { 3, 4, 6, 6, 1, 0, 1 }, new int[] {
			GameInning.player_scores, GameInning.AI_player_scores,
			GameInning.PlayerWinSmallInningNum, GameInning.AIPlayerWinSmallInningNum,
			GameInning.PlayerWinBigInningNum, GameInning.AIPlayerWinBigInningNum, GameInning.currentSetsNumber });
		Assert.Equal(2, GameInning.SetsStatistic_AI[0]);
		Assert.Equal(GameRule.servePlayer.AI_PLAYER, GameRule.serve_player);
		Assert.True(GameRule.isSetDetermineVictory);
		// Resumed once: the slot is spent.
		Assert.Equal(-1, GameData.readWorldTourSaveState(tour));
	}
}
