/*
 * Drives a touch tutorial as a step machine. StartCurrentStep records the step in the static
 * currentState and shows that step's prompt and finger hint. Update polls the first touch and the
 * "Play" button every frame, and once it sees the step's gesture it raises GameLogic's touch flags
 * and sets currentState to NULL so the step fires only once. Steps from the serve hit onward
 * freeze Time.timeScale while they wait, and passing them restores it. Finishing, or a game over,
 * ends training through DealWithTrainningOver, which relies on Show having stored the two
 * controllers.
 */
using UnityEngine;
using System.Collections;

public class Trainning_UI : MonoInstance<Trainning_UI>
{
	/// <summary>
	/// Each step's ordinal is also its index into words, so step2 shows words[1] and step7 shows
	/// words[6]; NULL matches no case in Update, so no input is acted on until StartCurrentStep
	/// picks a new step.
	/// </summary>
	public enum TranningStep
	{
		step1_ShowStopWords,
		step2_StopWalking,
		step3_Serve_ThrowTennis,
		step4_Serve_HitTennis,
		step5_MoveUp,
		step6_MoveDown,
		step7_Finish,
		NULL};

	private const int stepNumber = 7;
	public UI_Playing_Controller uiPlayCtrl;
	public UI_Tranning_Creator uiTranning;

	public GUITexture objectBackground;
	public GUIText showWords;
	public GameObject objectMoveDown;
	public GameObject objectFingerUp_serve;
	public GameObject objectFingerUp_Hit;
	public GameObject objectFingerDown;
	public GameObject objectMoveUp_serve;
	public GameObject objectMoveUp_hit;
	public GameObject objectTouch;	//The finger stop walking
    /// <summary>
    /// Loop bounds for the three sliding finger hints, filled in by Start; Update moves each hint a
    /// fixed amount per frame and snaps it back to its start once it passes its end.
    /// </summary>
    private Vector3 fingerUpServeStartPos = Vector3.zero;
    private Vector3 fingerUpServeEndPos = Vector3.zero;
    private Vector3 fingerUpHitStartPos = Vector3.zero;
    private Vector3 fingerUpHitEndPos = Vector3.zero;
    private Vector3 fingerDownStartPos = Vector3.zero;
    private Vector3 fingerDownEndPos = Vector3.zero;
	
	/// <summary>
	/// Index 0 is empty because step1 is the only step that shows no text.
	/// </summary>
	private string[] words = new string[]{
		string.Empty,
		"You can tap anywhere to stop camera move.",
		"Step 1 of Serve: Tap anywhere to toss the ball",
		"Step 2 of Serve: Flick towards the direction you want to hit the ball.",
		"Flick up to Flat Strike the ball.",
		"Flick down to Slice the ball.",
		"Tap anywhere to begin match."
	};

	/// <summary>
	/// Static, so its value is shared and outlives this component; Start replaces this initial
	/// value with step2 straight away.
	/// </summary>
	public static TranningStep currentState = TranningStep.step1_ShowStopWords;
	private Vector3 touchStartPosition = Vector3.zero;
	private Vector3 touchEndPosition = Vector3.zero;
	/// <summary>
	/// Cleared at the top of each input-handling step, so a release only counts in the frame it
	/// happens.
	/// </summary>
	private bool touchEnd = false;
	
	void Start()
	{
		// Step2 is a coroutine, so its prompt only appears 0.5 s later, while currentState is
		// already step2; Update does nothing in that state.
		StartCurrentStep(TranningStep.step2_StopWalking);
        fingerUpServeStartPos = objectFingerUp_serve.transform.position;
        fingerUpServeEndPos = fingerUpServeStartPos;
        // The serve hint moves x by -0.0025 per frame, so with an unrotated object it passes this
        // bound after 0.1 / 0.0025 = 40 frames and restarts.
        fingerUpServeEndPos.x -= 0.1f;

        fingerUpHitStartPos = objectFingerUp_Hit.transform.position;
        fingerUpHitEndPos = fingerUpHitStartPos;
        // At +0.004 per frame the hit hint crosses 0.15 on frame 38, because 0.15 / 0.004 = 37.5.
        fingerUpHitEndPos.x += 0.15f;

        fingerDownStartPos = objectFingerDown.transform.position;
        fingerDownEndPos = fingerDownStartPos;
        // At -0.004 per frame the down hint needs 63 frames to travel the 0.25 (62.5 rounded up).
        fingerDownEndPos.y -= 0.25f;
	}
	
	void Update()
	{
		// Checked before the step switch, so a game over ends training even while currentState is
		// NULL.
		if(GameControl.gameOver)
		{
			DealWithTrainningOver();	
		}
		#region Recorde the tap begin position
		// The start position is recorded in every state, so the swipe direction in steps 4 to 6
		// compares against the last touch that began.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{   
				touchStartPosition = Input.GetTouch(0).position;
			}
		}
		#endregion
		
		switch (currentState)
		{
		case TranningStep.step1_ShowStopWords:
			{
			}
			break;
		case TranningStep.step2_StopWalking:
			{
				
			}
			break;
		case TranningStep.step3_Serve_ThrowTennis:
			{
				touchEnd = false;

				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{   
						touchEndPosition = Input.GetTouch(0).position;
						touchEnd = true;
					}
				}
				// The Play button counts as a release with both positions at zero, so the swipe
				// difference is 0: it passes the "any release" steps and step 6, but fails the
				// upward tests of steps 4 and 5.
				if(Input.GetButtonUp("Play"))
				{
					touchEnd = true;
					
					touchStartPosition = Vector3.zero;
					touchEndPosition = Vector3.zero;
				}

				if(touchEnd)
				{
					// The tap is forwarded to GameLogic as a complete touch (begin and end), which
					// lets the game perform the toss.
					GameLogic.touchBegin = true;
					GameLogic.touchEnd = true;

					// Set to NULL before the 0.5 s coroutine so that more taps during the wait
					// cannot start a second transition.
					currentState = TranningStep.NULL;
					StartCoroutine(Step3ToStep4());		
				}
			}
			break;
		case TranningStep.step4_Serve_HitTennis:
			{

                // Per-frame movement rather than time-based movement, so the hint keeps sliding
                // while Time.timeScale is 0; Update still runs when time is frozen.
                objectFingerUp_serve.transform.Translate(-0.0025f, 0.004f, 0f);
                if (objectFingerUp_serve.transform.position.x < fingerUpServeEndPos.x)
                {
                    objectFingerUp_serve.transform.position = fingerUpServeStartPos;
                }
                touchEnd = false;
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{   
						touchEndPosition = Input.GetTouch(0).position;
						touchEnd = true;
					}
				}
				if(Input.GetButtonUp("Play"))
				{
                    touchEnd = true;

					touchStartPosition = Vector3.zero;
					touchEndPosition = Vector3.zero;
				}

				// Screen y grows upward, so this is an upward flick; for example, start (100,200)
				// and end (120,350) give 150 > 0, which passes.
				if(touchEnd && touchEndPosition.y - touchStartPosition.y > 0f)
				{
					GameLogic.touchBegin = true;
					GameLogic.touchEnd = true;

					currentState = TranningStep.NULL;
                    // Time must run again before the hit plays out, because Step3ToStep4 froze it.
                    Time.timeScale = GlobalDefine.timeScaleSpeed;
					HideChildren();
				}
			}
			break;
		case TranningStep.step5_MoveUp:
			{
				
                objectFingerUp_Hit.transform.Translate(0.004f, 0.004f, 0f);
                if (objectFingerUp_Hit.transform.position.x > fingerUpHitEndPos.x)
                {
                    objectFingerUp_Hit.transform.position = fingerUpHitStartPos;
                }
                touchEnd = false;
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{   
						touchEndPosition = Input.GetTouch(0).position;
						touchEnd = true;
					}
				}
				if(Input.GetButtonUp("Play"))
				{
					touchEnd = true;
				
					touchStartPosition = Vector3.zero;
					touchEndPosition = Vector3.zero;
				}
				
				if(touchEnd && touchEndPosition.y - touchStartPosition.y > 0f)
				{
					GameLogic.touchBegin = true;
					GameLogic.touchEnd = true;
					
					currentState = TranningStep.NULL;
                    Time.timeScale = GlobalDefine.timeScaleSpeed;
					HideChildren();
				}
			}
			break;
		case TranningStep.step6_MoveDown: 
			{
                objectFingerDown.transform.Translate(0f, -0.004f, 0f);
                if (objectFingerDown.transform.position.y < fingerDownEndPos.y)
                {
                    objectFingerDown.transform.position = fingerDownStartPos;
                }
                touchEnd = false;
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{   
						touchEndPosition = Input.GetTouch(0).position;
						touchEnd = true;
					}
				}
				if(Input.GetButtonUp("Play"))
				{
					touchEnd = true;
					
					touchStartPosition = Vector3.zero;
					touchEndPosition = Vector3.zero;
				}
				
				// Accepts a downward flick or no vertical movement, such as a plain tap;
				// fingerTouchTime and both positions are handed to GameLogic along with the flags.
				if(touchEnd && touchEndPosition.y - touchStartPosition.y <= 0f)
				{
					GameLogic.fingerTouchTime = 1f;
					GameLogic.touchMovedPosition = touchEndPosition;
					GameLogic.touchStartPosition = touchStartPosition;
					
					GameLogic.touchBegin = true;
					GameLogic.touchEnd = true;
					
					currentState = TranningStep.NULL;
                    Time.timeScale = GlobalDefine.timeScaleSpeed;
					HideChildren();
				}
			}
			break;
		case TranningStep.step7_Finish:
			{
				touchEnd = false;
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Ended)
					{   
						touchEndPosition = Input.GetTouch(0).position;
						touchEnd = true;
					}
				}
				if(Input.GetButtonUp("Play"))
				{
					touchEnd = true;
					
					touchStartPosition = Vector3.zero;
					touchEndPosition = Vector3.zero;
				}
				
				// Any release in the final step ends training.
				if(touchEnd)
				{
					DealWithTrainningOver();	
				}
			}
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// currentState is set before the step's setup runs, so Update handles the new step from the
	/// next frame on.
	/// </summary>
	public void StartCurrentStep(TranningStep currentStep)
	{
		currentState = currentStep;
		switch (currentStep)
		{
		case TranningStep.step1_ShowStopWords:
			{
				Step1();
				break;
			}
		case TranningStep.step2_StopWalking:
			{
				StartCoroutine(Step2());
				break;
			}
		case TranningStep.step3_Serve_ThrowTennis:
			{
				Step3();
				break;
			}
		case TranningStep.step4_Serve_HitTennis:
			{
				Step4();
				break;
			}	
		case TranningStep.step5_MoveUp:
			{
				Step5();
				break;
			}	
		case TranningStep.step6_MoveDown:
			{
				Step6();
				break;
			}	
		case TranningStep.step7_Finish:
			{
				Step7();
				break;
			}
		default:
			break;
		}
	}

	void Step1()
	{
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so this delay only finishes while Time.timeScale is
	/// above 0.
	/// </summary>
	IEnumerator Step2()
	{
		yield return new WaitForSeconds(0.5f);
		
		showWords.text = words[1];
		objectTouch.SetActiveRecursively(true);
		
		objectMoveUp_serve.SetActiveRecursively(false);
		objectMoveUp_hit.SetActiveRecursively(false);

		objectMoveDown.SetActiveRecursively(false);
		
		// AniInstance is assigned in Tranning_Ani.Awake; without one, the step shows without
		// animation.
		if(Tranning_Ani.AniInstance)
		{
			Tranning_Ani.AniInstance.PlayAnimation(Tranning_Ani.TranningAni.FingerTouch);
			Tranning_Ani.AniInstance.PlayAnimation(Tranning_Ani.TranningAni.FingerRingAni);
		}
	}
	
	void Step3()
	{
		// The text object is switched back on here because HideChildren, run after the previous
		// step, deactivated it.
		showWords.gameObject.active = true;
		
		showWords.text = words[2];
		objectTouch.SetActiveRecursively(true);
		
		objectMoveUp_serve.SetActiveRecursively(false);
		objectMoveUp_hit.SetActiveRecursively(false);

		objectMoveDown.SetActiveRecursively(false);
		
		if(Tranning_Ani.AniInstance)
		{
			Tranning_Ani.AniInstance.PlayAnimation(Tranning_Ani.TranningAni.FingerTouch);
			Tranning_Ani.AniInstance.PlayAnimation(Tranning_Ani.TranningAni.FingerRingAni);
		}
	}
	
	void Step4()
	{
		showWords.gameObject.active = true;
		
		showWords.text = words[3];
		objectTouch.SetActiveRecursively(false);
		
		objectMoveUp_serve.SetActiveRecursively(true);
		objectMoveUp_hit.SetActiveRecursively(false);
		objectMoveDown.SetActiveRecursively(false);
	}
	
	void Step5()
	{
		showWords.gameObject.active = true;
		
		showWords.text = words[4];
		objectTouch.SetActiveRecursively(false);
		
		objectMoveUp_serve.SetActiveRecursively(false);
		objectMoveUp_hit.SetActiveRecursively(true);
		objectMoveDown.SetActiveRecursively(false);
        // Gameplay is frozen while the player reads the prompt; the frame-based hint motion and
        // input checks in Update continue.
        Time.timeScale = 0f;
	}
	
	void Step6()
	{
		showWords.gameObject.active = true;
		
		showWords.text = words[5];
		objectTouch.SetActiveRecursively(false);
		
		objectMoveUp_serve.SetActiveRecursively(false);
		objectMoveUp_hit.SetActiveRecursively(false);
		objectMoveDown.SetActiveRecursively(true);
        Time.timeScale = 0f;
	}
	
	void Step7()
	{
		showWords.gameObject.active = true;

		showWords.text = words[6];
		objectTouch.SetActiveRecursively(false);
		
		objectMoveUp_serve.SetActiveRecursively(false);
		objectMoveUp_hit.SetActiveRecursively(false);
		
		objectMoveDown.SetActiveRecursively(false);
        Time.timeScale = 0f;
	}
	
	/// <summary>
	/// The 0.5 s wait runs on scaled time, so time is frozen only after the step4 hint is already
	/// showing.
	/// </summary>
	IEnumerator Step3ToStep4()
	{
		yield return new WaitForSeconds(0.5f);
		
		StartCurrentStep(TranningStep.step4_Serve_HitTennis);
        Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Stopping coroutines prevents a pending Step2 or Step3ToStep4 from bringing a step back after
	/// training has been stopped.
	/// </summary>
	public void StopLastStep()
	{
		gameObject.SetActiveRecursively(false);
		
		Show(uiPlayCtrl, uiTranning);
		
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Deactivates everything, then reactivates the root so that Update keeps running for the next
	/// step and only the background stays visible.
	/// </summary>
	public void HideChildren()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		objectBackground.gameObject.active = true;
	}
	
	/// <summary>
	/// The stored controllers are what Hide and DealWithTrainningOver use later, so Show must run
	/// before either of them.
	/// </summary>
	public void Show(UI_Playing_Controller uiPlayCtrl1, UI_Tranning_Creator uiTranning1)
	{	
		uiPlayCtrl = uiPlayCtrl1;
		uiTranning = uiTranning1;
		
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		objectBackground.gameObject.active = true;	
		showWords.gameObject.active = true;
	}
	
	public void Hide()
	{
		uiTranning.Hide();
	}
	
	/// <summary>
	/// Coroutines are stopped first so that a pending Step3ToStep4 cannot freeze time again after
	/// the speed is restored. The previous mode is then restored and the match is reset to the
	/// serve, before control goes back to the playing UI.
	/// </summary>
	public void DealWithTrainningOver()
	{
		//Set back the Time scale
		StopAllCoroutines();
        Time.timeScale = GlobalDefine.timeScaleSpeed;
		
		GameData.saveHasTrainning(true);
		
		GameRule.SaveGameMode(GameRule.lastGameMode);
		GameControl.InitGameParameter();
		GameState.SetGameState(GameState.gameState.GAME_BEGIN_SERVE);
		Hide();
		uiPlayCtrl.uiPlaying.Show(uiPlayCtrl);
	}
}
