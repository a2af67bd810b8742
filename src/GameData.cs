using UnityEngine;

/// <summary>
/// The game's saved state, kept in PlayerPrefs so it survives a restart. Single values are written
/// through at once; the arrays live in the static fields below (the field and its read method are
/// one datum) and are written by their save methods and by Save(). Flags are stored as 1 / -1 and
/// read as bool.
/// </summary>
public class GameData {

	// Keys of single values. Array elements are stored as name_index, and per-tour values as
	// name_tour (name_tour_index for the draw).
	const string KEY_COIN				=	"PlayerSumCoin";
	const string KEY_IS_BOY				=	"IsBoyPlaying";
	const string KEY_CHOOSE_PLAYER		=	"ChooseWhichPlayer";
	const string KEY_HAS_CHOOSE_PLAYER	=	"HasChoosePlayer";
	const string KEY_CURRENT_AI			=	"CurrentAINumber";
	const string KEY_WORLD_TOUR_MODE	=	"WorldTourMode";
	const string KEY_COURT				=	"NumberOfCourt";
	const string KEY_FIRST_SERVE		=	"FirstServePlayer";
	const string KEY_SETS				=	"NumberOfSets";
	const string KEY_GAMES				=	"NumberOfGames";
	const string KEY_TIE_BREAK			=	"IsTieBreak";
	const string KEY_MUSIC				=	"Music";
	const string KEY_SOUND				=	"Sound";
	const string KEY_HAS_TRAINNING		=	"HasTrainning";

	/// <summary>
	/// The boy's worn outfit, 11 slots (see model_man); -1 is an empty slot.
	/// </summary>
	public static int[] PlayerCurrentAddress		=	new int[GlobalDefine.MAN_LIMB];
	/// <summary>
	/// The girl's worn outfit, 7 slots (see model_girl); -1 is an empty slot.
	/// </summary>
	public static int[] playerGirlCurrentDress		=	new int[GlobalDefine.GIRL_LIMB];
	/// <summary>
	/// Store.ground index of the chosen court.
	/// </summary>
	public static int currentCourtNumber;
	/// <summary>
	/// Per tour, a negative value is selectable and 1 is locked.
	/// </summary>
	public static int[] worldTourLock				=	new int[GlobalDefine.worldTourNumber];
	/// <summary>
	/// 1-based rank of each of the 32 players, set by Rank.
	/// </summary>
	public static int[] scoresRanking				=	new int[GlobalDefine.AI_NUMBER];
	/// <summary>
	/// Saved draw of each tour: column 0 of UI_TourInfo.playerVsAI in 0..15, column 1 in 16..31.
	/// </summary>
	public static int[,] worldTourSaveAIPLayers		=	new int[GlobalDefine.worldTourNumber, GlobalDefine.AI_NUMBER];

	static int[] worldTourWinChampion	=	new int[GlobalDefine.worldTourNumber];
	static int[] worldRanking			=	new int[GlobalDefine.AI_NUMBER];
	static int[] aiCurrentScores		=	new int[GlobalDefine.AI_NUMBER];
	static int[] scoresRankingBefore	=	new int[GlobalDefine.AI_NUMBER];

	static int[] manCapEquip			=	new int[GlobalDefine.CAP_NUMBER];
	static int[] manRacketEquip			=	new int[GlobalDefine.RACKET_NUMBER];
	static int[] manClothesEquip		=	new int[GlobalDefine.MAN_CLOTHES_NUMBER];
	static int[] manScarfEquip			=	new int[GlobalDefine.SCARF_NUMBER];
	static int[] girlCapEquip			=	new int[GlobalDefine.CAP_NUMBER];
	static int[] girlRacketEquip		=	new int[GlobalDefine.RACKET_NUMBER];
	static int[] girlClothesEquip		=	new int[GlobalDefine.GIRL_CLOTHES_NUMBER];
	static int[] girlScarfEquip			=	new int[GlobalDefine.SCARF_NUMBER];

	// The arrays that LoadArrays reads and Save writes, each under its key. scoresRankingBefore is
	// not here: it is loaded after the first ranking.
	static string[] arrayKeys = {
		"PlayerCurrentAddress", "PlayerGirlCurrentDress", "WorldTourLock", "WorldTourWinChampion", "AICurrentScores",
		"ManCapEquip", "ManRacketEquip", "ManClothesEquip", "ManScarfEquip",
		"GirlCapEquip", "GirlRacketEquip", "GirlClothesEquip", "GirlScarfEquip" };
	static int[][] arrays = {
		PlayerCurrentAddress, playerGirlCurrentDress, worldTourLock, worldTourWinChampion, aiCurrentScores,
		manCapEquip, manRacketEquip, manClothesEquip, manScarfEquip,
		girlCapEquip, girlRacketEquip, girlClothesEquip, girlScarfEquip };

	/// <summary>
	/// Loads the arrays; what is not saved yet keeps its default. Owned items start at 0 (not
	/// bought), the outfits at the look of player 0.
	/// </summary>
	static GameData()
	{
		SetWorldTourDefaults();
		for(int i = 0; i < GlobalDefine.MAN_LIMB; i++)
			PlayerCurrentAddress[i] = Store.AI_Body_limb[0, i];
		for(int i = 0; i < GlobalDefine.GIRL_LIMB; i++)
			playerGirlCurrentDress[i] = Store.AI_girl_limb[0, i];
		LoadArrays();
		Rank();
		scoresRanking.CopyTo(scoresRankingBefore, 0);
		LoadArray("ScoresRankingBefore", scoresRankingBefore);
		for(int pos = 0; pos < GlobalDefine.worldTourNumber; pos++)
			for(int i = 0; i < GlobalDefine.AI_NUMBER; i++)
				worldTourSaveAIPLayers[pos, i] = PlayerPrefs.GetInt(TourKey("WorldTourSaveAIPlayers", pos) + "_" + i, 0);
		currentCourtNumber = PlayerPrefs.GetInt(KEY_COURT, 0);
	}

	static void LoadArrays()
	{
		for(int i = 0; i < arrays.Length; i++)
			LoadArray(arrayKeys[i], arrays[i]);
	}

	/// <summary>
	/// Writes every array and flushes PlayerPrefs to disk.
	/// </summary>
	public static void Save()
	{
		for(int i = 0; i < arrays.Length; i++)
			SaveArray(arrayKeys[i], arrays[i]);
		SaveArray("ScoresRankingBefore", scoresRankingBefore);
		PlayerPrefs.Save();
	}

	static void LoadArray(string key, int[] values)
	{
		for(int i = 0; i < values.Length; i++)
			values[i] = PlayerPrefs.GetInt(key + "_" + i, values[i]);
	}

	static void SaveArray(string key, int[] values)
	{
		for(int i = 0; i < values.Length; i++)
			PlayerPrefs.SetInt(key + "_" + i, values[i]);
	}

	static string TourKey(string key, int pos)
	{
		return key + "_" + pos;
	}

	static bool ReadFlag(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue) > 0;
	}

	//////////////////////////coins, player, opponent///////////////////////////
	/// <summary>
	/// A first start gives 100000 coins.
	/// </summary>
	public static int readPlayerSumCoin()					{ return PlayerPrefs.GetInt(KEY_COIN, 100000); }
	public static void savePlayerSumCoin(int coin)			{ PlayerPrefs.SetInt(KEY_COIN, coin); }

	public static bool readIsBoyPlaying()					{ return ReadFlag(KEY_IS_BOY, 1); }
	public static void saveIsBoyPlaying(int value)			{ PlayerPrefs.SetInt(KEY_IS_BOY, value); }

	/// <summary>
	/// The player's own index 0..31 among the 32 players.
	/// </summary>
	public static int readChooseWhichPlayer()				{ return PlayerPrefs.GetInt(KEY_CHOOSE_PLAYER, 0); }
	public static void saveChooseWhichPlayer(int index)		{ PlayerPrefs.SetInt(KEY_CHOOSE_PLAYER, index); }

	public static bool readHasChoosePlayer()				{ return ReadFlag(KEY_HAS_CHOOSE_PLAYER, -1); }
	public static void saveHasChoosePlayer(int value)		{ PlayerPrefs.SetInt(KEY_HAS_CHOOSE_PLAYER, value); }

	/// <summary>
	/// The current opponent's index 0..31; saved and read under one key.
	/// </summary>
	public static int readCurrentAINumber()					{ return PlayerPrefs.GetInt(KEY_CURRENT_AI, 1); }
	public static void saveCurrentAIDressNumber(int number)	{ PlayerPrefs.SetInt(KEY_CURRENT_AI, number); }

	public static bool readHasTranning()					{ return ReadFlag(KEY_HAS_TRAINNING, -1); }
	public static void saveHasTrainning(bool value)			{ PlayerPrefs.SetInt(KEY_HAS_TRAINNING, value ? 1 : -1); }

	/// <summary>
	/// An interstitial is shown only to a player without ad-free, and only when one is ready.
	/// </summary>
	public static bool readShouldShowFullScreenSmall()
	{
		return !AndroidUnityInteract.getAdFree() && AndroidUnityInteract.isFullScreenSmallReady();
	}

	//////////////////////////settings///////////////////////////
	/// <summary>
	/// True: best of 3 sets; false: best of 5.
	/// </summary>
	public static bool readNumberOfSets()					{ return ReadFlag(KEY_SETS, 1); }
	public static void saveNumberOfSets(int value)			{ PlayerPrefs.SetInt(KEY_SETS, value); }
	/// <summary>
	/// True: sets start at 4-4; false: at 0-0.
	/// </summary>
	public static bool readNumberOfGames()					{ return ReadFlag(KEY_GAMES, -1); }
	public static void saveNumberOfGames(int value)			{ PlayerPrefs.SetInt(KEY_GAMES, value); }
	public static bool readIsTieBreak()						{ return ReadFlag(KEY_TIE_BREAK, 1); }
	public static void saveIsTieBreak(int value)			{ PlayerPrefs.SetInt(KEY_TIE_BREAK, value); }
	public static bool readMusic()							{ return ReadFlag(KEY_MUSIC, 1); }
	public static void saveMusic(int value)					{ PlayerPrefs.SetInt(KEY_MUSIC, value); }
	public static bool readSound()							{ return ReadFlag(KEY_SOUND, 1); }
	public static void saveSound(int value)					{ PlayerPrefs.SetInt(KEY_SOUND, value); }
	/// <summary>
	/// True: the player serves first (the coin toss).
	/// </summary>
	public static bool readFirstServePlayer()				{ return ReadFlag(KEY_FIRST_SERVE, 1); }
	public static void saveFirstServePlayer(int value)		{ PlayerPrefs.SetInt(KEY_FIRST_SERVE, value); }

	//////////////////////////outfit and owned items///////////////////////////
	public static int[] readBoyPlayerCurrentDress()			{ return PlayerCurrentAddress; }
	public static int[] readGirlPlayerCurrentDress()		{ return playerGirlCurrentDress; }

	/// <summary>
	/// Owned state per item: 0 not bought, 1 or 2 owned.
	/// </summary>
	static void SaveEquip(string key, int[] equip, int index, int value)
	{
		equip[index] = value;
		PlayerPrefs.SetInt(key + "_" + index, value);
	}

	public static int[] readManCapEquip()					{ return manCapEquip; }
	public static int[] readManRacketEquip()				{ return manRacketEquip; }
	public static int[] readManClothesEquip()				{ return manClothesEquip; }
	public static int[] readManScarfEquip()					{ return manScarfEquip; }
	public static int[] readGirlCapEquip()					{ return girlCapEquip; }
	public static int[] readGirlRacketEquip()				{ return girlRacketEquip; }
	public static int[] readGirlClothesEquip()				{ return girlClothesEquip; }
	public static int[] readGirlScarfEquip()				{ return girlScarfEquip; }
	public static void saveManCapEquip(int index, int value)		{ SaveEquip("ManCapEquip", manCapEquip, index, value); }
	public static void saveManRacketEquip(int index, int value)		{ SaveEquip("ManRacketEquip", manRacketEquip, index, value); }
	public static void saveManClothesEquip(int index, int value)	{ SaveEquip("ManClothesEquip", manClothesEquip, index, value); }
	public static void saveManScarfEquip(int index, int value)		{ SaveEquip("ManScarfEquip", manScarfEquip, index, value); }
	public static void saveGirlCapEquip(int index, int value)		{ SaveEquip("GirlCapEquip", girlCapEquip, index, value); }
	public static void saveGirlRacketEquip(int index, int value)	{ SaveEquip("GirlRacketEquip", girlRacketEquip, index, value); }
	public static void saveGirlClothesEquip(int index, int value)	{ SaveEquip("GirlClothesEquip", girlClothesEquip, index, value); }
	public static void saveGirlScarfEquip(int index, int value)		{ SaveEquip("GirlScarfEquip", girlScarfEquip, index, value); }

	//////////////////////////world tour///////////////////////////
	/// <summary>
	/// The selected tour 0..13 (quick play reuses it as a court choice).
	/// </summary>
	public static int readWorldTourMode()					{ return PlayerPrefs.GetInt(KEY_WORLD_TOUR_MODE, 0); }
	public static void saveWorldTourMode(int mode)			{ PlayerPrefs.SetInt(KEY_WORLD_TOUR_MODE, mode); }

	public static void saveNumberOfCourt(int court)
	{
		currentCourtNumber = court;
		PlayerPrefs.SetInt(KEY_COURT, court);
	}

	public static int[] readWorldTourLock()					{ return worldTourLock; }
	/// <summary>
	/// Per tour, -1 not won yet; any other value won.
	/// </summary>
	public static int[] readWorldTourWinChampion()			{ return worldTourWinChampion; }

	/// <summary>
	/// First-start tour data: only tour 0 unlocked, nothing won, and the 32 players' scores
	/// 3200, 3100 ... 100 by index.
	/// </summary>
	static void SetWorldTourDefaults()
	{
		for(int i = 0; i < GlobalDefine.worldTourNumber; i++)
		{
			worldTourLock[i] = (i == 0) ? -1 : 1;
			worldTourWinChampion[i] = -1;
		}
		for(int i = 0; i < GlobalDefine.AI_NUMBER; i++)
			aiCurrentScores[i] = (GlobalDefine.AI_NUMBER - i) * 100;
	}

	/// <summary>
	/// Wipes the world tour progress: save slots, locks, champions and ranking. Coins, outfit and
	/// settings stay.
	/// </summary>
	public static void ResetWorldTourGameData()
	{
		SetWorldTourDefaults();
		for(int pos = 0; pos < GlobalDefine.worldTourNumber; pos++)
			saveWorldTourSaveState(pos, -1);
		Rank();
		scoresRanking.CopyTo(scoresRankingBefore, 0);
		saveWorldTourMode(0);
		Save();
	}

	//////////////////////////ranking///////////////////////////
	/// <summary>
	/// Orders the 32 players by score, highest first (equal scores keep the lower index first):
	/// worldRanking gets the player at each rank, scoresRanking the 1-based rank of each player.
	/// </summary>
	static void Rank()
	{
		for(int i = 0; i < GlobalDefine.AI_NUMBER; i++)
		{
			int j = i;
			for(; j > 0 && aiCurrentScores[worldRanking[j - 1]] < aiCurrentScores[i]; j--)
				worldRanking[j] = worldRanking[j - 1];
			worldRanking[j] = i;
		}
		for(int i = 0; i < GlobalDefine.AI_NUMBER; i++)
			scoresRanking[worldRanking[i]] = i + 1;
	}

	/// <summary>
	/// Keeps the current ranks as the "before" ranks, then ranks again by the current scores.
	/// </summary>
	public static void ScoresSystemRanking()
	{
		scoresRanking.CopyTo(scoresRankingBefore, 0);
		Rank();
		SaveArray("ScoresRankingBefore", scoresRankingBefore);
	}

	/// <summary>
	/// The player index at each rank, by the current scores.
	/// </summary>
	public static int[] readWorldRanking()
	{
		Rank();
		return worldRanking;
	}

	/// <summary>
	/// The score of each player index (the player's own index included).
	/// </summary>
	public static int[] readAICurrentScores()				{ return aiCurrentScores; }
	/// <summary>
	/// The 1-based rank of each player index; the same array as scoresRanking.
	/// </summary>
	public static int[] readRankingScores()					{ return scoresRanking; }
	/// <summary>
	/// The 1-based rank of each player index at the last ScoresSystemRanking.
	/// </summary>
	public static int[] readScoresRankingBefore()			{ return scoresRankingBefore; }

	//////////////////////////per-tour match save///////////////////////////
	/// <summary>
	/// 1: a match to resume; 0: the tour is saved with no match in progress; -1: nothing to
	/// resume (the default).
	/// </summary>
	public static int readWorldTourSaveState(int mode)					{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveState", mode), -1); }
	public static void saveWorldTourSaveState(int mode, int state)		{ PlayerPrefs.SetInt(TourKey("WorldTourSaveState", mode), state); }

	public static int readWorldTourSaveScoresAI(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveScoresAI", mode), 0); }
	public static void saveWorldTourSaveScoresAI(int mode, int scores)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveScoresAI", mode), scores); }
	public static int readWorldTourSaveScoresPlayer(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveScoresPlayer", mode), 0); }
	public static void saveWorldTourSaveScoresPlayer(int mode, int scores)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveScoresPlayer", mode), scores); }
	public static int readWorldTourSaveBigInningAI(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveBigInningAI", mode), 0); }
	public static void saveWorldTourSaveBigInningAI(int mode, int value)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveBigInningAI", mode), value); }
	public static int readWorldTourSaveBigInningPlayer(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveBigInningPlayer", mode), 0); }
	public static void saveWorldTourSaveBigInningPlayer(int mode, int value)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveBigInningPlayer", mode), value); }
	public static int readWorldTourSaveSmallInningAI(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveSmallInningAI", mode), 0); }
	public static void saveWorldTourSaveSmallInningAI(int mode, int value)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveSmallInningAI", mode), value); }
	public static int readWorldTourSaveSmallInningPlayer(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveSmallInningPlayer", mode), 0); }
	public static void saveWorldTourSaveSmallInningPlayer(int mode, int value)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveSmallInningPlayer", mode), value); }

	/// <summary>
	/// 1: the player serves; -1: the AI serves.
	/// </summary>
	public static int readWorldTourSaveAIPlayerServer(int mode)				{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveAIPlayerServer", mode), 1); }
	public static void saveWorldTourSaveAIPlayerServer(int mode, int value)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveAIPlayerServer", mode), value); }

	public static int readWorldTourSaveCurrentMatchNumber(int mode)			{ return PlayerPrefs.GetInt(TourKey("WorldTourSaveCurrentMatchNumber", mode), 0); }
	public static void saveWorldTourSaveCurrentMatchNumber(int mode, int match)	{ PlayerPrefs.SetInt(TourKey("WorldTourSaveCurrentMatchNumber", mode), match); }
	public static void saveWorldTourSaveAINumber(int mode, int aiNumber)		{ PlayerPrefs.SetInt(TourKey("WorldTourSaveAINumber", mode), aiNumber); }

	/// <summary>
	/// Writes row mode of worldTourSaveAIPLayers, filled by the caller.
	/// </summary>
	public static void saveWorldTourSaveAIPlayers(int mode)
	{
		for(int i = 0; i < GlobalDefine.AI_NUMBER; i++)
			PlayerPrefs.SetInt(TourKey("WorldTourSaveAIPlayers", mode) + "_" + i, worldTourSaveAIPLayers[mode, i]);
	}

	/// <summary>
	/// Keeps the match format the saved match was played with.
	/// </summary>
	public static void saveWorldTourSaveGameOption(int mode)
	{
		PlayerPrefs.SetInt(TourKey("WorldTourSaveIsTieBreak", mode), readIsTieBreak() ? 1 : -1);
		PlayerPrefs.SetInt(TourKey("WorldTourSaveNumberOfGames", mode), readNumberOfGames() ? 1 : -1);
		PlayerPrefs.SetInt(TourKey("WorldTourSaveNumberOfSets", mode), readNumberOfSets() ? 1 : -1);
	}

	/// <summary>
	/// Saves the set statistics: the current set and the games of each set.
	/// </summary>
	public static void saveWorldTourSaveStatists(int mode)
	{
		PlayerPrefs.SetInt(TourKey("WorldTourSaveCurrentSetsNumber", mode), GameInning.currentSetsNumber);
		SaveArray(TourKey("WorldTourSaveSetsStatisticPlayer", mode), GameInning.SetsStatistic_player);
		SaveArray(TourKey("WorldTourSaveSetsStatisticAI", mode), GameInning.SetsStatistic_AI);
	}

	/// <summary>
	/// Restores what saveWorldTourSaveStatists saved.
	/// </summary>
	public static void resetWorldTourSaveStatists(int mode)
	{
		GameInning.currentSetsNumber = PlayerPrefs.GetInt(TourKey("WorldTourSaveCurrentSetsNumber", mode), 0);
		LoadArray(TourKey("WorldTourSaveSetsStatisticPlayer", mode), GameInning.SetsStatistic_player);
		LoadArray(TourKey("WorldTourSaveSetsStatisticAI", mode), GameInning.SetsStatistic_AI);
	}

	/// <summary>
	/// Saves the match counters: serves, fastest serves, aces, winners, break points, points won.
	/// </summary>
	public static void saveWorldTourStatistInfo(int mode)
	{
		SaveArray(TourKey("WorldTourSaveStatistInfo", mode), new int[] {
			GameInning.firstServeSum_player, GameInning.firstServeSuccess_player,
			GameInning.firstServeSum_AI, GameInning.firstServeSuccess_AI,
			GameInning.aces_player, GameInning.aces_AI,
			GameInning.winners_player, GameInning.winners_AI,
			GameInning.BreakPointsSum_player, GameInning.BreakPointsSuccess_player,
			GameInning.BreakPointsSum_AI, GameInning.BreakPointsSuccess_AI,
			GameInning.TotalPointWon_player, GameInning.TotalPointWon_AI });
		PlayerPrefs.SetFloat(TourKey("WorldTourSaveServeFastestPlayer", mode), GameInning.serveFastest_player);
		PlayerPrefs.SetFloat(TourKey("WorldTourSaveServeFastestAI", mode), GameInning.serveFastest_AI);
	}

	/// <summary>
	/// Restores what saveWorldTourStatistInfo saved, in the same order.
	/// </summary>
	public static void ResetWorldTourStatistInfo(int mode)
	{
		int[] info = new int[14];
		LoadArray(TourKey("WorldTourSaveStatistInfo", mode), info);
		GameInning.firstServeSum_player = info[0];
		GameInning.firstServeSuccess_player = info[1];
		GameInning.firstServeSum_AI = info[2];
		GameInning.firstServeSuccess_AI = info[3];
		GameInning.aces_player = info[4];
		GameInning.aces_AI = info[5];
		GameInning.winners_player = info[6];
		GameInning.winners_AI = info[7];
		GameInning.BreakPointsSum_player = info[8];
		GameInning.BreakPointsSuccess_player = info[9];
		GameInning.BreakPointsSum_AI = info[10];
		GameInning.BreakPointsSuccess_AI = info[11];
		GameInning.TotalPointWon_player = info[12];
		GameInning.TotalPointWon_AI = info[13];
		GameInning.serveFastest_player = PlayerPrefs.GetFloat(TourKey("WorldTourSaveServeFastestPlayer", mode), 0f);
		GameInning.serveFastest_AI = PlayerPrefs.GetFloat(TourKey("WorldTourSaveServeFastestAI", mode), 0f);
	}

	/// <summary>
	/// Saves whether the saved match stands in a tie-break.
	/// </summary>
	public static void saveWorldTourSaveIsSetDetermineVictory(int mode)
	{
		PlayerPrefs.SetInt(TourKey("WorldTourSaveIsSetDetermineVictory", mode), GameRule.isSetDetermineVictory ? 1 : -1);
	}

	/// <summary>
	/// Restores the tie-break state straight into GameRule.isSetDetermineVictory.
	/// </summary>
	public static void readWorldTourSaveIsSetDetermineVictory(int mode)
	{
		GameRule.isSetDetermineVictory = ReadFlag(TourKey("WorldTourSaveIsSetDetermineVictory", mode), -1);
	}
}
