/*
 * Runs the menu flows as a player would. Most tests use HostRun, a separate host process with its
 * own prefs file. Save seeds earlier play before a run, and Saved reads the file afterwards. A
 * second Run on the same HostRun starts the game again on that file, so it tests what was kept.
 * Two tests use GameRun instead, which starts the host in this process so that PhoneCalls can
 * invoke BillingManager callbacks between commands. Kit.Restarted then loads the game's code again
 * to prove the coin total reached the saved data.
 */
using Xunit;

/// <summary>The menu jobs, run through the host as a player runs them.</summary>
public class MenuJobs
{
	[Fact]
	public void StartReachesTheMainMenu()
	{
		using (HostRun host = new HostRun())
		{
			string o = host.Run("show");
			Assert.Contains("scene: main_start_UI", o);
			Assert.Contains("UI_MainMenu", o);
		}
	}

	[Fact]
	public void MainMenuButtonOpensItsScreenAndBackReturns()
	{
		using (HostRun host = new HostRun())
		{
			// shows[1] follows the Setting click and shows[2] follows Back.
			string o = host.Run("click UI_MainMenu.btSetting", "show", "click UI_Setting.btBack", "show");
			string[] shows = o.Split("> show");
			Assert.Contains("UI_Setting", shows[1]);
			Assert.DoesNotContain("UI_MainMenu", shows[1]);
			Assert.Contains("UI_MainMenu", shows[2]);
		}
	}

	[Fact]
	public void PlayerIsChosenOnceAndQuickPlayLoadsTheMatch()
	{
		using (HostRun host = new HostRun())
		{
			// The first run saves HasChoosePlayer; the second run on the same file must skip the
			// chooser and go straight to UI_SelectPlayer.
			host.Run("click UI_MainMenu.btQuickPlay", "wait 2", "click UI_ChoosePlayer.btNext", "wait 2", "quit");
			Assert.Equal("1", host.Saved("HasChoosePlayer"));
			string o = host.Run("click UI_MainMenu.btQuickPlay", "wait 2", "show", "click UI_SelectPlayer.btNext", "wait 2",
				"click UI_SelectGround.btGame2", "click UI_SelectGround.btPlay", "wait 3", "show");
			string[] shows = o.Split("> show");
			Assert.Contains("UI_SelectPlayer", shows[1]);
			Assert.DoesNotContain("UI_ChoosePlayer", shows[1]);
			Assert.Contains("scene: hardcourt", shows[2]);
		}
	}

	[Fact]
	public void WorldTourCardShowsItsSavedDrawAndTheCoinTossLoadsTheMatch()
	{
		using (HostRun host = new HostRun())
		{
			// These values skip the player chooser, and WorldTourLock_1 at -1 opens tournament 1,
			// which stays closed on fresh data in LockedTournamentStaysLocked.
			host.Save("HasChoosePlayer", 1);
			host.Save("ChooseWhichPlayer", 0);
			host.Save("WorldTourLock_1", -1);
			// Sandstone was put aside between matches (state 0) in its quarter-final: slot 16 is the next opponent.
			host.Save("WorldTourSaveState_1", 0);
			host.Save("WorldTourSaveCurrentMatchNumber_1", 2);
			// Slot i holds AI i, so the opponent read from slot 16 is AI 16.
			for (int i = 0; i < 32; i++) host.Save("WorldTourSaveAIPlayers_1_" + i, i);
			// The first active card is the strip's template; Sandstone is the second card.
			string o = host.Run("click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChooseSetItem[2].btChoose", "wait 2", "show",
				"click UI_TourInfo.btNext", "wait 2", "show", "click UI_ServeReady.btReady", "wait 6", "show");
			// shows[1] is the tour info, [2] the serve-ready screen, and [3] the court six seconds
			// after Ready.
			string[] shows = o.Split("> show");
			Assert.Contains("TourInfo/tourName: Sandstone World Tour 1000", shows[1]);
			Assert.Contains("TourInfo/opponentName: Quentin Sayer", shows[1]);
			Assert.Contains("UI_ServeReady/playerName: Quentin Sayer", shows[2]);
			Assert.Contains("scene: hardcourt", shows[3]);
			Assert.Equal("1", host.Saved("WorldTourMode"));
		}
	}

	[Fact]
	public void ASavedTournamentPastTheFirstWindowIsChosenByATapOnItsCard()
	{
		using (HostRun host = new HostRun())
		{
			host.Save("HasChoosePlayer", 1);
			host.Save("ChooseWhichPlayer", 0);
			// With WorldTourMode at 6, the strip opens on that tournament's window rather than the
			// first.
			host.Save("WorldTourLock_6", -1);
			host.Save("WorldTourMode", 6);
			// The strip opens on Riverbank's window; after the template, card [7] is Riverbank.
			string o = host.Run("click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChooseSetItem[7].btChoose", "wait 2", "show");
			Assert.Contains("TourInfo/tourName: Riverbank Grand Slam", o);
		}
	}

	[Fact]
	public void LockedTournamentStaysLocked()
	{
		using (HostRun host = new HostRun())
		{
			// On fresh data the chooser appears and tournament 1 is locked, so choosing its card
			// must leave UI_ChooseSet on screen.
			string o = host.Run("click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChoosePlayer.btNext", "wait 2",
				"click UI_ChooseSetItem[2].btChoose", "wait 2", "show", "quit");
			Assert.Contains("UI_ChooseSet", o.Split("> show")[1]);
			Assert.DoesNotContain("UI_TourInfo", o.Split("> show")[1]);
		}
	}

	[Fact]
	public void RankingListsThe32WithYouMarked()
	{
		using (HostRun host = new HostRun())
		{
			string o = host.Run("click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChoosePlayer.btNext", "wait 2",
				"click UI_ChooseSet.btRank", "wait 2", "show");
			string show = o.Split("> show")[1];
			// Splitting on the prefix gives one more piece than there are matches, hence the minus
			// one; rank 1 must also be listed before rank 2.
			Assert.Equal(32, show.Split("RankingItem/Ranking: ").Length - 1);
			Assert.Contains("RankingItem/name: You", show);
			Assert.True(show.IndexOf("Ranking: 1\n") < show.IndexOf("Ranking: 2\n"));
		}
	}

	[Fact]
	public void StoreBuysAndEquipsAnItemAndSavesIt()
	{
		using (HostRun host = new HostRun())
		{
			// The purchase must bring the coin total to 0 and equip the scarf; a second run that
			// presses buy again must change the saved slot 7.
			string o = host.Run("click UI_MainMenu.btStore", "wait 2", "click UI_Store.btScarf", "wait 1", "click StoreItem[0].btBuy", "wait 1",
				"click ForBuyGoodWindow.btYes", "wait 1", "show", "quit");
			Assert.Contains("guiTextSumCoin: 0", o.Split("> show")[1]);
			Assert.Equal("1", host.Saved("ManScarfEquip_0"));
			string worn = host.Saved("PlayerCurrentAddress_7");
			host.Run("click UI_MainMenu.btStore", "wait 2", "click UI_Store.btScarf", "wait 1", "click StoreItem[0].btBuy", "wait 1", "quit");
			Assert.NotEqual(worn, host.Saved("PlayerCurrentAddress_7"));
		}
	}

	[Fact]
	public void ShortOfCoinsOpensTheCoinShopWhichNeverPaysButThePhonesPurchaseAdds()
	{
		// It runs in-process, so the phone's callbacks can reach the running game.
		GameRun game = new GameRun();
		string o = game.Run("click UI_MainMenu.btStore", "wait 2", "click StoreItem[1].btBuy", "wait 1", "click ForBuyGoodWindow.btYes", "wait 2",
			"show", "click UI_buyCoin.btBuys[2]", "wait 2", "show");
		string[] shows = o.Split("> show");
		// The coin shop must list six prices.
		Assert.Equal(6, shows[1].Split("UI_BuyCoin/moneys").Length - 1);
		// The shop button alone leaves the total at 100,000; only the phone's callback adds coins.
		Assert.Contains("UI_BuyCoin/SumCoin: 100,000", shows[2]);

		// The phone's purchase callback raises the total from 100,000 to 1,300,000.
		game.PhoneCalls("onPurcaseSuccess", "tennis_product_3");
		Assert.Contains("UI_BuyCoin/SumCoin: 1,300,000", game.Run("show"));
		// The code loaded again reads only the file, so this proves the new total was saved and
		// not only held in memory.
		Assert.Equal(1300000, Kit.Call(Kit.Restarted("GameData"), "readPlayerSumCoin"));
	}

	[Fact]
	public void AWatchedVideoAddsCoinsToTheTournamentChoice()
	{
		GameRun game = new GameRun();
		game.Run("click UI_MainMenu.btWorldTour", "wait 2", "click UI_ChoosePlayer.btNext", "wait 2");
		// On fresh data the total is 100,000, so this callback must add 4,000.
		game.PhoneCalls("UnityPlayerdFinished");
		Assert.Contains("ChooseSet/coin: 104,000", game.Run("show"));
		Assert.Equal(104000, Kit.Call(Kit.Restarted("GameData"), "readPlayerSumCoin"));
	}

	[Fact]
	public void SettingsAreSavedAndKeptAfterARestart()
	{
		using (HostRun host = new HostRun())
		{
			// The setting clicks and the three toggles are made in one run; the second run starts
			// on the same file, and the values must still read -1, 1 and -1 after it.
			host.Run("click UI_MainMenu.btSetting", "click UI_ChooseSetObject.btSets5", "click UI_ChooseSetObject.bt4VS4",
				"click UI_MoveTheButton[0].guiMyButton", "wait 1", "click UI_MoveTheButton[1].guiMyButton", "wait 1",
				"click UI_MoveTheButton[2].guiMyButton", "wait 1", "quit");
			host.Run("show", "quit");
			Assert.Equal("-1", host.Saved("NumberOfSets"));
			Assert.Equal("1", host.Saved("NumberOfGames"));
			Assert.Equal("-1", host.Saved("IsTieBreak"));
			Assert.Equal("-1", host.Saved("Music"));
			Assert.Equal("-1", host.Saved("Sound"));
		}
	}

	[Fact]
	public void QuitDialogNoReturnsAndYesQuits()
	{
		using (HostRun host = new HostRun())
		{
			// Yes ends the host, so the second show never runs: the output holds one "> show" and
			// splits into two parts.
			string o = host.Run("click UI_MainMenu.btQuit", "click UI_QuitGame.btNo", "show", "click UI_MainMenu.btQuit", "click UI_QuitGame.btYes", "show");
			string[] shows = o.Split("> show");
			Assert.Contains("UI_MainMenu", shows[1]);
			Assert.Equal(2, shows.Length);
		}
	}
}
