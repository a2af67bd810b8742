/*
 * Coin store panel, kept as a single instance through its base class. Show records which screen
 * opened it and the screens it may return to. Update handles the purchase, back and video ad
 * buttons and refreshes the coin total when the static coinChange flag is raised. Hide sends
 * control back to the recorded caller. Prices and coin amounts come from BillingManager by index,
 * so the six buy buttons and their labels line up with its first six goods.
 */
using UnityEngine;

public class UI_buyCoin : MonoInstance<UI_buyCoin> {

    public MyButton[] btBuys;
    public GUIText[] moneys;
    public GUIText[] coins;
    public GUITexture[] AdFrees;
    public MyButton btBack;
    public GUIText SumCoin;

    public UI_Store_Creator uiStore;
    public UI_TourInfo uiTourInfo;
    public UI_Select_Player_Creator uiSelectPlayer;
    public UI_SelectGround uiSelectGround;
    public UI_Set_Creator uiChooseSet;

    /// <summary>
    /// Identifies the screen that opened the store; Hide uses it to decide which screen to show
    /// again.
    /// </summary>
    public enum WhichCall
    {
        UI_STORE,
        UI_QUICKPLAY_SELECT_PLAYER,
        UI_QUICKPALY_SELECT_SET,
        UI_TOUR_INFO,
        UI_WORLD_TOUR_SET_CHOOSE,
        MONEY_IS_NOT_ENOUGH,
        UI_ONE_SET_OVER
    };


    private WhichCall whichCall;

    private bool inputEnable;

    public GameObject ObjectButton;

    public MyButton btMovie;

    public GUITexture guiMovie;

    public Texture[] MovieTextures;

    /// <summary>
    /// realtimeSinceStartup ignores Time.timeScale, so checks stay one second apart even when the
    /// game speed changes.
    /// </summary>
    private float LastUpdateTime;

    private float TimeUpdate = 1f;

    private void Start()
    {
        // Each of these arrays needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            moneys[i].text = "$" + BillingManager.GOODS_PRICE[i] + " USD";
            coins[i].text = GameRule.GetCoinString(BillingManager.COINS_ADD[i]) + " bucks";
        }

        // Once ad-free has been bought, the ad-free badges are hidden.
        if (AndroidUnityInteract.getAdFree())
        {
            for (int i = 0; i < AdFrees.Length; i++)
            {
                AdFrees[i].enabled = false;
            }
        }

        SumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());

    }

    /// <summary>
    /// Set from outside to make Update refresh the total and the ad-free badges on the next frame.
    /// </summary>
    public static bool coinChange = false;

    private void addCoins()
    {
        SumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
    }

    private void Update()
    {
        // Polls ad readiness at most once per second while the video button group is active.
        if (ObjectButton.active)
        {
            if (Time.realtimeSinceStartup - LastUpdateTime >= TimeUpdate)
            {
                LastUpdateTime = Time.realtimeSinceStartup;

                UpdateMovieState();
             }
         }

     

        if (btMovie.isClicked)
        {
            btMovie.isClicked = false;

            AndroidUnityInteract.PlayUnityAds();

        }

        if (inputEnable)
        {
            // At most one purchase per frame: the loop stops at the first clicked button, and its
            // index is the goods index passed to billing.
            for (int i = 0; i < 6; i++)
            {
                if (btBuys[i].isClicked)
                {
                    btBuys[i].isClicked = false;

                    BillingManager.instance.callBilling(i);
                    break;
                }
            }

            if (btBack.isClicked || Input.GetKeyDown(KeyCode.Escape))
            {
                btBack.isClicked = false;
                Hide();
            }
        }

        // Also hides the feature view once the player owns ad-free.
        if (coinChange)
        {
            SumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
            coinChange = false;
            if (AndroidUnityInteract.getAdFree())
            {
                for (int i = 0; i < AdFrees.Length; i++)
                {
                    AdFrees[i].enabled = false;
                }

                AndroidUnityInteract.hideFeatureView();
              
            }
        }
    }

    public void Show(WhichCall currentCall, UI_Store_Creator uiStore1, UI_TourInfo uiTourInfo1, UI_Select_Player_Creator uiSelectPlayer1, UI_SelectGround uiSelectGround1, UI_Set_Creator uiChooseSet1)
    {
        this.whichCall = currentCall;
        this.uiStore = uiStore1;
        this.uiTourInfo = uiTourInfo1;
        this.uiSelectPlayer = uiSelectPlayer1;
        this.uiSelectGround = uiSelectGround1;
        this.uiChooseSet = uiChooseSet1;

        this.gameObject.SetActiveRecursively(true);
        SetButtonEnable(true);

        if (AndroidUnityInteract.CanShowAdsVersion())
        {
        }
        else
        {
            // In a build that cannot show ads, the video button group is switched off, which also
            // stops the readiness polling in Update.
            ObjectButton.SetActiveRecursively(false);
          
        }
    }

    public void Hide()
    {
        SetButtonEnable(false);
        this.gameObject.SetActiveRecursively(false);

        // The first five cases reopen their caller and hide the UI_BuyCoin_Creator on the parent.
        // UI_ONE_SET_OVER instead shows the game over screen when a playing controller exists and
        // hides UI_SetBuyCoin_Creator. MONEY_IS_NOT_ENOUGH falls to default, so nothing is
        // reopened or hidden.
        switch (whichCall)
        {
            case WhichCall.UI_STORE:
                uiStore.Show(uiStore.whichCall);
                (this.gameObject.transform.parent.gameObject.GetComponent("UI_BuyCoin_Creator") as UI_BuyCoin_Creator).hide();
                break;
            case WhichCall.UI_QUICKPLAY_SELECT_PLAYER:
                uiSelectPlayer.Show();
                (this.gameObject.transform.parent.gameObject.GetComponent("UI_BuyCoin_Creator") as UI_BuyCoin_Creator).hide();
                break;
            case WhichCall.UI_QUICKPALY_SELECT_SET:
                uiSelectGround.Show();
                (this.gameObject.transform.parent.gameObject.GetComponent("UI_BuyCoin_Creator") as UI_BuyCoin_Creator).hide();
                break;
            case WhichCall.UI_TOUR_INFO:
                uiTourInfo.Show();
                (this.gameObject.transform.parent.gameObject.GetComponent("UI_BuyCoin_Creator") as UI_BuyCoin_Creator).hide();
                break;
            case WhichCall.UI_WORLD_TOUR_SET_CHOOSE:
                uiChooseSet.Show();
                // That set screen's buttons are re-enabled here as well.
                uiChooseSet.SetButtonEnable(true);
                (this.gameObject.transform.parent.gameObject.GetComponent("UI_BuyCoin_Creator") as UI_BuyCoin_Creator).hide();
                break;
            case WhichCall.UI_ONE_SET_OVER:
                if (UI_Playing_Controller.instance != null)
                {
                    GameOver_UI.currentGameOverMode = GameOver_UI.ShowGameOverMode.SINGLE_GAME_OVER;
                    UI_Playing_Controller.instance.ShowGameOver();

                }
                (this.gameObject.transform.parent.gameObject.GetComponent("UI_SetBuyCoin_Creator") as UI_SetBuyCoin_Creator).hide();
                break;
            default:
                break;
        }
    }

    public void SetButtonEnable(bool enable)
    {
        if (enable)
        {
            // Enabling refreshes the coin total and rechecks ad readiness, so the panel shows
            // current values when it opens.
            SumCoin.text = GameRule.GetCoinString(GameData.readPlayerSumCoin());
            for (int i = 0; i < 6; i++)
            {
                btBuys[i].button_state = MyButton.ButtonState.NORMAL;
            }
            inputEnable = true;
            btBack.button_state = MyButton.ButtonState.NORMAL;

            UpdateMovieState();

        }
        else
        {
            inputEnable = false;

            for (int i = 0; i < 6; i++)
            {
                btBuys[i].button_state = MyButton.ButtonState.DISABLE;
            }
            btBack.button_state = MyButton.ButtonState.DISABLE;

            // The video button is disabled too, since Update checks it regardless of inputEnable.
            btMovie.button_state = MyButton.ButtonState.DISABLE;
        }
    }

    private void UpdateMovieState()
    {
        // MovieTextures[0] marks a ready ad and enables the button; [1] marks an ad that is not
        // ready and disables it.
        if (AndroidUnityInteract.IsUnityAdsReady())
        {
            guiMovie.texture = MovieTextures[0];
            btMovie.button_state = MyButton.ButtonState.NORMAL;
        }
        else
        {
            guiMovie.texture = MovieTextures[1];
            btMovie.button_state = MyButton.ButtonState.DISABLE;
        }

    }
}
