// The host's table for the match: the hardcourt scene and the prefabs it loads.
using System;
using UnityEngine;

static partial class Table
{
	// Court lines (TennisSpace): net at z 12.494, baselines at z 0.609 and 24.379, centre x 0.546.
	const float netZ = 12.49414f, courtX = 0.5462f;

	static Node[] Match()
	{
		return new Node[] {
			S<GameControl>().Link("objectGround", "Ground").Link("shadow_Player", "shadowPlayer").Link("shadow_AI", "shadowAI").Link("TempTennis", "Tennis"),
			S<GameState>(), S<GameLogic>(),
			N("MainCamera", typeof(Camera), typeof(Animation), typeof(MainCamera)).Link("tennisTrans", "Tennis"),
			// The ground: its top is y = 0, well beyond the lines on every side.
			N("Ground", typeof(GroundCollisionPlane001)).Box(courtX, -0.5f, netZ, 40, 1, 60).Kids(N("tempShadow")),
			// The two nets: one for each direction of flight, as high as the net's centre.
			N("Planenet1", typeof(Planenet1)).Box(courtX, 0.457f, netZ, 12.8f, 0.914f, 0.05f),
			N("Planenet2", typeof(Planenet2)).Box(courtX, 0.457f, netZ, 12.8f, 0.914f, 0.05f),
			// The ball; its box holds the collider material, bounciness 1 as PhysicsCalculate.tennisMaterialBounce assumes.
			N("Tennis", typeof(Rigidbody), typeof(TrailRenderer), typeof(TennisScript)).Tag("Tennis").Box(0, 0, 0, 0.067f, 0.067f, 0.067f).Bounce(1f),
			N("shadowPlayer", typeof(ShadowFollow)), N("shadowAI", typeof(ShadowFollow)),
			S<UI_Playing_Controller>().Kids(S<UI_GameOver_UI_Creator>(), S<UI_Playing_Creator>(), S<UI_Tranning_Creator>()),
			S<UI_SetBuyCoin_Creator>(),
		};
	}

	static Node MatchPrefab(string path)
	{
		switch (path)
		{
			case "UI/Playing_UI":
				return N("Playing_UI", typeof(Playing_UI), typeof(UI_Animation_Controller))
					.Link("bigScoresBackground", "BigScoreBackGround").Link("breakPoint", "BreakPointTexture").Link("speedUI", "SpeedUI")
					.Link("hitGood", "good").Link("hitEarly", "early").Link("hitLate", "late")
					.Link("objectMiddleText", "BigScoresShow").Link("breakPointText", "BreakPoint").Link("speedServe", "tennisSpeed").Kids(
					// What UI_Animation_Controller animates.
					Anim("late", typeof(GUITexture)), Anim("good", typeof(GUITexture)), Anim("early", typeof(GUITexture)),
					Anim("BigScoreBackGround", typeof(GUITexture)), Anim("SpeedUI", typeof(GUITexture)), Anim("BreakPointTexture", typeof(GUITexture)),
					Anim("Topspin", typeof(GUITexture)), Anim("Backspin", typeof(GUITexture)),
					Anim("BigScoresShow", typeof(GUIText)), Anim("BreakPoint", typeof(GUIText)), Anim("tennisSpeed", typeof(GUIText)));
			case "UI/GameOver_UI":
				return N("GameOver_UI", typeof(GameOver_UI)).Kids(
					S<GamePause>(), S<SingleGameOver>(), S<QuickPlayGameOver>(), S<AllGameOver>(), S<Withdraw>(), S<TheSamePart>());
			case "UI/Trainning_UI":
				return N("Trainning_UI", typeof(Trainning_UI), typeof(Tranning_Ani)).Kids(
					N("objectTouch", typeof(Animation)), N("objectRing", typeof(Animation)));
			case "AudioController":
				return N("AudioController", typeof(AudioSource), typeof(AudioController));
			case "court/Hardcourt_Prefab":
			case "court/US_Prefab":
				// Hard courts: GameControl colours the two surfaces found by tag.
				return N(path.Substring(6)).Kids(
					N("HardCourt1", typeof(MeshRenderer)).Tag("HardCourt1"), N("HardCourt2", typeof(MeshRenderer)).Tag("HardCourt2"));
			case "court/Meadow_Prefab":
			case "court/RED_Prefab":
				return N(path.Substring(6));
			case "player/player_man_prefab":
				return Body("player_man_prefab", "Player", typeof(PlayerAnimationControl), "objectTennis_player", -1, "Man_", ManParts);
			case "player/AI_man_prefab":
				return Body("AI_man_prefab", "AIPlayer", typeof(AIPlayerAnimationControl), "objectTennis_AI", 1, "AI_Man_", ManParts);
			case "player/player_girl_prefab":
				return Body("player_girl_prefab", "Player", typeof(PlayerAnimationControl), "objectTennis_player", -1, "Girl_", GirlParts);
			case "player/AI_girl_prefab":
				return Body("AI_girl_prefab", "AIPlayer", typeof(AIPlayerAnimationControl), "objectTennis_AI", 1, "AI_Girl_", GirlParts);
		}
		return null;
	}

	static readonly string[] ManParts = { "ArmsAndLegs", "Clothes", "Sleeve", "Necks", "Face", "Cap1", "Cap2", "Hair1", "Hair2", "Hair3", "Racket" };
	static readonly string[] GirlParts = { "ArmsAndLegs", "Clothes", "Braid", "Cap1", "Cap2", "Face", "Racket" };

	static Node Anim(string name, Type gui) { return N(name, gui, typeof(Animation)); }

	// A player: tagged root with its animation script, the body parts GameControl dresses by tag,
	// and the ball held before the serve, in front of the body (facing: -1 toward -z, 1 toward +z).
	static Node Body(string name, string tag, Type control, string ball, float facing, string prefix, string[] parts)
	{
		Node[] kids = new Node[parts.Length + 1];
		for (int i = 0; i < parts.Length; i++) kids[i] = N(prefix + parts[i], typeof(MeshRenderer)).Tag(prefix + parts[i]);
		kids[parts.Length] = N(ball).At(0.3f * -facing, 1.2f, 0.3f * facing);
		return N(name, typeof(Animation), control).Tag(tag).Kids(kids);
	}
}
