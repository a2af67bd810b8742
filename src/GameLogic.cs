/*
 * Runs a tennis rally frame by frame. It turns touch or "Play" button input into static flags,
 * then steps the shared TennisState machine through positioning, serving and hitting for both the
 * human player and the AI. Update writes touchBegin, touchEnd and swipe positions. Its state
 * switch consumes those flags and starts coroutines that wait for animation or flight time and
 * then push the ball's rigidbody with a single one-frame force. The hit paths turn racket results
 * into a force, steer it toward a target and cap its speed or height. They then pass the resulting
 * vector to the other side's movement code, so the receiver runs to its predicted hitting spot.
 */
using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour {
    /// <summary>
    /// Summary of one swipe, filled at hit time from touchStartPosition, touchMovedPosition and
    /// fingerTouchTime. The vertical direction is kept only in fingerTouchUp, because direction.y
    /// is mirrored to be non-negative.
    /// </summary>
    public struct fingerPara
    {
		public Vector3 direction;
		public float actualLength;
		public float touchTime;
        public bool fingerTouchUp;
        public float speed;
        /// <summary>
        /// Example: start (100,200), end (130,160) gives direction (30,-40), so fingerTouchUp is
        /// false and direction becomes (30,40) with magnitude 50. If GetDPI returned 100,
        /// actualLength is 0.5, and with touchTime 0.25 the speed is 2.
        /// </summary>
        public void SetFingerPara(Vector3 fingerStart, Vector3 fingerEnd, float fingerTouchTime)
        {
            direction = fingerEnd - fingerStart;
            touchTime = fingerTouchTime;
            // A downward swipe is recorded in the flag and then folded upward, so angle code that
            // reads direction always sees y >= 0.
            if (direction.y < 0)
            {
                fingerTouchUp = false;
                direction.y = -direction.y;
            }
            else
            {
                fingerTouchUp = true;
            }
            // The pixel length is divided by GlobalDefine.GetDPI(), so the thresholds used later
            // (such as 0.1 in Player_startHitTennis) do not depend on raw pixel counts.
            actualLength = direction.magnitude / GlobalDefine.GetDPI();

            // Both guards keep the division from using a near-zero time. A tap or a swipe shorter
            // than 0.01 gets speed 0.
            if (actualLength < 0.01f || touchTime < 0.01f)
            {
                speed = 0;
            }
            else
            {
                speed = actualLength / touchTime;
            }
        }
    }
    /// <summary>
    /// Touch phase of the first finger, as written by Update.
    /// </summary>
    public enum fingerState {
        FINGER_STATE_NULL,
        FINGER_STATE_START,
        FINGER_STATE_MOVE,
        FINGER_STATE_ENDED,
    }

    const float serveAngle = 0f;
    // Use this for initialization
	void Start () {
        // Clears swipe data so a SetFingerPara call before any touch yields a zero-length swipe
        // rather than stale values.
        touchStartPosition = Vector3.zero;
        touchMovedPosition = Vector3.zero;
        fingerTouchTime = 0;
	}
    /// <summary>
    /// Used only in training mode to advance tutorial steps when a new point is set up.
    /// </summary>
    public UI_Tranning_Creator uiTrainning;

    // Update is called once per frame
    void Update()
    {
        // Input is read only while the game is neither paused nor waiting to serve, and after
        // inputEnable has been set at the end of LetAIAndPlayerGoToTherePlace. Movement and the
        // state switch below still run every frame.
        if ((GameState.currentGameState != GameState.gameState.GAME_PAUSE) && inputEnable && (GameState.currentGameState != GameState.gameState.GAME_WAITING_SERVE))
        {
            // Only the first touch is considered; extra fingers are ignored.
            if (Input.touchCount > 0)
            {
                Touch touch1 = Input.GetTouch(0);
                if (touch1.phase == TouchPhase.Moved)
                {
                    {
                        // Time is accumulated only on frames where the finger moved, so stationary
                        // frames between moves do not count toward fingerTouchTime.
                        touchMovedPosition = touch1.position;
                        fingerTouchTime += Time.deltaTime;
                    }
                }
                else if (touch1.phase == TouchPhase.Began)
                {
                   
                    // touchBegin is a one-shot flag. The state switch clears it when it starts a
                    // serve or readies a hit.
                    touchBegin = true;
                    fingerTouchTime = 0f;
                    currentFingerState = fingerState.FINGER_STATE_START;
                    // The START state is overwritten at once, so after this frame a fresh touch
                    // reads as MOVE.
                    currentFingerState = fingerState.FINGER_STATE_MOVE;
                    touchStartPosition = touch1.position;
                    touchMovedPosition = touch1.position;
                    // While the player is about to serve, a touch that starts inside the pause
                    // button rectangle does not count as a serve tap.
                    if ((TennisState.currentState == TennisState.state.TENNIS_STATE_PLAYER_HAS_NOT_SERVE) && Playing_UI.rectPause.Contains(touchStartPosition))
                    {
                        touchBegin = false;
                    }
                }
                else if (touch1.phase == TouchPhase.Ended)
                {
                    // On release the timing call is made and touchEnd is raised. The
                    // AIPLAYER_HAS_SERVE case accepts touchEnd as well as touchBegin.
                    PhysicsCalculate.SetPlayerBestHitTimeRadio();
                    currentFingerState = fingerState.FINGER_STATE_ENDED;
                    touchEnd = true;
                }
            }
            else if(Input.GetButtonUp("Play"))
            {
                touchBegin = true;
                touchEnd = true;
                fingerTouchTime = 0f;
                PhysicsCalculate.SetPlayerBestHitTimeRadio();
            }

        }
        // Both movers advance every frame, even while paused or with input disabled.
        PlayerMove.MoveUpdate();
        AIPlayerMove.MoveUpdate();
        // Several cases start a coroutine and change state in the same frame. That keeps the case
        // from firing again on the next frame.
        switch (TennisState.currentState)
        {
            case TennisState.state.TENNIS_STATE_GAME_OVER:
                // Pending serve, hit and wait coroutines are cancelled. State is set to NULL so
                // this case runs only once.
                StopAllCoroutines();
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_NULL);
                break;
            case TennisState.state.TENNIS_STATE_GO_TO_YOUR_POSITION:
                // No state change is needed here: StartCoroutine runs the coroutine up to its
                // first yield at once, and it sets the state to NULL before yielding.
                StartCoroutine(LetAIAndPlayerGoToTherePlace());
                break;
            case TennisState.state.TENNIS_STATE_PLAYER_HAS_NOT_SERVE:
                // The first tap after positioning starts the serve with the IDLE sub-state.
                if (touchBegin)
                {
                    TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_IDLE);
                    TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_IS_SERVING);
                    touchBegin = false;
                }
                break;
            case TennisState.state.TENNIS_STATE_PLAYER_IS_SERVING:
                switch (TennisState.serve_state)
                {
                    case TennisState.playerServeState.SERVE_STATE_IDLE:
                        // The coroutine sets the serve sub-state to NULL before its first yield,
                        // so this IDLE branch runs once. KEEPTHROWPOSE follows 0.54 s later.
                        GameControl.Tennis.rigidbody.velocity = Vector3.zero;
                        PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_THROWTENNIS);
                        StartCoroutine(Player_startThrowTennis(0.54f));
                        break;
                    case TennisState.playerServeState.SERVE_STATE_KEEPTHROWPOSE:
                        // The second tap hits the tossed ball. Player_startHitTennis sets the
                        // sub-state to NULL synchronously, and the next line overwrites it with
                        // FINISH_SERVE.
                        if (touchBegin)
                        {
                            StartCoroutine(Player_startHitTennis(Time.fixedDeltaTime));
                            TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_FINISH_SERVE);
                            touchBegin = false;
                        }
                        break;
                }
                break;
            case TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE:
                // While the AI serve is in flight, any touch event readies the player's hit.
                if (touchBegin || touchEnd)
                {
                    TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE);
                    touchBegin = false;
                    touchEnd = false;
                }

                // If the ball has crossed middleMiddle and gone beyond the player's target by more
                // than hitLength, the LATE notice is shown and the hit is readied anyway. Example:
                // target z 10 and hitLength 0.7 trigger this once ball z exceeds 10.7.
                if (GameControl.Tennis.transform.position.z > TennisSpace.middleMiddle.z)
                {
                    if (GameControl.Tennis.transform.position.z > PlayerMove.PlayerRunToDestination.z + hitLength)
                    {
                        Playing_UI.hit_occasion = Playing_UI.HitOccasion.LATE;
                        if (Playing_UI.uiPlayingInstance)
                        {
                            Playing_UI.uiPlayingInstance.ShowHitOccasion();
                        }
                        TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE);
                    }
                }
                break;
            case TennisState.state.TENNIS_STATE_IS_RUNNING_TO_ME:
                // Same as the AI-serve case, but only touchBegin readies the hit.
                if (touchBegin)
                {
                    TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE);
                    touchBegin = false;
                }
                if (GameControl.Tennis.transform.position.z > TennisSpace.middleMiddle.z)
                {
                    if (GameControl.Tennis.transform.position.z > PlayerMove.PlayerRunToDestination.z + hitLength)
                    {
                        Playing_UI.hit_occasion = Playing_UI.HitOccasion.LATE;
                        if (Playing_UI.uiPlayingInstance)
                        {
                            Playing_UI.uiPlayingInstance.ShowHitOccasion();
                        }
                        TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE);
                    }
                }
                break;
            case TennisState.state.TENNIS_STATE_PLAYER_READY_TO_HIT_TENNIE://玩家击球
                // canPlayerHitTennis is cleared when the hit coroutine has to wait for the ball.
                // That keeps this case from starting a second hit during the wait.
                if (canPlayerHitTennis)
                {
                    // Hit window along z is [target - hitLength + 0.4, target + hitLength - 0.2].
                    // With target z 10 and hitLength 0.7 it is [9.7, 10.5]. The player must also
                    // be within 0.5 of the target.
                    if (GameControl.Tennis.transform.position.z >= PlayerMove.PlayerRunToDestination.z - hitLength + 0.4f)
                    {
                        if (GameControl.Tennis.transform.position.z <= PlayerMove.PlayerRunToDestination.z + hitLength - 0.2f && !GameControl.gameOver)
                        {
                            if ((player.position - PlayerMove.PlayerRunToDestination).magnitude < 0.5f)
                            {
                                // The ball is let go only when all of these hold: it has not
                                // bounced on the player's side, its predicted landing is too far
                                // out, and the method is neither block nor volley.
                                if(!(GroundCollisionPlane001.CollisionPlayerSide == false && 
                                    TennisSpace.ifTennisLandTooOut(PhysicsCalculate.PredictTennisLandPosition(GameControl.Tennis.position, GameControl.Tennis.velocity))&&
                                    TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK &&
                                    TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY
                                    ))
                                {
                                    StartCoroutine(Player_JustGiveTheTennisForceLetItFly(Time.fixedDeltaTime));
                                }
                            }
                        }
                    }
                }
                break;
            case TennisState.state.TENNIS_STATE_AIPLAYER_HAS_NOT_SERVE:
                // The AI serve starts the moment this state is reached, with no input needed.
                TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_IDLE);
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_AIPLAYER_IS_SERVING);
                break;
            case TennisState.state.TENNIS_STATE_AIPLAYER_IS_SERVING:
                switch (TennisState.AI_serve_state)
                {
                    case TennisState.AIplayerServeState.AI_SERVE_STATE_IDLE:
                        // The sub-state is set to NULL so the toss animation starts once.
                        // AI_startThrowTennis sets KEEPTHROWPOSE after 0.7 s.
                        AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_THROWTENNIS);
                        TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_NULL);
                        StartCoroutine(AI_startThrowTennis(0.7f));
                        break;
                    case TennisState.AIplayerServeState.AI_SERVE_STATE_KEEPTHROWPOSE:
                        // The AI hits without waiting for input. FINISH_SERVE stops a repeat, and
                        // the ball is struck 0.3 s later.
                        AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_THROWTENNIS_TO_BEGINHIT);
                        TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_FINISH_SERVE);
                        StartCoroutine(AI_startHitTennis(0.3f,Time.fixedDeltaTime));
                        // A tap made during the AI serve is dropped, so it does not immediately
                        // ready the player's return.
                        touchBegin = false;
                        break;
                }
                break;
            // Both the player's serve and the player's rally shot lead to the AI hit check.
            case TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE:
            case TennisState.state.TENNIS_STATE_IS_RUNNING_TO_AI:
                if (canAIHitTennis)
                {
                    // AI window along z is [target - AI_hitLength, target + AI_hitLength - 0.5].
                    // With target z -10 and AI_hitLength 0.9 it is [-10.9, -9.6]. The AI must also
                    // be within 0.5 of its target.
                    if (GameControl.Tennis.transform.position.z <= AIPlayerMove.AIPlayerRunToDestination.z + AI_hitLength - 0.5f)
                    {
                        if (GameControl.Tennis.transform.position.z >= AIPlayerMove.AIPlayerRunToDestination.z - AI_hitLength && !GameControl.gameOver)
                        {
                            if ((AIplayer.position - AIPlayerMove.AIPlayerRunToDestination).magnitude < 0.5f)
                            {
                                // Mirrors the player's rule: an unbounced ball predicted too far
                                // out is left alone unless the AI is blocking or volleying.
                                if (!(GroundCollisionPlane001.CollisionAIPlayerSide == false &&
                                    TennisSpace.ifTennisLandTooOut(PhysicsCalculate.PredictTennisLandPosition(GameControl.Tennis.position, GameControl.Tennis.velocity))&&
                                    TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK &&
                                    TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY
                                    ))
                                {
                                    StartCoroutine(AI_DoHitTennisToPlayer(Time.fixedDeltaTime));
                                }
                            }
                        }
                    }
                }
                break;
        }
	}
    /// <summary>
    /// Sets up a point: optional tutorial step, state parked at NULL, ball hidden, both players
    /// placed for the current serve place, a short wait, then the serve state for whichever side
    /// serves. Places 1 and 2 make the AI serve; places 3 and 4 make the player serve.
    /// </summary>
    IEnumerator LetAIAndPlayerGoToTherePlace()
    {
        // The serve tutorial step is shown only until tranningNum reaches 1.
        if (GameRule.currentGameMode == GameRule.GameMode.TRANNING && GroundCollisionPlane001.tranningNum < 1)
        {
            uiTrainning.StopLastStep();
            uiTrainning.StartCurrentStep(Trainning_UI.TranningStep.step3_Serve_ThrowTennis);
        }

        // Set before the first yield so Update's GO_TO_YOUR_POSITION case does not start this
        // coroutine again on the next frame.
        TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_NULL);
        InitializeTennis();
        // Rotations are reset first so the serve-angle Rotate calls below do not add up across
        // points.
        player.transform.rotation = Quaternion.identity;
        AIplayer.transform.rotation = Quaternion.identity;
        // The physical ball is moved well away from the court while the held ball stands in for
        // it.
        GameControl.Tennis.transform.position = new Vector3(0, 10, 30);
        float playerWaitTime = 0.5f;
        float AIWaitTime = 0.7f;
        // If serve_place matches no case, nothing waits and the state stays NULL, but the camera
        // and input are still switched on below.
        switch (GameRule.serve_place)
        {
            case GameRule.servePlace.SERVE_PLACE_1_RIGHT:
                player.transform.position = TennisSpace.PlayerServePosition1;
                AIplayer.transform.position = TennisSpace.AIPlayerServePosition1;
                // The AI is turned about the world up axis by AIPlayerMove.serveAngle, measured
                // from the identity rotation set above.
                AIplayer.transform.Rotate(0, AIPlayerMove.serveAngle, 0, Space.World);
                PlayerAnimationController.StopAllPlayerAnimation();
                AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FORM_IDLE_TO_SERVEIDLE);
                yield return new WaitForSeconds(AIWaitTime);
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_AIPLAYER_HAS_NOT_SERVE);
                GameControl.SetTennisIsRunningToPlayer();
                break;
            case GameRule.servePlace.SERVE_PLACE_2_LEFT:
                player.transform.position = TennisSpace.PlayerServePosition2;
                AIplayer.transform.position = TennisSpace.AIPlayerServePosition2;
                AIplayer.transform.Rotate(0, AIPlayerMove.serveAngle, 0, Space.World);
                PlayerAnimationController.StopAllPlayerAnimation();
                AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FORM_IDLE_TO_SERVEIDLE);
                yield return new WaitForSeconds(AIWaitTime);
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_AIPLAYER_HAS_NOT_SERVE);
                GameControl.SetTennisIsRunningToPlayer();
                break;
            case GameRule.servePlace.SERVE_PLACE_3_LEFT:
                player.transform.position = TennisSpace.PlayerServePosition3;
                AIplayer.transform.position = TennisSpace.AIPlayerServePosition3;
                player.transform.Rotate(0, PlayerMove.serveAngle, 0, Space.World);
                // The bounce animation is started only if it is not already the current one, so it
                // is not restarted.
                if(PlayerAnimationControl.currentPlayerState != PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE)
                    PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE);
                AIPlayerAnimationController.StopAllAIAnimation();
                yield return new WaitForSeconds(playerWaitTime);
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_HAS_NOT_SERVE);
                GameControl.SetTennisIsRunningToAIPlayer();
                break;
            case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
                player.transform.position = TennisSpace.PlayerServePosition4;
                AIplayer.transform.position = TennisSpace.AIPlayerServePosition4;
                player.transform.Rotate(0, PlayerMove.serveAngle, 0, Space.World);
                if(PlayerAnimationControl.currentPlayerState != PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE)
                PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE);
                AIPlayerAnimationController.StopAllAIAnimation();
                yield return new WaitForSeconds(playerWaitTime);
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_HAS_NOT_SERVE);
                GameControl.SetTennisIsRunningToAIPlayer();
                break;
        }
        // Camera following and input are switched on only after the serving side's wait.
        MainCamera.main_carema_state = MainCamera.mainCameraState.CAMERA_STATE_START_FOLLOW_PLAYER;
        inputEnable = true;
    }
    /// <summary>
    /// Stops the ball and hides it, and shows the held ball of whichever side serves. The
    /// collider's bounciness is copied into PhysicsCalculate for its predictions.
    /// </summary>
    void InitializeTennis()
    {
        GameControl.Tennis.rigidbody.velocity = Vector3.zero;
        switch (GameRule.serve_place)
        {
            case GameRule.servePlace.SERVE_PLACE_1_RIGHT:
            case GameRule.servePlace.SERVE_PLACE_2_LEFT:
                AIPlayerMove.objectTennis_AI.active = true;
                GameControl.Tennis.gameObject.active = false;
                break;
            case GameRule.servePlace.SERVE_PLACE_3_LEFT:
            case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
                PlayerMove.objectTennis_player.active = true;
                GameControl.Tennis.gameObject.active = false;
                break;
        }
        PhysicsCalculate.tennisMaterialBounce = GameControl.Tennis.collider.material.bounciness;
    }
    /// <summary>
    /// Stores the ball speed, converted by GetKMperHour, in TennisScript.currentTennisSpeed and
    /// picks the trail material. The player's high-speed trail needs both good timing and a speed
    /// above the threshold. The AI's needs only speed, with a margin of +20 for rally hits and +30
    /// for serves.
    /// </summary>
    void SetTennisTrailRenderer(Vector3 tennisVelocity,bool isHit,bool isAI)
    {
        float tennisspeed = tennisVelocity.magnitude;

        TennisScript.currentTennisSpeed = PhysicsCalculate.GetKMperHour(tennisspeed);
        if (isHit)
        {
            if (!isAI)
            {
                // The timing window is half-open, [-bestHitTimeSeperate, bestHitTimeSeperate).
                // Example: with a separator of 0.2, a bestHitTime of 0.1 qualifies and 0.2 does
                // not.
                if ((bestHitTime < PhysicsCalculate.bestHitTimeSeperate && bestHitTime >= -PhysicsCalculate.bestHitTimeSeperate)
                    && TennisScript.currentTennisSpeed > TennisScript.speedHitForTrail)
                {
                    TennisScript.tr.material = highSpeedMaterial;
                }
                else
                {
                    TennisScript.tr.material = lowSpeedMaterial;
                }
            }
            else
            {
                if (TennisScript.currentTennisSpeed > TennisScript.speedHitForTrail + 20)
                {
                    TennisScript.tr.material = highSpeedMaterial;
                }
                else
                {
                    TennisScript.tr.material = lowSpeedMaterial;
                }
            }
        }
        else//serve
        {
            // The speed readout appears only when the ball moves more than 1 along z, so a toss
            // straight up shows nothing.
            if (tennisVelocity.z < -1f || tennisVelocity.z > 1f)
            {
                if (Playing_UI.uiPlayingInstance)
                {
                    Playing_UI.uiPlayingInstance.ShowTennisSpeed();
                }
            }
            if (!isAI)
            {
                // Serves use a fixed ±0.25 timing window rather than bestHitTimeSeperate.
                if (bestHitTime < 0.25f && bestHitTime >= -0.25f && TennisScript.currentTennisSpeed > TennisScript.speedServeForTrail)
                {
                    TennisScript.tr.material = highSpeedMaterial;
                }
                else
                {
                    TennisScript.tr.material = lowSpeedMaterial;
                }
            }
            else
            {
                if (TennisScript.currentTennisSpeed > TennisScript.speedServeForTrail + 30)
                {
                    TennisScript.tr.material = highSpeedMaterial;
                }
                else
                {
                    TennisScript.tr.material = lowSpeedMaterial;
                }
            }
        }
    }
    /// <summary>
    /// Starts bounce tracking for a new point by enabling collisions and clearing both side flags.
    /// The serve sub-state is set to NULL at once, so Update's IDLE case runs only once.
    /// </summary>
    IEnumerator Player_startThrowTennis(float time)
    {
        GroundCollisionPlane001.collisionEnbale = true;
        GroundCollisionPlane001.CollisionAIPlayerSide = false;
        GroundCollisionPlane001.CollisionPlayerSide = false;

        TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_NULL);
        // A time of 0 skips the yield, so the toss happens in the same frame.
        if (time > 0)
        {
            yield return new WaitForSeconds(time);
        }
        TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_KEEPTHROWPOSE);
        // The physical ball takes the held ball's x and z at a fixed height. The two objects are
        // then swapped and the ball is tossed with Player_serveUpVelocity (0, 5, 0).
        GameControl.Tennis.transform.position = new Vector3(PlayerMove.objectTennis_player.transform.position.x, 2.071669f, PlayerMove.objectTennis_player.transform.position.z);
        GameControl.Tennis.rigidbody.useGravity = true;
        PlayerMove.objectTennis_player.active = false;
        GameControl.Tennis.gameObject.active = true;
        GameControl.Tennis.rigidbody.velocity = Player_serveUpVelocity;
    }
    /// <summary>
    /// Delays before the receiver starts running: serveActiveTime after a serve,
    /// hitTennisActiveTime after a rally hit (skipped for blocks).
    /// </summary>
    public static float serveActiveTime = 0.14f;
    public static float hitTennisActiveTime = 0.16f;


    /// <summary>
    /// The player's serve strike. It counts the serve, waits for the jump animation and reads the
    /// swipe, then stops without a hit if the ball has dropped too low. Otherwise it picks a
    /// destination, turns the racket result into a force and applies it, predicts where the AI
    /// should stand, and after serveActiveTime sends the AI running.
    /// </summary>
    IEnumerator Player_startHitTennis(float deltatime)
    {
        touchBegin = false;
        touchEnd = false;
        float playerJumpTime = PlayerAnimationControl.jumpTime;
        PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_THROWTENNIS_TO_BEGINHIT);

        GameInning.firstServeSum_player++;
        GameInning.firstServeSuccess_player++;
        // touchEnd was cleared two lines above, so this branch runs on every serve and bestHitTime
        // becomes 1.
        if (!touchEnd)
        {
            bestHitTime = 1;
        }
        TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_NULL);
        if (playerJumpTime > 0)
        {
            yield return new WaitForSeconds(playerJumpTime);
        }

        finger_para.SetFingerPara(touchStartPosition, touchMovedPosition, fingerTouchTime);
        // If the ball has fallen below serveHitNetLowestHigh by the end of the jump, the AI stops,
        // the state becomes NULL, and no force is applied.
        if (GameControl.Tennis.position.y < TennisSpace.game_hit_fail_high.serveHitNetLowestHigh)
        {
            AIPlayerMove.stopMove();
            TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_NULL);
            yield break;
        }
        Vector3 destination = GameRule.GetDestinationPoint();
		destination.z += 0.5f;
        TennisScript.SetCurrentHitMethod(TennisScript.TennisFlyPattern.HIT_SERVE_ZHENGPAI);
        // Swipe steering limits are ±70. Serve places 3 and 4 each narrow one side to 60.
        float leftMaxAngle = -70;
        float rightMaxAngle = 70;
        switch (GameRule.serve_place)
        {
            case GameRule.servePlace.SERVE_PLACE_3_LEFT:
                leftMaxAngle = -60;
                break;
            case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
                rightMaxAngle = 60;
                break;
        }

        // A swipe of 0.1 or less keeps the default destination and the default serve method. A
        // longer downward swipe switches to backspin, and any longer swipe steers the destination
        // by its direction.
        if(finger_para.actualLength>0.1f)
        {
            if(!finger_para.fingerTouchUp)
            {
                TennisScript.SetCurrentHitMethod(TennisScript.TennisFlyPattern.HIT_SERVE_BACKSPIN);
            }

            destination = PhysicsCalculate.PlayerGetServePosition(leftMaxAngle,rightMaxAngle ,finger_para.direction, GameControl.Tennis.position, destination);
        }
        // Results are written to TennisHitForce.playerRacketHitVelocity and playerRacketAngle.
        // They must be computed before the two reads that follow.
        TennisHitForce.GetPlayerRacketVelocityAndAngle(transform.position, GameControl.Tennis.position, GameControl.Tennis.velocity, GameControl.Tennis.mass, TennisScript.currentTennisFlyPattern,RacketParameter.racketMass,deltatime, destination);
        TennisScript.tr.time = TennisScript.trTime;
        // PLAYER_HAS_SERVE is the state that lets Update's AI hit check run.
        TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_PLAYER_HAS_SERVE);
        Vector3 racketVelocity = TennisHitForce.playerRacketHitVelocity;
        float racketAngle = TennisHitForce.playerRacketAngle;
        Vector3 SupportForce = Vector3.zero;
        Vector3 AntimissileForce = Vector3.zero;
        // An angle of 1 or less adds no rebound force. It also skips the hit sound at the end.
        if (racketAngle > 1f)
        {
            AntimissileForce = TennisHitForce.PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(GameControl.Tennis.velocity, GameControl.Tennis.mass, deltatime, racketAngle, RacketParameter.racketAntimissileRemainRadio);
        }
        Vector3 hitForce = TennisHitForce.GetForceByMassAndVelocity(racketVelocity, RacketParameter.racketMass, deltatime);
        SupportForce = TennisHitForce.GetTheSupportForceFromPlayerHitForce(hitForce, racketAngle, RacketParameter.racketHitRemainRadio);
        Vector3 force = SupportForce + AntimissileForce;
        GameControl.Tennis.AddForce(force);
        // Adds the impulse force·dt to mass·velocity. lastForce spreads that sum back over
        // deltatime for the stand-position prediction.
        Vector3 lastVelocity = force * deltatime + GameControl.Tennis.mass * GameControl.Tennis.velocity;
        Vector3 lastForce = lastVelocity / deltatime;
        // Besides returning the AI's best stand position, this call sets the AI hit method as a
        // side effect.
        Vector3 hitBestPositin = TennisHitForce.GetAIPlayerBestStandPositionAndSetHitMethod(lastForce, GameControl.Tennis.mass, deltatime, GameControl.Tennis.position, Player.currentMethod);
        SetTennisTrailRenderer(lastVelocity, false,false);
        TennisState.SetPlayerServeState(TennisState.playerServeState.SERVE_STATE_FINISH_SERVE);

        yield return new WaitForSeconds(serveActiveTime);
        AIPlayerMove.NewRunToTheBestPlaceToHitTennis(AIplayer.position, hitBestPositin, lastVelocity);
        // Serves pass Vector3.zero here, while rally hits pass the ball's new velocity vector.
        AIPlayerMove.AIplayerHitMethod = AIPlayerDifficulty.GetAIPlayerHitMethod(Vector3.zero);
        GameControl.SetTennisIsRunningToAIPlayer();
        if(racketAngle>1f)
        {
            AudioController.instance.PlaySound(AudioName.HitTennis);
        }
    }
    /// <summary>
    /// The player's rally hit. It reads the swipe and may wait for the ball to reach the player's
    /// target z. It then picks a fly pattern with overrides, applies the force through
    /// Player_ServeAndHitTennisDoTheSameThing, and marks the ball as running to the AI.
    /// </summary>
    IEnumerator Player_JustGiveTheTennisForceLetItFly(float deltaTime)
    {

        finger_para.SetFingerPara(touchStartPosition, touchMovedPosition, fingerTouchTime);
        if (!touchEnd)
        {
            bestHitTime = 1;
        }
        // Ground strokes wait for the ball to travel to the target. Example: target z 10, ball z
        // 9.6 and velocity.z 8 give a 0.05 s wait. Blocks and volleys are struck at once.
        if (GameControl.Tennis.position.z < PlayerMove.PlayerRunToDestination.z &&
            TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK&&
            TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY)
        {
            float waitTime = (PlayerMove.PlayerRunToDestination.z - GameControl.Tennis.position.z) / GameControl.Tennis.velocity.z;
            canPlayerHitTennis = false;
            // A zero or negative wait, with the ball not approaching, skips the yield.
            if (waitTime > 0)
            {
                yield return new WaitForSeconds(waitTime);
            }
        }

        // The hit is dropped if the game ended during the wait.
        if (!GameControl.gameOver)
        {
            // Overrides apply in this order, and later ones win. Topspin becomes HIT_ZHENGPAI for
            // volleys, blocks, and balls that bounced short of middleSecondBottom. The left-hand
            // volley run mode always forces backspin.
            Player.currentMethod = TennisHitForce.GetTennisFlyPattern();
            if (TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY
                && Player.currentMethod == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
            {
                Player.currentMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
            }
            if ((PlayerMove.playerCurrentRunMode == PlayerMove.PlayerRunMode.PLAYER_MODE_LEFT_HAND_VOLLEY))
            {
                Player.currentMethod = TennisScript.TennisFlyPattern.HIT_BACKSPIN;
            }
            if (TennisScript.playerCurrentHitMethod == TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK
                && Player.currentMethod == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
            {
                Player.currentMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
            }
            if (GroundCollisionPlane001.collisionPoint.z < TennisSpace.middleSecondBottom.z && Player.currentMethod == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
            {
                Player.currentMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
            }
            // The topspin notice is not shown for the two high-pressure methods.
            if(TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH
                && TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW
                )
            {
                if (Player.currentMethod == TennisScript.TennisFlyPattern.HIT_TOPSPIN)
                {
                    if (Playing_UI.uiPlayingInstance)
                    {
                        Playing_UI.uiPlayingInstance.ShowBackspinOrTopspin(true);
                    }
                }
            }

            TennisScript.SetCurrentHitMethod(Player.currentMethod);
            // Rally hits pass Vector3.zero as the destination, unlike the serve.
            TennisHitForce.GetPlayerRacketVelocityAndAngle(transform.position, GameControl.Tennis.position, GameControl.Tennis.velocity, GameControl.Tennis.mass, Player.currentMethod, RacketParameter.racketMass, deltaTime, Vector3.zero);
            Player_ServeAndHitTennisDoTheSameThing(deltaTime, true);
            // The state changes after the force and coroutines are set up, which ends Update's
            // ready-to-hit checks.
            TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_IS_RUNNING_TO_AI);
        }
    }

    /// <summary>
    /// Half-width of the player's hit window around the run target along z. AI_hitLength is the
    /// AI's equivalent, and AI_largestZSpeed caps the z speed of the AI's shot.
    /// </summary>
    public static float hitLength = 0.7f;
    public static float hitLengthNotServe = 0.7f;
    public static float hitLengthForServe = 0.1f;
    public static float AI_hitLength = 0.9f;
    public static float AI_largestZSpeed = 35f;
    /// <summary>
    /// Turns the stored racket velocity and angle into a one-frame force on the ball. It may
    /// replace that force with a timing-based net-clearing velocity and caps its speed and height,
    /// then applies it. It then starts the AI's reaction and, for rally hits, the player's recovery
    /// run.
    /// </summary>
    void Player_ServeAndHitTennisDoTheSameThing(float deltatime, bool IsHit)
    {
        touchBegin = false;
        touchEnd = false;
        Vector3 racketVelocity = TennisHitForce.playerRacketHitVelocity;
        float racketAngle = TennisHitForce.playerRacketAngle;

        // A volley after the ball has bounced on the player's side gets angle 0: no rebound force
        // and no hit sound.
        if(TennisScript.playerCurrentHitMethod== TennisScript.playerHitMethod.PLAYER_HIT_METHOD_VOLLEY &&
            GroundCollisionPlane001.CollisionPlayerSide == true)
        {
            racketAngle = 0;
        }

        Vector3 SupportForce = Vector3.zero;
        Vector3 AntimissileForce = Vector3.zero;

        if (racketAngle > 1f)
        {
            AntimissileForce = TennisHitForce.PlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(GameControl.Tennis.velocity, GameControl.Tennis.mass, deltatime, racketAngle,RacketParameter.racketAntimissileRemainRadio);
        }
        Vector3 hitForce = TennisHitForce.GetForceByMassAndVelocity(racketVelocity, RacketParameter.racketMass, deltatime);
        SupportForce = TennisHitForce.GetTheSupportForceFromPlayerHitForce(hitForce, racketAngle, RacketParameter.racketHitRemainRadio);

        Vector3 force = SupportForce + AntimissileForce;
        // Outside training, backspin hits and well-timed hits take their velocity from
        // UseBestHitTimeToDecidePassNetHigh. The force is solved as Δv·m/dt. Example: m 0.06, dt
        // 0.02, v (0,-1,10) and target (0,3,-25) give force (0,12,-105).
        if (IsHit && GameRule.currentGameMode != GameRule.GameMode.TRANNING)
        {
            if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN
                || Mathf.Abs(bestHitTime) <= PhysicsCalculate.bestHitTimeSeperate)
            {
                Vector3 lastvelocitytest = (force * deltatime + GameControl.Tennis.velocity * GameControl.Tennis.mass) / GameControl.Tennis.mass;
                Vector3 passNetVelocity = PhysicsCalculate.UseBestHitTimeToDecidePassNetHigh(bestHitTime,GameControl.Tennis.position, TennisHitForce.longestPosition, lastvelocitytest);
                // A result of 0.1 or less in magnitude keeps the racket-derived force.
                if (passNetVelocity.magnitude > 0.1f)
                {
                    force = (passNetVelocity - GameControl.Tennis.velocity) * GameControl.Tennis.mass / deltatime;
                }
            }
        }
        // lastForce is taken here, before the caps below, so the AI stand prediction uses the
        // uncapped value. The capped lastVelocity goes to WaitAIActionTime.
        Vector3 lastVelocity = force * deltatime + GameControl.Tennis.mass * GameControl.Tennis.velocity;
        Vector3 lastForce = lastVelocity / deltatime;
        // z faster than -40 takes priority over height above 8. Only one branch applies.
        if (lastVelocity.z < -40f || lastVelocity.y > 8)
        {
            if (lastVelocity.z < -40f)
            {
                // z is fixed at -40 and t is the time to reach longestPosition along z. x then
                // covers the x distance in t. vy solves y0 + vy·t - 4.9t² = 0, so the ball meets
                // ground level there. Example: Δz 20 gives t 0.5, and y0 1 gives vy 0.45.
                lastVelocity.z = -40f;
                // t=(x-x0)/v or (y-y0)/v
                float t = Mathf.Abs((TennisHitForce.longestPosition.z - GameControl.Tennis.position.z) / lastVelocity.z);
                lastVelocity.x = (TennisHitForce.longestPosition.x - GameControl.Tennis.position.x) / t;
                lastVelocity.y = -(GameControl.Tennis.position.y - 0.5f * 9.8f * Mathf.Pow(t, 2)) / t;
                force = (lastVelocity - GameControl.Tennis.velocity) * GameControl.Tennis.mass / deltatime;
            }
            else
            {
                // Upward speed is capped at 8. t1 = 8/9.8 ≈ 0.816 is the time to the apex. t2 adds
                // 2·(4.9·t1² + y0)/9.8, about 0.870 for y0 1, and x and z are then set to reach
                // longestPosition in t2.
                lastVelocity.y = 8.0f;
                float t1 = Mathf.Abs(lastVelocity.y / 9.8f);
                float t2 = t1 + Mathf.Abs((0.5f * 9.8f * Mathf.Pow(t1, 2) + GameControl.Tennis.position.y) * 2 / 9.8f);
                lastVelocity.x = (TennisHitForce.longestPosition.x - GameControl.Tennis.position.x) / t2;
                lastVelocity.z = (TennisHitForce.longestPosition.z - GameControl.Tennis.position.z) / t2;
                force = (lastVelocity - GameControl.Tennis.velocity) * GameControl.Tennis.mass / deltatime;
            }
        }

        GameControl.Tennis.AddForce(force);
        // Also sets the AI hit method as a side effect, using the Player.currentMethod chosen
        // earlier.
        Vector3 hitBestPositin = TennisHitForce.GetAIPlayerBestStandPositionAndSetHitMethod(lastForce, GameControl.Tennis.mass, deltatime, GameControl.Tennis.position, Player.currentMethod);

		// The recovery coroutine runs only for rally hits. Serves leave the player in place.
		StartCoroutine (WaitAIActionTime (hitBestPositin, lastVelocity, IsHit));
        if (IsHit)
        {
            StartCoroutine(Player_WaitFinishHitAnimation(hitBestPositin));
        }
        // Player_WaitFinishHitAnimation later checks this flag, so it must be set before that
        // coroutine resumes.
        GameControl.SetTennisIsRunningToAIPlayer();
        if (racketAngle > 1f)
        {
            AudioController.instance.PlaySound(AudioName.HitTennis);
        }
    }
    /// <summary>
    /// Sets the trail and shows GOOD, EARLY or LATE timing feedback. After the reaction delay it
    /// sends the AI to the predicted spot and picks its hit method from the ball velocity.
    /// </summary>
    IEnumerator WaitAIActionTime(Vector3 hitBestPositin, Vector3 lastVelocity,bool isHit)
    {
        SetTennisTrailRenderer(lastVelocity, isHit, false);
        if (TennisHitForce.playerRacketAngle > 1f
            && TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH
            && TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_HIGH_PRESSURE_LOW)
        {
            // Example with a separator of 0.2: bestHitTime 0.1 shows GOOD, -0.95 shows EARLY, 0.95
            // shows LATE, and 0.5 shows nothing.
            if (bestHitTime <= PhysicsCalculate.bestHitTimeSeperate && bestHitTime >= -PhysicsCalculate.bestHitTimeSeperate)
            {
                Playing_UI.hit_occasion = Playing_UI.HitOccasion.GOOD;
                if (Playing_UI.uiPlayingInstance)
                {
                    Playing_UI.uiPlayingInstance.ShowHitOccasion();
                }
            }
            else if(bestHitTime < -0.9f)
            {
                Playing_UI.hit_occasion = Playing_UI.HitOccasion.EARLY;
                if (Playing_UI.uiPlayingInstance)
                {
                    Playing_UI.uiPlayingInstance.ShowHitOccasion();
                }
            }
            else if (bestHitTime > 0.9f)
            {
                Playing_UI.hit_occasion = Playing_UI.HitOccasion.LATE;
                if (Playing_UI.uiPlayingInstance)
                {
                    Playing_UI.uiPlayingInstance.ShowHitOccasion();
                }
            }
        }
		// Blocks skip the delay, so the AI reacts in the same frame.
		if (isHit) 
		{
            if (TennisScript.playerCurrentHitMethod != TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK)
            {
                yield return new WaitForSeconds(hitTennisActiveTime);
            }
		}
		else
		{

			yield return new WaitForSeconds(serveActiveTime);
		}
        AIPlayerMove.NewRunToTheBestPlaceToHitTennis(AIplayer.position, hitBestPositin, lastVelocity);
        AIPlayerMove.AIplayerHitMethod = AIPlayerDifficulty.GetAIPlayerHitMethod(lastVelocity);
    }
    /// <summary>
    /// Waits for the follow-through of the current run mode; modes not listed wait 0. The player
    /// then runs back toward a reset position chosen relative to the AI's predicted hit place.
    /// </summary>
    IEnumerator Player_WaitFinishHitAnimation(Vector3 AIBestHitPlace)
    {
        float waitTime = 0;
        switch (PlayerMove.playerCurrentRunMode)
        {
            case PlayerMove.PlayerRunMode.PLAYER_MODE_RIGHT_HAND_BLOCK:
                waitTime = PlayerAnimationControl.forehandBlockAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_LEFT_HAND_BLOCK:
                waitTime = PlayerAnimationControl.backhandBlockAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_LEFT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.backhandAfterLandAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.backhandDoubleAfterLandAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_RIGHT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.forehandAfterLandAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.forehandDoubleAfterLandAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_HIGH:

                waitTime = PlayerAnimationControl.highPressureAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_HIGH_PRESSURE_LOW:

                waitTime = PlayerAnimationControl.highPressureLowAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_LEFT_HAND_VOLLEY:

                waitTime = PlayerAnimationControl.leftHandVolleyAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_RIGHT_HAND_VOLLEY:

                waitTime = PlayerAnimationControl.rightHandVolleyAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_LEFT_HAND_BACKSPIN:

                waitTime = PlayerAnimationControl.leftHandBackspinAfterHitTime;
                break;
            case PlayerMove.PlayerRunMode.PLAYER_MODE_RIGHT_HAND_BACKSPIN:

                waitTime = PlayerAnimationControl.rightHandBackspinAfterHitTime;
                break;
            default:
                break;
        }

        if (waitTime > 0)
        {
            yield return new WaitForSeconds(waitTime);
        }
        // The player returns only if the game is still on and the ball has not already turned back
        // toward the player.
        if (!GameControl.gameOver && !GameControl.tennisRunningToPlayer)
        {
            PlayerMove.RunToResetPosition(AIBestHitPlace,player.transform.position);
        }
    }
    
    //发球
    //等到ai开始扔球
    IEnumerator AI_startThrowTennis(float time)
    {
        // Resets bounce tracking like the player's toss. The AI serve sub-state was already set to
        // NULL by Update before this started.
        GroundCollisionPlane001.collisionEnbale = true;
        GroundCollisionPlane001.CollisionAIPlayerSide = false;
        GroundCollisionPlane001.CollisionPlayerSide = false;



        if (time > 0)
        {
            yield return new WaitForSeconds(time);

        }
        // If GameControl.Tennis is missing, the toss is skipped and KEEPTHROWPOSE is never set, so
        // the AI serve does not go on.
        if(GameControl.Tennis)
        {
            GameControl.Tennis.transform.position = new Vector3(AIPlayerMove.objectTennis_AI.transform.position.x, 2.071669f, AIPlayerMove.objectTennis_AI.transform.position.z);
            GameControl.Tennis.rigidbody.useGravity = true;
            AIPlayerMove.objectTennis_AI.active = false;
            GameControl.Tennis.gameObject.active = true;
            // AI_serveUpVelocity (0.5, 5.5, 0) also gives the toss a small sideways drift.
            GameControl.Tennis.rigidbody.velocity = AI_serveUpVelocity;
            TennisState.SetAIPlayerServeState(TennisState.AIplayerServeState.AI_SERVE_STATE_KEEPTHROWPOSE);
        }     
    }
    /// <summary>
    /// Counts the AI serve, waits, then picks a serve method. Any method other than HIT_FAQIU0 gets
    /// a force aimed at the chosen serve place. The ball is marked as running to the player and the
    /// sound plays either way.
    /// </summary>
    IEnumerator AI_startHitTennis(float time,float deltatime)
    {
        GameInning.firstServeSum_AI++;
        GameInning.firstServeSuccess_AI++;
        if(time>0)
        {
            yield return new WaitForSeconds(time);
        }


        TennisScript.TennisFlyPattern speedDegree = AIPlayerDifficulty.GetAIServeHitMethod();
        // With HIT_FAQIU0 no force is applied, the state does not become AIPLAYER_HAS_SERVE, and
        // the player is not sent running.
        if (speedDegree != TennisScript.TennisFlyPattern.HIT_FAQIU0)
        {
            Vector3 destination = AIPlayerDifficulty.GetAIPlayerServePlace();
            Vector3 force = TennisHitForce.getForceToArriveDes(GameControl.Tennis, destination, speedDegree, deltatime);
            GameControl.Tennis.rigidbody.AddForce(force);
            TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE);
            // Same impulse-plus-mass·velocity sum as the player's serve. It feeds the player's
            // stand prediction and run.
            Vector3 lastVelocity = force * deltatime + GameControl.Tennis.mass * GameControl.Tennis.velocity;
            Vector3 lastForce = lastVelocity / deltatime;
            Vector3 hitBestPositin = TennisHitForce.GetPlayerBestStandPositionAndSetHitMethod(lastForce, GameControl.Tennis.mass, deltatime, GameControl.Tennis.position, speedDegree);
            StartCoroutine(WaitPlayerActionTime(hitBestPositin, lastVelocity, false));
        }
        
        AI_ServeAndHitTennisDoTheSameThing();
        TennisScript.tr.time = TennisScript.trTime;
        AudioController.instance.PlaySound(AudioName.HitTennis);
    }

    /// <summary>
    /// The AI's rally hit. It may wait for the ball, fixes the hit method and chooses a landing
    /// point. It then corrects the racket force toward that point, replaces it with a net-clearing
    /// velocity where allowed, caps it and applies it. Finally it starts the player's reaction and
    /// the AI's recovery.
    /// </summary>
    IEnumerator AI_DoHitTennisToPlayer(float deltaTime)
    {
        Debug.Log("**********************AI_DoHitTennisToPlayer*************************");
        // Outside training, AI ground strokes wait |Δz/vz| before striking. Example: ball z -9.7,
        // target -10 and vz -6 give 0.05 s. canAIHitTennis is cleared so Update does not start a
        // second hit meanwhile.
        if (GameControl.Tennis.position.z > AIPlayerMove.AIPlayerRunToDestination.z
            && TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY
            && TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK
            && GameRule.currentGameMode != GameRule.GameMode.TRANNING)
        {
            float waitTime = Mathf.Abs((GameControl.Tennis.position.z - AIPlayerMove.AIPlayerRunToDestination.z) / GameControl.Tennis.velocity.z);
            canAIHitTennis = false;
            yield return new WaitForSeconds(waitTime);
        }
        if (!GameControl.gameOver)
        {
            // Overrides in order: block or high-pressure becomes HIT_ZHENGPAI, a volley's topspin
            // becomes HIT_ZHENGPAI, and the left-hand volley run mode forces backspin.
            if (TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK
                || TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH
                || TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW)
            {
                AIPlayerMove.AIplayerHitMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
            }
            if(TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY
                && AIPlayerMove.AIplayerHitMethod ==TennisScript.TennisFlyPattern.HIT_TOPSPIN)
            {
                AIPlayerMove.AIplayerHitMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
            }
            if ((AIPlayerMove.AIplayerCurrentRunMode == AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_VOLLEY))
            {
                AIPlayerMove.AIplayerHitMethod = TennisScript.TennisFlyPattern.HIT_BACKSPIN;
            }
            TennisScript.SetCurrentHitMethod(AIPlayerMove.AIplayerHitMethod);
            Vector3 landPosition = Vector3.zero;
            // Training always aims 3.5 beyond middleSecondBottom along z.
            if (GameRule.currentGameMode == GameRule.GameMode.TRANNING)
            {
                landPosition = TennisSpace.middleSecondBottom;
                landPosition.z += 3.5f;
            }
            else
            {
                landPosition = AIPlayerDifficulty.GetAIPlayerLandPositionDepandHitMethod(AIPlayerMove.AIplayerHitMethod, GameControl.Tennis.velocity);
            }
            // Writes TennisHitForce.AIPlayerRacketHitVelocity and AIPlayerRacketAngle, which are
            // read next.
            TennisHitForce.GetAIPlayerRacketVelocityAndAngle(landPosition, GameControl.Tennis.position, GameControl.Tennis.velocity, GameControl.Tennis.mass, AIPlayerMove.AIplayerHitMethod, RacketParameter.AIracketMass, deltaTime);
            Vector3 racketVelocity = TennisHitForce.AIPlayerRacketHitVelocity;
            float racketAngle = TennisHitForce.AIPlayerRacketAngle;

            Debug.Log("racketAngle:" + racketAngle);
            Debug.Log("racketVelocity:" + racketVelocity);

            // A volley after the ball bounced on the AI side gets angle 0. The block below is then
            // skipped: no force, no state change, and no reaction coroutines.
            if (TennisScript.AIplayerCurrentHitMethod == TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_VOLLEY && GroundCollisionPlane001.CollisionAIPlayerSide == true)
            {
                racketAngle = 0;
            }
            if (racketAngle > 1f)
            {
                Vector3 AntimissileForce = Vector3.zero;
                
                AntimissileForce = TennisHitForce.AIPlayerSimulateTheTennisAntimissileWithLossingEnergyAndCancelXaxisVelocity(GameControl.Tennis.velocity, GameControl.Tennis.mass, deltaTime, racketAngle, RacketParameter.AIracketAntimissileRemainRadio);
                Vector3 hitForce = TennisHitForce.GetForceByMassAndVelocity(racketVelocity, RacketParameter.AIracketMass, deltaTime);
                Vector3 SupportForce = TennisHitForce.GetTheSupportForceFromAIPlayerHitForce(hitForce, racketAngle, RacketParameter.AIracketHitRemainRadio);
                Vector3 force = SupportForce + AntimissileForce;
                Vector3 currentTestVelocity = (force * deltaTime + GameControl.Tennis.velocity * GameControl.Tennis.mass) / GameControl.Tennis.mass;
                Vector3 currentLandPosition1 = TennisHitForce.GetLandPositionWithVelocity(currentTestVelocity, GameControl.Tennis.position,true);

                // Backspin reduces effective gravity by backspinAddforce.y divided by the ball's
                // mass.
                float Gnow = 9.8f;
                if (TennisScript.currentTennisFlyPattern == TennisScript.TennisFlyPattern.HIT_BACKSPIN)
                {
                    Gnow = 9.8f - TennisScript.backspinAddforce.y / GameControl.Tennis.mass;
                }
                // Example: vy 2, y0 1 and g 9.8 give t = (2 + √23.6)/9.8 ≈ 0.70.
                float t = (currentTestVelocity.y + Mathf.Sqrt(Mathf.Pow(currentTestVelocity.y, 2) + 2 * Gnow * GameControl.Tennis.position.y)) / Gnow;//y=at^2/2+vt,(against + ahead)
                Vector3 subVelocity = Vector3.zero;
                // Shifts velocity by the landing error over the flight time. Example: predicted z
                // 12, target 10 and t 0.7 give -2.86. It is added to the force as
                // subVelocity/deltaTime.
                subVelocity.z = -(currentLandPosition1.z - landPosition.z) / t;
                subVelocity.x = -(currentLandPosition1.x - landPosition.x) / t;
                force = force + subVelocity / deltaTime;
                Vector3 currentTestVelocity2 = (force * deltaTime + GameControl.Tennis.velocity * GameControl.Tennis.mass) / GameControl.Tennis.mass;
                Vector3 currentLandPosition2 = TennisHitForce.GetLandPositionWithVelocity(currentTestVelocity2, GameControl.Tennis.position, true);

                // For ordinary rally shots outside training, the velocity is replaced by
                // AIplayerDecideThePastNetHigh, with z capped at AI_largestZSpeed. High-pressure
                // shots and the after-land bottom stand are excluded.
                if (racketAngle > 1f
                    && TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH
                    && TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW
                    && TennisSpace.AIplayerCurrentStandPosition != TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND
                    && GameRule.currentGameMode != GameRule.GameMode.TRANNING)
                {
                    Vector3 tennisLastVelocity = (force * deltaTime + GameControl.Tennis.velocity * GameControl.Tennis.mass) / GameControl.Tennis.mass;
                    Vector3 speed = PhysicsCalculate.AIplayerDecideThePastNetHigh(GameControl.Tennis.position, landPosition, tennisLastVelocity);
                    if (speed.z > AI_largestZSpeed)
                    {
                        speed.z = AI_largestZSpeed;
                    }

                    // A result of 0.1 or less in magnitude keeps the corrected racket force.
                    if (speed.magnitude > 0.1f)
                    {
                        force = (speed - GameControl.Tennis.velocity) * GameControl.Tennis.mass / deltaTime;
                    }
                }
                Vector3 lastVelocity = force * deltaTime + GameControl.Tennis.mass * GameControl.Tennis.velocity;
                Vector3 lastForce = lastVelocity / deltaTime;

                // Mirrors the player's caps with z flipped: z above 37 takes priority over height
                // above 8.
                if ((lastVelocity.z > 37f || lastVelocity.y > 8.0f))
                {
                    if (lastVelocity.z > 37f)
                    {
                        // Same ground-level solve as the player side, aimed at longestPosition
                        // with z fixed at 37.
                        lastVelocity.z = 37f;

                        // t=(x-x0)/v or (y-y0)/v
                        float Zt = Mathf.Abs((TennisHitForce.longestPosition.z - GameControl.Tennis.position.z) / lastVelocity.z);
                        lastVelocity.x = (TennisHitForce.longestPosition.x - GameControl.Tennis.position.x) / Zt;
                        lastVelocity.y = -(GameControl.Tennis.position.y - 0.5f * 9.8f * Mathf.Pow(Zt, 2)) / Zt;
                        force = (lastVelocity - GameControl.Tennis.velocity) * GameControl.Tennis.mass / deltaTime;
                    }
                    else
                    {
                        // Unlike the player side, the height-capped branch aims x and z at
                        // landPosition rather than longestPosition.
                        lastVelocity.y = 8.0f;
                        float t1 = Mathf.Abs(lastVelocity.y / 9.8f);
                        float t2 = t1 + Mathf.Abs((0.5f * 9.8f * Mathf.Pow(t1, 2) + GameControl.Tennis.position.y) * 2 / 9.8f);
                        lastVelocity.x = (landPosition.x - GameControl.Tennis.position.x) / t2;
                        lastVelocity.z = (landPosition.z - GameControl.Tennis.position.z) / t2;
                        force = (lastVelocity - GameControl.Tennis.velocity) * GameControl.Tennis.mass / deltaTime;
                    }
                }
                GameControl.Tennis.AddForce(force);
                // The state is set before and after the coroutines start. Both calls write
                // IS_RUNNING_TO_ME, and that ends Update's AI hit checks.
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_IS_RUNNING_TO_ME);
                Vector3 hitBestPositin = TennisHitForce.GetPlayerBestStandPositionAndSetHitMethod(lastForce, GameControl.Tennis.mass, deltaTime, GameControl.Tennis.position, AIPlayerMove.AIplayerHitMethod);
                StartCoroutine(WaitPlayerActionTime(hitBestPositin, lastVelocity,true));
                StartCoroutine(AI_WaitFinishHitAnimation(hitBestPositin));
                AI_ServeAndHitTennisDoTheSameThing();
                TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_IS_RUNNING_TO_ME);
                if (racketAngle > 1f)
                {
                    AudioController.instance.PlaySound(AudioName.HitTennis);
                }
            }
        }
    }
    /// <summary>
    /// Marks the ball as heading to the player. Shared by the serve and rally paths.
    /// </summary>
    void AI_ServeAndHitTennisDoTheSameThing()
    {
        GameControl.SetTennisIsRunningToPlayer();
    }
    /// <summary>
    /// Sets the trail with AI rules, waits the reaction delay (none for AI blocks), then sends the
    /// player to the predicted spot unless the game has ended.
    /// </summary>
    IEnumerator WaitPlayerActionTime(Vector3 hitBestPositin, Vector3 lastVelocity, bool isHit)
    {
        SetTennisTrailRenderer(lastVelocity, isHit, true);
        if (isHit)
        {
            if (TennisScript.AIplayerCurrentHitMethod != TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_BLOCK)
            {
                yield return new WaitForSeconds(hitTennisActiveTime);
            }
        }
        else
        {

            yield return new WaitForSeconds(serveActiveTime);
        }
        if (!GameControl.gameOver)
        {
            PlayerMove.NewRunToTheBestPlaceToHitTennis(player.position, hitBestPositin, lastVelocity);
        }
    }
    /// <summary>
    /// Uses the PlayerAnimationControl follow-through times for the AI's run modes too. The AI
    /// returns only while the ball is still heading to the player.
    /// </summary>
    IEnumerator AI_WaitFinishHitAnimation(Vector3 playerBestHitPosition)
    {
        float waitTime = 0;
        switch (AIPlayerMove.AIplayerCurrentRunMode)
        {
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BLOCK:
                waitTime = PlayerAnimationControl.forehandBlockAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BLOCK:
                waitTime = PlayerAnimationControl.backhandBlockAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.backhandAfterLandAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_LEFT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.backhandDoubleAfterLandAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.forehandAfterLandAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_DOUBLE_RIGHT_HAND_AFTER_LAND:
                waitTime = PlayerAnimationControl.forehandDoubleAfterLandAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_HIGH:
                waitTime = PlayerAnimationControl.highPressureAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_HIGH_PRESSURE_LOW:
                waitTime = PlayerAnimationControl.highPressureLowAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_VOLLEY:

                waitTime = PlayerAnimationControl.leftHandVolleyAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_VOLLEY:

                waitTime = PlayerAnimationControl.rightHandVolleyAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_LEFT_HAND_BACKSPIN:

                waitTime = PlayerAnimationControl.leftHandBackspinAfterHitTime;
                break;
            case AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_RIGHT_HAND_BACKSPIN:

                waitTime = PlayerAnimationControl.rightHandBackspinAfterHitTime;
                break;
            default:
                break;
        }

		if(waitTime>0)
		{
        yield return new WaitForSeconds(waitTime);
		}
        if (!GameControl.gameOver && GameControl.tennisRunningToPlayer)
        {
            AIPlayerMove.RunToResetPosition(playerBestHitPosition, AIplayer.transform.position);
        }
    }
    /// <summary>
    /// Upward toss velocity for the player's serve. The AI toss below adds a small x component.
    /// </summary>
    private Vector3 Player_serveUpVelocity = new Vector3(0, 5f, 0);
private Vector3 AI_serveUpVelocity = new Vector3(0.5f, 5.5f, 0f);
    /// <summary>
    /// Filled from the touch fields by SetFingerPara at hit time, not on every frame.
    /// </summary>
    public static fingerPara finger_para;
    public static fingerState currentFingerState;
    public static Vector3 touchStartPosition;
    public static Vector3 touchMovedPosition;
    /// <summary>
    /// One-shot flags raised by Update's input handling and cleared by whichever case or hit
    /// routine consumes them.
    /// </summary>
    public static bool touchBegin;
    public static bool touchEnd;
    /// <summary>
    /// Seconds of finger movement for the current touch. Reset on touch begin and on the "Play"
    /// button.
    /// </summary>
    public static float fingerTouchTime;
    public static Transform player;
    /// <summary>
    /// Trail materials that SetTennisTrailRenderer chooses between by timing and speed.
    /// </summary>
    public Material lowSpeedMaterial;
    public Material highSpeedMaterial;
    /// <summary>
    /// Hit gates checked by Update. They are cleared here while a hit coroutine waits for the ball
    /// to arrive.
    /// </summary>
    public static bool canPlayerHitTennis;
    public static bool canAIHitTennis;
    public static bool playHitAnimationTrigger;
    public static bool hitAnimationIsReady;
    /// <summary>
    /// Signed timing value compared against ±bestHitTimeSeperate, ±0.25 and ±0.9. Set to 1 here
    /// when no release was recorded.
    /// </summary>
    public static float bestHitTime;
    public static Transform playerHandTransform;
    public static Transform AIplayerHandTransform;

    public static bool AI_hitAnimationIsReady;
    public static Transform AIplayer;
    /// <summary>
    /// Enables input reading in Update. Set true once a point has been set up.
    /// </summary>
    public static bool inputEnable;
}
