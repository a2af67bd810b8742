using UnityEngine;

/// <summary>
/// The computer opponent's ability and choices. InitAICapacity sets the ability once per match from
/// the opponent's world ranking; the per-point Set* calls roll the AI's plan for the point, and the
/// Get* calls make its serve and stroke choices from that plan. It also holds the player's outfit
/// bonuses and the swipe and racket tuning offsets that TennisHitForce reads.
/// </summary>
public class AIPlayerDifficulty
{
	// Whether InitAICapacity has run; GameState.Awake clears it, so it runs once per scene load.
	public static bool hasInit = false;

	/// <summary>
	/// The AI's ability, from 0 (weakest) to 1 (strongest). Every tuning value below is worked out
	/// from it in InitAICapacity.
	/// </summary>
	private static float ability = 0.5f;

	/// <summary>
	/// The AI's running speed in m/s. TennisHitForce divides by it, so it is always above 0.
	/// </summary>
	public static float runSpeed = 5.5f;

	// The player's outfit bonuses, summed by Store.SetPlayerDifficulty.
	public static float playerAddForce = 0f;
	public static float playerAddSpeed = 0f;

	// Racket angle offsets added to both players' strokes (serve and rally); 0 is neutral.
	public static float racketSubServeDegreeAdd = 0f;
	public static float racketSubNotServeDegreeAdd = 0f;

	// Offsets to the swipe lengths (inches) at which the player's shots change depth; 0 is neutral.
	// ChangeTheDifficultyDepandOnPhone sets them for the screen's physical size.
	public static float zhengPaiFingerLengthAdd = 0f;
	public static float TopspinFingerLengthAdd = 0f;
	public static float BackspinFingerLengthAdd = 0f;
	public static float zhengPaiServeFingerLengthAdd = 0f;
	public static float backspinServeFingerLengthAdd = 0f;

	/// <summary>
	/// Degrees taken off the AI's block angle, so a stronger AI blocks lower over the net.
	/// </summary>
	public static float netAttackDegree = 0f;

	/// <summary>
	/// Added to the AI serve's starting vertical speed (TennisHitForce.getTheSpeed); 0 is neutral.
	/// </summary>
	public static float serveSpeedAddForAI = 0f;

	// In-court and out shots of the AI in a row during the current point (GameControl clears them
	// each point).
	public static int notOutContinueCount_sum = 0;
	public static int outContinueCount_sum = 0;

	// Ability-derived tuning, set by InitAICapacity.
	// Base chance that a rally shot is aimed out, and its rise per in-court shot in a row.
	private static float outRate = 0.075f;
	private static float outRateStep = 0.01f;
	// How far toward the sideline (0 centre, 1 sideline) and how deep (0 net, 1 baseline) it aims.
	private static float aimWidth = 0.6f;
	private static float aimDepth = 0.72f;
	// Random spread of the target in metres.
	private static float aimSpread = 0.55f;
	// Strongest serve class, 1..4 (HIT_FAQIU1..HIT_FAQIU4).
	private static int serveMaxLevel = 3;
	// Base pass-net level, 1 (lowest over the net) .. 10 (highest).
	private static int passNetBase = 4;

	// The plan for the current point, rolled by the per-point Set* calls.
	private static int pointServeLevel = 3;
	private static float topspinRate = 0.3f;
	private static float backspinRate = 0.2f;
	private static int hitSide = 0;
	private static float sideChangeRate = 0.45f;
	private static int passNetHighDifficulity = 4;

	// The strongest serve class for a second serve.
	private const int secondServeLevel = 2;
	// An incoming ball faster than this (m/s) is returned more safely.
	private const float fastBallSpeed = 25f;
	// Distance (m) kept inside the lines for an in-court target.
	private const float lineMargin = 0.3f;

	/// <summary>
	/// Sets the AI's ability for this match from the opponent's world ranking (1 is the best of the
	/// 32; the tutorial opponent is the weakest), and sums the player's outfit bonuses. Runs once
	/// per scene load.
	/// </summary>
	public static void InitAICapacity()
	{
		if (hasInit)
		{
			return;
		}
		if (GameRule.currentGameMode == GameRule.GameMode.TRANNING)
		{
			ability = 0f;
		}
		else
		{
			int rank = GameData.readRankingScores()[GameData.readCurrentAINumber()];
			ability = (GlobalDefine.AI_NUMBER - rank) / (float)(GlobalDefine.AI_NUMBER - 1);
			if (ability < 0f)
			{
				ability = 0f;
			}
			else if (ability > 1f)
			{
				ability = 1f;
			}
		}

		runSpeed = 5f + 1.5f * ability;
		outRate = 0.12f - 0.09f * ability;
		outRateStep = 0.01f;
		aimWidth = 0.4f + 0.45f * ability;
		aimDepth = 0.6f + 0.25f * ability;
		aimSpread = 0.8f - 0.5f * ability;
		serveMaxLevel = 2 + (int)(ability * 2f + 0.5f);
		passNetBase = 1 + (int)((1f - ability) * 6f + 0.5f);
		netAttackDegree = ability;

		// The outfit bonuses are summed here too, so tour matches use the current outfit as quick
		// play does.
		Store.SetPlayerDifficulty();

		hasInit = true;
	}

	/// <summary>
	/// Scales the swipe-length thresholds with the screen's physical width against the 800 px
	/// reference screen at the default dpi, so a swipe across the same share of the screen has the
	/// same effect on a smaller or larger phone.
	/// </summary>
	public static void ChangeTheDifficultyDepandOnPhone()
	{
		float screenInch = Screen.width / GlobalDefine.GetDPI();
		float standardInch = GlobalDefine.STANDARD_SCREEN_WIDETH / GlobalDefine.DEAULT_SCREEN_DPI;
		float scale = screenInch / standardInch;
		if (scale < 0.8f)
		{
			scale = 0.8f;
		}
		else if (scale > 1.5f)
		{
			scale = 1.5f;
		}
		// The base thresholds are those in TennisHitForce.PlayerRacketAngleAndLanding/.RacketVelocities (1.8-0.4, 1, 2, 1.2 and 1.7).
		zhengPaiFingerLengthAdd = 1.4f * (scale - 1f);
		TopspinFingerLengthAdd = 1f * (scale - 1f);
		BackspinFingerLengthAdd = 2f * (scale - 1f);
		zhengPaiServeFingerLengthAdd = 1.2f * (scale - 1f);
		backspinServeFingerLengthAdd = 1.7f * (scale - 1f);
	}

	/// <summary>
	/// Rolls the strongest serve the AI will use this point: its best class or one below. A second
	/// serve (after a fault) is kept slower and safer.
	/// </summary>
	public static void ResetServeParameter()
	{
		pointServeLevel = Random.Range(serveMaxLevel - 1, serveMaxLevel + 1);
		if (GameRule.currentServeFailNum > 0 && pointServeLevel > secondServeLevel)
		{
			pointServeLevel = secondServeLevel;
		}
	}

	/// <summary>
	/// Rolls this point's stroke mix: a stronger AI plays more topspin.
	/// </summary>
	public static void SetHitMethodParameter()
	{
		topspinRate = 0.15f + 0.35f * ability + Random.Range(-0.1f, 0.1f);
		backspinRate = Random.Range(0.15f, 0.3f);
	}

	/// <summary>
	/// Rolls the side the AI starts aiming at this point (-1 toward -x, 0 middle, 1 toward +x), and
	/// how often it switches side; a stronger AI moves the player about more.
	/// </summary>
	public static void SetHitSideParameter()
	{
		hitSide = Random.Range(-1, 2);
		sideChangeRate = 0.2f + 0.5f * ability;
	}

	/// <summary>
	/// Rolls this point's pass-net level around the AI's base: a weaker AI hits higher, safer balls.
	/// </summary>
	public static void SetAIplayerPassNetHighDifficulity()
	{
		passNetHighDifficulity = passNetBase + Random.Range(-1, 2);
		if (passNetHighDifficulity < 1)
		{
			passNetHighDifficulity = 1;
		}
		else if (passNetHighDifficulity > 10)
		{
			passNetHighDifficulity = 10;
		}
	}

	/// <summary>
	/// The pass-net level for this point, 1..10 (PhysicsCalculate.AIplayerDecideThePastNetHigh).
	/// </summary>
	public static int GetAIplayerPassNetHighDifficulity()
	{
		return passNetHighDifficulity;
	}

	/// <summary>
	/// The AI's serve class, taken when it hits the ball: the class the ball's height allows
	/// (TennisHitForce.GetServeSpeedDegree), held to this point's strongest serve.
	/// </summary>
	public static TennisScript.TennisFlyPattern GetAIServeHitMethod()
	{
		TennisScript.TennisFlyPattern speedDegree = TennisHitForce.GetServeSpeedDegree(GameControl.Tennis.position, GameControl.Tennis.velocity);
		TennisScript.TennisFlyPattern maxDegree = (TennisScript.TennisFlyPattern)((int)TennisScript.TennisFlyPattern.HIT_FAQIU0 + pointServeLevel);
		if (speedDegree > maxDegree)
		{
			speedDegree = maxDegree;
		}
		return speedDegree;
	}

	/// <summary>
	/// The AI serve's target in the player's service box, diagonal from the server: place 1 serves
	/// into the -x box, place 2 into the +x box. It lands deep in the box, nearer the T or the
	/// sideline for a stronger AI, and always inside the lines.
	/// </summary>
	public static Vector3 GetAIPlayerServePlace()
	{
		float centreX = TennisSpace.middleSecondBottom.x;
		float sideX = TennisSpace.leftSecondTop.x;
		if (GameRule.serve_place == GameRule.servePlace.SERVE_PLACE_1_RIGHT)
		{
			sideX = TennisSpace.rightSecondTop.x;
		}
		float across = Random.Range(0.35f - 0.2f * ability, 0.65f + 0.2f * ability);
		float deep = Random.Range(0.75f, 0.9f);

		Vector3 place = Vector3.zero;
		place.x = centreX + (sideX - centreX) * across;
		place.z = TennisSpace.middleMiddle.z + (TennisSpace.middleSecondBottom.z - TennisSpace.middleMiddle.z) * deep;
		return place;
	}

	/// <summary>
	/// The AI's stroke for the ball coming at it (Vector3.zero when it returns a serve): topspin,
	/// backspin or flat by this point's mix. A serve return is never topspin, and a fast ball is
	/// sliced more often.
	/// </summary>
	public static TennisScript.TennisFlyPattern GetAIPlayerHitMethod(Vector3 tennisVelocity)
	{
		float backspin = backspinRate;
		if (tennisVelocity.magnitude > fastBallSpeed)
		{
			backspin += 0.2f;
		}
		float roll = Random.Range(0f, 1f);
		if (tennisVelocity.magnitude < 0.1f)
		{
			if (roll < backspin)
			{
				return TennisScript.TennisFlyPattern.HIT_BACKSPIN;
			}
			return TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
		}
		if (roll < topspinRate)
		{
			return TennisScript.TennisFlyPattern.HIT_TOPSPIN;
		}
		if (roll < topspinRate + backspin)
		{
			return TennisScript.TennisFlyPattern.HIT_BACKSPIN;
		}
		return TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
	}

	/// <summary>
	/// Where the AI's rally shot lands on the player's half. The side follows this point's plan,
	/// the depth the AI's ability and the stroke (topspin deeper, backspin shorter), and a fast
	/// incoming ball gives a safer target. Now and then, more often the longer the AI has kept the
	/// ball in during the point, the shot is aimed just out, wide or long.
	/// </summary>
	public static Vector3 GetAIPlayerLandPositionDepandHitMethod(TennisScript.TennisFlyPattern hitMethod, Vector3 tennisVelocity)
	{
		// Switch side now and then; from the middle it picks a side.
		if (Random.Range(0f, 1f) < sideChangeRate)
		{
			if (hitSide == 0)
			{
				hitSide = Random.Range(0, 2) * 2 - 1;
			}
			else
			{
				hitSide = -hitSide;
			}
		}

		float width = aimWidth;
		float depth = aimDepth;
		switch (hitMethod)
		{
		case TennisScript.TennisFlyPattern.HIT_TOPSPIN:
			depth += 0.1f;
			break;
		case TennisScript.TennisFlyPattern.HIT_BACKSPIN:
			depth -= 0.1f;
			break;
		}
		if (tennisVelocity.magnitude > fastBallSpeed)
		{
			width *= 0.7f;
			depth -= 0.05f;
		}

		float centreX = TennisSpace.middleSecondBottom.x;
		float sideX = TennisSpace.leftSecondTop.x;
		if (hitSide < 0)
		{
			sideX = TennisSpace.rightSecondTop.x;
		}
		float netZ = TennisSpace.middleMiddle.z;
		float baseZ = TennisSpace.middleBottom.z;

		Vector3 land = Vector3.zero;
		land.x = centreX + (sideX - centreX) * width * Mathf.Abs(hitSide) + Random.Range(-aimSpread, aimSpread);
		land.z = netZ + (baseZ - netZ) * depth + Random.Range(-aimSpread, aimSpread);

		// Kept inside the singles court, and no shorter than half-way from the net to the service
		// line.
		float leftX = TennisSpace.leftSecondTop.x - lineMargin;
		float rightX = TennisSpace.rightSecondTop.x + lineMargin;
		if (land.x > leftX)
		{
			land.x = leftX;
		}
		else if (land.x < rightX)
		{
			land.x = rightX;
		}
		float shortZ = netZ + (TennisSpace.middleSecondBottom.z - netZ) * 0.5f;
		if (land.z > baseZ - lineMargin)
		{
			land.z = baseZ - lineMargin;
		}
		else if (land.z < shortZ)
		{
			land.z = shortZ;
		}

		// Never two outs in a row; the chance grows with each in-court shot of the point.
		float outChance = outRate + notOutContinueCount_sum * outRateStep;
		if (outContinueCount_sum == 0 && Random.Range(0f, 1f) < outChance)
		{
			if (hitSide != 0 && Random.Range(0, 2) == 0)
			{
				if (hitSide > 0)
				{
					land.x = TennisSpace.leftSecondTop.x + Random.Range(0.3f, 1f);
				}
				else
				{
					land.x = TennisSpace.rightSecondTop.x - Random.Range(0.3f, 1f);
				}
			}
			else
			{
				land.z = baseZ + Random.Range(0.3f, 1f);
			}
			outContinueCount_sum++;
			notOutContinueCount_sum = 0;
		}
		else
		{
			notOutContinueCount_sum++;
			outContinueCount_sum = 0;
		}
		return land;
	}
}
