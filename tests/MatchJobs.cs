/*
 * Plays quick-play matches end to end through a separate host process. Play builds each script
 * from the fixed menu path in Into, the court-screen choice, the training sequence and a number of
 * copies of the Serve block. Each test runs that script in a fresh HostRun, whose saved-data file
 * is deleted when it is disposed. The output is cut at each "> show", so shows[k] holds the text
 * that follows the k-th show. All commands go in on standard input at once, so the waits in the
 * scripts set the game's pace.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>A quick-play match, run through the host from the start as a player plays it.</summary>
public class MatchJobs
{
	/// <summary>
	/// Menu clicks from the main menu to the court screen, with a wait after each so the next
	/// screen is there before the next click.
	/// </summary>
	static readonly string[] Into = { "click UI_MainMenu.btQuickPlay", "wait 2", "click UI_ChoosePlayer.btNext", "wait 2",
		"click UI_SelectPlayer.btNext", "wait 1" };
	/// <summary>
	/// Its own "show" always comes before any show added by a test, so shows[1] in these tests is
	/// the screen at the end of training.
	/// </summary>
	static readonly string[] Training = { "tap 400 240", "wait 1", "tap 400 240", "wait 0.3", "swipe 400 100 400 300 0.2", "wait 4",
		"swipe 400 100 400 300 0.2", "wait 3", "swipe 400 300 400 100 0.2", "wait 3", "show", "tap 400 240", "wait 2" };
	// The player tosses, serves and leaves the return alone; the point ends either way.
	static readonly string[] Serve = { "tap 400 240", "wait 0.3", "swipe 400 100 400 300 0.2", "wait 8", "show" };

	// The match chosen on the court screen (its games first), the training, then the serves.
	static string[] Play(IEnumerable<string> choice, int serves, params string[] after)
	{
		// The order is Into, the court choices, Play and a three-second wait, Training, then Serve
		// repeated serves times and flattened by SelectMany, then the extra commands; with serves
		// = 10 the script holds ten serve blocks.
		return Into.Concat(choice).Concat(new[] { "click UI_SelectGround.btPlay", "wait 3" }).Concat(Training).Concat(Enumerable.Repeat(Serve, serves).SelectMany(s => s)).Concat(after).ToArray();
	}

	[Fact]
	public void TrainingRunsToItsEndAndTheMatchGoesOn()
	{
		using (HostRun host = new HostRun())
		{
			// shows[1] is Training's own show, and shows[2] is the added show once the match has
			// started.
			string[] shows = host.Run(Play(new string[0], 0, "show", "quit")).Split("> show");
			Assert.Contains("Trainning_UI/showWords: Tap anywhere to begin match.", shows[1]);
			Assert.Contains("Playing_UI/AIName: ", shows[2]);
			Assert.Equal("1", host.Saved("HasTrainning"));
		}
	}

	[Fact]
	public void APlayedPointShowsItsBannerAndTheScore()
	{
		using (HostRun host = new HostRun())
		{
			// The point ends a few seconds after the serve; its banner shows for a second.
			string[] watch = Enumerable.Repeat(new[] { "wait 0.5", "show" }, 16).SelectMany(s => s).ToArray();
			// A single serve, then 16 pairs of half-second wait and show, watched over 8 seconds;
			// at least one show must catch the banner, and only the last one must show a 15 for
			// either side.
			string[] shows = host.Run(Play(new string[0], 0, new[] { "tap 400 240", "wait 0.3", "swipe 400 100 400 300 0.2" }.Concat(watch).ToArray())).Split("> show");
			Assert.Contains(shows, s => s.Contains("Playing_UI/BigScoresShow: "));
			string last = shows.Last();
			// Passing last as the message prints the final screen if the assertion fails.
			Assert.True(last.Contains("Playing_UI/playerScores: 15") || last.Contains("Playing_UI/AIScores: 15"), last);
		}
	}

	[Fact]
	public void AGameEndsOnTheBetweenGamesScreen()
	{
		using (HostRun host = new HostRun())
		{
			// With btGame2 chosen and ten serves played, a game's end screen must appear but not
			// the match's result screen.
			string o = host.Run(Play(new[] { "click UI_SelectGround.btGame2" }, 10));
			Assert.Contains("SingleGameOver", o);
			Assert.DoesNotContain("QuickPlayGameOver", o);
		}
	}

	[Fact]
	public void PauseAndResume()
	{
		using (HostRun host = new HostRun())
		{
			// shows[1] is training, then [2] after the pause button, [3] after continue, [4] and
			// [5] after each escape, and [6] after the host's pause command.
			string[] shows = host.Run(Play(new string[0], 0, "click Playing_UI.btPause", "show", "click GamePause.btContinue", "show",
				"key escape", "show", "key escape", "show", "pause", "show")).Split("> show");
			Assert.Contains("GamePause", shows[2]);
			Assert.DoesNotContain("GamePause", shows[3]);
			Assert.Contains("Playing_UI", shows[3]);
			Assert.Contains("GamePause", shows[4]);
			Assert.DoesNotContain("GamePause", shows[5]);
			Assert.Contains("GamePause", shows[6]);
		}
	}

	[Fact]
	public void AQuickPlayMatchEndsOnItsResultScreen()
	{
		using (HostRun host = new HostRun())
		{
			// With no court choice, ten serves end the match, and the back button must then reach
			// the main menu scene.
			string o = host.Run(Play(new string[0], 10, "click QuickPlayGameOver.btBackToMenu", "wait 3", "show"));
			Assert.Contains("QuickPlayGameOver/guiWhoWin: YOU ", o);
			Assert.Contains("scene: main_start_UI", o.Split("> show").Last());
		}
	}
}
