/*
 * Plays the legacy Animation clips that fade and move the HUD elements Playing_UI shows, and
 * supplies those clips' lengths, which Playing_UI uses as its hide timers. Start reads the
 * lengths, so the timing fields keep their 1-second defaults until then. Play resets a group's
 * clip speed to 1 and blends into it. StopAnimation and StopAllAnimation halt only the score
 * background, the break-point banner and the speed banner.
 */
using UnityEngine;

public class UI_Animation_Controller : MonoBehaviour
{
    /// <summary>
    /// Each value picks one group of clips in Play. StopAnimation handles only the first three.
    /// </summary>
    public enum animationObject{
        BigScoresBackground_front,
        BreakPoint_font,
        SpeedUI_font,
        Hit_good_front,
        Hit_early_front,
        Hit_late_front,
        Topspin_show,
        Backspin_show
    }

    public GUITexture bigScoresBackground;
    public GUITexture breakPoint;
    public GUITexture speedUI;
    public GUITexture hitGood;
    public GUITexture hitEarly;
    public GUITexture hitLate;
    public GUITexture Topspin;
    public GUITexture Backspin;

    public GameObject objectMiddleText;

    public GUIText breakPointText;
    public GUIText speedServe;

    /// <summary>
    /// Defaults used until Start replaces them with real clip lengths.
    /// </summary>
    public float hitOccasionTime = 1f;
    public float middleShowTime = 1f;
    public float topspinShowTime = 1f;

    // Use this for initialization
    void Start()
    {
        // The Animation indexer returns null for a clip name that is not found, so Start would
        // then throw. The hit markers share the TopSpinAndBackSpin clip, which is why
        // hitOccasionTime reuses the topspin length.
        topspinShowTime = hitLate.animation["TopSpinAndBackSpin"].length;
        middleShowTime = bigScoresBackground.animation["BigScoreBackgroundAni"].length;
        hitOccasionTime = topspinShowTime;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Speed is forced to 1 before each play, which undoes any other speed set earlier. CrossFade
    /// blends over 0.1 s from whatever clip is playing on that object.
    /// </summary>
    public void Play(animationObject animation_object){
        switch (animation_object)
                {
                        case animationObject.BigScoresBackground_front:
                                                                   
                                bigScoresBackground.animation["BigScoreBackgroundAni"].speed = 1f;
                                // PlayQueued waits until the background's current clip has
                                // finished, while the text cross-fades at once, so a quick second
                                // banner restarts the text but not the background.
                                bigScoresBackground.animation.PlayQueued("BigScoreBackgroundAni");

                                objectMiddleText.animation["BigScoreAni"].speed = 1f;
                                objectMiddleText.animation.CrossFade("BigScoreAni", 0.1f);

                                break;
                        case animationObject.BreakPoint_font:
                                breakPointText.animation["GUITextMove"].speed = 1f;
                                breakPointText.animation.CrossFade("GUITextMove", 0.1f);

                                breakPoint.animation["BreakPointTexture"].speed = 1f;
                                breakPoint.animation.CrossFade("BreakPointTexture", 0.1f);
                                break;
                        case animationObject.SpeedUI_font:
                                speedServe.animation["GUITextMove"].speed = 1f;
                                speedServe.animation.CrossFade("GUITextMove", 0.1f);
                                speedUI.animation["BreakPointTexture"].speed = 1f;
                                speedUI.animation.CrossFade("BreakPointTexture", 0.1f);
                                break;
                        case animationObject.Hit_early_front:
                                hitEarly.animation["TopSpinAndBackSpin"].speed = 1f;
                                hitEarly.animation.CrossFade("TopSpinAndBackSpin", 0.1f);
                                break;
                        case animationObject.Hit_good_front:
                                hitGood.animation["TopSpinAndBackSpin"].speed = 1f;
                                hitGood.animation.CrossFade("TopSpinAndBackSpin", 0.1f);                              
                                break;
                        case animationObject.Hit_late_front:
                                hitLate.animation["TopSpinAndBackSpin"].speed = 1f;
                                hitLate.animation.CrossFade("TopSpinAndBackSpin", 0.1f);                               
                                break;
                        case animationObject.Backspin_show:
                                Backspin.animation["TopSpinAndBackSpin"].speed = 1f;
                                Backspin.animation.CrossFade("TopSpinAndBackSpin", 0.1f);                        
                                break;
                        case animationObject.Topspin_show:
                                Topspin.animation["TopSpinAndBackSpin"].speed = 1f;
                                Topspin.animation.CrossFade("TopSpinAndBackSpin", 0.1f);
                                break;
                }
    }

    /// <summary>
    /// Enum values without a case are ignored. For the score banner only the background is stopped,
    /// not the text object.
    /// </summary>
    public void StopAnimation(animationObject animation_object)
    {
        switch (animation_object)
        {
            case animationObject.BigScoresBackground_front:
                bigScoresBackground.animation.Stop();
                break;
            case animationObject.BreakPoint_font:
                breakPoint.animation.Stop();
                breakPointText.animation.Stop();
                break;
            case animationObject.SpeedUI_font:
                speedUI.animation.Stop();
                speedServe.animation.Stop();
                break;
        }
    }

    /// <summary>
    /// The text objects and the hit and spin textures keep playing.
    /// </summary>
    public void StopAllAnimation()
    {
        bigScoresBackground.animation.Stop();
        breakPoint.animation.Stop();
        speedUI.animation.Stop();
    }
}
