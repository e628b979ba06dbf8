// The host's part of Unity: the game's four scenes and its fighter prefabs, built in code with the inspector values
// that the scene files would hold (no scene files are shipped).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A UI button: the host presses it by its object's name.
public class Button : MonoBehaviour
{
	/// <summary>
	/// Set by MakeButton, or right after it where the handler belongs to a component added to the
	/// button itself. The host's Click invokes it with no arguments and then runs one frame.
	/// </summary>
	public Action onClick;
}

/// <summary>
/// The builders run inside Engine.LoadScene, after the old scene's objects are destroyed and before
/// Awake is called. So every field set here is in place before any script's Awake or Start.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Shop tab names in TypeEquiptment order. Index i names the tab button, its list object (e.g.
	/// HeadList) and the catalogue type (TypeEquiptment)i. The tabActions array and ItemLists
	/// follow the same order.
	/// </summary>
	static readonly string[] tabs = { "Head", "UpperBody", "LowerBody", "OneHand", "TwoHand", "Shield" };

	/// <summary>
	/// Must run after Engine.Reset, which clears the builders, and before the first LoadScene.
	/// Engine.RequestScene refuses any name not added here and only logs an error.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("MainMenu", BuildMainMenu);
		Engine.AddScene("SelectStage", BuildSelectStage);
		Engine.AddScene("Shop", BuildShop);
		Engine.AddScene("GamePlay", BuildGamePlay);
	}

	static GameObject Make(string name, Transform parent)
	{
		// Made with a RectTransform, which MakeCanvas reads back through
		// GetComponent<RectTransform>. A null parent, as for the canvas and the text effects,
		// leaves the object at the root.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent;
		return go;
	}

	static Text MakeText(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static GameObject MakeButton(string name, Action onClick, Transform parent)
	{
		// onClick may be null here. The stage and item buttons set it afterwards, because their
		// handler lives on a component added to the button after it is made.
		GameObject go = Make(name, parent);
		go.AddComponent<Button>().onClick = onClick;
		return go;
	}

	// The canvas, at the centre of the 800 x 600 screen as Unity places it, and its black screen, at the given alpha.
	static Transform MakeCanvas(float alpha, out Image black)
	{
		GameObject canvas = Make("Canvas", null);
		canvas.AddComponent<Canvas>();
		canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 600);
		canvas.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 300);
		// The black screen is the canvas's first child. Alpha 0 starts the scene clear; alpha 1,
		// used by GamePlay, starts it fully covered.
		black = Make("BlackScreen", canvas.transform).AddComponent<Image>();
		black.color = new Color(0, 0, 0, alpha);
		return canvas.transform;
	}

	static EquipmentData Catalogue()
	{
		// Loads the catalogue asset by name from Resources on every call, so MakeCharacter and
		// BuildShop each take it afresh.
		return (EquipmentData)Resources.Load("EquipmentDataSetting");
	}

	// A character's item objects, a list for each TypeEquiptment in its order.
	public static List<Equipment.EquipmentObject>[] ItemLists(Equipment equipment)
	{
		// The order must match TypeEquiptment (Helm, TopArmor, LowArmor, OneHandWeapon,
		// TwoHandWeapon, Shield), because MakeCharacter indexes it by (TypeEquiptment)type and
		// Program prints worn items in this order. The lists are the Equipment's own, so adding to
		// them fills the character.
		return new List<Equipment.EquipmentObject>[] { equipment.equipmentHeadList, equipment.equipmentUpperBodyList, equipment.equipmentLowerBodyList,
			equipment.equipmentOneHandList, equipment.equipmentTwoHandList, equipment.equipmentSheildList };
	}

	// A character with an object for each catalogue item, worn ones shown.
	static Equipment MakeCharacter(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Status>();
		Equipment equipment = go.AddComponent<Equipment>();
		List<Equipment.EquipmentObject>[] lists = ItemLists(equipment);
		EquipmentData catalogue = Catalogue();
		// For each type, one EquipmentObject per catalogue item of that type, in catalogue order,
		// each with a child object named after the item. With three helms, for example, the head
		// list gets three entries.
		for (int type = 0; type < lists.Length; type++)
			foreach (EquipmentData.EquipmentList item in catalogue.GetEquipmentListWithType((TypeEquiptment)type))
			{
				Equipment.EquipmentObject part = new Equipment.EquipmentObject();
				part.itemID = item.itemID;
				part.itemObject = new GameObject(item.itemName);
				// Because the item objects are children of the character, MakePrefab takes them
				// out of the scene with it and Instantiate copies them along.
				part.itemObject.transform.parent = go.transform;
				lists[type].Add(part);
			}
		return equipment;
	}

	static void BuildMainMenu()
	{
		Transform ui = MakeCanvas(0, out Image black);
		// The shop's defaultItemID uses the same ID as the first of these four.
		new GameObject("InitData").AddComponent<InitDataFirstGame>().defaultItemID = new string[] { "H0001", "UB0001", "LB0001", "1H0001" };
		MainmenuManager menu = new GameObject("MainmenuManager").AddComponent<MainmenuManager>();
		menu.playerEquipment = MakeCharacter("Character");
		menu.textMoney = MakeText("Money", ui);
		menu.textHP = MakeText("HP", ui);
		menu.textAtk = MakeText("Attack", ui);
		menu.textDef = MakeText("Defense", ui);
		menu.textBlock = MakeText("Block", ui);
		menu.blackSceen = black;
		menu.speedFade = 2;
		// Play leads to stage selection, because sceneGamePlayName holds "SelectStage" rather than
		// "GamePlay".
		menu.sceneGamePlayName = "SelectStage";
		menu.SceneShopName = "Shop";
		new GameObject("Ad").AddComponent<chartbootscriptad>();
		new GameObject("MoveSample").AddComponent<MoveSample>();
		new GameObject("RotateSample").AddComponent<RotateSample>();
		// The host presses these by their names, Play and Shop. Each calls the menu manager made
		// above directly.
		MakeButton("Play", menu.ButtonPlay, ui);
		MakeButton("Shop", menu.ButtonShop, ui);
	}

	static void BuildSelectStage()
	{
		Transform ui = MakeCanvas(0, out Image black);
		SelectStage select = new GameObject("SelectStage").AddComponent<SelectStage>();
		select.blackScreen = black;
		select.speedFade = 2;
		select.sceneBackName = "MainMenu";
		// Stage i+1 gets its button name, indexEnemy i and moneyReward 100 * (i + 1): Stage1 pays
		// 100, Stage2 200 and Stage3 300.
		select.stage = new SelectStage.StageStat[3];
		for (int i = 0; i < select.stage.Length; i++)
		{
			string name = "Stage" + (i + 1);
			SelectStageObject button = MakeButton(name, null, ui).AddComponent<SelectStageObject>();
			// Bound after AddComponent, because LoadScene belongs to the SelectStageObject on the
			// button itself; MakeButton was given null.
			button.GetComponent<Button>().onClick = button.LoadScene;
			button.buttonStageName = name;
			button.sceneLoadName = "GamePlay";
			button.indexEnemy = i;
			// The lock text is a child of its stage's button, e.g. Stage2Lock reading "Stage2 is
			// locked". It becomes that stage's lockObject.
			Text locked = MakeText(name + "Lock", button.transform);
			locked.text = name + " is locked";
			select.stage[i] = new SelectStage.StageStat();
			select.stage[i].stageName = name;
			select.stage[i].moneyReward = 100 * (i + 1);
			select.stage[i].lockObject = locked.gameObject;
		}
		MakeButton("Back", select.BackScene, ui);
	}

	static void BuildShop()
	{
		Transform ui = MakeCanvas(0, out Image black);
		ShopManager shop = new GameObject("ShopManager").AddComponent<ShopManager>();
		shop.text_Money = MakeText("Money", ui);
		shop.text_ItemName = MakeText("ItemName", ui);
		// The Price text is made a child of priceRootObject, so setting the root inactive hides
		// the price with it.
		shop.priceRootObject = Make("PriceRoot", ui);
		shop.text_Price = MakeText("Price", shop.priceRootObject.transform);
		shop.text_Hp = MakeText("HP", ui);
		shop.text_Attack = MakeText("Attack", ui);
		shop.text_Defense = MakeText("Defense", ui);
		shop.text_Block = MakeText("Block", ui);
		shop.blackSceen = black;
		shop.speedFade = 2;
		// This is the same ID as the first of the main menu's defaultItemID entries.
		shop.defaultItemID = "H0001";
		shop.sceneNameBack = "MainMenu";
		// A character separate from the main menu's, built again from the catalogue. That one was
		// destroyed with its scene anyway.
		shop.equipmentCharacter = MakeCharacter("Character");
		shop.btnBuy = MakeButton("Buy", shop.ButtonBuyItem, ui);
		shop.btnUse = MakeButton("Use", shop.ButtonUseItem, ui);
		Action[] tabActions = { shop.ButtonItemListHead, shop.ButtonItemListUpperBody, shop.ButtonItemListLowerBody,
			shop.ButtonItemList1Hand, shop.ButtonItemList2Hand, shop.ButtonItemListShield };
		GameObject[] lists = new GameObject[tabs.Length];
		EquipmentData catalogue = Catalogue();
		// For each type this makes a tab button, a list object (e.g. HeadList) laid out by a
		// UIGrid with space 60 over the canvas, and one item button per catalogue item of that
		// type.
		for (int type = 0; type < tabs.Length; type++)
		{
			MakeButton(tabs[type], tabActions[type], ui);
			lists[type] = Make(tabs[type] + "List", ui);
			UIGrid grid = lists[type].AddComponent<UIGrid>();
			grid.rootCanvas = (RectTransform)ui;
			grid.space = 60;
			foreach (EquipmentData.EquipmentList item in catalogue.GetEquipmentListWithType((TypeEquiptment)type))
			{
				// The item button is named by its itemID, so "click H0001" in the host selects
				// that item. SelectItem is bound after AddComponent for the same reason as the
				// stage buttons.
				ItemObject itemObject = MakeButton(item.itemID, null, lists[type].transform).AddComponent<ItemObject>();
				itemObject.itemID = item.itemID;
				itemObject.GetComponent<Button>().onClick = itemObject.SelectItem;
			}
		}
		// lists was filled in tabs order, so indices 0 to 5 run from head to shield.
		shop.itemList_Head = lists[0];
		shop.itemList_UpperBody = lists[1];
		shop.itemList_LowerBody = lists[2];
		shop.itemList_1Hand = lists[3];
		shop.itemList_2Hand = lists[4];
		shop.itemList_Shield = lists[5];
		MakeButton("Back", shop.ButtonBack, ui);
	}

	static void BuildGamePlay()
	{
		// Alpha 1 starts the fight scene behind a fully black screen, which the UIManager gets as
		// blackSceen.
		Transform ui = MakeCanvas(1, out Image black);
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.backToSceneName = "SelectStage";
		// MakePlayer and MakeEnemy turn the fighters into prefabs during the build. They are then
		// no longer in Engine's objects, so LoadScene's Awake pass, Start and Update skip them,
		// and only their Instantiate copies take part.
		game.playerList.Add(MakePlayer());
		// The stats rise with the list index (hp, attack, defense, speedStartAnimationAttack):
		// Bandit 30/12/2/0.4, Knight 60/18/4/0.6, Warlord 100/26/6/0.7.
		game.enemyList.Add(MakeEnemy("Bandit", 30, 12, 2, 0.4f));
		game.enemyList.Add(MakeEnemy("Knight", 60, 18, 4, 0.6f));
		game.enemyList.Add(MakeEnemy("Warlord", 100, 26, 6, 0.7f));
		// The player stands at z -1.5 with the default rotation facing +z. The enemy stands at z
		// 1.5, turned by LookRotation to face -z, so the two face each other 3 units apart.
		game.player_Start_Position = new GameObject("PlayerStart").transform;
		game.player_Start_Position.position = new Vector3(0, 0, -1.5f);
		game.enemy_Start_Position = new GameObject("EnemyStart").transform;
		game.enemy_Start_Position.position = new Vector3(0, 0, 1.5f);
		game.enemy_Start_Position.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));

		UIManager hud = new GameObject("UIManager").AddComponent<UIManager>();
		hud.hpPlayer = Make("PlayerHPBar", ui).AddComponent<Image>();
		hud.hpEnemy = Make("EnemyHPBar", ui).AddComponent<Image>();
		hud.hpPlayer_Label = MakeText("PlayerHP", ui);
		hud.hpEnemy_Label = MakeText("EnemyHP", ui);
		hud.textBlockUI = MakeText("BlockPoints", ui);
		hud.blackSceen = black;
		// speedFade is 1 here, against 2 in the other three scenes.
		hud.speedFade = 1;

		InputManager input = new GameObject("InputManager").AddComponent<InputManager>();
		// EvadeLeft, EvadeRight and Block are the fight's only buttons, and each calls the
		// InputManager directly.
		MakeButton("EvadeLeft", input.EnterEvadeLeft, ui);
		MakeButton("EvadeRight", input.EnterEvadeRight, ui);
		MakeButton("Block", input.EnterBlock, ui);

		EffectManager effects = new GameObject("EffectManager").AddComponent<EffectManager>();
		// The first three (the TextDamage ones) get empty text. From i = 3 on are the perfect
		// texts, which MakeTextEffect builds differently.
		string[] texts = { "TextDamagePlayer", "TextDamageEnemy", "TextDamageBlock", "TextPerfectDodge", "TextPerfectBlock", "TextPerfectParry" };
		for (int i = 0; i < texts.Length; i++)
			AddEffect(effects, texts[i], MakeTextEffect(texts[i], i >= 3));
		// The swipe effect is an empty object with a ParticleSystem child. AddEffect makes the
		// whole tree a prefab.
		GameObject swipe = new GameObject("SwipeEffect");
		new GameObject("Particles").AddComponent<ParticleSystem>().transform.parent = swipe.transform;
		AddEffect(effects, "SwipeEffect", swipe);

		SoundManager sounds = new GameObject("SoundManager").AddComponent<SoundManager>();
		foreach (string name in new string[] { "Sword Hit Body", "Sword Hit Block" })
		{
			SoundManager.SoundGroup sound = new SoundManager.SoundGroup();
			sound.soundName = name;
			sound.audioClip = new AudioClip(name);
			sounds.sound_List.Add(sound);
		}

		GameObject mainCamera = new GameObject("MainCamera");
		mainCamera.AddComponent<Camera>();
		// These root names are the same strings as the player's findEnemyName and the enemies'
		// findPlayerName.
		CameraFollow follow = mainCamera.AddComponent<CameraFollow>();
		follow.nameRootPlayer = "@Player";
		follow.nameRootEnemy = "@Enemy";
		follow.offset = new Vector3(1, 2, -4);
		follow.damping = 1;
		follow.maxDamping = 5;
		GameObject uiCamera = new GameObject("UICamera");
		uiCamera.AddComponent<Camera>();
		// The UI camera gets the canvas's RectTransform, just as the shop's UIGrids do.
		uiCamera.AddComponent<Canvas3dCamera>().rootCanvas = (RectTransform)ui;
	}

	static void AddEffect(EffectManager effects, string name, GameObject prefab)
	{
		// The template is taken out of the scene first, so only copies made by Instantiate ever
		// show.
		Engine.MakePrefab(prefab);
		EffectManager.EfxGroup effect = new EffectManager.EfxGroup();
		effect.effectName = name;
		effect.efxPref = prefab;
		effects.effect_List.Add(effect);
	}

	// A text that grows in (or rises, for the perfect ones), fades and is destroyed.
	static GameObject MakeTextEffect(string name, bool perfect)
	{
		Text text = MakeText(name, null);
		// Perfect texts show their name minus its first four letters plus "!", e.g.
		// "TextPerfectDodge" gives "PerfectDodge!". The damage texts start empty.
		text.text = perfect ? name.Substring(4) + "!" : "";
		text.gameObject.AddComponent<CanvasObject>();
		TweenAlpha fade = text.gameObject.AddComponent<TweenAlpha>();
		// TweenAlpha starts from 1 at speed 6 after a 0.8 delay, and the object is destroyed when
		// the tween ends.
		fade.form = 1;
		fade.speed = 6;
		fade.deley = 0.8f;
		fade.destroyOnFinish = true;
		// Perfect texts rise to (0, 120, 0) at speed 4; the others scale to 1 at speed 10.
		if (perfect)
		{
			TweenPosition rise = text.gameObject.AddComponent<TweenPosition>();
			rise.to = new Vector3(0, 120, 0);
			rise.speed = 4;
		}
		else
		{
			TweenScale grow = text.gameObject.AddComponent<TweenScale>();
			grow.to = new Vector3(1, 1, 1);
			grow.speed = 10;
		}
		return text.gameObject;
	}

	static GameObject MakePlayer()
	{
		Equipment equipment = MakeCharacter("Player");
		Controller controller = equipment.gameObject.AddComponent<Controller>();
		controller.findEnemyName = "@Enemy";
		controller.amountPerfectDodge = 3;
		controller.amountPerfectBlock = 2;
		controller.amountPerfectParry = 2;
		// The player gets the short 0.6 s attack states carrying the player's events.
		equipment.gameObject.AddComponent<Animator>().controller = FighterStates(true);
		equipment.gameObject.AddComponent<SendMessageWithAnimation>();
		Engine.MakePrefab(equipment.gameObject);
		return equipment.gameObject;
	}

	static GameObject MakeEnemy(string name, int hp, int attack, int defense, float speedStart)
	{
		GameObject go = new GameObject(name);
		Status status = go.AddComponent<Status>();
		// hp and currentHp are set equal, so each enemy starts at its full hp.
		status.hp = status.currentHp = hp;
		status.attack = attack;
		status.defense = defense;
		EnemyController enemy = go.AddComponent<EnemyController>();
		enemy.findPlayerName = "@Player";
		enemy.speedStartAnimationAttack = speedStart;
		enemy.minDeleyAttack = 1;
		enemy.maxDeleyAttack = 2.5f;
		enemy.stuntDuration = 3;
		// This point is a child 1.2 above the enemy's origin. Instantiate copies it with the
		// enemy, and the copy's pointDamageEffect field is mapped to the copied child.
		enemy.pointDamageEffect = new GameObject("PointDamageEffect");
		enemy.pointDamageEffect.transform.parent = go.transform;
		enemy.pointDamageEffect.transform.localPosition = new Vector3(0, 1.2f, 0);
		go.AddComponent<Animator>().controller = FighterStates(false);
		go.AddComponent<SendMessageWithAnimation>();
		Engine.MakePrefab(go);
		return go;
	}

	// The fighters' animator controller: the states that the scripts and AnimationDirection play.
	static List<AnimatorState> FighterStates(bool player)
	{
		List<AnimatorState> states = new List<AnimatorState>();
		// Idle loops. When a bool named EvedeLeft, EvedeRight or Block is true, Animator.Advance
		// moves to the state of that name on its next frame.
		AnimatorState idle = AddState(states, "Idle", 1, "Idle");
		idle.loop = true;
		idle.transitions["EvedeLeft"] = "EvedeLeft";
		idle.transitions["EvedeRight"] = "EvedeRight";
		idle.transitions["Block"] = "Block";
		// Makes one Attack, Damage and Reflect state per DirectionTouch value from Up to
		// Down_Right, named as AnimationDirection plays them (e.g. Attack_Up). The ++ walk relies
		// on those values being consecutive.
		for (TouchHandle.DirectionTouch d = TouchHandle.DirectionTouch.Up; d <= TouchHandle.DirectionTouch.Down_Right; d++)
		{
			// Player attacks last 0.6 s, with events at 0.05, 0.3 and 0.5. Enemy attacks last 2 s,
			// with events at 0.6, 1.4 and 1.5. Advance fires each event once, in the frame whose
			// step passes its time.
			AnimatorState attack = AddState(states, "Attack_" + d, player ? 0.6f : 2, "Idle");
			if (player)
			{
				AddEvent(attack, 0.05f, "PlayerBrakeAction");
				AddEvent(attack, 0.3f, "SendDamageToTarget");
				AddEvent(attack, 0.5f, "PlayerCanSwipe");
			}
			else
			{
				AddEvent(attack, 0.6f, "CanBrakeAction");
				AddEvent(attack, 1.4f, "SendDamageToTarget");
				AddEvent(attack, 1.5f, "CancelBrakeAction");
			}
			AddState(states, "Damage_" + d, 1, "Idle");
			AddState(states, "Reflect_" + d, 1, "Idle");
		}
		AddState(states, "EvedeLeft", 0.8f, "Idle");
		AddState(states, "EvedeRight", 0.8f, "Idle");
		// Block plays for 0.2 s and then goes to BlockLoop, which lasts 2.5 s and returns to Idle:
		// 2.7 s of blocking in all.
		AddState(states, "Block", 0.2f, "BlockLoop");
		AddState(states, "BlockLoop", 2.5f, "Idle");
		AddState(states, "BlockDamage", 0.4f, "Idle");
		// Dead loops and names itself as next, so a fighter stays dead unless Play starts another
		// state.
		AddState(states, "Dead", 1, "Dead").loop = true;
		return states;
	}

	static AnimatorState AddState(List<AnimatorState> states, string name, float length, string next)
	{
		AnimatorState state = new AnimatorState();
		state.name = name;
		// length is in seconds at animator speed 1. next is entered when a non-looping state runs
		// out.
		state.length = length;
		state.next = next;
		states.Add(state);
		return state;
	}

	static void AddEvent(AnimatorState state, float time, string functionName)
	{
		// No stringParameter is set, so Engine.Call passes null to any handler that takes one
		// string.
		AnimationEvent e = new AnimationEvent();
		e.time = time;
		e.functionName = functionName;
		state.events.Add(e);
	}
}
