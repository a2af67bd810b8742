/*
 * Runs the coin toss that picks the first server and then hands off to the match. LetCoinRotate
 * picks and saves the server and starts a spinning vertical arc that Update animates. When the arc
 * ends, the coin snaps to the winner's face, WaitForRun starts a short sideways slide, and when
 * that ends StartGame shows the serve marker and loads the hard court scene. Both phases share
 * runtime and turnTime as their clock and duration, and Stop resets everything to rest.
 */
using UnityEngine;
using System.Collections;

public class CoinRotate : MonoBehaviour {

    public UI_Control uiCtrl;
    public UI_ServeReady uiServeReady;

    public GameObject objectServe;

    private Vector3 conPosition = Vector3.zero;
    private float rotateSpeed = 2000;
    private float rotateAcc = 100;

    private bool isRotation;

    private float turnTime;
    private float runtime;
    private float velocity;

    private bool runLeftOrRight;

    private float g = 29.8f;
    private float force = 1000f;
    private float ySpeed;

    private Vector3 servePositionYou = new Vector3(0.09f, 0.36f, 6.0f);
    private Vector3 servePositionNot = new Vector3(0.715f, 0.36f, 6.0f);

    /// <summary>
    /// 1 when the player serves first, -1 otherwise, as GetWhoServe returns; it picks the final
    /// face, the slide direction and the serve marker position.
    /// </summary>
    private int isYouWin = -1;

    Vector3 youWin = new Vector3(0, 0, 180);
    Vector3 AIWin = new Vector3(180, 0, 180);

    void Start()
    {
        conPosition = gameObject.transform.position;
    }


    void Update()
    {
        if (isRotation)
        {
            if (runtime < turnTime)
            {
                runtime += Time.deltaTime;
               
                    transform.Rotate(rotateSpeed * Time.deltaTime, 0, 0);
                    rotateSpeed -= rotateAcc * Time.deltaTime;
             

                // Height follows y0 + v·t − g·t²/2, so the coin rises, peaks at t = v/g and is
                // back at the Start position's height when t = 2v/g.
                gameObject.transform.position = new Vector3(

                                            conPosition.x,
                                            conPosition.y + ySpeed * runtime - g * Mathf.Pow(runtime, 2) / 2,
                                            conPosition.z
                                            );

                // The slide phase reuses runtime and turnTime, so both are cleared here; with
                // turnTime at 0 the slide block stays idle until WaitForRun sets it.
                if (runtime >= turnTime)
                {
                    runtime = 0;
                    turnTime = 0f;
                    // If the player wins, the coin shows face (0,0,180) and slides toward −x at 11
                    // units/s; otherwise it shows (180,0,180) and slides toward +x.
                    if (isYouWin > 0)
                    {
                        transform.eulerAngles = youWin;
                        velocity = -11f;
                    }
                    else
                    {
                        transform.eulerAngles = AIWin;
                        velocity = 11f;
                    }
                    StartCoroutine(WaitForRun(0.4f));
                    isRotation = false;
                }
            }
        }

        if (runLeftOrRight)
        {
            // The slide lasts 0.4 s, so the coin moves about 4.4 world units along x.
            if (runtime < turnTime)
            {
                runtime += Time.deltaTime;
                transform.Translate(
                                 velocity * Time.deltaTime,
                                 0, 0,
                                Space.World
                                 );
                if (runtime >= turnTime)
                {
                    runtime = 0;
                    turnTime = 0f;

                    runLeftOrRight = false;

                    StartCoroutine(StartGame(1.2f));

                }
            }

        }
    }

    IEnumerator StartGame(float waitTime)
    {
        yield return new WaitForSeconds(0.1f);
       

        ShowServe();
        yield return new WaitForSeconds(waitTime);
        uiCtrl.uiGameLoading.Show();
        uiServeReady.Hide();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Marks the current tour's save state as -1 before the scene change;
        // UI_Loading.SaveCurrentMatchInfo turns -1 into 0 when the app pauses.
        GameData.saveWorldTourSaveState(GameData.readWorldTourMode(), -1);

        AndroidUnityInteract.hideFeatureView();
        GameControl.LoadCurrentApplication(UI_Loading.LoadScene.hardcourt);
     
     
    }

    IEnumerator WaitForRun(float time)
    {
        yield return new WaitForSeconds(time);
        runtime = 0f;
        turnTime = 0.4f;
        runLeftOrRight = true;
    }

    private void ShowServe()
    {
        objectServe.active = true;
        if (isYouWin > 0)
        {
            objectServe.transform.position = servePositionYou;
        }
        else
        {
            objectServe.transform.position = servePositionNot;
        }
    }

    public void LetCoinRotate()
    {
       Time.timeScale = GlobalDefine.timeScaleSpeed;
        // Launch speed and flight time come from the same product, so turnTime = 2·ySpeed/g. With
        // a fixed timestep of 0.02 s, ySpeed is 20, turnTime is about 1.34 s and the peak is about
        // 6.7 units up.
        ySpeed = force * Time.fixedDeltaTime;

        turnTime = Mathf.Abs(2 * force * Time.fixedDeltaTime / g);

        runtime = 0f;

        isYouWin = GetWhoServe();
        GameData.saveFirstServePlayer(isYouWin);

        isRotation = true;
    }

    public int GetWhoServe()
    {
        Random.seed = (int)System.DateTime.Now.Ticks;
        float ran = Random.Range(0f, 1f);

        // Values below 0.5 give the player the serve (1), and the rest give it to the other side
        // (-1).
        if (ran < 0.5)
        {
            return 1;
        }
        else
        {
            return -1;
        }

    }

    public void Stop()
    {
        // Cancels a pending slide or scene load.
        StopAllCoroutines();
        rotateSpeed = 2000f;
        // A negative turnTime keeps runtime < turnTime false, so neither Update phase advances
        // until LetCoinRotate runs again.
        turnTime = -1.0f;
        runtime = 0;
        isRotation = false;
        runLeftOrRight = false;
        transform.position = conPosition;
        transform.eulerAngles = youWin;

    }

  


}
