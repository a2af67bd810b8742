using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The tour side of a match (J15-J18), run through the host as a player runs it.</summary>
public class TourMatchJobs
{
	// From the menu to the first world-tour match (tour 0, a grand slam), through the training.
	static readonly string[] ToMatch = { "click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChoosePlayer.btNext", "wait 2",
		"click UI_ChooseSet.btNext", "wait 2", "click UI_TourInfo.btNext", "wait 2", "click UI_ServeReady.btReady", "wait 6",
		"tap 400 240", "wait 1", "tap 400 240", "wait 0.3", "swipe 400 100 400 300 0.2", "wait 4", "swipe 400 100 400 300 0.2", "wait 3",
		"swipe 400 300 400 100 0.2", "wait 3", "tap 400 240", "wait 2" };

	// Serve cycles (the AI serves by itself); with next, each ends by going on past the between-games screen.
	static string[] Points(int n, bool next)
	{
		List<string> l = new List<string>();
		for (int i = 0; i < n; i++)
		{
			l.AddRange(new[] { "tap 400 240", "wait 0.3", "swipe 400 100 400 300 0.2", "wait 8" });
			if (next) l.AddRange(new[] { "click SingleGameOver.btContinue", "wait 1" });
		}
		return l.ToArray();
	}

	static string[] Cat(params string[][] parts) { List<string> l = new List<string>(); foreach (string[] p in parts) l.AddRange(p); return l.ToArray(); }

	static string Text(string show, string name) { return Regex.Match(show, "/" + name + ": (.*)").Groups[1].Value; }

	static string Screens(string show) { return " " + Regex.Match(show, "screens: (.*)").Groups[1].Value + " "; }

	[Fact]
	public void BetweenGamesContinuesAndSaveAndQuitResumesTheMatch()
	{
		using (HostRun host = new HostRun())
		{
			// A game takes at least 4 points: 16 serve cycles end it whoever wins them.
			string[] shows = host.Run(Cat(ToMatch, Points(16, false), new[] { "show", "click SingleGameOver.btContinue", "wait 1", "show" },
				Points(16, false), new[] { "show", "click SingleGameOver.btSaveAndQuit", "wait 3", "show", "quit" })).Split("> show");
			Assert.Contains(" SingleGameOver ", Screens(shows[1]));
			Assert.DoesNotContain(" SingleGameOver ", Screens(shows[2]));
			Assert.Contains(" Playing_UI ", Screens(shows[2]));
			Assert.Contains(" SingleGameOver ", Screens(shows[3]));
			Assert.Contains("scene: main_start_UI", shows[4]);
			Assert.Contains(" UI_TourInfo ", Screens(shows[4]));
			Assert.Equal("90000", host.Saved("PlayerSumCoin"));
			Assert.Equal("1", host.Saved("WorldTourSaveState_0"));
			string opponent = Text(shows[4], "opponentName");
			string player = host.Saved("WorldTourSaveSmallInningPlayer_0"), ai = host.Saved("WorldTourSaveSmallInningAI_0");
			Assert.Equal(2, int.Parse(player) + int.Parse(ai));

			// A new start: world tour, the draw, Next goes straight back into the saved match.
			shows = host.Run("click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChooseSet.btNext", "wait 2", "show",
				"click UI_TourInfo.btNext", "wait 2", "show").Split("> show");
			Assert.Equal(opponent, Text(shows[1], "opponentName"));
			Assert.Contains("scene: hardcourt", shows[2]);
			Assert.DoesNotContain(" UI_ServeReady ", Screens(shows[2]));
			Assert.Equal(opponent, Text(shows[2], "AIName"));
			Assert.Equal(player, Text(shows[2], "playerWinSmallInningNum"));
			Assert.Equal(ai, Text(shows[2], "AIWinSmallInningNum"));
			Assert.Equal("-1", host.Saved("WorldTourSaveState_0"));
		}
	}

	[Fact]
	public void PauseThenWithdrawIsALossPayingTheRound()
	{
		using (HostRun host = new HostRun())
		{
			string[] shows = host.Run(Cat(ToMatch, new[] { "click Playing_UI.btPause", "wait 0.5", "show", "key escape", "wait 0.5", "show",
				"pause", "resume", "wait 0.5", "click GamePause.btWithdraw", "wait 0.5", "click Withdraw.btYes", "wait 1", "show",
				"click AllGameOver.btNext", "wait 3", "show", "quit" })).Split("> show");
			Assert.Contains(" GamePause ", Screens(shows[1]));
			Assert.DoesNotContain(" GamePause ", Screens(shows[2]));
			Assert.Contains(" Playing_UI ", Screens(shows[2]));
			Assert.Contains("AllGameOver/guiWhoWin: YOU LOSE", shows[3]);
			// The round of 32 of a 2,560,000 grand slam pays 3/256 of it.
			Assert.Contains("AllGameOver/earnedMoney: + 30,000", shows[3]);
			Assert.Contains(" UI_MainMenu ", Screens(shows[4]));
			Assert.Equal("130000", host.Saved("PlayerSumCoin"));
			Assert.Equal("-1", host.Saved("WorldTourSaveState_0"));
		}
	}

	[Fact]
	public void MatchOverEndsOrMovesTheTournament()
	{
		using (HostRun host = new HostRun())
		{
			// Sets of two games from 4-4: the match is over well within 60 points.
			string[] shows = host.Run(Cat(new[] { "click UI_MainMenu.btSetting", "click UI_ChooseSetObject.bt4VS4", "click UI_Setting.btBack" },
				ToMatch, Points(60, true), new[] { "show", "click AllGameOver.btNext", "wait 3", "show", "quit" })).Split("> show");
			Assert.Contains(" AllGameOver ", Screens(shows[1]));
			Assert.Equal("-1", host.Saved("WorldTourSaveState_0"));
			if (shows[1].Contains("guiWhoWin: YOU WIN"))
			{
				Assert.Contains(" UI_TourInfo ", Screens(shows[2]));
				Assert.Equal("100000", host.Saved("PlayerSumCoin"));
			}
			else
			{
				Assert.Contains("guiWhoWin: YOU LOSE", shows[1]);
				Assert.Contains("AllGameOver/earnedMoney: + 30,000", shows[1]);
				Assert.Contains(" UI_MainMenu ", Screens(shows[2]));
				Assert.Equal("130000", host.Saved("PlayerSumCoin"));
			}
		}
	}
}
