/*
 * Plays looping tutorial hint animations on the finger and ring objects. Awake publishes the
 * latest instance in the static AniInstance, which Trainning_UI checks for null before calling
 * PlayAnimation.
 */
using UnityEngine;

public class Tranning_Ani : MonoBehaviour 
{		
	public GameObject objectTouch;
	public GameObject objectMoveUp;
	public GameObject objectMoveDown;
	public GameObject objectRing;

	/// <summary>
	/// PlayAnimation reads index 1 for the finger tap clip and index 2 for the ring clip.
	/// </summary>
	public static string[] AniName = new string[]{"Trainning_finger_moveUp",
												"Trainning_finger_touch",
												"Trainning_ring_ani"};
	public enum TranningAni
	{
		FingerMoveUp,
		FingerMoveDown,
		FingerTouch,
		FingerRingAni,
	}
	public static Tranning_Ani AniInstance;
	
	void Awake()
	{
		AniInstance = this;
	}
	
	public void PlayAnimation(TranningAni currentAni)
	{
		switch (currentAni) 
		{
		case TranningAni.FingerMoveUp:
			{
				break;
			}
		case TranningAni.FingerMoveDown:
			{
				break;
			}
		case TranningAni.FingerTouch:
			{
				// PingPong makes the clip play forward and backward repeatedly; CrossFade blends
				// into it over 0.1 s.
				objectTouch.animation[AniName[1]].wrapMode = WrapMode.PingPong;
				objectTouch.animation.CrossFade(AniName[1],0.1f);
				break;
			}
		case TranningAni.FingerRingAni:
			{
				objectRing.animation[AniName[2]].wrapMode = WrapMode.PingPong;
				objectRing.animation.CrossFade(AniName[2],0.1f);	
				break;
			}
		default:
			break;
		}
	}
}
