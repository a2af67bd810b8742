/*
 * Checks in-process how the game loads and tracks its objects. Tests create GameObjects directly
 * and call Engine.Step so that Destroy and component startup take effect before the asserts.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>How a match finds and loads its objects: the players' prefabs, the animation controls, a screen's single instance, a combined mesh.</summary>
public class MatchObjectTests
{
	public MatchObjectTests()
	{
		// HostTable runs the host only once per process, since its flag is static; the Fresh after
		// it gives every test an empty prefs file and no root objects.
		Kit.HostTable();
		Kit.Fresh();
	}

	/// <summary>
	/// A bare subclass, so MonoInstance's single-instance tracking can be tested without any game
	/// screen.
	/// </summary>
	class Screen : MonoInstance<Screen> { }

	[Fact]
	public void TheGirlsPrefabsArePreloadedAndTheCourtsPlayersKept()
	{
		// With -1 saved, PreLoadResourcesPlayer must pick the girl prefabs, as the name checks
		// below require.
		GameData.saveIsBoyPlaying(-1);
		GameObject onCourt = new GameObject("player");
		GameControl.objectPlayer = onCourt;
		GameControl.PreLoadResourcesPlayer();
		Assert.Equal("player_girl_prefab", GameControl.staticPlayer.name);
		Assert.Equal("AI_girl_prefab", GameControl.staticAI.name);
		// The preload must not replace the court's player object that was set before it.
		Assert.Same(onCourt, GameControl.objectPlayer);
	}

	[Fact]
	public void AnAnimationAskedForWithNoPlayersOnCourtIsSkipped()
	{
		// With both controllers null, the play calls must do nothing and leave the state at NULL.
		PlayerAnimationController.playerAnCtrl = null;
		AIPlayerAnimationController.AIAnCtrl = null;
		PlayerAnimationControl.currentPlayerState = PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_STATE_NULL;
		PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FROM_IDLE_TO_WIN);
		AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FROM_IDLE_TO_WIN);
		Assert.Equal(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_STATE_NULL, PlayerAnimationControl.currentPlayerState);
	}

	[Fact]
	public void ADestroyedDuplicateLeavesTheFirstInstance()
	{
		Screen first = new GameObject("first").AddComponent<Screen>();
		GameObject duplicate = new GameObject("duplicate");
		duplicate.AddComponent<Screen>();
		// The duplicate is gone only after the Step, and the first instance must still be the one
		// recorded.
		Object.Destroy(duplicate);
		Engine.Step();
		Assert.Same(first, Screen.instance);
		Object.Destroy(first.gameObject);
		Engine.Step();
		Assert.Null(Screen.instance);
	}

	[Fact]
	public void ACombinedMeshHidesItsPartsAndKeepsItsObject()
	{
		GameObject court = new GameObject("court");
		court.AddComponent<MeshFilter>();
		court.AddComponent<MeshRenderer>();
		GameObject part = new GameObject("part");
		part.AddComponent<MeshFilter>();
		part.transform.parent = court.transform;
		// MeshCombine is added after the child exists; the Step runs its startup, which must leave
		// the court active and its part inactive.
		court.AddComponent<MeshCombine>();
		Engine.Step();
		Assert.True(court.active);
		Assert.False(part.active);
	}
}
