/*
 * Static wrapper that forwards animation calls to one cached PlayerAnimationControl and mirrors
 * the requested state in its static currentPlayerState.
 */
using UnityEngine;

public class PlayerAnimationController
{
	public static PlayerAnimationControl playerAnCtrl = null;

	// Use this for initialization
	public static void init(PlayerAnimationControl _playerAnCtrl)
	{
		playerAnCtrl = _playerAnCtrl;
	}

	public static void PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState currentAnimation)
	{
		// If init was never called or the cached component was destroyed, look it up on the object
		// tagged Player.
		if(!playerAnCtrl)
		{
			GameObject player = GameObject.FindWithTag("Player");
			if(player)
				playerAnCtrl = player.GetComponent<PlayerAnimationControl>();
		}
		if(playerAnCtrl)
		{
			playerAnCtrl.PlayPlayerAnimation(currentAnimation);
			// The state is recorded only when a component was found.
			PlayerAnimationControl.currentPlayerState = currentAnimation;
		}
	}

	public static void StopAllPlayerAnimation()
	{
		if(playerAnCtrl)
		{
			playerAnCtrl.StopAllPlayerAnimation();
		}
		// Reset to the null state even when no component is cached.
		PlayerAnimationControl.currentPlayerState = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_STATE_NULL;
	}
}
