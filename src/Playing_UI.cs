/*
 * Runs the in-match HUD: the scoreboard, the centre banner, hit-timing and topspin markers, the
 * serve-speed and break-point banners, and the spoken score calls. Awake publishes the instance in
 * uiPlayingInstance so the creator classes can reach it, and Start caches the pause rect and the
 * sibling UI_Animation_Controller, so the Show methods must not run before Start. Each transient
 * Show method enables its textures with alpha set to 0, asks the animation controller to play the
 * matching clip, and starts a hide coroutine that waits for that clip's length. The pause button,
 * Escape or an application pause saves data, sets timeScale to 0, opens the pause screen through
 * uiPlayingCtrl and hides this HUD.
 */
using UnityEngine;
using System.Collections;

public class Playing_UI : MonoInstance<Playing_UI>
{
    /// <summary>
    /// ShowHitOccasion reads the static hit_occasion, not a parameter, so callers must set that
    /// field first; each value turns on one of the early, good or late textures.
    /// </summary>
    public enum HitOccasion
    {
        EARLY,
        GOOD,
        LATE
    }

    /// <summary>
    /// ShowBreakPoint maps each value to exactly one banner text.
    /// </summary>
    public enum break_point
    {
        ONE_BREAK_POINT,
        TWO_BREAK_POINT,
        ONE_SET_POINT,
        TWO_SET_POINT,
        ONE_MATCH_POINT,
        TWO_MATCH_POINT
    }

    /// <summary>
    /// ShowMiddle takes one of these values and sets the banner text, the voice clip or both; NULL
    /// and any value without a case leave the previous text in place.
    /// </summary>
    public enum middleGUITextState
    {
        NULL,
        ACE,
        DOUBLE,
        FAULT,
        DEUCE,
        SCORES,
        OUT,
        ADVANTAGE,
        SET,
        TIEBREAK
    }

    /// <summary>
    /// Static and assigned in Start, so it always points at the controller on the latest Playing_UI
    /// to run Start.
    /// </summary>
    public static UI_Animation_Controller uiAnimaitionController;
    static public Playing_UI.HitOccasion hit_occasion = Playing_UI.HitOccasion.EARLY;
    /// <summary>
    /// Only SCORES and ADVANTAGE are ever stored here, and the shown code never resets it to NULL.
    /// </summary>
    public static Playing_UI.middleGUITextState middle_GUI_state = Playing_UI.middleGUITextState.NULL;
    public static bool middleStateChanged = false;
    public static float middleStateShowTime = 0.5f;

    public MyButton btPause;

    public GUITexture late;
    public GUITexture good;
    public GUITexture early;
    public GUITexture BigScoreBackGround;
    public GUITexture SpeedUI;
    public GUITexture ServeUI;
    public GUITexture BreakPointTexture;
    public GUITexture Topspin;

    public GUIText playerWinBigInningNum;
    public GUIText playerWinSmallInningNum;
    public GUIText playerScores;

    public GUIText AIWinBigInningNum;
    public GUIText AIWinSmallInningNum;
    public GUIText AIScores;
    public GUIText tennisSpeed;
    public GUIText BreakPoint;
    public GUIText BigScoresShow;
    public GUIText AIName;

    public UI_Playing_Controller uiPlayingCtrl;

    /// <summary>
    /// Static copy of the pause texture's screen rectangle, captured once in Start.
    /// </summary>
    public static Rect rectPause;
    public GUITexture guiPause;

    /// <summary>
    /// GUITexture positions use viewport coordinates (0 to 1) with z as draw order; the player's
    /// serve row (y 0.959) sits just above the AI's (y 0.910).
    /// </summary>
    static Vector3 PlayerServeGUIplace = new Vector3(0.020f, 0.959f, 10);
    static Vector3 AIServeGUIplace = new Vector3(0.020f, 0.910f, 10);

    /// <summary>
    /// The creator classes test this for null to decide whether to instantiate the prefab, and set
    /// it back to null when they destroy the UI.
    /// </summary>
    public static Playing_UI uiPlayingInstance = null;

    void Awake()
    {
        uiPlayingInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        rectPause = guiPause.GetScreenRect();
        // The string overload of GetComponent plus the as-cast gives null if the component is
        // missing, and then every later Play call throws.
        uiAnimaitionController = GetComponent("UI_Animation_Controller") as UI_Animation_Controller;

        // Transient feedback starts hidden; the score texts and the serve marker keep their prefab
        // state until Show refreshes them.
        late.enabled = false;
        good.enabled = false;
        early.enabled = false;
        Topspin.enabled = false;
        SpeedUI.enabled = false;
        BreakPointTexture.enabled = false;
        tennisSpeed.enabled = false;
        BreakPoint.enabled = false;
        BigScoreBackGround.enabled = false;
        BigScoresShow.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The click flag is cleared here so the next frame does not pause again. timeScale 0 also
        // freezes every WaitForSeconds, and StopAllCoroutines then drops the pending hide and
        // voice coroutines, which is why Show hides all transient elements again.
        if (btPause.isClicked || Input.GetKeyDown(KeyCode.Escape))
        {
            GameData.Save();
            GameState.SetGameState(GameState.gameState.GAME_PAUSE);
            btPause.isClicked = false;
            Time.timeScale = 0;
            GameOver_UI.currentGameOverMode = GameOver_UI.ShowGameOverMode.GAME_PAUSE;
            uiPlayingCtrl.ShowGameOver();
            Hide();

            AudioController.instance.StopAllSounds();

            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Show passes true and Hide passes false, so the pause button is only clickable while the HUD
    /// is visible.
    /// </summary>
    void SetButtonEnable(bool enable)
    {
        if (enable)
        {
            btPause.button_state = MyButton.ButtonState.NORMAL;
        }
        else
        {
            btPause.button_state = MyButton.ButtonState.DISABLE;
        }
    }

    /// <summary>
    /// The stored controller is the one the pause paths call ShowGameOver on, so a pause before the
    /// first Show has no controller to call.
    /// </summary>
    public void Show(UI_Playing_Controller uiPlayingCtrl1)
    {
        uiPlayingCtrl = uiPlayingCtrl1;

        // Reactivating the hierarchy runs before the element resets, because elements left enabled
        // by a pause mid-display would otherwise show again.
        gameObject.SetActiveRecursively(true);
        SetButtonEnable(true);

        late.enabled = false;
        good.enabled = false;
        early.enabled = false;
        Topspin.enabled = false;
        tennisSpeed.enabled = false;
        SpeedUI.enabled = false;
        BreakPointTexture.enabled = false;
        BreakPoint.enabled = false;
        BigScoreBackGround.enabled = false;
        BigScoresShow.enabled = false;

        // The scoreboard and serve marker are refreshed from GameInning and GameRule on every
        // Show, so they match the score after a resume.
        ShowVSscores();
        ChangeServeGUIPlace();
    }

    public void Hide()
    {
        // Deactivating the GameObject also stops coroutines running on this component.
        gameObject.SetActiveRecursively(false);
        SetButtonEnable(false);
    }

    /// <summary>
    /// Unity calls this on both pause and resume with pauseStatus, and both are handled the same
    /// way. Data is saved even in the store state, but then the game state and screens are left
    /// alone.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        GameData.Save();
        if (GameState.currentGameState == GameState.gameState.GAME_STORE)
        {
            return;
        }
        GameState.SetGameState(GameState.gameState.GAME_PAUSE);
        btPause.isClicked = false;
        Time.timeScale = 0;
        GameOver_UI.currentGameOverMode = GameOver_UI.ShowGameOverMode.GAME_PAUSE;
        uiPlayingCtrl.ShowGameOver();
        Hide();
    }

    public void ShowMiddle(Playing_UI.middleGUITextState currentState)
    {
        // Stopping the pending hide first gives a new banner its full display time instead of
        // being cut off by the previous banner's timer.
        StopCoroutine("StopShowMiddle");
        BigScoreBackGround.enabled = true;
        BigScoresShow.enabled = false;
        // Because other states leave the stored value as it is, once SCORES or ADVANTAGE has been
        // shown, every later banner's timer also refreshes the scoreboard.
        if ((currentState == middleGUITextState.SCORES) || (currentState == middleGUITextState.ADVANTAGE))
        {
            middle_GUI_state = currentState;

        }
        // Alpha starts at 0 so the background animation fades the banner in rather than popping
        // it.
        Color colorTemp = BigScoreBackGround.color;
        colorTemp.a = 0f;
        BigScoreBackGround.color = colorTemp;
        switch (currentState)
        {
            case middleGUITextState.DEUCE:
                BigScoresShow.text = "Deuce";
                AudioController.instance.PlaySound(AudioName.Deuce);
                break;
            case middleGUITextState.DOUBLE:
                BigScoresShow.text = "Double Fault";
                AudioController.instance.PlaySound(AudioName.Double);
                break;
            case middleGUITextState.FAULT:
                BigScoresShow.text = "Fault";
                AudioController.instance.PlaySound(AudioName.Fault);
                break;
            case middleGUITextState.SCORES:
                // In normal game scoring the raw point counts index GameInning.scroresString and a
                // voice call is played. Otherwise raw counts are shown, e.g. 5 and 3 give "5 - 3",
                // with no voice.
                if (GameRule.isSetDetermineVictory == false)
                {
                    BigScoresShow.text = GameInning.scroresString[GameInning.player_scores].ToString() + " - " + GameInning.scroresString[GameInning.AI_player_scores].ToString();
                    PlayScoresVoice();
                }
                else
                {
                    BigScoresShow.text = GameInning.player_scores.ToString() + " - " + GameInning.AI_player_scores.ToString();
                }
                break;
            case middleGUITextState.OUT:
                BigScoresShow.text = "Out";
                break;
            case middleGUITextState.ADVANTAGE:
                bool serverHasAdvantage = false;

                // A count of 4 means that side holds advantage. serverHasAdvantage records whether
                // the advantage belongs to the current server, choosing the follow-up call.
                if (GameInning.player_scores == 4)
                {
                    BigScoresShow.text = "AD-40";
                    if (GameRule.serve_player == GameRule.servePlayer.PLAYER)
                    {
                        serverHasAdvantage = true;
                    }
                }
                else if (GameInning.AI_player_scores == 4)
                {
                    BigScoresShow.text = "40-AD";
                    if (GameRule.serve_player == GameRule.servePlayer.AI_PLAYER)
                    {
                        serverHasAdvantage = true;
                    }
                }
                else
                {
                    // Neither side at 4: the generic text is used, and serverHasAdvantage stays
                    // false, so the Receiver clip follows.
                    BigScoresShow.text = "Advantage";
                }
                AudioController.instance.PlaySound(AudioName.Advatange);
                // The follow-up clip comes one second after the Advantage clip. This coroutine is
                // started without a name, so StopCoroutine("StopShowMiddle") does not cancel it.
                StartCoroutine(SecondAdvantageVoice(1f, serverHasAdvantage));
                break;
            case middleGUITextState.ACE:
                BigScoresShow.text = "ACE";
                break;
            case middleGUITextState.SET:
                // Number of the set now being played: sets won by both sides plus one, e.g. 1 and
                // 1 gives "SET 3".
                BigScoresShow.text = "SET " + (GameInning.AIPlayerWinBigInningNum + GameInning.PlayerWinBigInningNum + 1).ToString();
                break;
            case middleGUITextState.TIEBREAK:
                BigScoresShow.text = "Tie Break";
                break;
            default:
                break;
        }
        uiAnimaitionController.Play(UI_Animation_Controller.animationObject.BigScoresBackground_front);

        // The string form is needed so the StopCoroutine("StopShowMiddle") above can cancel this
        // timer; the wait equals the background clip's length read by the controller.
        StartCoroutine("StopShowMiddle", uiAnimaitionController.middleShowTime);
    }

    IEnumerator SecondAdvantageVoice(float waitTime, bool isServe)
    {
        yield return new WaitForSeconds(waitTime);
        if (isServe)
        {
            AudioController.instance.PlaySound(AudioName.Server);
        }
        else
        {
            AudioController.instance.PlaySound(AudioName.Receiver);
        }
    }

    IEnumerator StopShowMiddle(float time)
    {
        // The state is read before the wait, so this run keeps the value it started with.
        middleGUITextState currentStateTemp = middle_GUI_state;

        yield return new WaitForSeconds(time);
        switch (currentStateTemp)
        {
            case Playing_UI.middleGUITextState.SCORES:
            case Playing_UI.middleGUITextState.ADVANTAGE:
                ShowVSscores();
                break;
        }
        BigScoreBackGround.enabled = false;
        BigScoresShow.enabled = false;
    }

    /// <summary>
    /// Only topspin has a visual. Passing false just hides Topspin and restarts the hide timer, so
    /// a pending hide is replaced.
    /// </summary>
    public void ShowBackspinOrTopspin(bool isTopspin)
    {
        StopCoroutine("StopShowBackspin");
        Topspin.enabled = false;
        if (isTopspin == true)
        {
            Topspin.enabled = true;
            Color colorTemp = Topspin.color;
            colorTemp.a = 0f;
            Topspin.color = colorTemp;

            uiAnimaitionController.Play(UI_Animation_Controller.animationObject.Topspin_show);
        }
        StartCoroutine("StopShowBackspin", uiAnimaitionController.topspinShowTime);
    }

    IEnumerator StopShowBackspin(float time)
    {
        yield return new WaitForSeconds(time);

        Topspin.enabled = false;
    }

    /// <summary>
    /// The AI name comes from the man or girl table, indexed by the saved current-AI number. The
    /// point texts follow the same two formats as the SCORES banner in ShowMiddle.
    /// </summary>
    public void ShowVSscores()
    {
        if (GameData.readIsBoyPlaying())
        {
            AIName.text = AIPlayerInfo.AI_Man_Name[GameData.readCurrentAINumber()];
        }
        else
        {
            AIName.text = AIPlayerInfo.AI_Girl_Name[GameData.readCurrentAINumber()];
        }

        playerWinBigInningNum.text = GameInning.PlayerWinBigInningNum.ToString();
        playerWinSmallInningNum.text = GameInning.PlayerWinSmallInningNum.ToString();
        AIWinBigInningNum.text = GameInning.AIPlayerWinBigInningNum.ToString();
        AIWinSmallInningNum.text = GameInning.AIPlayerWinSmallInningNum.ToString();

        if (GameRule.isSetDetermineVictory == false)
        {
            playerScores.text = GameInning.scroresString[GameInning.player_scores].ToString();
            AIScores.text = GameInning.scroresString[GameInning.AI_player_scores].ToString();
        }
        else
        {
            playerScores.text = GameInning.player_scores.ToString();
            AIScores.text = GameInning.AI_player_scores.ToString();
        }
    }

    /// <summary>
    /// Speed and break point share one slot, so each hides the other. No hide timer is started
    /// here; the text stays until the other banner, Show or Start hides it.
    /// </summary>
    public void ShowTennisSpeed()
    {
        tennisSpeed.enabled = true;
        SpeedUI.enabled = true;

        BreakPointTexture.enabled = false;
        BreakPoint.enabled = false;

        // "F1" gives one decimal place, e.g. 152.37 becomes "152.4km/h".
        tennisSpeed.text = TennisScript.currentTennisSpeed.ToString("F1") + "km/h";

        uiAnimaitionController.Play(UI_Animation_Controller.animationObject.SpeedUI_font);
    }

    public void ShowBreakPoint(Playing_UI.break_point textBreakPoint)
    {
        tennisSpeed.enabled = false;
        SpeedUI.enabled = false;

        BreakPointTexture.enabled = true;
        BreakPoint.enabled = true;

        // 0 => break point, 1 => 2 break points, 2 => set point, 3 => 2 set points, 4 => match point, 5 => 2 match points
        switch (textBreakPoint)
        {
            case Playing_UI.break_point.ONE_BREAK_POINT:
                BreakPoint.text = "break point";
                break;
            case Playing_UI.break_point.TWO_BREAK_POINT:
                BreakPoint.text = "2 break points";
                break;
            case Playing_UI.break_point.ONE_SET_POINT:
                BreakPoint.text = "set point";
                break;
            case Playing_UI.break_point.TWO_SET_POINT:
                BreakPoint.text = "2 set points";
                break;
            case Playing_UI.break_point.ONE_MATCH_POINT:
                BreakPoint.text = "match point";
                break;
            case Playing_UI.break_point.TWO_MATCH_POINT:
                BreakPoint.text = "2 match points";
                break;
        }

        uiAnimaitionController.Play(UI_Animation_Controller.animationObject.BreakPoint_font);
    }

    /// <summary>
    /// Clearing all three first means a new call while one marker is still visible leaves only the
    /// new one showing.
    /// </summary>
    public void ShowHitOccasion()
    {
        StopCoroutine("StopHitOccasion");

        early.enabled = false;
        good.enabled = false;
        late.enabled = false;

        switch (hit_occasion)
        {
            case HitOccasion.EARLY:
                early.enabled = true;
                // colorTemp is declared in this first case, and the later cases reuse it because
                // the switch shares one scope, so this case must stay first for the code to
                // compile.
                Color colorTemp = early.color;
                colorTemp.a = 0f;
                early.color = colorTemp;
                uiAnimaitionController.Play(UI_Animation_Controller.animationObject.Hit_early_front);
                break;
            case HitOccasion.GOOD:
                good.enabled = true;
                colorTemp = good.color;
                colorTemp.a = 0f;
                good.color = colorTemp;
                uiAnimaitionController.Play(UI_Animation_Controller.animationObject.Hit_good_front);
                break;
            case HitOccasion.LATE:
                late.enabled = true;
                colorTemp = late.color;
                colorTemp.a = 0f;
                late.color = colorTemp;
                uiAnimaitionController.Play(UI_Animation_Controller.animationObject.Hit_late_front);
                break;
        }

        // Started by name so the StopCoroutine call at the top can restart the timer, which lasts
        // hitOccasionTime seconds.
        StartCoroutine("StopHitOccasion", uiAnimaitionController.hitOccasionTime);
    }

    IEnumerator StopHitOccasion(float time)
    {
        yield return new WaitForSeconds(time);

        early.enabled = false;
        good.enabled = false;
        late.enabled = false;
    }

    public void ChangeServeGUIPlace()
    {
        // A serve_player value without a case leaves the marker where it was.
        switch (GameRule.serve_player)
        {
            case GameRule.servePlayer.PLAYER:
                ServeUI.transform.position = PlayerServeGUIplace;
                break;
            case GameRule.servePlayer.AI_PLAYER:
                ServeUI.transform.position = AIServeGUIplace;
                break;
        }
    }

    /// <summary>
    /// The first number spoken is the player's score and the second is
    /// the AI's. Only counts 0 to 3 have clips; any other value skips the first call and uses a
    /// delay of 0.
    /// </summary>
    public void PlayScoresVoice()
    {
        int playerPoints = GameInning.player_scores;
        int AIPoints = GameInning.AI_player_scores;

        float delayTime = 0f;
        // On a tie, the shared count is spoken, then the float overload plays the All clip, e.g.
        // 30-30 gives Scores30 and then All one second later. Otherwise the AI's count follows,
        // e.g. 15-40 gives Scores15 and then Scores40.
        if (GameInning.player_scores == GameInning.AI_player_scores)
        {
            switch (playerPoints)
            {
                case 0:
                    AudioController.instance.PlaySound(AudioName.Scores0);
                    // The 0 clip gets a shorter gap (0.8 s) than the 15, 30 and 40 clips (1 s).
                    delayTime = 0.8f;
                    break;
                case 1:
                    AudioController.instance.PlaySound(AudioName.Scores15);
                    delayTime = 1f;
                    break;
                case 2:
                    AudioController.instance.PlaySound(AudioName.Scores30);
                    delayTime = 1f;
                    break;
                case 3:
                    AudioController.instance.PlaySound(AudioName.Scores40);
                    delayTime = 1f;
                    break;
            }
            StartCoroutine(SecondVoice(delayTime));
        }
        else
        {
            switch (playerPoints)
            {
                case 0:
                    AudioController.instance.PlaySound(AudioName.Scores0);
                    delayTime = 0.8f;
                    break;
                case 1:
                    AudioController.instance.PlaySound(AudioName.Scores15);
                    delayTime = 1f;
                    break;
                case 2:
                    AudioController.instance.PlaySound(AudioName.Scores30);
                    delayTime = 1f;
                    break;
                case 3:
                    AudioController.instance.PlaySound(AudioName.Scores40);
                    delayTime = 1f;
                    break;
            }
            StartCoroutine(SecondVoice(AIPoints, delayTime));
        }
    }


    /// <summary>
    /// The call picks between the two SecondVoice overloads by argument count. This one speaks the
    /// AI's count, and a count outside 0 to 3 plays nothing.
    /// </summary>
    IEnumerator SecondVoice(int AIPoints, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        switch (AIPoints)
        {
            case 0:
                AudioController.instance.PlaySound(AudioName.Scores0);
                break;
            case 1:
                AudioController.instance.PlaySound(AudioName.Scores15);
                break;
            case 2:
                AudioController.instance.PlaySound(AudioName.Scores30);
                break;
            case 3:
                AudioController.instance.PlaySound(AudioName.Scores40);
                break;
        }
    }

    /// <summary>
    /// The tied-score follow-up plays the All clip whatever the count.
    /// </summary>
    IEnumerator SecondVoice(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        AudioController.instance.PlaySound(AudioName.All);
    }
}
