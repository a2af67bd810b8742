/*
 * Gathers the game's static lookup data: resource paths for caps, rackets, body parts, clothes,
 * faces, hair, courts and player prefabs, count constants matching those arrays, AI appearance
 * tables, shop costs, and bonus values with their display strings. SetPlayerDifficulty is the only
 * method. It reads the current outfit and per-item equip states from GameData, maps clothes
 * indices to picture indices through the tables here, and sums the matching speed and force
 * fractions into the shared static fields of AIPlayerDifficulty.
 */
using UnityEngine;

public class Store {
	/// <summary>
	/// Equals the seven entries of cap, and of capCost, capAddForce and capAddForceStr, which are
	/// all indexed by the same cap number.
	/// </summary>
	public const int CAP_NUMBER = 7;
	//图片数据
	public static string manFaceDir = "Texture/Players/Man/";
	public static string girlFaceDir = "Texture/Players/Girl/";
	
	//帽子，7张图片，0-6对应图片中1-7
	public static string[] cap = {
		"Texture/Cap/CAP1",  //0
		"Texture/Cap/CAP2",
		"Texture/Cap/CAP3",
		"Texture/Cap/CAP4",
		"Texture/Cap/CAP5",
		"Texture/Cap/CAP6",
		"Texture/Cap/CAP7",
	};
	
	/// <summary>
	/// Equals the length of racket, racketCost, racketAddForce and racketAddForceStr; all four are
	/// indexed by the same racket number.
	/// </summary>
	public const int RACKET_NUMBER = 7; 
	public static string[] racket = {
		"Texture/Racket/1",  //0
		"Texture/Racket/2",
		"Texture/Racket/3",
		"Texture/Racket/4",
		"Texture/Racket/5",
		"Texture/Racket/6",
		"Texture/Racket/7",
	};
	
	
	//男生身体，身体颜色，2张图片，0-1对应图片中1-2
	public const int ARMS_AND_LEGS_NUMBER = 2;  
	public static string[] armsAndLegs = {
		"Texture/manTexture/ArmAndLegs_black",  //0
		"Texture/manTexture/ArmAndLegs_White",	
	};
	
	//男生脸，5张图片，0-4对应图片中1-5
	public const int FACES_NUMBER = 5;  
	public static string[] faces = {
		"Texture/manTexture/face_deyue",  //0
		"Texture/manTexture/face_hei",
		"Texture/manTexture/face_mulei",
		"Texture/manTexture/face_nadou",
		"Texture/manTexture/face_safen",
	};
	
	//男自己的头发，3中发型，0-2
	public const int HAIR_NUMBER = 3;
	public static string[] hair = {
		"Texture/manTexture/hair_hair1",  //0
		"Texture/manTexture/hair_hair2",
		"Texture/manTexture/hair_hair3",		
	};

	//男生衣服，8中，0-7
	public const int CLOTHES_NUMBER = 8;
	/// <summary>
	/// Eight clothes, indices 0-7, but only six pictures: AI_Man_clothes_to_Picture folds them into
	/// 0-5 before SetPlayerDifficulty indexes manAddSpeed and the equip array.
	/// </summary>
	public static string[] clothes = {
		"Texture/manTexture/clothes_beixin1",  //0
		"Texture/manTexture/clothes_beixin2",
		"Texture/manTexture/clothes_beixin3",
		"Texture/manTexture/clothes_beixin4",
		"Texture/manTexture/clothes_polo1",
		"Texture/manTexture/clothes_polo2",
		"Texture/manTexture/clothes_polo3",
		"Texture/manTexture/clothes_polo4",		
	};
	
	//场景,4个场景，0-3
	public const int GROUND_NUMBER = 4;
	public static string[] ground = {
		"court/Hardcourt_Prefab",  //0
		"court/Meadow_Prefab",
		"court/RED_Prefab",
		"court/US_Prefab",
	};
	
	/// <summary>
	/// Value used for empty cells in the limb tables; SetPlayerDifficulty tests dress slots with
	/// &gt;= 0 instead of comparing to this constant.
	/// </summary>
	public const int NOT = -1;	
	/// <summary>
	/// Thirty-two rows of eleven columns, with -1 cells equal to NOT; column 1 stays within 0-7,
	/// the man clothes range, and column 10 within 0-6, the racket range.
	/// </summary>
	public static int[,] AI_Body_limb = new int[,]{
	{1,7,-1,0,0,0,-1,0,-1,-1,0},
	{0,1,-1,-1,1,-1,-1,-1,-1,-1,0},
	{1,0,-1,-1,2,-1,4,-1,-1,0,1},
	{1,2,-1,-1,3,-1,5,-1,0,-1,2},   
	{1,5,-1,0,4,-1,-1,-1,-1,-1,3},
	{0,4,-1,0,1,-1,-1,-1,-1,0,2},
	{1,2,-1,-1,2,3,-1,-1,-1,-1,4},
	{1,6,-1,0,3,-1,-1,-1,0,-1,4},
	{1,0,-1,-1,4,-1,0,-1,-1,-1,0},
	{0,1,-1,-1,1,-1,-1,0,-1,-1,6},
	{1,2,-1,-1,2,-1,-1,-1,-1,0,0},
	{0,3,-1,-1,1,4,-1,-1,-1,-1,0},
	{1,4,-1,0,3,-1,3,-1,-1,-1,5},
	{0,1,-1,-1,1,-1,-1,-1,-1,0,2},
	{1,5,-1,0,4,6,-1,0,-1,-1,2},
	{1,4,-1,0,0,-1,-1,-1,-1,-1,6},
	{1,6,-1,0,4,2,-1,-1,-1,-1,4},
	{0,3,-1,-1,1,5,-1,0,-1,-1,1},
	{1,2,-1,-1,0,-1,-1,-1,-1,0,1},
	{0,4,-1,0,1,-1,-1,-1,-1,-1,0},
	{0,6,-1,0,1,-1,-1,0,-1,-1,5},
	{1,7,-1,0,2,-1,1,-1,-1,-1,3},           
	{1,4,-1,0,3,-1,-1,-1,0,-1,4},
	{0,3,-1,-1,1,-1,0,-1,-1,0,1},
	{1,5,-1,0,4,-1,-1,-1,-1,0,2},
	{1,7,-1,0,0,-1,1,-1,-1,-1,6},
	{1,4,-1,0,2,1,-1,-1,-1,-1,5},
	{0,6,-1,0,1,2,-1,-1,-1,-1,4},
	{1,4,-1,0,3,-1,-1,-1,-1,0,3},
	{1,7,-1,0,4,-1,6,-1,-1,-1,0},
	{1,6,-1,0,0,-1,2,0,-1,-1,3},
	{1,0,-1,-1,2,-1,-1,-1,-1,-1,3},

	}; 
	
	//ai的球员图片数据
	public static int[,] AI_Man_Clothes = new int[,]{
		{1,0},
		{3,2},
	};
	
	/// <summary>
	/// One entry per man clothes index 0-7, giving a picture index 0-5: clothes 0 and 1 share
	/// picture 0, 2 and 3 share 1, and 4-7 each get their own.
	/// </summary>
	public static int[] AI_Man_clothes_to_Picture = new int[]{0,0,1,1,2,3,4,5};
	/// <summary>
	/// Reverse of the table above: for each picture 0-5 it gives the lowest clothes index mapping
	/// to it, e.g. picture 1 gives clothes 2, and AI_Man_clothes_to_Picture[2] is 1.
	/// </summary>
	public static int[] AI_Man_Picture_to_clothes = new int[]{0,2,4,5,6,7};
	/// <summary>
	/// Row p lists the three girl clothes indices that AI_Girl_clothes_to_picture maps to picture
	/// p, highest first; row 0 holds 8, 5 and 2, each of which maps back to 0.
	/// </summary>
	public static int[,] AI_Girl_picture_to_clothes = new int[,]{
		{8,5,2},{6,3,0},{7,4,1},
		{11,10,9},{14,13,12},
	};
	
	/// <summary>
	/// One entry per girl clothes index 0-14, giving a picture index 0-4 for girlAddSpeed and the
	/// equip array; clothes 0-8 cycle through pictures 1, 2, 0, while 9-11 give 3 and 12-14 give 4.
	/// </summary>
	public static int[] AI_Girl_clothes_to_picture = new int[] {1,2,0,1,2,0,1,2,0,3,3,3,4,4,4};
	
	//球员prefab
	public static string AI_man_player = "player/AI_man_prefab";
	public static string man_player = "player/player_man_prefab";
	public static string AI_girl_player = "player/AI_girl_prefab";
	public static string girl_player = "player/player_girl_prefab";
	
	//女子数据

	public static string[] girlArmsAndLegs = {
		"Texture/girlTexture/armAndLegs_hei",  //0
		"Texture/girlTexture/armAndLegs_bai",
		"Texture/girlTexture/armAndLegs_huang",	
	};	
	
	//女生身体颜色，3种，0-2
	public const int GIRL_ARMS_AND_LEGS = 3; 
	
	//女生衣服，15种，0-14
	public const int GIRL_CLOTHES_NUMBER = 15;
	/// <summary>
	/// Fifteen entries, one per girl clothes index, matching GIRL_CLOTHES_NUMBER.
	/// </summary>
	public static string[] girlClothes = {
		"Texture/girlTexture/clothes_n1",  //0
		"Texture/girlTexture/clothes_n2",
		"Texture/girlTexture/clothes_n3",
		"Texture/girlTexture/clothes_n4",
		"Texture/girlTexture/clothes_n5",
		"Texture/girlTexture/clothes_n6",
		"Texture/girlTexture/clothes_n7",
		"Texture/girlTexture/clothes_n8",
		"Texture/girlTexture/clothes_n9",
		"Texture/girlTexture/clothes_n10",
		"Texture/girlTexture/clothes_n11",
		"Texture/girlTexture/clothes_n12",
		"Texture/girlTexture/clothes_n13",
		"Texture/girlTexture/clothes_n14",
		"Texture/girlTexture/clothes_n15",	
	};

	public const int GILR_FACES_NUMBER = 5;  
	//女生脸，5中，0-4	
	public static string[] girlFace = {
		"Texture/girlTexture/face_bowa",  //0
		"Texture/girlTexture/face_lina",
		"Texture/girlTexture/face_xiaoV",
		"Texture/girlTexture/face_luren1",
		"Texture/girlTexture/face_luren2",
	};
	
	//女生头发，3种发型，0-2
	public const int GIRL_HAIR_NUMBER = 3;
	public static string[] girl_hair = {
		"Texture/girlTexture/hair_hair1",  //0
		"Texture/girlTexture/hair_hair2",
		"Texture/girlTexture/hair_hair3",		
	};
	
	//女子，AI的图片数据
	public static int[,] AI_girl_limb = new int[,]{

		{1,3,0,0,-1,0,4},
		{0,6,1,-1,-1,2,0},
		{1,3,0,-1,-1,3,6},
		{1,3,-1,-1,-1,4,5},
		{1,4,0,-1,0,0,3},
		{2,1,2,-1,-1,1,5},
		{1,4,0,-1,-1,3,2},
		{0,7,1,-1,-1,2,0},
		{1,4,1,-1,-1,4,1},
		{2,0,2,-1,-1,1,3},
		{1,5,0,-1,-1,0,4},
		{0,8,1,-1,-1,2,0},
		{1,5,1,0,-1,4,1},
		{1,10,0,-1,-1,0,6},
		{0,11,1,-1,-1,2,0},
		{1,5,0,-1,-1,3,1},
		{2,2,2,4,-1,1,3},
		{0,14,-1,-1,1,2,0},
		{1,10,0,-1,-1,0,1},
		{2,9,2,5,-1,1,2},
		{1,13,0,3,-1,0,6},
		{0,8,-1,-1,2,2,0},
		{1,10,1,-1,-1,4,1},
		{2,12,-1,-1,5,1,4},
		{0,6,1,4,-1,2,0},
		{1,13,0,-1,0,3,1},
		{1,13,1,-1,-1,4,3},
		{0,14,1,-1,4,2,0},
		{1,4,-1,-1,1,0,2},
		{1,3,0,1,-1,3,4},
		{0,10,1,6,-1,2,0},
		{1,3,1,-1,-1,4,1},
	};
	
	
	//场景，HARD ， WRITE ， EARTH ， GREEN， 5种材质纹理
	public const int COURT_TEXTURE_NUMBER = 5;
	/// <summary>
	/// Paired by position with court_texture2: the same index gives the same A-E letter, with
	/// suffix 1 here and 2 there; both have COURT_TEXTURE_NUMBER entries.
	/// </summary>
	public static string[] court_texture1 = {
		"Texture/HardCourt/A1",  //0
		"Texture/HardCourt/B1",
		"Texture/HardCourt/C1",
		"Texture/HardCourt/D1",
		"Texture/HardCourt/E1",		
	};	
	
	public static string[] court_texture2 = {
		"Texture/HardCourt/A2",  //0
		"Texture/HardCourt/B2",
		"Texture/HardCourt/C2",
		"Texture/HardCourt/D2",
		"Texture/HardCourt/E2",		
	};
	//球拍花费
	public static int[] racketCost = {20 *10000, 40 * 10000, 40 *10000, 60 *10000, 60 *10000, 80 *10000, 100 *10000};
	//帽子花费
	public static int[] capCost = {10 *10000, 20 *10000, 20 *10000, 30 *10000, 30 *10000, 50 *10000, 50 * 10000};
	//围巾花费
	public static int[] scarfCost = {10 *10000, 20 *10000, 20 *10000, 30 *10000, 30 *10000, 50 *10000, 50 * 10000};
	//男生衣服花费
	public static int[] manClothesCost = {20 *10000, 40 * 10000, 40 *10000, 60 *10000, 80 *10000, 100 *10000};
	//女生衣服花费
	public static int[] girlClothesCost = {20 *10000, 40 * 10000, 60 *10000, 80 *10000, 100 *10000};
	//属性加成字符串
	public static string[] racketAddForceStr = {"+power 5%", "+power 10%", "+power 10%", "+power 15%", "+power 15%"
		, "+power 20%", "+power 25%"};
	public static string[] capAddForceStr = {"+power 3%", "+power 6%", "+power 6%", "+power 9%", "+power 9%"
		, "+power 15%", "+power 15%"};
	/// <summary>
	/// Display text read by position alongside scarfAddSpeed; seven entries, like the scarf cost
	/// and speed arrays.
	/// </summary>
	public static string[] scarfAddSpeedStr = {"+speed 3%", "+speed 6%", "+speed 6%", "+speed 9%", "+speed 9%"
		, "+speed 15%", "+speed 15%"};
	public static string[] manAddSpeedStr = {"+speed 5%", "+speed 10%", "+speed 10%", "+speed 15%", "+speed 20%"
		, "+speed 25%"};
	public static string[] girlAddSpeedStr = {"+speed 5%", "+speed 10%", "+speed 15%", "+speed 20%", "+speed 25%"};
	//球拍提升力
	public static float[] racketAddForce = {0.075f, 0.15f, 0.15f, 0.225f, 0.225f, 0.3f, 0.375f};
	//帽子提升力
	public static float[] capAddForce = {0.045f, 0.09f, 0.09f, 0.135f, 0.135f, 0.225f, 0.225f};
	//围巾速度
	public static float[] scarfAddSpeed = {0.045f, 0.09f, 0.09f, 0.135f, 0.135f, 0.225f, 0.225f};
	//男生衣架速度
	public static float[] manAddSpeed = {0.075f, 0.15f, 0.15f, 0.225f, 0.3f, 0.375f};
	//女生衣架速度
	public static float[] girlAddSpeed = {0.075f,  0.15f, 0.225f, 0.3f, 0.375f};
	
	//设定玩家的属性加成
	public static void SetPlayerDifficulty()
	{
		// Zeroing first makes the totals depend only on the current outfit; without it each call
		// would add onto the previous result.
		AIPlayerDifficulty.playerAddSpeed = 0;	
		AIPlayerDifficulty.playerAddForce = 0;
			
		// The two branches read different dress slot layouts: the boy's clothes, cap, scarf and
		// racket sit in slots 1, 5, 6 and 10, the girl's in 1, 3, 4 and 6.
		if(GameData.readIsBoyPlaying())
		{
			int[] dress = GameData.readBoyPlayerCurrentDress();
			// A negative slot is skipped, so it adds no bonus and is never used as an array index.
			if(dress[1] >= 0)
			{
				// The equip state is looked up by picture index, not clothes index; states 1 and 2
				// add the bonus, while -1, 0 or any other value add nothing.
				switch(GameData.readManClothesEquip()[AI_Man_clothes_to_Picture[dress[1]]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					// Example: dress[1] = 5 maps to picture 3, adding manAddSpeed[3] = 0.225.
					AIPlayerDifficulty.playerAddSpeed += manAddSpeed[AI_Man_clothes_to_Picture[dress[1]]];
					break;
				}
			}
			
			if(dress[5] >= 0)
			{
				// Caps need no mapping: the slot value indexes both the equip array and
				// capAddForce.
				switch(GameData.readManCapEquip()[dress[5]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					// Force bonuses sum: cap 5 plus racket 6 gives 0.225 + 0.375 = 0.6.
					AIPlayerDifficulty.playerAddForce += capAddForce[dress[5]];
					break;
				}
			}
			
			if(dress[6] >= 0)
			{
				switch(GameData.readManScarfEquip()[dress[6]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					// Adds onto any clothes speed already summed above.
					AIPlayerDifficulty.playerAddSpeed += scarfAddSpeed[dress[6]];
					break;
				}
			}
			
			if(dress[10] >= 0)
			{
				switch(GameData.readManRacketEquip()[dress[10]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					AIPlayerDifficulty.playerAddForce += racketAddForce[dress[10]];
					break;
				}
			}
		}
		else
		{
			int[] dress = GameData.readGirlPlayerCurrentDress();
			if(dress[1] >= 0)
			{
				// Girl clothes go through AI_Girl_clothes_to_picture; e.g. clothes 9 gives picture
				// 3, adding girlAddSpeed[3] = 0.3.
				switch(GameData.readGirlClothesEquip()[AI_Girl_clothes_to_picture[dress[1]]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					AIPlayerDifficulty.playerAddSpeed += girlAddSpeed[AI_Girl_clothes_to_picture[dress[1]]];
					break;
				}
			}
			
			if(dress[3] >= 0)
			{
				// Cap, scarf and racket use the same bonus arrays as the boy branch, only read
				// from different dress slots.
				switch(GameData.readGirlCapEquip()[dress[3]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					AIPlayerDifficulty.playerAddForce += capAddForce[dress[3]];
					break;
				}
			}
			
			if(dress[4] >= 0)
			{
				switch(GameData.readGirlScarfEquip()[dress[4]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					AIPlayerDifficulty.playerAddSpeed += scarfAddSpeed[dress[4]];
					break;
				}
			}
			
			if(dress[6] >= 0)
			{
				switch(GameData.readGirlRacketEquip()[dress[6]]){
				case -1:
				case 0:
					break;
				case 1:
				case 2:
					AIPlayerDifficulty.playerAddForce += racketAddForce[dress[6]];
					break;
				}
			}
		}
	}
	
		
}
