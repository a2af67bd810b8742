using UnityEngine;

/// <summary>
/// The court in world coordinates. It is a real singles court lying along z: 23.77 m long, 8.23 m
/// wide, service lines 6.40 m either side of the net. The AI's half is at lower z and the player's
/// at higher z, "left" is +x, and the net runs across middleMiddle. The ground is y = 0 and every
/// height is in metres above it.
/// Naming: "Top" rows are on the AI's side, "Bottom" rows on the player's side, "Second" rows are
/// the service lines.
/// </summary>
public class TennisSpace
{
	// The centre line's x and the net's z.
	const float courtX = 0.5462f;
	const float netZ = 12.49414f;
	// Half the singles width, and the distances from the net to the service line and the baseline.
	const float halfWidth = 4.115f;
	const float serviceLineLength = 6.40f;
	const float baseLineLength = 11.885f;

	/// <summary>
	/// Where the player stands along z, from the baseline (first) to the net (last). It decides
	/// which strokes the next ball is predicted with (TennisHitForce.SetPlayerStandArea).
	/// </summary>
	public enum PlayerStandPosition
	{
		PLAYER_STAND_BOTTOM_USE_AFTER_LAND = 0,
		PLAYER_STAND_CLOSE_BOTTOM_USE_AFTER_LAND_OR_VOLLEY,
		PLAYER_STAND_FAR_FROM_BOTTOM_USE_VOLLEY_OR_AFTER_LAND,
		PLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND,
		PLAYER_STAND_CLOSE_NET_USE_BLOCK
	}

	/// <summary>
	/// The AI's mirror of PlayerStandPosition. Value 0 is stand position 0, the baseline.
	/// </summary>
	public enum AIPlayerStandPosition
	{
		AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND = 0,
		AIPLAYER_STAND_CLOSE_BOTTOM_USE_AFTER_LAND_OR_VOLLEY,
		AIPLAYER_STAND_FAR_FROM_BOTTOM_USE_VOLLEY_OR_AFTER_LAND,
		AIPLAYER_STAND_CLOSE_NET_USE_VOLLEY_OR_BLOCK_OR_AFTER_LAND,
		AIPLAYER_STAND_CLOSE_NET_USE_BLOCK
	}

	public static PlayerStandPosition playerCurrentStandPosition = PlayerStandPosition.PLAYER_STAND_BOTTOM_USE_AFTER_LAND;
	public static AIPlayerStandPosition AIplayerCurrentStandPosition = AIPlayerStandPosition.AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND;

	/// <summary>
	/// Ball heights (y) at which strokes can or cannot be made. GameControl sets
	/// afterLandBestHitHigh per court.
	/// </summary>
	public class game_hit_fail_high
	{
		// Serve: below serveHitNetLowestHigh the serve fails; from serveLowestHigh up to the toss
		// apex (about 3.35) it is a full serve.
		public static float serveHitNetLowestHigh = 1.5f;
		public static float serveLowestHigh = 2.3f;
		// Best height to take a bounced ball, in a rally and on the serve return.
		public static float afterLandBestHitHigh = 1.1f;
		public static float afterLandForServe = 1.2f;
		// Volley band.
		public static float volleyLowestHigh = 0.5f;
		public static float volleyLargestHigh = 1.8f;
		// Block band at the net.
		public static float lowestBlockHigh = 0.5f;
		public static float bestBlockHigh = 1.2f;
		public static float highestBlockHigh = 2.0f;
		// Low smash band.
		public static float highPressureLowLowestHigh = 2.0f;
		public static float highPressureLowBestHitHigh = 2.2f;
		public static float highPressureLowLargestHigh = 2.4f;
		// High smash band; above highPressurePassNetHigh the ball is out of reach.
		public static float highPressureLowest = 2.4f;
		public static float highPressureBestHitHigh = 2.8f;
		public static float highPressurePassNetHigh = 3.2f;
	}

	/// <summary>
	/// The lowest height at which a well-timed stroke crosses the net at its centre, per spin (the
	/// net's centre height plus a clearance). PhysicsCalculate adds the net's rise toward the posts.
	/// </summary>
	public class bestHitTimePassNetHigh
	{
		public static float backspinHigh = 1.05f;
		public static float topspinHigh = 1.35f;
		public static float zhengpaiHigh = 1.15f;
	}

	// Net heights: 0.914 at the centre strap, 1.07 at the posts, which stand 6.4 from the centre.
	public static float netHigh = 0.914f;
	public static float netHighLowest = 0.914f;
	public static float netHighest = 1.07f;
	public static float lengthBetweenHighAndLow = 6.4f;

	// Centre line: AI baseline, AI service line, net, player service line, player baseline.
	public static Vector3 middleTop = new Vector3(courtX, 0, netZ - baseLineLength);
	public static Vector3 middleSecondTop = new Vector3(courtX, 0, netZ - serviceLineLength);
	public static Vector3 middleMiddle = new Vector3(courtX, 0, netZ);
	public static Vector3 middleSecondBottom = new Vector3(courtX, 0, netZ + serviceLineLength);
	public static Vector3 middleBottom = new Vector3(courtX, 0, netZ + baseLineLength);

	// The singles sidelines on the AI's service line and baseline.
	public static Vector3 leftSecondTop = new Vector3(courtX + halfWidth, 0, netZ - serviceLineLength);
	public static Vector3 rightSecondTop = new Vector3(courtX - halfWidth, 0, netZ - serviceLineLength);
	public static Vector3 leftTop = new Vector3(courtX + halfWidth, 0, netZ - baseLineLength);
	public static Vector3 rightTop = new Vector3(courtX - halfWidth, 0, netZ - baseLineLength);

	/// <summary>
	/// Aim points between the centre and each sideline, halfway between the AI's service line and
	/// baseline.
	/// </summary>
	public static Vector3 secondLeftTop = new Vector3(courtX + halfWidth / 2, 0, netZ - (serviceLineLength + baseLineLength) / 2);
	public static Vector3 secondRightTop = new Vector3(courtX - halfWidth / 2, 0, netZ - (serviceLineLength + baseLineLength) / 2);

	// Serve stands, by GameRule.serve_place. Places 1 and 2 are AI serves, 3 and 4 player serves; the
	// server stands 1 m from the centre mark just behind the baseline, and the receiver diagonally
	// opposite, 3 m from the centre line and 1 m behind the baseline.
	public static Vector3 PlayerServePosition1 = new Vector3(courtX - 3.0f, 0, netZ + baseLineLength + 1.0f);
	public static Vector3 PlayerServePosition2 = new Vector3(courtX + 3.0f, 0, netZ + baseLineLength + 1.0f);
	public static Vector3 PlayerServePosition3 = new Vector3(courtX + 1.0f, 0, netZ + baseLineLength + 0.3f);
	public static Vector3 PlayerServePosition4 = new Vector3(courtX - 1.0f, 0, netZ + baseLineLength + 0.3f);
	public static Vector3 AIPlayerServePosition1 = new Vector3(courtX + 1.0f, 0, netZ - baseLineLength - 0.3f);
	public static Vector3 AIPlayerServePosition2 = new Vector3(courtX - 1.0f, 0, netZ - baseLineLength - 0.3f);
	public static Vector3 AIPlayerServePosition3 = new Vector3(courtX - 3.0f, 0, netZ - baseLineLength - 1.0f);
	public static Vector3 AIPlayerServePosition4 = new Vector3(courtX + 3.0f, 0, netZ - baseLineLength - 1.0f);

	/// <summary>
	/// The usual rally stand, 0.5 behind each baseline.
	/// </summary>
	public static Vector3 PlayerBottomPosition = new Vector3(courtX, 0, netZ + baseLineLength + 0.5f);
	public static Vector3 AIPlayerBottomPosition = new Vector3(courtX, 0, netZ - baseLineLength - 0.5f);

	/// <summary>
	/// The nearest z to the net at which each side hits (volleys and blocks), 2 m from the net; the
	/// close-net stands are there too.
	/// </summary>
	public static float closetHitZPosition_player = netZ + 2.0f;
	public static float closetHitZPosition_AIplayer = netZ - 2.0f;
	public static Vector3 PlayerCloseNetPosition = new Vector3(courtX, 0, netZ + 2.0f);
	public static Vector3 AIPlayerCloseNetPosition = new Vector3(courtX, 0, netZ - 2.0f);

	/// <summary>
	/// The z limits of the hitting area, 3.5 behind the player's (Zlarge) and the AI's (Zlow)
	/// baseline.
	/// </summary>
	public static float ZlargePosition = netZ + baseLineLength + 3.5f;
	public static float ZlowPosition = netZ - baseLineLength - 3.5f;

	// Stand bands, from the baseline toward the net: the baseline, 1.5 inside it, the service line,
	// and 4 m from the net.
	public static float playerRunToBottomZ = netZ + baseLineLength;
	public static float playerAfterLandZ = netZ + baseLineLength - 1.5f;
	public static float playerAfterLandOrVolleyZ1 = netZ + serviceLineLength;
	public static float playerAfterLandOrVolleyZ2 = netZ + 4.0f;
	public static float AIRunToBottomZ = netZ - baseLineLength;
	public static float AIplayerAfterLandZ = netZ - baseLineLength + 1.5f;
	public static float AIplayerAfterLandOrVolleyZ1 = netZ - serviceLineLength;
	public static float AIplayerAfterLandOrVolleyZ2 = netZ - 4.0f;

	/// <summary>
	/// x of block shots aimed along a sideline, 0.5 inside it.
	/// </summary>
	public static float inCourtXMax = courtX + halfWidth - 0.5f;
	public static float inCourtXMin = courtX - halfWidth + 0.5f;

	/// <summary>
	/// x thresholds, from +x to -x: the left sideline, the left and right thirds of the court, the
	/// right sideline.
	/// </summary>
	public static float firstArea = courtX + halfWidth;
	public static float secondArea = courtX + halfWidth / 3;
	public static float thirdArea = courtX - halfWidth / 3;
	public static float forthArea = courtX - halfWidth;

	/// <summary>
	/// True when a ball predicted to land at position lands out of the singles court, so the
	/// receiver lets it go.
	/// </summary>
	public static bool ifTennisLandTooOut(Vector3 position)
	{
		return ifPlayerOrAIPlayerHitOut(position);
	}

	/// <summary>
	/// True when a bounce at position is outside the singles court (the lines count as in).
	/// </summary>
	public static bool ifPlayerOrAIPlayerHitOut(Vector3 position)
	{
		return position.x > leftSecondTop.x || position.x < rightSecondTop.x
			|| position.z < middleTop.z || position.z > middleBottom.z;
	}

	/// <summary>
	/// True when a serve's first bounce at position is outside the service box diagonally opposite
	/// the server. Places 3 and 4 (player serves) use the AI's boxes, places 1 and 2 (AI serves) the
	/// player's; places 1 and 3 aim at -x, places 2 and 4 at +x.
	/// </summary>
	public static bool ifPlayerOrAIPlayerServeOut(Vector3 position)
	{
		// The box on the player's side by default, for the AI's serves.
		float minZ = middleMiddle.z;
		float maxZ = middleSecondBottom.z;
		float minX = middleMiddle.x;
		float maxX = middleMiddle.x;
		switch (GameRule.serve_place)
		{
			case GameRule.servePlace.SERVE_PLACE_1_RIGHT:
				minX = rightSecondTop.x;
				break;
			case GameRule.servePlace.SERVE_PLACE_2_LEFT:
				maxX = leftSecondTop.x;
				break;
			case GameRule.servePlace.SERVE_PLACE_3_LEFT:
				minZ = middleSecondTop.z;
				maxZ = middleMiddle.z;
				minX = rightSecondTop.x;
				break;
			case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
				minZ = middleSecondTop.z;
				maxZ = middleMiddle.z;
				maxX = leftSecondTop.x;
				break;
		}
		return position.x < minX || position.x > maxX || position.z < minZ || position.z > maxZ;
	}
}
