// The host's table: what each scene and each Resources path holds. Only the objects that the
// scripts create, find, tag or need; every other inspector field is wired by the Builder.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Table
{
	static Node N(string name, params Type[] types) { return new Node(name, types); }
	/// <summary>Objects that the scripts use as pictures or as models, one for each name.</summary>
	static Node[] All(Type type, params string[] names) { return Array.ConvertAll(names, n => N(n, type)); }
	/// <summary>
	/// Puts first ahead of the rest, so the store's buy button is the first child of its card.
	/// </summary>
	static Node[] Join(Node first, Node[] rest) { List<Node> l = new List<Node>(rest); l.Insert(0, first); return l.ToArray(); }
	/// <summary>
	/// The object is named after its script type, so links and Click can reach it by that name.
	/// </summary>
	static Node S<T>() { return new Node(typeof(T).Name, new Type[] { typeof(T) }); }

	/// <summary>
	/// Runs before Table.Scene or Table.Prefab returns a table, so Builder.sizes is filled before
	/// any wiring. Each key is "Script.field"; an object array field without an initializer gets
	/// this length, and any other gets length 0.
	/// </summary>
	static Table()
	{
		Builder.sizes["MyButton.buttonTexture"] = 2;
		Builder.sizes["UI_Setting.uiMove"] = 3;
		Builder.sizes["UI_buyCoin.btBuys"] = 6;
		Builder.sizes["UI_buyCoin.moneys"] = 6;
		Builder.sizes["UI_buyCoin.coins"] = 6;
		Builder.sizes["UI_buyCoin.AdFrees"] = 6;
		Builder.sizes["UI_buyCoin.MovieTextures"] = 2;
		Builder.sizes["UI_ChooseSet.MovieTextures"] = 2;
		Builder.sizes["UI_Store.MovieTextures"] = 2;
	}

	/// <summary>
	/// Only these three scene names exist; any other load throws.
	/// </summary>
	public static Node[] Scene(string name)
	{
		switch (name)
		{
			case "Loading":
				return new Node[] { S<UI_Loading>(), S<BillingManager>() };
			case "main_start_UI":
				return Menu();
			case "hardcourt":
				return Match();
		}
		throw new Exception("host table: no scene " + name);
	}

	public static Object Prefab(string path)
	{
		// The two tables share no path, so trying the menu table first changes nothing; an unknown
		// path gives null.
		Node n = MenuPrefab(path) ?? MatchPrefab(path);
		// Each call builds a new object tree with its fields wired.
		return n == null ? null : Builder.Prefab(n);
	}

	static Node[] Menu()
	{
		// Objects marked Off start inactive; the menu opens with the controller, main menu,
		// background, creators and audio active.
		return new Node[] {
			S<UI_Control>(), S<UI_MainMenu>(), S<UI_QuickPlay>().Off(), S<UI_SelectGround>().Off(),
			S<UI_Setting>().Off().Link("uiMove", "moveBreak,moveMusic,moveSound").Kids(
				S<UI_ChooseSetObject>().Link("MoveButtons", "moveBreak,moveMusic,moveSound").Kids(
					N("moveBreak", typeof(UI_MoveTheButton)).Set("currentType", UI_MoveTheButton.buttonType.TheBreak),
					N("moveMusic", typeof(UI_MoveTheButton)).Set("currentType", UI_MoveTheButton.buttonType.TheMusic),
					N("moveSound", typeof(UI_MoveTheButton)).Set("currentType", UI_MoveTheButton.buttonType.TheSound))),
			S<UI_WithdrawData>().Off(), S<UI_QuitGame>().Off(), S<UI_WorldTour>().Off(),
			N("TourInfo", typeof(UI_TourInfo)).Off(), S<UI_ServeReady>().Off().Kids(N("coin", typeof(CoinRotate))), S<UI_CancelWorldTour>().Off(),
			S<UI_ProcessShow>().Off().Link("objectHorizontalBlack", "h0,h1,h2,h3,h4,h5").Link("objectverticalBlack", "v0,v1,v2,v3,v4").Kids(
				N("h0", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("h1", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("h2", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)),
				N("h3", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("h4", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("h5", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)),
				N("v0", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("v1", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("v2", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)),
				N("v3", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)), N("v4", typeof(GUITexture), typeof(UI_TourInfoChangeTexture)),
				N("objectTennis", typeof(Animation))),
			S<UI_Ranking>().Off().Kids(S<RankingItem>()),
			S<UI_GameLoading>().Off().Kids(Parts()), S<UI_Background>(),
			S<UI_Set_Creator>(), S<UI_Store_Creator>(), S<UI_BuyCoin_Creator>(), S<UI_Select_Player_Creator>(), S<UI_Choose_Player_Creator>(),
			N("AudioControllerUI", typeof(AudioSource), typeof(AudioControllerUI)),
		};
	}

	static Node[] Parts()
	{
		Node[] parts = new Node[11];
		// Names run part1 to part11.
		for (int i = 0; i < 11; i++) parts[i] = N("part" + (i + 1), typeof(GUITexture), typeof(Animation));
		return parts;
	}

	static Node MenuPrefab(string path)
	{
		switch (path)
		{
			case "UI/Background":
				return S<UI_Background>();
			case "UI/ChoosePlayer":
				return N("ChoosePlayer", typeof(UI_ChoosePlayer)).Kids(
					S<UI_ChoosePlayerList>().Kids(N("setItemTemp", typeof(UI_ChoosePlayerItem), typeof(ChoosePlayerItem)).Strip(20)));
			case "UI/SelectPlayer":
				return N("SelectPlayer", typeof(UI_SelectPlayer)).Kids(
					N("uiSelectPlayerItemList", typeof(SelectPlayerItemList)).Kids(N("currentItem", typeof(SelectPlayerItem))));
			case "UI/ChooseSet":
				return N("ChooseSet", typeof(UI_ChooseSet)).Kids(
					N("chooseSetList", typeof(UI_ChooseSetList)).Kids(N("setItemTemp", typeof(UI_ChooseSetItem), typeof(UIHideSwitcher)).Strip(18).Kids(
						All(typeof(GUITexture), "objectBtChoose", "objectLock", "textureChoosed"))));
			case "UI/UI_Store":
				return N("UI_Store", typeof(UI_Store)).Kids(
					N("storeItemList", typeof(StoreItemList)).Kids(N("storeItemTemp", typeof(StoreItem)).Strip(22).Link("btBuy", "objectBuyButton").Kids(
						Join(N("objectBuyButton", typeof(GUITexture), typeof(MyButton)),
							All(typeof(GUITexture), "objectCap", "objectRacket", "objectScarf", "objectClothes_man", "objectClothes_girl")))),
					N("forBuyGoodWindow", typeof(ForBuyGoodWindow)).Kids(
						All(typeof(GUITexture), "objectCap", "objectRacket", "objectScarf", "objectManClothes", "objectGirlClothes")),
					N("cameraModel", typeof(Camera_model)).Kids(
						S<model_man>().Kids(All(typeof(MeshRenderer), "objectClothes", "objectClothesNeck", "objectClothesSleeve", "objectRecyleNeck",
							"objectScarf", "objectRacket", "objectCap", "objectFace", "objectArmsAndLegs", "objectHair1", "objectHair2", "objectHair3")),
						S<model_girl>().Kids(All(typeof(MeshRenderer), "objectClothes", "objectScarf", "objectRacket", "objectCap", "objectFace",
							"objectArmsAndLegs", "objectHair"))));
			case "UI/UI_BuyCoin":
				// Its arrays have no initializer, so they take their length of 6 or 2 from
				// Builder.sizes.
				return N("UI_BuyCoin", typeof(UI_buyCoin));
		}
		// Null lets Prefab try the match table next.
		return null;
	}
}
