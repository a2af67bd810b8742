using UnityEngine;

/// <summary>
/// Score and statistics of the match in progress: points, games (small innings) and sets (big
/// innings) of both sides, games per set and the counters the game-over screens show.
/// GameControl.InitGameParameter resets them for each new match; GameRule.CountPlayerAndAIplayerScores
/// moves the score on.
/// </summary>
public class GameInning
{
	/// <summary>
	/// Point index 0..4 (0, 15, 30, 40, AD) in a normal game: deuce is 3-3 and advantage 4-3.
	/// Plain point counts while a tie-break is played (GameRule.isSetDetermineVictory).
	/// Both at 0 after a point means that point ended a game.
	/// </summary>
	public static int		player_scores				=	0;
	public static int		AI_player_scores			=	0;
	
	/// <summary>
	/// Games won in the current set; a short set starts both at 4.
	/// </summary>
	public static int		PlayerWinSmallInningNum		=	0;
	public static int		AIPlayerWinSmallInningNum	=	0;
	
	/// <summary>
	/// Sets won in the match.
	/// </summary>
	public static int		PlayerWinBigInningNum		=	0;
	public static int		AIPlayerWinBigInningNum		=	0;
	
	/// <summary>
	/// Index of the set being played, 0..4.
	/// </summary>
	public static int		currentSetsNumber			=	0;
	
	/// <summary>
	/// Games of each side in each set (five sets at most); [currentSetsNumber] is the live set.
	/// </summary>
	public static int[]		SetsStatistic_player		=	new int[5];
	public static int[]		SetsStatistic_AI			=	new int[5];
	
	/// <summary>
	/// First serves hit and first serves that landed in.
	/// </summary>
	public static int		firstServeSum_player		=	0;
	public static int		firstServeSuccess_player	=	0;
	public static int		firstServeSum_AI			=	0;
	public static int		firstServeSuccess_AI		=	0;
	
	/// <summary>
	/// Fastest serve that landed in, in km/h.
	/// </summary>
	public static float		serveFastest_player			=	0;
	public static float		serveFastest_AI				=	0;
	
	public static int		aces_player					=	0;
	public static int		aces_AI						=	0;
	
	public static int		winners_player				=	0;
	public static int		winners_AI					=	0;
	
	/// <summary>
	/// Break points each side had as the receiver, and how many of them it won.
	/// </summary>
	public static int		BreakPointsSum_player		=	0;
	public static int		BreakPointsSuccess_player	=	0;
	public static int		BreakPointsSum_AI			=	0;
	public static int		BreakPointsSuccess_AI		=	0;
	
	public static int		TotalPointWon_player		=	0;
	public static int		TotalPointWon_AI			=	0;
	
	/// <summary>
	/// Names of the point indices of a normal game.
	/// </summary>
	public static string[]	scroresString				=	{"0", "15", "30", "40", "AD"};
}
