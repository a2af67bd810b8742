using UnityEngine;

// animation controller
public class AIPlayerAnimationController {
	// record which animation is control now
	public static AIPlayerAnimationControl AIAnCtrl = null;
	
	// init animation
	public static void init( AIPlayerAnimationControl _AIAnCtrl )
	{
		// Later calls replace the stored control; the last call wins.
		AIAnCtrl = _AIAnCtrl;
	}
	
	// play man animation decided by AI player
	public static void PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState currentAnimation)
	{
		// If init was never called, the control is looked up once on the object tagged "AIPlayer"
		// and cached.
		if (AIAnCtrl == null)
		{
			GameObject AIplayer = GameObject.FindWithTag("AIPlayer");
			if (AIplayer)
				AIAnCtrl = AIplayer.GetComponent<AIPlayerAnimationControl>();
		}
		if (AIAnCtrl)
		{
			AIAnCtrl.PlayAIAnimation(currentAnimation);
			// The state is recorded only after the request reached a control. It is recorded even
			// when the gate turned the request into idle.
			AIPlayerAnimationControl.currentAIState = currentAnimation;
		}
	}
	
	// stop all animation of the AI player
	public static void StopAllAIAnimation()
	{
		if (AIAnCtrl)
		{
			AIAnCtrl.StopAllAIAnimation();
		}
		// The state is reset to NULL even when no control exists.
		AIPlayerAnimationControl.currentAIState = AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_STATE_NULL;
	}
}
