/*
 * Sets up a tennis match scene, tears it down again, and holds the static state that other scripts
 * read during play. Awake grabs the ball's rigidbody. LoadResources spawns the court and both
 * player models, tunes bounce and reach values for the court type, and dresses both models from
 * saved or table-driven outfit indices. It then starts a coroutine that puts both players at the
 * serve spots and starts their opening animations. InitGameParameter sets the time scale, the
 * rules, the first server and zeroed or resumed scores; ResetServePara clears per-point state and
 * gameOverSetPara freezes play at match end. UnloadResources drops every static reference before
 * freeing unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




/// <summary>
/// Most members are static so other scripts reach them as GameControl members without a reference;
/// the shadow and ground fields are filled in the inspector and read by LoadResources.
/// </summary>
public class GameControl : MonoBehaviour
{	
	public UI_Playing_Controller uiPlayingCtrl;
	/// <summary>
	/// LoadResources points this at the spawned player's transform, so it must be assigned in the
	/// inspector or that assignment throws.
	/// </summary>
	public ShadowFollow shadow_Player; 	//玩家阴影
	public ShadowFollow shadow_AI; 		//ai阴影
	public Rigidbody TempTennis;
	/// <summary>
	/// Spawned player instance, set by LoadResources and nulled by UnloadResources;
	/// LoadRelayResources moves it, so it must exist before that coroutine runs.
	/// </summary>
	public static GameObject objectPlayer; 	//玩家（预设体MAN）
	public static GameObject objectAIplayer; //AI（预设体AI_MAN）
	/// <summary>
	/// A ground already in the scene whose collider material bounciness LoadResources sets per
	/// court type; it is not the ground prefab that LoadResources instantiates.
	/// </summary>
	public GameObject objectGround; 	//预置体场地

    /// <summary>
    /// Ball rigidbody found by tag in Awake; it stays null after UnloadResources until the next
    /// scene's Awake sets it again.
    /// </summary>
    public static Rigidbody Tennis = null; //网球
	/// <summary>
	/// The default matches the hard-court value; LoadResources overwrites it per court with -220
	/// for grass, -140 for clay and -180 for hard.
	/// </summary>
	public static Vector3 bounceForce = new Vector3(0,-180,0); //重力加速度
	//预设体
	public static GameObject staticGround = null;		
	/// <summary>
	/// These prefab caches are filled by the PreLoad methods, which unload the previous prefab
	/// before loading the next; UnloadResources only nulls the references.
	/// </summary>
	public static GameObject staticPlayer = null;		//玩家预设体
	public static GameObject staticAI = null;		//AI预设体
	/// <summary>
	/// LoadResources refreshes this from GameData each time it runs, so the initial value matters
	/// only before the first load.
	/// </summary>
	public static bool isBoyPlaying = true;
	
	/// <summary>
	/// True while the ball is heading to the human side; only the two SetTennisIsRunningTo methods
	/// change it.
	/// </summary>
	public static bool tennisRunningToPlayer = false;
	
	//游戏是否结束了
	public static bool gameOver = false;

	void Start ()
	{	
	}
	
	/// <summary>
	/// Unity runs every Awake in a loaded scene before any Start, so Tennis is ready for other
	/// scripts' Start methods. The line throws if no active object carries the Tennis tag, and
	/// gravity is switched off on the ball's rigidbody.
	/// </summary>
	void Awake ()
	{
        Tennis = GameObject.FindWithTag("Tennis").rigidbody;
        Tennis.rigidbody.useGravity = false;
	}
	/// <summary>
	/// Frees the previously cached ground prefab, then loads the one indexed by
	/// GameData.currentCourtNumber; the as-cast leaves staticGround null if the load does not yield
	/// a GameObject.
	/// </summary>
	public static void PreLoadResourcesGround()
	{	if(staticGround)
		{
			Resources.UnloadAsset(staticGround);
		}
		staticGround = Resources.Load(Store.ground[GameData.currentCourtNumber]) as GameObject;
	}
	/// <summary>
	/// Unloads both cached prefabs first, then loads the male or female pair inside one branch, so
	/// player and AI prefabs always share a gender.
	/// </summary>
	public static void PreLoadResourcesPlayer()
	{	if(staticPlayer)
		{
			Resources.UnloadAsset(staticPlayer);
		}
		if(staticAI)
		{
			Resources.UnloadAsset(staticAI);
		}
		if(GameData.readIsBoyPlaying() == true)
		{
			staticPlayer = Resources.Load(Store.man_player) as GameObject;
        	staticAI = Resources.Load(Store.AI_man_player) as GameObject;
		}else
		{
			staticPlayer = Resources.Load(Store.girl_player) as GameObject;
        	staticAI = Resources.Load(Store.AI_girl_player) as GameObject;
		}
	}
    /// <summary>
    /// Builds the match scene, and the order of steps matters. The court switch must finish before
    /// its bounciness is copied to PhysicsCalculate. The models must be instantiated before their
    /// parts are looked up by tag. The coroutine started at the end relies on objectPlayer and
    /// objectAIplayer already being set.
    /// </summary>
    public void LoadResources()
    {	if(AudioController.instance == null)
		{
			// A new audio controller is made only when AudioController.instance is null.
			Instantiate(Resources.Load("AudioController"));
		}
		
		//加载场地
		int currentNumber = GameData.readWorldTourMode();
		int index = GameRule.WorldTourGroud [currentNumber];
		Instantiate(Resources.Load(Store.ground[index]));
		// Each case sets bounciness, spin reduction ratios, best hit height, downward force and
		// reach for one surface. An index outside 0 to 3 matches no case and leaves the values
		// from the previous match or the defaults in place.
		switch (index)
		{
		// Grass has the lowest bounce (0.55), the smallest spin ratios and the strongest downward
		// force (-220). Its reach values are 0.8 for normal shots, 0.9 for serve returns and 1.0
		// for the AI.
		case 1:	//草地场地(草地)
			objectGround.collider.material.bounciness = 0.55f;
			
			GroundCollisionPlane001.topspinSubRadio = 0.25f;
			GroundCollisionPlane001.topspinSubRadioX = 0.15f;
			GroundCollisionPlane001.zhengpaiSubRadio = 0.35f;
			GroundCollisionPlane001.zhengpaiSubRadioX = 0.20f;
			GroundCollisionPlane001.backspinSubRadio = 0.5f;
			GroundCollisionPlane001.backspinSubRadioX = 0.30f;
			GroundCollisionPlane001.serveSubRadio = 0.07f;
			GroundCollisionPlane001.serveSubRadioX = 0.07f;
			TennisSpace.game_hit_fail_high.afterLandBestHitHigh = 1.1f;
			bounceForce = new Vector3(0,-220,0);				//重力加速度
			GameLogic.hitLengthNotServe = 0.8f; //玩家可触碰距离
			GameLogic.hitLengthForServe = 0.9f; //玩家可触碰距离
			GameLogic.AI_hitLength = 1.0f;		//AI左右可接球距离
			break;
		// Clay has the highest bounce (0.8), the largest spin ratios, the weakest downward force
		// (-140) and the shortest normal-shot reach of the three surfaces.
		case 2:	//红土场地
			objectGround.collider.material.bounciness = 0.8f;
			GroundCollisionPlane001.topspinSubRadio = 0.5f;
			GroundCollisionPlane001.topspinSubRadioX = 0.4f;
			GroundCollisionPlane001.zhengpaiSubRadio = 0.6f;
			GroundCollisionPlane001.zhengpaiSubRadioX = 0.5f;
			GroundCollisionPlane001.backspinSubRadio = 0.8f;
			GroundCollisionPlane001.backspinSubRadioX = 0.6f;
			GroundCollisionPlane001.serveSubRadio = 0.15f;
			GroundCollisionPlane001.serveSubRadioX = 0.15f;
			TennisSpace.game_hit_fail_high.afterLandBestHitHigh = 1.2f;
			bounceForce = new Vector3(0,-140,0);				//重力加速度
			GameLogic.hitLengthNotServe = 0.6f; //玩家可触碰距离
			GameLogic.hitLengthForServe = 0.8f; //玩家可触碰距离
			GameLogic.AI_hitLength = 0.8f;		//AI左右可接球距离
			break;
		
	// Index 0 shares the hard-court settings. Only this branch also swaps textures on the objects
	// tagged HardCourt1 and HardCourt2; if FindWithTag finds no such object it returns null and
	// the line throws.
	case 0:
		case 3:	//硬地场地
			objectGround.collider.material.bounciness = 0.65f;
			GroundCollisionPlane001.topspinSubRadio = 0.35f;
			GroundCollisionPlane001.topspinSubRadioX = 0.2f;
			GroundCollisionPlane001.zhengpaiSubRadio = 0.45f;
			GroundCollisionPlane001.zhengpaiSubRadioX = 0.3f;
			GroundCollisionPlane001.backspinSubRadio = 0.7f;
			GroundCollisionPlane001.backspinSubRadioX = 0.4f;
			GroundCollisionPlane001.serveSubRadio = 0.1f;
			GroundCollisionPlane001.serveSubRadioX = 0.1f;
			TennisSpace.game_hit_fail_high.afterLandBestHitHigh = 1.1f;
			GameLogic.hitLengthNotServe = 0.7f; //玩家可触碰距离
			GameLogic.hitLengthForServe = 0.8f; //玩家可触碰距离
			GameLogic.AI_hitLength = 0.9f;		//AI左右可接球距离
			bounceForce = new Vector3(0,-180,0);				//重力加速度
			//替换硬地场地的颜色
			GameObject.FindWithTag ("HardCourt1").renderer.material.mainTexture = (Texture)Resources.Load(Store.court_texture1 [GameRule.WorldTourGroundColor[currentNumber]]);
			GameObject.FindWithTag ("HardCourt2").renderer.material.mainTexture = (Texture)Resources.Load(Store.court_texture2 [GameRule.WorldTourGroundColor[currentNumber]]);
			break;
		}
		// This copy runs after the switch so PhysicsCalculate sees the surface just chosen; for an
		// unmatched index it gets whatever bounciness the material already had.
		PhysicsCalculate.groundMaterialBounce = objectGround.collider.material.bounciness;
		//玩家（选择性别）
		int nullAddTexture = -1;
		isBoyPlaying = GameData.readIsBoyPlaying();
		if (isBoyPlaying == true)	//男孩
		{	
			// Spawn both models, then point every follower at them, since GameLogic, the shadows,
			// the move scripts and the camera all read these transforms.
			objectPlayer = Instantiate(Resources.Load(Store.man_player)) as GameObject;
			objectAIplayer = Instantiate(Resources.Load(Store.AI_man_player)) as GameObject;
			GameLogic.player = objectPlayer.transform;
        	GameLogic.AIplayer = objectAIplayer.transform;
			shadow_Player.follow = objectPlayer.transform;
			shadow_AI.follow = objectAIplayer.transform;
			//控制器更新始终指向player
			PlayerMove.staticTransform = objectPlayer.transform;	//和player具有相同的Transform
			AIPlayerMove.staticTransform = objectAIplayer.transform;	//和player具有相同的Transform
			MainCamera.follow = objectPlayer.transform;
			
			//init player's preview address
			GameObject [] PlayerPreviewObject = new GameObject[GlobalDefine.MAN_LIMB];
			PlayerPreviewObject [0] = GameObject.FindWithTag ("Man_ArmsAndLegs");
			PlayerPreviewObject [1] = GameObject.FindWithTag ("Man_Clothes");
			PlayerPreviewObject [2] = GameObject.FindWithTag ("Man_Sleeve");
			PlayerPreviewObject [3] = GameObject.FindWithTag ("Man_Necks");
			PlayerPreviewObject [4] = GameObject.FindWithTag ("Man_Face");
			PlayerPreviewObject [5] = GameObject.FindWithTag ("Man_Cap1");
			PlayerPreviewObject [6] = GameObject.FindWithTag ("Man_Cap2");
			PlayerPreviewObject [7] = GameObject.FindWithTag ("Man_Hair1");
			PlayerPreviewObject [8] = GameObject.FindWithTag ("Man_Hair2");
			PlayerPreviewObject [9] = GameObject.FindWithTag ("Man_Hair3");
			PlayerPreviewObject [10] = GameObject.FindWithTag ("Man_Racket");
			
			//玩家
			if (GameData.PlayerCurrentAddress [0] != nullAddTexture)
			{
				PlayerPreviewObject [0].SetActive (true);
				PlayerPreviewObject [0].renderer.sharedMaterial.mainTexture = null;
				PlayerPreviewObject [0].renderer.material.mainTexture = null;
				PlayerPreviewObject [0].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.armsAndLegs [GameData.PlayerCurrentAddress [0]]);
			} else
			{
				PlayerPreviewObject [0].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [1] != nullAddTexture)
			{
				PlayerPreviewObject [1].SetActive (true);
				PlayerPreviewObject [1].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.clothes [GameData.PlayerCurrentAddress [1]]);
			} else
			{
				PlayerPreviewObject [1].SetActive (false);
			}
			
			// The sleeve reuses the clothes texture from slot 1, so slot 1 must be set first. If
			// clothes is -1, the sleeve still gets whatever texture that material last held.
			if (GameData.PlayerCurrentAddress [2] != nullAddTexture)
			{
				PlayerPreviewObject [2].SetActive (true);
				PlayerPreviewObject [2].renderer.sharedMaterial.mainTexture = PlayerPreviewObject [1].renderer.sharedMaterial.mainTexture;
			} else
			{
				PlayerPreviewObject [2].SetActive (false);
			}
			
			// The neck follows the same rule as the sleeve and takes the clothes texture from slot
			// 1.
			if (GameData.PlayerCurrentAddress [3] != nullAddTexture)
			{
				PlayerPreviewObject [3].SetActive (true);
				PlayerPreviewObject [3].renderer.sharedMaterial.mainTexture = PlayerPreviewObject [1].renderer.sharedMaterial.mainTexture;
			} else
			{
				PlayerPreviewObject [3].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [4] != nullAddTexture)
			{
				PlayerPreviewObject [4].SetActive (true);
				PlayerPreviewObject [4].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.faces [GameData.PlayerCurrentAddress [4]]);
			} else
			{
				PlayerPreviewObject [4].SetActive (false);
			}
			
			// Both cap slots draw from Store.cap and all three hair slots from Store.hair, each
			// with its own index.
			if (GameData.PlayerCurrentAddress [5] != nullAddTexture)
			{
				PlayerPreviewObject [5].SetActive (true);
				PlayerPreviewObject [5].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [GameData.PlayerCurrentAddress [5]]);
			} else
			{
				PlayerPreviewObject [5].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [6] != nullAddTexture)
			{
				PlayerPreviewObject [6].SetActive (true);
				PlayerPreviewObject [6].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [GameData.PlayerCurrentAddress [6]]);
			} else
			{
				PlayerPreviewObject [6].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [7] != nullAddTexture)
			{
				PlayerPreviewObject [7].SetActive (true);
				PlayerPreviewObject [7].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.hair [GameData.PlayerCurrentAddress [7]]);
			} else
			{
				PlayerPreviewObject [7].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [8] != nullAddTexture)
			{
				PlayerPreviewObject [8].SetActive (true);
				PlayerPreviewObject [8].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.hair [GameData.PlayerCurrentAddress [8]]);
			} else
			{
				PlayerPreviewObject [8].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [9] != nullAddTexture)
			{
				PlayerPreviewObject [9].SetActive (true);
				PlayerPreviewObject [9].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.hair [GameData.PlayerCurrentAddress [9]]);
			} else
			{
				PlayerPreviewObject [9].SetActive (false);
			}
			
			if (GameData.PlayerCurrentAddress [10] != nullAddTexture)
			{
				PlayerPreviewObject [10].SetActive (true);
				PlayerPreviewObject [10].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.racket [GameData.PlayerCurrentAddress [10]]);
			} else
			{
				PlayerPreviewObject [10].SetActive (false);
			}
			
			// The AI model is dressed slot for slot like the player, from the same Store tables.
			GameObject [] AIPreviewObject = new GameObject[GlobalDefine.MAN_LIMB];
			AIPreviewObject [0] = GameObject.FindWithTag ("AI_Man_ArmsAndLegs");
			AIPreviewObject [1] = GameObject.FindWithTag ("AI_Man_Clothes");
			AIPreviewObject [2] = GameObject.FindWithTag ("AI_Man_Sleeve");
			AIPreviewObject [3] = GameObject.FindWithTag ("AI_Man_Necks");
			AIPreviewObject [4] = GameObject.FindWithTag ("AI_Man_Face");
			AIPreviewObject [5] = GameObject.FindWithTag ("AI_Man_Cap1");
			AIPreviewObject [6] = GameObject.FindWithTag ("AI_Man_Cap2");
			AIPreviewObject [7] = GameObject.FindWithTag ("AI_Man_Hair1");
			AIPreviewObject [8] = GameObject.FindWithTag ("AI_Man_Hair2");
			AIPreviewObject [9] = GameObject.FindWithTag ("AI_Man_Hair3");
			AIPreviewObject [10] = GameObject.FindWithTag ("AI_Man_Racket");
			// This picks the current opponent's row of Store.AI_Body_limb; for opponent 3, slot
			// 4's texture index is Store.AI_Body_limb[3, 4], and a number past the table's rows
			// throws.
			int playerNumber = GameData.readCurrentAINumber();
			
			//AI
			if (Store.AI_Body_limb [playerNumber, 0] != nullAddTexture)
			{
				
				AIPreviewObject [0].SetActive (true);
				AIPreviewObject [0].renderer.sharedMaterial.mainTexture = null;
				AIPreviewObject [0].renderer.material.mainTexture = null;
				AIPreviewObject [0].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.armsAndLegs [Store.AI_Body_limb [playerNumber, 0]]);
			} else
			{
				AIPreviewObject [0].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 1] != nullAddTexture)
			{
				
				AIPreviewObject [1].SetActive (true);
				AIPreviewObject [1].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.clothes [Store.AI_Body_limb [playerNumber, 1]]);
			} else
			{
				AIPreviewObject [1].SetActive (false);
			}
			
			// The AI sleeve copies the AI clothes texture, so it depends on slot 1 being handled
			// first, as for the player.
			if (Store.AI_Body_limb [playerNumber, 2] != nullAddTexture)
			{
				
				AIPreviewObject [2].SetActive (true);
				AIPreviewObject [2].renderer.sharedMaterial.mainTexture = AIPreviewObject [1].renderer.sharedMaterial.mainTexture;
			} else
			{
				AIPreviewObject [2].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 3] != nullAddTexture)
			{
				
				AIPreviewObject [3].SetActive (true);
				AIPreviewObject [3].renderer.sharedMaterial.mainTexture = AIPreviewObject [1].renderer.sharedMaterial.mainTexture;
			} else
			{
				AIPreviewObject [3].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 4] != nullAddTexture)
			{
				
				AIPreviewObject [4].SetActive (true);
				AIPreviewObject [4].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.faces [Store.AI_Body_limb [playerNumber, 4]]);
			} else
			{
				AIPreviewObject [4].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 5] != nullAddTexture)
			{
				
				AIPreviewObject [5].SetActive (true);
				AIPreviewObject [5].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [Store.AI_Body_limb [playerNumber, 5]]);
			} else
			{
				AIPreviewObject [5].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 6] != nullAddTexture)
			{
				
				AIPreviewObject [6].SetActive (true);
				AIPreviewObject [6].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [Store.AI_Body_limb [playerNumber, 6]]);
			} else
			{
				AIPreviewObject [6].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 7] != nullAddTexture)
			{
				
				AIPreviewObject [7].SetActive (true);
				AIPreviewObject [7].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.hair [Store.AI_Body_limb [playerNumber, 7]]);
			} else
			{
				AIPreviewObject [7].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 8] != nullAddTexture)
			{
				
				AIPreviewObject [8].SetActive (true);
				AIPreviewObject [8].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.hair [Store.AI_Body_limb [playerNumber, 8]]);
			} else
			{
				AIPreviewObject [8].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 9] != nullAddTexture)
			{
				
				AIPreviewObject [9].SetActive (true);
				AIPreviewObject [9].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.hair [Store.AI_Body_limb [playerNumber, 9]]);
			} else
			{
				AIPreviewObject [9].SetActive (false);
			}
			
			if (Store.AI_Body_limb [playerNumber, 10] != nullAddTexture)
			{
				
				AIPreviewObject [10].SetActive (true);
				AIPreviewObject [10].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.racket [Store.AI_Body_limb [playerNumber, 10]]);
			} else
			{
				AIPreviewObject [10].SetActive (false);
			}
			
			
		} else
		{	//女孩
			//加载 AI ，并设置当前 AI 渲染
			
			objectPlayer = Instantiate (Resources.Load (Store.girl_player)) as GameObject;
			objectAIplayer = Instantiate (Resources.Load (Store.AI_girl_player)) as GameObject;
			// The girl branch wires the same followers as the boy branch, only in a different
			// order.
			shadow_Player.follow = objectPlayer.transform;
			shadow_AI.follow = objectAIplayer.transform;
			
			GameLogic.player = objectPlayer.transform;
			GameLogic.AIplayer = objectAIplayer.transform;
			PlayerMove.staticTransform = objectPlayer.transform;
			AIPlayerMove.staticTransform = objectAIplayer.transform;
			MainCamera.follow = objectPlayer.transform;
			
			// The girl model has seven slots. The braid uses girl_hair, caps and racket share
			// Store.cap and Store.racket with the male model, and no slot copies another slot's
			// texture.
			GameObject [] PlayerPreviewObject = new GameObject[GlobalDefine.GIRL_LIMB];
			PlayerPreviewObject [0] = GameObject.FindWithTag ("Girl_ArmsAndLegs");
			PlayerPreviewObject [1] = GameObject.FindWithTag ("Girl_Clothes");
			PlayerPreviewObject [2] = GameObject.FindWithTag ("Girl_Braid");
			PlayerPreviewObject [3] = GameObject.FindWithTag ("Girl_Cap1");
			PlayerPreviewObject [4] = GameObject.FindWithTag ("Girl_Cap2");
			PlayerPreviewObject [5] = GameObject.FindWithTag ("Girl_Face");
			PlayerPreviewObject [6] = GameObject.FindWithTag ("Girl_Racket");
			
			//Player装备
			if (GameData.playerGirlCurrentDress [0] != nullAddTexture)
			{
				// Unlike male slot 0, this slot sets the shared texture without first clearing the
				// renderer's own material.
				PlayerPreviewObject [0].SetActive (true);
				PlayerPreviewObject [0].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girlArmsAndLegs [GameData.playerGirlCurrentDress [0]]);
			} else
			{
				PlayerPreviewObject [0].SetActive (false);
			}
			
			if (GameData.playerGirlCurrentDress [1] != nullAddTexture)
			{
				PlayerPreviewObject [1].SetActive (true);
				PlayerPreviewObject [1].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girlClothes [GameData.playerGirlCurrentDress [1]]);
			} else
			{
				PlayerPreviewObject [1].SetActive (false);
			}
			
			if (GameData.playerGirlCurrentDress [2] != nullAddTexture)
			{
				PlayerPreviewObject [2].SetActive (true);
				PlayerPreviewObject [2].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girl_hair [GameData.playerGirlCurrentDress [2]]);
			} else
			{
				PlayerPreviewObject [2].SetActive (false);
			}
			
			if (GameData.playerGirlCurrentDress [3] != nullAddTexture)
			{
				PlayerPreviewObject [3].SetActive (true);
				PlayerPreviewObject [3].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [GameData.playerGirlCurrentDress [3]]);
			} else
			{
				PlayerPreviewObject [3].SetActive (false);
			}
			
			
			if (GameData.playerGirlCurrentDress [4] != nullAddTexture)
			{
				PlayerPreviewObject [4].SetActive (true);
				PlayerPreviewObject [4].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [GameData.playerGirlCurrentDress [4]]);
			} else
			{
				PlayerPreviewObject [4].SetActive (false);
			}
			
			if (GameData.playerGirlCurrentDress [5] != nullAddTexture)
			{
				PlayerPreviewObject [5].SetActive (true);
				PlayerPreviewObject [5].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girlFace [GameData.playerGirlCurrentDress [5]]);
			} else
			{
				PlayerPreviewObject [5].SetActive (false);
			}
			
			if (GameData.playerGirlCurrentDress [6] != nullAddTexture)
			{
				PlayerPreviewObject [6].SetActive (true);
				PlayerPreviewObject [6].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.racket [GameData.playerGirlCurrentDress [6]]);
			} else
			{
				PlayerPreviewObject [6].SetActive (false);
			}
			
			
			GameObject [] AIPreviewObject = new GameObject[GlobalDefine.GIRL_LIMB];
			AIPreviewObject [0] = GameObject.FindWithTag ("AI_Girl_ArmsAndLegs");
			AIPreviewObject [1] = GameObject.FindWithTag ("AI_Girl_Clothes");
			AIPreviewObject [2] = GameObject.FindWithTag ("AI_Girl_Braid");
			AIPreviewObject [3] = GameObject.FindWithTag ("AI_Girl_Cap1");
			AIPreviewObject [4] = GameObject.FindWithTag ("AI_Girl_Cap2");
			AIPreviewObject [5] = GameObject.FindWithTag ("AI_Girl_Face");
			AIPreviewObject [6] = GameObject.FindWithTag ("AI_Girl_Racket");
			
			// Girl opponents read their outfit row from Store.AI_girl_limb, indexed by the same
			// opponent number as the male table.
			int playerNumber = GameData.readCurrentAINumber ();
			//AI装备
			if (Store.AI_girl_limb [playerNumber, 0] != nullAddTexture)
			{
				
				AIPreviewObject [0].SetActive (true);
				AIPreviewObject [0].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girlArmsAndLegs [Store.AI_girl_limb [playerNumber, 0]]);
			} else
			{
				AIPreviewObject [0].SetActive (false);
			}
			
			if (Store.AI_girl_limb [playerNumber, 1] != nullAddTexture)
			{
				
				AIPreviewObject [1].SetActive (true);
				AIPreviewObject [1].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girlClothes [Store.AI_girl_limb [playerNumber, 1]]);
			} else
			{
				AIPreviewObject [1].SetActive (false);
			}
			
			if (Store.AI_girl_limb [playerNumber, 2] != nullAddTexture)
			{
				
				AIPreviewObject [2].SetActive (true);
				AIPreviewObject [2].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girl_hair [Store.AI_girl_limb [playerNumber, 2]]);
			} else
			{
				AIPreviewObject [2].SetActive (false);
			}
			
			if (Store.AI_girl_limb [playerNumber, 3] != nullAddTexture)
			{
				
				AIPreviewObject [3].SetActive (true);
				AIPreviewObject [3].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [Store.AI_girl_limb [playerNumber, 3]]);
			} else
			{
				AIPreviewObject [3].SetActive (false);
			}
			
			if (Store.AI_girl_limb [playerNumber, 4] != nullAddTexture)
			{
				
				AIPreviewObject [4].SetActive (true);
				AIPreviewObject [4].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.cap [Store.AI_girl_limb [playerNumber, 4]]);
			} else
			{
				AIPreviewObject [4].SetActive (false);
			}
			
			if (Store.AI_girl_limb [playerNumber, 5] != nullAddTexture)
			{
				
				AIPreviewObject [5].SetActive (true);
				AIPreviewObject [5].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.girlFace [Store.AI_girl_limb [playerNumber, 5]]);
			} else
			{
				AIPreviewObject [5].SetActive (false);
			}
			
			if (Store.AI_girl_limb [playerNumber, 6] != nullAddTexture)
			{
				
				AIPreviewObject [6].SetActive (true);
				AIPreviewObject [6].renderer.sharedMaterial.mainTexture = (Texture)Resources.Load (Store.racket [Store.AI_girl_limb [playerNumber, 6]]);
			} else
			{
				AIPreviewObject [6].SetActive (false);
			}
			
			
			
		}
		
		// The coroutine is started last so both spawned models and their transforms exist when it
		// repositions them.
		StartCoroutine (LoadRelayResources ());
    }

    /// <summary>
    /// Places both players at the serve spots for GameRule.serve_place, waits 0.4 seconds of scaled
    /// time, then places them again and starts the animations. The server goes from idle to bounce
    /// and the receiver goes to idle. With Time.timeScale at 1.25, the wait lasts 0.32 real
    /// seconds.
    /// </summary>
    public IEnumerator LoadRelayResources()
    {	
        //play から Bounce までAnimation再生
		PlayerAnimationControl.animationTrigger = true;
		AIPlayerAnimationControl.animationTrigger = true;
		
		// Places 1 and 2 are AI serves: the AI turns to its serve angle, its ball object is shown
		// and the player's is hidden. Places 3 and 4 mirror this for the player, and a serve_place
		// matching no case moves nobody.
		switch(GameRule.serve_place)
		{
			case GameRule.servePlace.SERVE_PLACE_1_RIGHT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition1;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition1;
						objectAIplayer.transform.rotation = Quaternion.identity;
						// Rotation is reset to identity before Rotate so the serve angle is
						// absolute rather than added to the current facing.
						objectAIplayer.transform.Rotate(0,AIPlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(false);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(true);
						break;
			case GameRule.servePlace.SERVE_PLACE_2_LEFT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition2;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition2;
						objectAIplayer.transform.rotation = Quaternion.identity;
						objectAIplayer.transform.Rotate(0,AIPlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(false);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(true);
						break;
			case GameRule.servePlace.SERVE_PLACE_3_LEFT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition3;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition3;
						objectPlayer.transform.rotation = Quaternion.identity;
						objectPlayer.transform.Rotate(0,PlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(true);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(false);
						break;
			case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition4;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition4;
						objectPlayer.transform.rotation = Quaternion.identity;
						objectPlayer.transform.Rotate(0,PlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(true);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(false);
						break;
		}
		// The placement is repeated after the wait so both players stand at their spots at the
		// moment the animations start.
		yield return new WaitForSeconds (0.4f);
		//重复一遍
		switch(GameRule.serve_place)
		{
			case GameRule.servePlace.SERVE_PLACE_1_RIGHT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition1;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition1;
						objectAIplayer.transform.rotation = Quaternion.identity;
						objectAIplayer.transform.Rotate(0,AIPlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(false);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(true);
						// Animations start only in this second pass, with the AI bouncing the ball
						// while the player idles.
						AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE);
						PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_TO_IDLE);
						break;
			case GameRule.servePlace.SERVE_PLACE_2_LEFT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition2;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition2;
						objectAIplayer.transform.rotation = Quaternion.identity;
						objectAIplayer.transform.Rotate(0,AIPlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(false);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(true);
						AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE);
						PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_TO_IDLE);
						break;
			case GameRule.servePlace.SERVE_PLACE_3_LEFT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition3;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition3;
						objectPlayer.transform.rotation = Quaternion.identity;
						objectPlayer.transform.Rotate(0,PlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(true);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(false);
						AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_TO_IDLE);
						PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE);
						break;
			case GameRule.servePlace.SERVE_PLACE_4_RIGHT:
						objectPlayer.transform.position = TennisSpace.PlayerServePosition4;
						objectAIplayer.transform.position = TennisSpace.AIPlayerServePosition4;
						objectPlayer.transform.rotation = Quaternion.identity;
						objectPlayer.transform.Rotate(0,PlayerMove.serveAngle,0);
						//屏蔽球拍
						if(PlayerMove.objectTennis_player)
							PlayerMove.objectTennis_player.SetActive(true);
						if(AIPlayerMove.objectTennis_AI)
							AIPlayerMove.objectTennis_AI.SetActive(false);
						AIPlayerAnimationController.PlayAIAnimation(AIPlayerAnimationControl.AIPlayerAnimationState.AIPLAYER_ANIMATION_TO_IDLE);
						PlayerAnimationController.PlayPlayerAnimation(PlayerAnimationControl.PlayerAnimationState.PLAYER_ANIMATION_FORM_IDLE_TO_BOUNCE);
						break;
		}
    }
	
	/// <summary>
	/// Called when the ball heads to the AI. It switches Planenet1's component on and Planenet2's
	/// off, clears the running-to-player flag and the AI-side ground contact, and leaves both hit
	/// permissions false.
	/// </summary>
	public static void SetTennisIsRunningToAIPlayer()
	{
		Planenet1.pain1.enabled = true;
		Planenet2.pain2.enabled = false;	
		tennisRunningToPlayer = false;
		// Only the side the ball is heading to has its ground-contact flag cleared here.
		GroundCollisionPlane001.CollisionAIPlayerSide = false;
		GameLogic.canAIHitTennis = false;
		GameLogic.canPlayerHitTennis = false;
	}
	
	//一级触碰碰撞体激活
	public static void SetTennisIsRunningToPlayer()
	{	
		// Reach depends on whether the incoming ball is an AI serve; on hard court, for example, a
		// serve return allows 0.8 and any other shot 0.7.
		if(TennisState.currentState == TennisState.state.TENNIS_STATE_AIPLAYER_HAS_SERVE)
			GameLogic.hitLength = GameLogic.hitLengthForServe;
		else
			GameLogic.hitLength = GameLogic.hitLengthNotServe;
		// Here the net planes' colliders are switched, not the components themselves as in
		// SetTennisIsRunningToAIPlayer.
		Planenet1.pain1.collider.enabled = false;
		Planenet2.pain2.collider.enabled = true;
		tennisRunningToPlayer = true;
		GroundCollisionPlane001.CollisionPlayerSide = false;
		// Touch state is cleared so tracking for the incoming ball starts from no finger and zero
		// positions.
		GameLogic.currentFingerState = GameLogic.fingerState.FINGER_STATE_NULL;
		GameLogic.touchStartPosition = Vector3.zero;
		GameLogic.touchMovedPosition = Vector3.zero;
		GameLogic.canAIHitTennis = false;
		GameLogic.canPlayerHitTennis = false;
	}
	

	//初始化游戏参数
	public  static void InitGameParameter()
	{
		//设置规则
		switch (GlobalDefine.currentScreenArea) 
			{
			// Larger screens run the game faster, at 1.25, 1.2 or 1.15 times normal speed. An
			// unmatched area leaves timeScaleSpeed unchanged, and the value is applied to
			// Time.timeScale either way.
			case GlobalDefine.screenArea.largeThan800:
				GlobalDefine.timeScaleSpeed = 1.25f;
				break;
			case GlobalDefine.screenArea.equal800:
				GlobalDefine.timeScaleSpeed = 1.2f;
				break;
			case GlobalDefine.screenArea.smallThan800:
				GlobalDefine.timeScaleSpeed = 1.15f;
				break;
			}
			Time.timeScale = GlobalDefine.timeScaleSpeed;
		
		// The first server read here can still be replaced below by training mode or by a resumed
		// tour match.
		GameRule.isSetDetermineVictory = false;
		if(GameData.readFirstServePlayer() == true)
		{	GameRule.firstServePlayer = GameRule.servePlayer.PLAYER;
			GameRule.serve_player = GameRule.servePlayer.PLAYER;
		}
		else
		{	GameRule.firstServePlayer = GameRule.servePlayer.AI_PLAYER;
			GameRule.serve_player = GameRule.servePlayer.AI_PLAYER;
		}
		// True selects best of three sets, and false selects best of five.
		if(GameData.readNumberOfSets() == true)
		{	GameRule.currentGameWinMode = GameRule.GameWinMode.THREE_TWO_WIN;		//局数模式为3赢2
		}else
		{	GameRule.currentGameWinMode = GameRule.GameWinMode.FIVE_THREE_WIN;
		}
		// In tour and grand slam modes the short-set option starts each side at 4 games, quick
		// play starts at 0, and any other mode keeps the previous game counts.
		switch (GameRule.currentGameMode)
		{
		case GameRule.GameMode.WT_1000:
		case GameRule.GameMode.GRAND_SLIM:
			//是否短盘
			if(GameData.readNumberOfGames() == true)
			{	GameInning.AIPlayerWinSmallInningNum = 4;
				GameInning.PlayerWinSmallInningNum = 4;
			}else
			{	GameInning.AIPlayerWinSmallInningNum = 0;
				GameInning.PlayerWinSmallInningNum = 0;
			}
			
			break;
		case GameRule.GameMode.QUICK_PLAYER:
			GameInning.AIPlayerWinSmallInningNum = 0;
			GameInning.PlayerWinSmallInningNum = 0;
			
			break;
		}
		//比赛分数清空
		GameInning.player_scores = 0;
		GameInning.AI_player_scores = 0;
		GameInning.PlayerWinBigInningNum = 0;
		GameInning.AIPlayerWinBigInningNum = 0;
		
		///统计清零
		GameInning.currentSetsNumber = 0;
		// Per-set statistics have five entries, one for each set of the longest match.
		for (int i=0 ; i<5 ; i ++) 
			{
			GameInning.SetsStatistic_player[i] = 0;
			GameInning.SetsStatistic_AI[i] = 0;
			}
		GameInning.firstServeSum_player = 0;
		GameInning.firstServeSuccess_player = 0;
		GameInning.firstServeSum_AI = 0;
		GameInning.firstServeSuccess_AI = 0;
		GameInning.serveFastest_player = 0;
		GameInning.serveFastest_AI = 0;
		GameInning.aces_player = 0;
		GameInning.aces_AI = 0;
		GameInning.winners_player = 0;
		GameInning.winners_AI = 0;
		GameInning.BreakPointsSum_player = 0;
		GameInning.BreakPointsSuccess_player = 0;
		GameInning.BreakPointsSum_AI = 0;
		GameInning.BreakPointsSuccess_AI = 0;
		GameInning.TotalPointWon_player = 0;
		GameInning.TotalPointWon_AI = 0;
		//判断哪方优先发球
		
		if(GameRule.currentGameMode == GameRule.GameMode.TRANNING)			//练习模式
		{
			// Training always has the human serve first, while serve_player keeps the value read
			// from GameData above.
			GameRule.firstServePlayer = GameRule.servePlayer.PLAYER;
		}
		else 
		{
			//比赛
			switch(GameRule.currentGameMode)
			{
			case GameRule.GameMode.WT_1000:
			case GameRule.GameMode.GRAND_SLIM:
				// A save state of 1 marks an interrupted tour match, which is resumed by restoring
				// games, sets and point scores for this tour stop.
				int CurrentNumber = GameData.readWorldTourMode ();
				int isRestart = GameData.readWorldTourSaveState (CurrentNumber);
				
				if (isRestart== 1)
				{	//continue
					GameInning.AIPlayerWinBigInningNum = GameData.readWorldTourSaveBigInningAI(CurrentNumber);
					GameInning.PlayerWinBigInningNum = GameData.readWorldTourSaveBigInningPlayer(CurrentNumber);
					GameInning.AIPlayerWinSmallInningNum =  GameData.readWorldTourSaveSmallInningAI(CurrentNumber);
					GameInning.PlayerWinSmallInningNum =  GameData.readWorldTourSaveSmallInningPlayer(CurrentNumber);
					GameInning.AI_player_scores =  GameData.readWorldTourSaveScoresAI(CurrentNumber);
					GameInning.player_scores =  GameData.readWorldTourSaveScoresPlayer(CurrentNumber);
					// A positive saved value makes the human the server, and zero or a negative
					// value gives the serve to the AI.
					if (GameData.readWorldTourSaveAIPlayerServer(CurrentNumber)>0)
						{
						GameRule.firstServePlayer = GameRule.servePlayer.PLAYER;
						GameRule.serve_player = GameRule.servePlayer.PLAYER;
						}
					else
					{
						GameRule.firstServePlayer = GameRule.servePlayer.AI_PLAYER;
						GameRule.serve_player = GameRule.servePlayer.AI_PLAYER;
						}
					//恢复统计数据
					GameData.resetWorldTourSaveStatists(CurrentNumber);
					GameData.ResetWorldTourStatistInfo ( CurrentNumber);
					GameData.readWorldTourSaveIsSetDetermineVictory(CurrentNumber);
					// Marking the save as -1 means a later call does not match 1 and starts a
					// fresh match.
					GameData.saveWorldTourSaveState(CurrentNumber,-1);
				}
				break;
				}
			}
		//是否开启抢七
		if(GameData.readIsTieBreak()==true)
		{
			GameRule.isDetermineEnable = true;
		}else
		{	GameRule.isDetermineEnable = false;
		}
		//进一步初始化
		switch(GameRule.firstServePlayer)
		{
		// The serve place follows the first server. The human starts at place 4 and the AI at
		// place 1, which are the positions LoadRelayResources uses for each.
		case GameRule.servePlayer.PLAYER:
			GameRule.ChangeServePlayer(GameRule.servePlayer.PLAYER);
			GameRule.serve_place = GameRule.servePlace.SERVE_PLACE_4_RIGHT;
			break;
		case GameRule.servePlayer.AI_PLAYER:
			GameRule.ChangeServePlayer(GameRule.servePlayer.AI_PLAYER);
			GameRule.serve_place = GameRule.servePlace.SERVE_PLACE_1_RIGHT;
			break;
		}
		// The score display is refreshed only when the playing UI already exists.
		if(Playing_UI.uiPlayingInstance)
		Playing_UI.uiPlayingInstance.ShowVSscores();
		
		//自动调节难度
		AIPlayerDifficulty.ChangeTheDifficultyDepandOnPhone();
		// Ground collision handling is off at match setup; gameOverSetPara switches it off the
		// same way at match end.
		GroundCollisionPlane001.collisionEnbale = false;
		
		//清空按键动作
		AIPlayerMove.AIplayerCurrentRunMode = AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_NULL;
		PlayerMove.playerCurrentRunMode = PlayerMove.PlayerRunMode.PLAYER_MODE_NULL;
		
		PlayerMove.playerCurrentMoveState = PlayerMove.PlayerMoveState.PLAYER_NOT_MOVE;
		AIPlayerMove.AIplayerCurrentMoveState = AIPlayerMove.AIPlayerMoveState.AIPLAYER_NOT_MOVE;
		AIPlayerMove.stopMove();
		PlayerMove.stopMove();
		
		//发球失败次数
		GameRule.currentServeFailNum=0;
		
		// The game-over prompt flag is cleared so the new match starts without it.
		GameRule.shouldShowGameOver = false;
		
	}

	//重置发球参数
	public static void ResetServePara()  
       {
		// This per-point reset runs before each serve. It reopens play, re-arms both animation
		// triggers, and clears ground contacts, ball flight, hit methods, stand positions, touch
		// input and the AI's in/out streak counters.
		gameOver = false;
		PlayerAnimationControl.animationTrigger = true;
		AIPlayerAnimationControl.animationTrigger = true;
		GroundCollisionPlane001.CollisionAIPlayerSide = false;		//防止AI连续碰网球
		GroundCollisionPlane001.CollisionPlayerSide = false;
		TennisScript.SetCurrentHitMethod (TennisScript.TennisFlyPattern.HIT_NULL);
		TennisState.resetTennisState();
		PlayerMove.playerCurrentMoveState = PlayerMove.PlayerMoveState.PLAYER_NOT_MOVE;
		AIPlayerMove.AIplayerCurrentMoveState = AIPlayerMove.AIPlayerMoveState.AIPLAYER_NOT_MOVE;
		// The AI difficulty values are recomputed for every point, after the ball state has been
		// reset above.
		AIPlayerDifficulty.ResetServeParameter();
		AIPlayerDifficulty.SetHitMethodParameter();
		AIPlayerDifficulty.SetHitSideParameter();
		AIPlayerDifficulty.SetAIplayerPassNetHighDifficulity();
		TennisSpace.playerCurrentStandPosition = TennisSpace.PlayerStandPosition.PLAYER_STAND_BOTTOM_USE_AFTER_LAND;
		TennisSpace.AIplayerCurrentStandPosition = TennisSpace.AIPlayerStandPosition.AIPLAYER_STAND_BOTTOM_USE_AFTER_LAND;
		AIPlayerMove.AIplayerCurrentRunMode = AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_NULL;
		PlayerMove.playerCurrentRunMode = PlayerMove.PlayerRunMode.PLAYER_MODE_NULL;
		TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_NULL;
		TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL;
		TennisScript.tr.time = 0;
		
		GameLogic.touchStartPosition = Vector3.zero;
		GameLogic.touchMovedPosition = Vector3.zero;
		GameLogic.touchBegin = false;
		GameLogic.touchEnd = false;
		AIPlayerDifficulty.notOutContinueCount_sum = 0;
		AIPlayerDifficulty.outContinueCount_sum = 0;
		
		// Sounds are stopped only when an audio controller exists, so a call before LoadResources
		// has created one skips this step.
		if(AudioController.instance)
		{
			AudioController.instance.StopAllSounds();
		}
		
		//清空按键动作
		AIPlayerMove.AIplayerCurrentRunMode = AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_NULL;
		PlayerMove.playerCurrentRunMode = PlayerMove.PlayerRunMode.PLAYER_MODE_NULL;
		AIPlayerMove.stopMove();
		PlayerMove.stopMove();
		
		AIPlayerMove.AIplayerCurrentRunMode = AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_NULL;
		PlayerMove.playerCurrentRunMode = PlayerMove.PlayerRunMode.PLAYER_MODE_NULL;
		PlayerMove.playerCurrentMoveState = PlayerMove.PlayerMoveState.PLAYER_NOT_MOVE;
		AIPlayerMove.AIplayerCurrentMoveState = AIPlayerMove.AIPlayerMoveState.AIPLAYER_NOT_MOVE;
	  }
	
	//游戏结束后的参数重置
	public static void gameOverSetPara()
	{	
	// Freezes play at match end: ground collisions and animation triggers go off, movement stops,
	// serve states clear and the ball enters the game-over state. ResetServePara later sets
	// gameOver and the triggers back.
	GroundCollisionPlane001.collisionEnbale = false;
	gameOver = true;
	PlayerAnimationControl.animationTrigger = false;
	AIPlayerAnimationControl.animationTrigger = false;
		AIPlayerMove.stopMove();
		PlayerMove.stopMove();
	TennisScript.SetCurrentHitMethod (TennisScript.TennisFlyPattern.HIT_NULL);
	TennisState.resetTennisState();
	PlayerMove.playerCurrentMoveState = PlayerMove.PlayerMoveState.PLAYER_NOT_MOVE;
	AIPlayerMove.AIplayerCurrentMoveState = AIPlayerMove.AIPlayerMoveState.AIPLAYER_NOT_MOVE;
	AIPlayerMove.AIplayerCurrentRunMode = AIPlayerMove.AIPlayerRunMode.AIPLAYER_MODE_NULL;
	PlayerMove.playerCurrentRunMode = PlayerMove.PlayerRunMode.PLAYER_MODE_NULL;
	TennisScript.playerCurrentHitMethod = TennisScript.playerHitMethod.PLAYER_HIT_METHOD_NULL;
	TennisScript.AIplayerCurrentHitMethod = TennisScript.AIplayerHitMethod.AIPLAYER_HIT_METHOD_NULL;
	TennisState.SetPlayerServeState (TennisState.playerServeState.SERVE_STATE_NULL);
	TennisState.SetAIPlayerServeState (TennisState.AIplayerServeState.AI_SERVE_STATE_NULL);
	TennisScript.SetCurrentHitMethod(TennisScript.TennisFlyPattern.HIT_NULL);
	// This is set after resetTennisState so the game-over state is the one left in place.
	TennisState.SetCurrentState(TennisState.state.TENNIS_STATE_GAME_OVER);
	TennisScript.tr.time = 0;
	GameLogic.touchBegin = false;
	GameLogic.touchEnd = false;
	GameLogic.canPlayerHitTennis = false;
	GameLogic.canAIHitTennis = false;
	}
	
	/// <summary>
	/// Tears down the match by destroying the playing and game-over UI objects when present, then
	/// nulling every static reference to scene objects and prefabs. Static fields outlive the
	/// scene, so otherwise they would still point at destroyed objects and hold their assets.
	/// </summary>
	public static void UnloadResources()
	{
		if(MonoInstance<Playing_UI>.instance)
		{
			MonoInstance<Playing_UI>.instance.uiPlayingCtrl.uiPlaying.DestroyObject();
		}
		if (MonoInstance<GameOver_UI>.instance)
		{
			MonoInstance<GameOver_UI>.instance.uiPlayingCtrl.uiGameOver.DestroyObject();
		}
		UI_Playing_Controller.instance = null;
		
		//GameControl
		Tennis = null;
		objectPlayer = null;
		objectAIplayer = null;
		staticGround = null;		
		staticPlayer = null;		//玩家预设体
		staticAI = null;		//AI预设体		
		
		//GameLogic
		AIPlayerMove.staticTransform = null;
		GameLogic.player = null;
		GameLogic.AIplayer = null;
		GameLogic.playerHandTransform = null;
		GameLogic.AIplayerHandTransform = null;
		
		//MainCamera
		MainCamera.follow = null;
		
		//Planenet1
		Planenet1.pain1 = null;
		
		//Planenet2
		Planenet2.pain2 = null;
		
		//PlayerMove
		PlayerMove.staticTransform = null;
		PlayerMove.objectTennis_player = null;
		
		//AIPlayerMove
		AIPlayerMove.objectTennis_AI = null;
		AIPlayerMove.staticTransform = null;
		
		//Playing_UI
		Playing_UI.uiPlayingInstance = null;
		
		//PlayerAnimationController
		PlayerAnimationController.playerAnCtrl = null;
		
		//AIPlayerAnimationController
		AIPlayerAnimationController.AIAnCtrl = null;
		
		//TennisScript
		TennisScript.tr = null;
		TennisScript.staticRigidbody = null;
		
		//Tranning_Ani
		Tranning_Ani.AniInstance = null;
		
		// This must come after the nulling above, because assets still referenced from a static
		// field are not treated as unused; GC.Collect then reclaims managed memory.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

	}
	
	
	/// <summary>
	/// ///切换场景加载操作
	/// </summary>
	/// <param name="current">Current.</param>
	public static void LoadCurrentApplication(UI_Loading.LoadScene current)
	{
		// The target scene is kept in a static field, which survives the scene change, before the
		// Loading scene is opened by name.
		UI_Loading.currentLoadScene = current;
		Application.LoadLevel ("Loading");
	}
}
