/*
 * Builds store, opponent-select and game-over screens from prefabs or bare GameObjects, then feeds
 * them touches or clicks. It advances with Engine.Step and checks what each screen shows and what
 * GameData keeps. Each test starts from Kit.HostTable and Kit.Fresh with the game-over flag off.
 * EndTourMatch puts a tour match at its end, shows the final panel, presses Next and returns the
 * screen the menu is asked to open. The three tour tests compare that screen with the coins, round
 * counters and champion slot.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>What the store and opponent strips, the store's model, a colour button, the game-over overlay, the menu start and a tour match's end show and keep.</summary>
public class ScreenRuleTests
{
	public ScreenRuleTests()
	{
		Kit.HostTable();
		Kit.Fresh();
		GameRule.shouldShowGameOver = false;
	}

	[Fact]
	public void TheStoreOffersBuyEquipOrWornAndEquippingSavesTheOutfit()
	{
		// Slot 10 of the outfit holds the racket worn. Rackets 0 and 1 are owned and the rest are
		// not.
		GameData.PlayerCurrentAddress[10] = 0;
		for (int i = 0; i < GlobalDefine.RACKET_NUMBER; i++) GameData.saveManRacketEquip(i, i < 2 ? 1 : 0);
		GameObject store = (GameObject)Object.Instantiate(Resources.Load("UI/UI_Store"));
		StoreItemList list = store.transform.GetComponentsInChildren<StoreItemList>()[0];
		list.Show(StoreItemList.ShowPart.RACKET, null);
		StoreItem[] items = list.storeItemList;
		// The three states stand for worn, owned but not worn, and to buy.
		Assert.Equal(StoreItem.ItemState.NULL_HAVE_EQUIP, items[0].currentItemState);
		Assert.Equal(StoreItem.ItemState.EQUIP_NOT_EQUIP, items[1].currentItemState);
		Assert.Equal(StoreItem.ItemState.BUY_NOT_EQUIP, items[2].currentItemState);

		// Pressing the button of an owned racket equips it, and the old racket returns to owned.
		// The new choice is read back after a restart, so equipping saves at once.
		items[1].btBuy.isClicked = true;
		Engine.Step();
		Assert.Equal(StoreItem.ItemState.NULL_HAVE_EQUIP, items[1].currentItemState);
		Assert.Equal(StoreItem.ItemState.EQUIP_NOT_EQUIP, items[0].currentItemState);
		Assert.Equal(1, ((int[])Kit.Call(Kit.Restarted("GameData"), "readBoyPlayerCurrentDress"))[10]);
	}

	[Fact]
	public void StripItemsWithTheirOwnTextureShowAgainWhenTheyScrollBack()
	{
		GameObject entry = new GameObject("entry"), mark = new GameObject("mark"), card = new GameObject("card");
		entry.AddComponent<GUITexture>(); entry.AddComponent<StoreItem>();
		mark.transform.parent = entry.transform;
		card.AddComponent<GUITexture>(); card.AddComponent<SelectPlayerItem>();
		// GUITexture positions are in viewport space from 0 to 1, so x = 5 puts both items off
		// screen and 0.5 brings them back. Each position gets a step to react.
		foreach (float x in new[] { 5f, 0.5f })
		{
			entry.transform.position = card.transform.position = new Vector3(x, 0.5f, 0);
			Engine.Step();
		}
		// The store entry's child mark and the card's own texture must both be visible again.
		Assert.True(mark.active);
		Assert.True(card.guiTexture.enabled);
	}

	[Fact]
	public void TheLeftArrowDuringAFlingBringsOnlyTheNextOpponent()
	{
		SelectPlayerItemList list = ((GameObject)Object.Instantiate(Resources.Load("UI/SelectPlayer"))).transform.GetComponentsInChildren<SelectPlayerItemList>()[0];
		list.Show();
		// A quick swipe right wraps the rightmost card to the left end, and the strip runs on.
		for (int i = 0; i <= 12; i++)
		{
			// Thirteen touches move the finger from x 100 to 700 in steps of 50: one Began, eleven
			// Moved, one Ended. The release is still moving, so the strip keeps running.
			Input.SetTouch(new Touch { position = new Vector2(100 + 50 * i, 240), deltaPosition = new Vector2(i == 0 ? 0 : 50, 0),
				phase = i == 0 ? TouchPhase.Began : i < 12 ? TouchPhase.Moved : TouchPhase.Ended });
			Engine.Step();
		}
		// The arrow pressed mid-run must leave the card just left of the current leftmost between
		// -1.2 and 0.
		list.ClickedNextTexture(SelectPlayerItemList.runObject.MOVE_RIGHT);
		Assert.InRange(list.playerItemList[SelectPlayerItemList.currentLeftNumber - 1].transform.position.x, -1.2f, 0f);
	}

	[Fact]
	public void ClothesPickedForAGirlWearingNoneAreShown()
	{
		GameObject store = (GameObject)Object.Instantiate(Resources.Load("UI/UI_Store"));
		model_girl girl = store.transform.GetComponentsInChildren<model_girl>()[0];
		// -1 in slot 1 means the girl wears no clothes. readDressAndOn loads that before the pick.
		GameData.readGirlPlayerCurrentDress()[1] = -1;
		girl.readDressAndOn();
		girl.dressClothes(2);
		Assert.True(girl.objectClothes.active);
	}

	[Fact]
	public void AColourButtonTakesItsNormalColourBackWhenReleased()
	{
		GameObject g = new GameObject("bt");
		// The 40 by 16 pixel inset at the origin contains the touch at (5, 5).
		g.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 40, 16);
		MyButton bt = g.AddComponent<MyButton>();
		bt.button_actived_type = MyButton.ButtonActiveType.CHANGE_COLOR;
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.SetTouch(new Touch { position = new Vector2(5, 5), phase = phase });
			Engine.Step();
		}
		// A touch that begins and ends on the button clicks it, and the release must restore
		// normalColor.
		Assert.True(bt.isClicked);
		Assert.Equal((Color)bt.normalColor, g.guiTexture.color);
	}

	[Fact]
	public void TheGameOverOverlayOpensThePanelOfItsMode()
	{
		GameOver_UI ui = GameOverPrefab();
		// The last case has SINGLE_GAME_OVER mode but shouldShowGameOver set, and it expects the
		// all-game-over panel. QUICK_PLAYER gets its own end panel.
		var cases = new[] {
			Tuple.Create(GameOver_UI.ShowGameOverMode.GAME_PAUSE, GameRule.GameMode.GRAND_SLIM, false, (Component)ui.uiGamePause),
			Tuple.Create(GameOver_UI.ShowGameOverMode.SINGLE_GAME_OVER, GameRule.GameMode.GRAND_SLIM, false, (Component)ui.uiSingleGameOver),
			Tuple.Create(GameOver_UI.ShowGameOverMode.ALL_GAME_OVER, GameRule.GameMode.QUICK_PLAYER, true, (Component)ui.uiQuickPlayGameOver),
			Tuple.Create(GameOver_UI.ShowGameOverMode.ALL_GAME_OVER, GameRule.GameMode.WT_1000, true, (Component)ui.uiAllGameOver),
			Tuple.Create(GameOver_UI.ShowGameOverMode.SINGLE_GAME_OVER, GameRule.GameMode.GRAND_SLIM, true, (Component)ui.uiAllGameOver),
		};
		// Every case checks all four panels, expecting exactly the listed one to be active.
		Component[] panels = { ui.uiGamePause, ui.uiSingleGameOver, ui.uiQuickPlayGameOver, ui.uiAllGameOver };
		foreach (var c in cases)
		{
			GameOver_UI.currentGameOverMode = c.Item1;
			GameRule.currentGameMode = c.Item2;
			GameRule.shouldShowGameOver = c.Item3;
			ui.Show(null);
			foreach (Component panel in panels)
				Assert.True(panel.gameObject.active == (panel == c.Item4), c.Item1 + " " + c.Item2 + ": " + panel.name);
			// uiTheSamePart is shown exactly when the match is not over.
			Assert.Equal(!c.Item3, ui.uiTheSamePart.gameObject.active);
		}
	}

	[Fact]
	public void TheMenuOpensFirstWhatTheMatchAskedFor()
	{
		var cases = new[] {
			Tuple.Create(UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU, "UI_MainMenu"),
			Tuple.Create(UI_Control.loadFirstUI.FIRST_UI_QUICK_PLAY, "UI_QuickPlay"),
			Tuple.Create(UI_Control.loadFirstUI.FIRST_UI_WORLD_TOUR_CONTINUE_NEXT_MATCH, "TourInfo"),
		};
		foreach (var c in cases)
		{
			// Each case starts from fresh data, asks for one first screen, loads the menu scene
			// and gives it three steps.
			Kit.Fresh();
			UI_Control.loadMainFirstUI = c.Item1;
			Application.LoadLevel("main_start_UI");
			for (int i = 0; i < 3; i++) Engine.Step();
			Assert.NotNull(GameObject.Find(c.Item2));
			// The main menu exists only when it was asked for.
			Assert.Equal(c.Item2 == "UI_MainMenu", GameObject.Find("UI_MainMenu") != null);
			// Once used, the request goes back to FIRST_UI_MAIN_MENU.
			Assert.Equal(UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU, UI_Control.loadMainFirstUI);
		}
	}

	/// <summary>The match's end-of-game panels, as the host's table builds the prefab.</summary>
	static GameOver_UI GameOverPrefab()
	{
		return ((GameObject)Object.Instantiate(Resources.Load("UI/GameOver_UI"))).GetComponent<GameOver_UI>();
	}

	/// <summary>A tour match over in the given round, its end screen shown and Next pressed.</summary>
	static UI_Control.loadFirstUI EndTourMatch(GameRule.GameMode mode, int tour, int round, bool playerWon)
	{
		GameRule.currentGameMode = mode;
		// Both round counters take the round, so the same helper serves grand-slam and WT modes.
		GameRule.GSCurrentMatch = GameRule.WT1000CurrentMatch = round;
		GameRule.shouldShowGameOver = true;
		GameRule.lastWinner = playerWon ? GameRule.failPlayer.PLAYER : GameRule.failPlayer.AI_PLAYER;
		GameData.saveWorldTourMode(tour);
		// State 0 and champion -1 set a known start. Showing the end panel must already clear the
		// save slot to -1.
		GameData.saveWorldTourSaveState(tour, 0);
		GameData.readWorldTourWinChampion()[tour] = -1;
		AllGameOver end = GameOverPrefab().uiAllGameOver;
		end.Show();
		Assert.Equal(-1, GameData.readWorldTourSaveState(tour));
		end.btNext.isClicked = true;
		// One step lets the panel act on the click before the requested screen is read.
		Engine.Step();
		return UI_Control.loadMainFirstUI;
	}

	[Fact]
	public void AWonTourMatchGoesOnToTheNextRound()
	{
		// Winning round 1 moves the grand slam to round 2 and pays nothing yet. 100000 is the
		// total with no prize added, the base the other two cases add to.
		Assert.Equal(UI_Control.loadFirstUI.FIRST_UI_WORLD_TOUR_CONTINUE_NEXT_MATCH, EndTourMatch(GameRule.GameMode.GRAND_SLIM, 0, 1, true));
		Assert.Equal(2, GameRule.GSCurrentMatch);
		Assert.Equal(100000, GameData.readPlayerSumCoin());
		Assert.Equal(-1, GameData.readWorldTourWinChampion()[0]);
	}

	[Fact]
	public void AWonFinalMakesTheChampionAndPaysTheTitle()
	{
		// Winning WT round 4 ends the tour: the round counter moves to 5, tour 1's 320000 champion
		// prize is paid and the champion slot is set.
		Assert.Equal(UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU, EndTourMatch(GameRule.GameMode.WT_1000, 1, 4, true));
		Assert.Equal(5, GameRule.WT1000CurrentMatch);
		Assert.Equal(100000 + 320000, GameData.readPlayerSumCoin());
		Assert.NotEqual(-1, GameData.readWorldTourWinChampion()[1]);
	}

	[Fact]
	public void ALostTourMatchEndsTheTourAndPaysTheRoundReached()
	{
		// Losing round 2 of tour 0 ends the tour without moving the round. It pays 80000, the
		// value coinGSEightPlace takes for tour 0, and no title is set.
		Assert.Equal(UI_Control.loadFirstUI.FIRST_UI_MAIN_MENU, EndTourMatch(GameRule.GameMode.GRAND_SLIM, 0, 2, false));
		Assert.Equal(2, GameRule.GSCurrentMatch);
		Assert.Equal(100000 + 80000, GameData.readPlayerSumCoin());
		Assert.Equal(-1, GameData.readWorldTourWinChampion()[0]);
	}
}
