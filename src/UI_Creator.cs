/*
 * Creates UI prefabs on demand from Resources paths through UICreator, then forwards Show and Hide
 * to the created screen. Each creator tests the target screen's static instance for null, creates
 * the prefab under its own transform only if needed, and then calls that instance. This relies on
 * the new object setting its static when it is instantiated, as Playing_UI does in Awake. Show
 * clears willDestroy each time, and the destroy paths remove the prefab only when willDestroy is
 * true at that moment.
 */
using UnityEngine;

public class UI_GameOver_UI_Creator : MonoBehaviour
{
    public UI_Playing_Controller uiPlayingCtrl;
    public UICreator creator = new UICreator();

    public void Show(UI_Playing_Controller uiPlayCtrl)
    {
        gameObject.active = true;
        creator.willDestroy = false;
        // The instance must be registered while createUI runs, or the next line has nothing to
        // call.
        if (MonoInstance<GameOver_UI>.instance == null)
        {
            creator.createUI(this.transform, "UI/GameOver_UI");
        }


        MonoInstance<GameOver_UI>.instance.Show(uiPlayingCtrl);
    }

    public void DestroyObject()
    {
        if (creator.willDestroy)
        {
            creator.desdroyUI();
        }
        // The static is cleared even when nothing was destroyed, so the next Show creates a new
        // prefab.
        MonoInstance<GameOver_UI>.instance = null;
    }
}

public class UI_Playing_Creator : MonoBehaviour
{
    public UICreator creator = new UICreator();

    public void Show(UI_Playing_Controller uiPlayCtrl)
    {
        gameObject.active = true;
        creator.willDestroy = false;
        if (Playing_UI.uiPlayingInstance == null)
        {
            creator.createUI(this.transform, "UI/Playing_UI");
        }

        Playing_UI.uiPlayingInstance.Show(uiPlayCtrl);
    }

    public void Hide()
    {
        // Null-guarded because Hide can run before any Show or after DestroyObject.
        if (Playing_UI.uiPlayingInstance != null)
        {
            Playing_UI.uiPlayingInstance.Hide();
        }
    }

    public void DestroyObject()
    {
        if (creator.willDestroy)
        {
            creator.desdroyUI();
        }
        // Cleared in every case, so the next Show instantiates Playing_UI again.
        Playing_UI.uiPlayingInstance = null;
    }
}

public class UI_SetBuyCoin_Creator : MonoBehaviour
{
    public static UI_SetBuyCoin_Creator instance;
    public UnityEngine.GameObject objectBackground;

    public UICreator creator = new UICreator();

    public void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        creator.willDestroy = false;
        // GAME_STORE is set before anything is created; Playing_UI.OnApplicationPause tests for
        // this state and then leaves screens alone.
        GameState.SetGameState(GameState.gameState.GAME_STORE);

        if (UI_buyCoin.instance == null)
        {
            creator.createUI(this.transform, "UI/UI_BuyCoin");

            // The background is loaded once and reused until hide destroys it together with the
            // store UI.
            if(objectBackground == null){
                objectBackground = Instantiate(Resources.Load("UI/Background")) as GameObject;
            }
            objectBackground.SetActiveRecursively(true);
        }

        // Calls the store in its one-set-over mode with no callbacks or extra arguments.
        UI_buyCoin.instance.Show(UI_buyCoin.WhichCall.UI_ONE_SET_OVER, null, null, null, null, null);
    }

    public void hide()
    {
        // Restores whatever state was recorded as the last one before GAME_STORE was set.
        GameState.SetGameState(GameState.lastGameState);
        if (creator.willDestroy)
        {
            creator.desdroyUI();
            objectBackground.SetActiveRecursively(false);
            Destroy(objectBackground);
            objectBackground = null;
        }


        // After the store closes, control returns to the game-over screen if a playing controller
        // exists.
        if (UI_Playing_Controller.instance != null)
		{
			UI_Playing_Controller.instance.ShowGameOver();
		}
    }

    /// <summary>
    /// Reports this creator's own active flag, which Show never changes, not whether the store
    /// screen is visible.
    /// </summary>
    public bool isShowing()
    {
        return gameObject.active;
    }

    /// <summary>
    /// Each of these three is a no-op until the store UI has been created.
    /// </summary>
    public void SetButtonEnable(bool enable)
    {
        if (UI_buyCoin.instance != null) UI_buyCoin.instance.SetButtonEnable(enable);
    }

    public void enableButtons()
    {
        if (UI_buyCoin.instance != null) UI_buyCoin.instance.SetButtonEnable(true);
    }

    public void disableButtons()
    {
        if (UI_buyCoin.instance != null) UI_buyCoin.instance.SetButtonEnable(false);
    }

}

public class UI_Tranning_Creator : MonoBehaviour
{
    public UICreator creator = new UICreator();

    public void Show(UI_Playing_Controller uiPlayCtrl)
    {
        gameObject.active = true;
        creator.willDestroy = false;
        if (Trainning_UI.instance == null)
        {
            creator.createUI(this.transform, "UI/Trainning_UI");
        }

        Trainning_UI.instance.Show(uiPlayCtrl, this);
    }

    /// <summary>
    /// Only destroys the prefab; it never deactivates it.
    /// </summary>
    public void Hide()
    {
        if (creator.willDestroy)
        {
            creator.desdroyUI();
        }
    }

    public bool isShowing()
    {
        return gameObject.active;
    }

    //stop last time showing
    public void StopLastStep()
    {
        if (Trainning_UI.instance == null)
        {
            creator.createUI(this.transform, "UI/Trainning_UI");
        }

        Trainning_UI.instance.StopLastStep();
    }

    //show the current step
    public void StartCurrentStep(Trainning_UI.TranningStep currentStep)
    {
        if (Trainning_UI.instance == null)
        {
            creator.createUI(this.transform, "UI/Trainning_UI");
        }

        Trainning_UI.instance.StartCurrentStep(currentStep);
    }

}
