using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The court's line calls, the player's run to the ball, the AI's serve and return choices, and where and how both strike the ball.</summary>
public class CourtTests
{
	static readonly float netZ = TennisSpace.middleMiddle.z, midX = TennisSpace.middleMiddle.x;

	public CourtTests() { Kit.Fresh(); }

	static Vector3 At(float x, float z) { return new Vector3(x, 0, z); }

	[Fact]
	public void ABounceIsInOnTheLinesAndOutLongOrWide()
	{
		Vector3[] inside = { At(midX, netZ - 8), TennisSpace.leftTop, At(TennisSpace.rightSecondTop.x, netZ + 11) };
		Vector3[] outside = { At(midX, TennisSpace.middleTop.z - 0.1f), At(midX, TennisSpace.middleBottom.z + 0.1f),
			At(TennisSpace.leftSecondTop.x + 0.1f, netZ - 5), At(TennisSpace.rightSecondTop.x - 0.1f, netZ + 5) };
		foreach (Vector3 p in inside)
		{
			Assert.False(TennisSpace.ifPlayerOrAIPlayerHitOut(p));
			Assert.False(TennisSpace.ifTennisLandTooOut(p));
		}
		foreach (Vector3 p in outside)
		{
			Assert.True(TennisSpace.ifPlayerOrAIPlayerHitOut(p));
			Assert.True(TennisSpace.ifTennisLandTooOut(p));
		}
	}

	[Fact]
	public void AServeIsInOnlyInTheBoxAcrossFromTheServer()
	{
		// The player from the right court serves into the AI's +x box.
		GameRule.serve_place = GameRule.servePlace.SERVE_PLACE_4_RIGHT;
		Assert.False(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX + 2, netZ - 3)));
		Assert.True(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX - 2, netZ - 3)));
		Assert.True(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX + 2, netZ - 7)));
		Assert.True(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX + 2, netZ + 3)));
		// The AI from its right court serves into the player's -x box.
		GameRule.serve_place = GameRule.servePlace.SERVE_PLACE_1_RIGHT;
		Assert.False(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX - 2, netZ + 3)));
		Assert.True(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX + 2, netZ + 3)));
		Assert.True(TennisSpace.ifPlayerOrAIPlayerServeOut(At(midX - 4.5f, netZ + 3)));
	}

	[Fact]
	public void APlayerRunReachesItsSpotAndThenTheBallCanBeHit()
	{
		GameObject player = new GameObject("player");
		player.tag = "Player";
		player.AddComponent<MoveDriver>();
		player.transform.position = TennisSpace.PlayerBottomPosition;
		PlayerMove.staticTransform = player.transform;
		GameControl.Tennis = null;
		GameLogic.canPlayerHitTennis = false;
		AIPlayerDifficulty.playerAddSpeed = 0;
		TennisHitForce.isAfterFall = false;
		TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND;

		Vector3 ball = TennisSpace.PlayerBottomPosition + new Vector3(-2, 1, -1);
		PlayerMove.NewRunToTheBestPlaceToHitTennis(player.transform.position, ball, new Vector3(0, 0, 20));
		Vector3 spot = new Vector3(ball.x + 0.8f, 0, ball.z);
		Engine.Step();
		Assert.False(GameLogic.canPlayerHitTennis);
		Assert.True((player.transform.position - spot).magnitude < (TennisSpace.PlayerBottomPosition - spot).magnitude);
		for (int i = 0; i < 30; i++) Engine.Step();
		Assert.True((player.transform.position - spot).magnitude < 0.001f);
		Assert.True(GameLogic.canPlayerHitTennis);
		Assert.Equal(PlayerMove.PlayerRunMode.PLAYER_MODE_RIGHT_HAND_AFTER_LAND, PlayerMove.playerCurrentRunMode);
		PlayerMove.staticTransform = null;
	}

	[Fact]
	public void TheAIServesARealServeFromItsToss()
	{
		// The toss as GameLogic.AI_startThrowTennis makes it; the hit comes 0.3 s later.
		GameObject ball = new GameObject("tennis");
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.position = new Vector3(midX + 1, 2.071669f, TennisSpace.AIRunToBottomZ);
		body.velocity = new Vector3(0.5f, 5.5f, 0f);
		GameControl.Tennis = body;
		for (int i = 0; i < 19; i++) Engine.Step();

		int strongest = System.Array.IndexOf(GameData.readRankingScores(), 1);
		foreach (GameRule.GameMode mode in new[] { GameRule.GameMode.TRANNING, GameRule.GameMode.QUICK_PLAYER })
		{
			GameRule.currentGameMode = mode;
			GameData.saveCurrentAIDressNumber(strongest);
			AIPlayerDifficulty.hasInit = false;
			AIPlayerDifficulty.InitAICapacity();
			for (int fault = 0; fault < 2; fault++)
			{
				GameRule.currentServeFailNum = fault;
				for (int i = 0; i < 20; i++)
				{
					AIPlayerDifficulty.ResetServeParameter();
					TennisScript.TennisFlyPattern serve = AIPlayerDifficulty.GetAIServeHitMethod();
					Assert.InRange(serve, TennisScript.TennisFlyPattern.HIT_FAQIU1, TennisScript.TennisFlyPattern.HIT_FAQIU4);
				}
			}
		}
		GameRule.currentServeFailNum = 0;
		GameControl.Tennis = null;
	}

	[Fact]
	public void TheAIReturnsMostBallsIntoThePlayersCourt()
	{
		GameRule.currentGameMode = GameRule.GameMode.QUICK_PLAYER;
		AIPlayerDifficulty.hasInit = false;
		AIPlayerDifficulty.InitAICapacity();
		Vector3 rally = new Vector3(0, -3, -22);
		int shots = 0, inCourt = 0;
		for (int point = 0; point < 200; point++)
		{
			AIPlayerDifficulty.notOutContinueCount_sum = AIPlayerDifficulty.outContinueCount_sum = 0;
			AIPlayerDifficulty.SetHitMethodParameter();
			AIPlayerDifficulty.SetHitSideParameter();
			Assert.NotEqual(TennisScript.TennisFlyPattern.HIT_TOPSPIN, AIPlayerDifficulty.GetAIPlayerHitMethod(Vector3.zero));
			for (int shot = 0; shot < 5; shot++)
			{
				TennisScript.TennisFlyPattern method = AIPlayerDifficulty.GetAIPlayerHitMethod(rally);
				Assert.InRange(method, TennisScript.TennisFlyPattern.HIT_TOPSPIN, TennisScript.TennisFlyPattern.HIT_ZHENGPAI);
				Vector3 land = AIPlayerDifficulty.GetAIPlayerLandPositionDepandHitMethod(method, rally);
				Assert.True(land.z > netZ);
				shots++;
				if (!TennisSpace.ifPlayerOrAIPlayerHitOut(land)) inCourt++;
			}
		}
		Assert.InRange(inCourt, shots * 3 / 4, shots - 1);
	}

	// The AI and the player where given, the ball, and a flat drive coming in; AI run speed as at start.
	static Rigidbody Rally(Vector3 ai, Vector3 player)
	{
		GameLogic.AIplayer = new GameObject("AI").transform;
		GameLogic.AIplayer.position = ai;
		GameLogic.player = new GameObject("player").transform;
		GameLogic.player.position = player;
		AIPlayerDifficulty.runSpeed = 5.5f;
		TennisScript.currentTennisFlyPattern = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
		TennisState.currentState = TennisState.state.TENNIS_STATE_IS_RUNNING_TO_ME;
		return GameControl.Tennis = new GameObject("tennis").AddComponent<Rigidbody>();
	}

	// The same place or flight seen from the other end of the court.
	static Vector3 Mirror(Vector3 p) { return new Vector3(p.x, p.y, 2 * netZ - p.z); }
	static Vector3 Turned(Vector3 v) { return new Vector3(v.x, v.y, -v.z); }

	[Fact]
	public void NearTheNetTheAIAndThePlayerGoWhereTheyCanReachTheBall()
	{
		Rigidbody ball = Rally(Vector3.zero, At(-4, netZ + 3));
		// After a slice the AI plays from mid-court as from the net.
		AIPlayerMove.AIplayerHitMethod = TennisScript.TennisFlyPattern.HIT_BACKSPIN;
		// AI, ball, ball's velocity: late for the volley but in time after the bounce; a ball too low
		// to volley; too low to volley and too far to reach after the bounce; too low to volley, from
		// behind the service line.
		Vector3[,] rallies = { { At(-4, netZ - 6), new Vector3(0.5f, 1, netZ + 8), new Vector3(0, 3, -14) },
			{ At(-4, netZ - 3), new Vector3(-3, 1, netZ + 4), new Vector3(0, 3, -8) },
			{ At(-4, netZ - 3), new Vector3(0.5f, 1, netZ + 4), new Vector3(0, 2, -10) },
			{ At(-4, netZ - 9), new Vector3(4, 1, netZ + 4), new Vector3(0, 2, -10) } };
		for (int i = 0; i < rallies.GetLength(0); i++)
		{
			GameLogic.AIplayer.position = rallies[i, 0];
			ball.position = rallies[i, 1];
			TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK;
			Vector3 spot = TennisHitForce.GetAIPlayerBestStandPositionAndSetHitMethod(rallies[i, 2], 1, 1, rallies[i, 1], TennisScript.TennisFlyPattern.HIT_ZHENGPAI);
			Assert.Equal(TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND, TennisScript.AIplayerCurrentHitMethod);
			Assert.InRange(spot.z, 1, netZ);
			Assert.Equal(TennisScript.playerHitMethod.PLAYER_HIT_METHOD_BLOCK, TennisScript.playerCurrentHitMethod);
		}
		// The player at the net, the last ball seen from the other end.
		ball.position = Mirror(rallies[2, 1]);
		Vector3 playerSpot = TennisHitForce.GetPlayerBestStandPositionAndSetHitMethod(new Vector3(0, 2, 10), 1, 1, ball.position, TennisScript.TennisFlyPattern.HIT_ZHENGPAI);
		Assert.Equal(TennisScript.playerHitMethod.PLAYER_HIT_METHOD_AFTER_LAND, TennisScript.playerCurrentHitMethod);
		Assert.InRange(playerSpot.z, netZ + 3, TennisSpace.middleBottom.z);
		AIPlayerMove.AIplayerHitMethod = TennisScript.TennisFlyPattern.HIT_ZHENGPAI;
	}

	[Fact]
	public void EachStrokesSpotLiesWhereTheBallPassesAtThatStrokesHeight()
	{
		Rigidbody ball = Rally(At(midX, 8), Mirror(At(midX, 8)));
		Vector3 from = new Vector3(midX, 1, 22);
		// Lobs that rise over the net and fall at the AI's hit plane, to the high and to the low smash
		// height: the AI smashes them where it stands, and so does the player at the other end.
		Vector3[] lobs = { new Vector3(0, 6, -18), new Vector3(0, 5, -22) };
		for (int i = 0; i < lobs.Length; i++)
		{
			ball.position = from;
			Assert.Equal(8, TennisHitForce.GetAIPlayerHighPressureHighAndLow(lobs[i]).z, 2);
			Assert.Equal(i == 0 ? TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_HIGH : TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_HIGH_PRESSURE_LOW, TennisScript.AIplayerCurrentHitMethod);
			ball.position = Mirror(from);
			Assert.Equal(Mirror(At(midX, 8)).z, TennisHitForce.GetPlayerHighPressureHighAndLow(Turned(lobs[i])).z, 2);
			Assert.Equal((int)TennisScript.AIplayerCurrentHitMethod, (int)TennisScript.playerCurrentHitMethod);
		}
		// A lob still rising at the AI's volley line is volleyed where it comes down to the volley
		// height; a ball already under that height where the AI stands.
		GameLogic.AIplayer.position = At(midX, 9);
		GameLogic.player.position = Mirror(At(midX, 9));
		float top = 0.5f + 5.5f * 5.5f / (2 * PhysicsCalculate.g), topZ = 22 - 25 * 5.5f / PhysicsCalculate.g;
		float down = topZ - 25 * Mathf.Sqrt(2 * (top - TennisSpace.game_hit_fail_high.volleyLargestHigh) / PhysicsCalculate.g);
		Vector3[,] volleys = { { new Vector3(midX, 0.5f, 22), new Vector3(0, 5.5f, -25), At(midX, down) }, { from, new Vector3(0, 3, -25), At(midX, 9) } };
		for (int i = 0; i < volleys.GetLength(0); i++)
		{
			Assert.Equal(volleys[i, 2].z, TennisHitForce.GetAIPlayerVolleyStandPosition(volleys[i, 1], volleys[i, 0]).z, 2);
			Assert.Equal(Mirror(volleys[i, 2]).z, TennisHitForce.GetPlayerVolleyStandPosition(Turned(volleys[i, 1]), Mirror(volleys[i, 0])).z, 2);
		}
		// A ball bouncing away wide, with the AI out wide, is taken on its way up, as it comes down
		// outside the side band.
		GameLogic.AIplayer.position = At(6, 0);
		TennisHitForce.GetPlayerOrAIafterLandStandPosition(new Vector3(4, 3, -15), 1, 1, from, TennisScript.TennisFlyPattern.HIT_ZHENGPAI, false);
		Assert.False(TennisHitForce.isAfterFall);
	}

	[Fact]
	public void TheAIsReturnCrossesTheNetAtTheHeightOfItsLevel()
	{
		Rally(At(midX, 1), Vector3.zero);
		TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_AFTER_LAND;
		GameRule.currentGameMode = GameRule.GameMode.QUICK_PLAYER;
		AIPlayerDifficulty.hasInit = false;
		AIPlayerDifficulty.InitAICapacity();
		AIPlayerDifficulty.SetAIplayerPassNetHighDifficulity();
		// The level sets the height in tenths from the lowest clearance up to the stroke's own arc.
		Vector3 from = new Vector3(midX, 1, 1), stroke = new Vector3(0, 6, 20);
		float t = (netZ - from.z) / stroke.z, g = PhysicsCalculate.g;
		float arc = from.y + stroke.y * t - g * t * t / 2, lowest = PhysicsCalculate.GetPassNetLowestHigh(midX, TennisScript.TennisFlyPattern.HIT_ZHENGPAI);
		float height = lowest + (AIPlayerDifficulty.GetAIplayerPassNetHighDifficulity() - 1) * (arc - lowest) / 10;
		Vector3 shot = PhysicsCalculate.AIplayerDecideThePastNetHigh(from, At(midX, 20), stroke);
		t = (netZ - from.z) / shot.z;
		Assert.Equal(height, from.y + shot.y * t - g * t * t / 2, 2);
	}

	[Fact]
	public void TimingAimAndRacketMathsFollowTheirInputs()
	{
		Rigidbody ball = Rally(Vector3.zero, Vector3.zero);
		// The timing ratio falls from 0 to -1 over the 5 m beyond the in-time band, which ends 4.5 m
		// short of the best spot, 0.3 m behind the run's end.
		PlayerMove.PlayerRunToDestination = At(midX, 24);
		foreach (float beyond in new[] { 0.5f, 4.5f })
		{
			ball.position = At(midX, 24.3f - 4.5f - beyond);
			PhysicsCalculate.SetPlayerBestHitTimeRadio();
			Assert.Equal(-beyond / 5, GameLogic.bestHitTime, 3);
		}
		// A backspin's racket angle holds steady through its best band of heights.
		ball.position = new Vector3(midX, 1.5f, 22);
		Assert.Equal(TennisHitForce.BackspinSetAngle(ball.position, Vector3.zero), TennisHitForce.BackspinSetAngle(new Vector3(midX, 1.75f, 22), Vector3.zero));
		// A wider swipe to the right aims wider.
		float[] aim = new float[3], swipe = { 10, 30, 60 };
		for (int i = 0; i < 3; i++)
			aim[i] = Mathf.Abs(TennisHitForce.GetTheAngleByFingerDirection(new Vector3(100 * Mathf.Tan(swipe[i] * Mathf.Deg2Rad), 100, 0), ball.position, TennisSpace.leftSecondTop,
				(TennisSpace.middleSecondTop + TennisSpace.middleTop) / 2, TennisSpace.rightSecondTop, -80, 80, -80, 80));
		Assert.True(aim[0] < aim[1] && aim[1] < aim[2]);
		// A sideways part of the hit adds no lift or depth to the racket's push.
		Vector3 straight = new Vector3(0, 5, -20), sideways = new Vector3(8, 5, -20);
		Vector3 push = TennisHitForce.GetTheSupportForceFromPlayerHitForce(straight, 85, 1), sidePush = TennisHitForce.GetTheSupportForceFromPlayerHitForce(sideways, 85, 1);
		Assert.True(push.magnitude > 1);
		Assert.Equal(push.y, sidePush.y, 3);
		Assert.Equal(push.z, sidePush.z, 3);
		push = TennisHitForce.GetTheSupportForceFromAIPlayerHitForce(Turned(straight), 85, 1);
		sidePush = TennisHitForce.GetTheSupportForceFromAIPlayerHitForce(Turned(sideways), 85, 1);
		Assert.True(push.magnitude > 1);
		Assert.Equal(push.y, sidePush.y, 3);
	}
}
