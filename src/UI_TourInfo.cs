using UnityEngine;

/// <summary>
/// Tournament draw screen (the object "TourInfo"): draws the opponents, shows the bracket, and
/// leads on to the coin toss, back to the tournament choice, or to the coin shop.
/// </summary>
public class UI_TourInfo : MonoBehaviour {

	public UI_WorldTour uiWorldTour;
	public UI_ProcessShow uiProcessShow;
	public UI_ServeReady uiServeReady;
	public UI_BuyCoin_Creator uiBuyCoin;
	public UI_Control uiCtrl;

	public MyButton btNext;
	public MyButton btBack;
	public MyButton btBuyCoin;

	public GUIText coin;
	public GUIText tourName;
	public GUIText opponentName;

	/// <summary>
	/// Set from outside when the balance changes; the label is redrawn once and the flag cleared.
	/// </summary>
	public static bool coinChange = false;

	/// <summary>
	/// The draw: 16 pairs for 32 players. [0,0] is the player and [0,1] the next opponent; each
	/// new round pairs the winners of rows 2k and 2k+1 in row k.
	/// </summary>
	public static int[,] playerVsAI = new int[16, 2];

	/// <summary>
	/// Event and round the draw was made for: showing again keeps it, a round won advances it.
	/// </summary>
	static int drawTour = -1;
	static int drawRound = -1;

	bool inputEnable = false;

	/// <summary>
	/// Set when input comes back on, so the Escape that returned here is not read again this frame.
	/// </summary>
	bool skipFrame = false;

	void Update()
	{
		if(coinChange)
		{
			addCoins();
			coinChange = false;
		}

		if(!inputEnable)
		{
			return;
		}
		if(skipFrame)
		{
			skipFrame = false;
			return;
		}

		if(btNext.isClicked)
		{
			btNext.isClicked = false;
			Hide();
			// A match saved with Save & Quit (state 1) resumes at its score in GameControl; the coin
			// toss screen would clear that save, so it is skipped.
			if(GameData.readWorldTourSaveState(GameData.readWorldTourMode()) == 1)
			{
				uiCtrl.uiGameLoading.Show();
				GameControl.LoadCurrentApplication(UI_Loading.LoadScene.hardcourt);
			}
			else
			{
				uiServeReady.Show();
			}
			return;
		}
		if(btBack.isClicked || Input.GetKeyDown(KeyCode.Escape))
		{
			btBack.isClicked = false;
			Hide();
			uiWorldTour.uiChooseSet.Show();
			return;
		}
		if(btBuyCoin.isClicked)
		{
			btBuyCoin.isClicked = false;
			Hide();
			// The shop's Back comes here again through its UI_TOUR_INFO case.
			uiBuyCoin.Show(UI_buyCoin.WhichCall.UI_TOUR_INFO);
		}
	}

	/// <summary>
	/// Shows the balance. BillingManager also sends this to the object "TourInfo" after a purchase.
	/// </summary>
	private void addCoins()
	{
		coin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
	}

	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		// A tour left between matches (state 0) or with Save & Quit (state 1) brings back its round
		// and its draw, also after a restart.
		if(GameData.readWorldTourSaveState(GameData.readWorldTourMode()) >= 0)
		{
			RestoreDraw(GameData.readWorldTourMode());
		}
		// ProcessShow also clamps the round counters that MakeDraw reads.
		uiProcessShow.Show();

		MakeDraw();

		int tour = GameData.readWorldTourMode();
		tourName.text = GameRule.WorldTourNameFirstPart[tour] + " " + GameRule.WorldTourNameSecondPart[tour];
		if(GameData.readIsBoyPlaying())
		{
			opponentName.text = AIPlayerInfo.AI_Man_Name[playerVsAI[0, 1]];
		}
		else
		{
			opponentName.text = AIPlayerInfo.AI_Girl_Name[playerVsAI[0, 1]];
		}
		addCoins();

		SetButtonEnable(true);
	}

	public void Hide()
	{
		SetButtonEnable(false);
		uiProcessShow.gameObject.SetActiveRecursively(false);
		gameObject.SetActiveRecursively(false);
	}

	public void SetButtonEnable(bool enable)
	{
		if(enable)
		{
			inputEnable = true;
			skipFrame = true;
			btNext.button_state = MyButton.ButtonState.NORMAL;
			btBack.button_state = MyButton.ButtonState.NORMAL;
			btBuyCoin.button_state = MyButton.ButtonState.NORMAL;
		}
		else
		{
			inputEnable = false;
			btNext.button_state = MyButton.ButtonState.DISABLE;
			btBack.button_state = MyButton.ButtonState.DISABLE;
			btBuyCoin.button_state = MyButton.ButtonState.DISABLE;
		}
	}

	/// <summary>
	/// Round on the grand-slam scale: 0 is the round of 32, 4 the final. WT_1000 starts at 1, the
	/// round of 16.
	/// </summary>
	static int CurrentRound()
	{
		if(GameRule.currentGameMode == GameRule.GameMode.WT_1000)
		{
			return GameRule.WT1000CurrentMatch;
		}
		return GameRule.GSCurrentMatch;
	}

	/// <summary>
	/// Draws a new event, or brings the kept draw up to the current round, and saves the next
	/// opponent, whom the coin toss and the match read back with readCurrentAINumber.
	/// </summary>
	static void MakeDraw()
	{
		int tour = GameData.readWorldTourMode();
		int round = CurrentRound();
		int player = GameData.readChooseWhichPlayer();

		if(tour != drawTour || round < drawRound || playerVsAI[0, 0] != player)
		{
			NewDraw(player);
			drawTour = tour;
			drawRound = round;
		}
		while(drawRound < round)
		{
			NextRound(16 >> drawRound);
			drawRound++;
		}

		GameData.saveCurrentAIDressNumber(playerVsAI[0, 1]);
	}

	/// <summary>
	/// The draw and round saved with the tour's match: column 0 from slots 0..15, column 1 from 16..31.
	/// </summary>
	static void RestoreDraw(int tour)
	{
		for(int i = 0; i < 16; i++)
		{
			playerVsAI[i, 0] = GameData.worldTourSaveAIPLayers[tour, i];
			playerVsAI[i, 1] = GameData.worldTourSaveAIPLayers[tour, i + 16];
		}
		if(GameRule.WorldTourMode[tour])
		{
			GameRule.WT1000CurrentMatch = GameData.readWorldTourSaveCurrentMatchNumber(tour);
		}
		else
		{
			GameRule.GSCurrentMatch = GameData.readWorldTourSaveCurrentMatchNumber(tour);
		}
		drawTour = tour;
		drawRound = CurrentRound();
	}

	/// <summary>
	/// The player in [0,0] and the 31 other characters shuffled into the remaining places.
	/// </summary>
	static void NewDraw(int player)
	{
		int[] others = new int[GlobalDefine.AI_NUMBER - 1];
		int count = 0;
		for(int i = 0; i < GlobalDefine.AI_NUMBER; i++)
		{
			if(i != player)
			{
				others[count] = i;
				count++;
			}
		}

		Random.seed = (int)System.DateTime.Now.Ticks;
		for(int i = count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int temp = others[i];
			others[i] = others[j];
			others[j] = temp;
		}

		playerVsAI[0, 0] = player;
		for(int i = 0; i < count; i++)
		{
			playerVsAI[(i + 1) / 2, (i + 1) % 2] = others[i];
		}
	}

	/// <summary>
	/// After a round of `pairs` matches: the player won row 0, every other row has a random
	/// winner, and row k of the next round holds the winners of rows 2k and 2k+1. Row k is read
	/// before it is written, so this works in place.
	/// </summary>
	static void NextRound(int pairs)
	{
		for(int k = 0; k < pairs / 2; k++)
		{
			int first = playerVsAI[0, 0];
			if(k > 0)
			{
				first = playerVsAI[2 * k, Random.Range(0, 2)];
			}
			int second = playerVsAI[2 * k + 1, Random.Range(0, 2)];
			playerVsAI[k, 0] = first;
			playerVsAI[k, 1] = second;
		}
	}
}
