/*
 * Holds fixed racket constants, one set for the player and a matching AI-prefixed set, none
 * computed at runtime.
 */
using UnityEngine;

public class RacketParameter
{
	//静态值
	public const float racketMass = 1f;
	public const float racketAntimissileRemainRadio = 0.3f;
	public const float racketHitRemainRadio = 1f;

	
	public const float AIracketMass = 1f;
	public const float AIracketAntimissileRemainRadio = 0.25f;
	public const float AIracketHitRemainRadio = 1f;
}
