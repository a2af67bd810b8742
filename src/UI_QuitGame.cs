/*
 * Quit confirmation dialog over the main menu. show disables the menu's buttons and picks one of
 * two layouts depending on whether the small full-screen ad is ready. Update then keeps the layout
 * in step with whether that ad is showing and handles the three buttons. No or Escape closes the
 * dialog and re-enables the menu.
 */
using UnityEngine;

public class UI_QuitGame : MonoBehaviour {

    public UI_MainMenu uiMainMenu;

    public GameObject title;

    public MyButton btMoreGame;
    public MyButton btYes;
    public MyButton btNo;

    private bool showNormal;

    private void Start()
    {
        GlobalDefine.Init();
    }

    /// <summary>
    /// Base positions; ShowNormal(false) uses them unchanged, beside the ad.
    /// </summary>
    private Vector3 btMoreGamePos = new Vector3(0.410f, 0.05f, 24.0f);
    private Vector3 btYesPos = new Vector3(0.15f, 0.05f, 24.0f);
    private Vector3 btNoPos = new Vector3(0.67f, 0.05f, 24.0f);
    private Vector3 titlePos =new Vector3(0.17f, 0.82f, 25.0f);

    /// <summary>
    /// Offsets for the layout without an ad: Yes moves from y 0.05 to 0.35 and the title from 0.82
    /// to 0.62.
    /// </summary>
    private Vector3 titleAdd = new Vector3(0,-0.2f,0);
    private Vector3 buttonAdd = new Vector3(0f, 0.3f, 0);

    private void Update()
    {
        // showNormal records the current layout, so ShowNormal runs only when the ad's visibility
        // changes, not on every frame.
        if (AndroidUnityInteract.isFullScreenSmallShowing())
        {
            if (showNormal)
            {
                ShowNormal(false);
            }
        }
        else
        {
            if (!showNormal)
                ShowNormal(true);
        }

     
     



        if (btMoreGame.isClicked)
        {
            // Each flag is cleared as it is read, so one click acts once.
            btMoreGame.isClicked = false;
            AndroidUnityInteract.showMoreGames();
        }

        if (btYes.isClicked)
        {
            btYes.isClicked = false;
            Application.Quit();
        }

        if (btNo.isClicked || Input.GetKeyDown(KeyCode.Escape))
        {
            btNo.isClicked = false;
           hide();
            uiMainMenu.SetButtonEnable(true);
        }
    }

    public void ShowNormal(bool normal)
    {
        showNormal = normal;
        if (normal)
        {
            btMoreGame.transform.position = btMoreGamePos + buttonAdd;
            btYes.transform.position = btYesPos + buttonAdd;
            btNo.transform.position = btNoPos + buttonAdd;

            title.transform.position = titlePos + titleAdd;
        }
        else
        {
            btMoreGame.transform.position = btMoreGamePos;
            btYes.transform.position = btYesPos;
            btNo.transform.position = btNoPos;

            title.transform.position = titlePos;

            // Requests the small exit ad each time this layout is applied.
            AndroidUnityInteract.showFullScreenSmallExit();
        }
    }

    public void show()
    {
        uiMainMenu.SetButtonEnable(false);
        this.gameObject.SetActiveRecursively(true);

        Debug.Log(AndroidUnityInteract.isFullScreenSmallReady().ToString());
        if (AndroidUnityInteract.isFullScreenSmallReady())
        {
            ShowNormal(false);
        }
        else
        {
            ShowNormal(true);
        }

        SetButtonEnable(true);
    }

    public void SetButtonEnable(bool enable)
    {
        if (enable)
        {
            btYes.button_state = MyButton.ButtonState.NORMAL;
            btNo.button_state = MyButton.ButtonState.NORMAL;
            btMoreGame.button_state = MyButton.ButtonState.NORMAL;
        }
        else
        {
            btYes.button_state = MyButton.ButtonState.DISABLE;
            btNo.button_state = MyButton.ButtonState.DISABLE;
            btMoreGame.button_state = MyButton.ButtonState.DISABLE;
        }
    }

    public void hide()
    {
        this.gameObject.SetActiveRecursively(false);
        // The ad is hidden together with the dialog.
        AndroidUnityInteract.hideFullScreenSmall();
    }
}
