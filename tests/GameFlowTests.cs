/*
 * Runs the game's screens end to end through the registered scenes, the way the console host does:
 * Program.Click and Program.Swipe press buttons and drag, and Engine.Run lets fades, coroutines
 * and animations play out. PlayerPrefs carry the state between screens, so tests set them before a
 * load and read them after to check money, inventory, worn items and passed stages.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each part of the game at work, through its scripts as the start's scenes join them.
public class GameFlowTests : GameTest
{
	[Fact]
	public void FirstStartFillsTheInventoryOnce()
	{
		Load("MainMenu");
		Assert.Equal("H0001,UB0001,LB0001,1H0001", PlayerPrefs.GetString("Inventory"));
		// A second load keeps an inventory already saved, so only the first start writes the four
		// default items.
		PlayerPrefs.SetString("Inventory", "H0001,H0002");
		Load("MainMenu");
		Assert.Equal("H0001,H0002", PlayerPrefs.GetString("Inventory"));
	}

	[Fact]
	public void MainMenuShowsTheMoneyAndTheWornItemsStats()
	{
		PlayerPrefs.SetInt("MyMoney", 250);
		PlayerPrefs.SetString("ItemID_One_Hand", "1H0002");
		PlayerPrefs.SetString("ItemID_Sheild", "S0001");
		Load("MainMenu");
		Assert.Equal("$250", TextOf("Money"));
		Assert.Equal("HP : 100", TextOf("HP"));
		Assert.Equal("Attack : 16", TextOf("Attack"));
		Assert.Equal("Defense : 5", TextOf("Defense"));
		Assert.Equal("Block : 50", TextOf("Block"));
		// H9999 is not among the catalogue's helms, H0001 and H0002, and with it HP reads 80
		// instead of 100.
		PlayerPrefs.SetString("ItemID_Head", "H9999");
		Load("MainMenu");
		Assert.Equal("HP : 80", TextOf("HP"));
	}

	[Fact]
	public void PlayAndShopLoadTheirScenesAfterTheFade()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Load("MainMenu");
		Assert.True(Program.Click("Play"));
		// The click only starts a fade, and the scene changes once a second of Engine.Run has
		// passed.
		Assert.Equal("MainMenu", Engine.sceneName);
		Engine.Run(1);
		Assert.Equal("SelectStage", Engine.sceneName);
		Assert.Contains("interstitial asked for at HomeScreen", log.ToString());
		Load("MainMenu");
		Program.Click("Shop");
		Engine.Run(1);
		Assert.Equal("Shop", Engine.sceneName);
	}

	[Fact]
	public void StageSelectOpensAStageOnlyOnceTheOneBeforeIsPassed()
	{
		Load("SelectStage");
		// While Stage1 is not passed, Stage2's lock is shown and clicking Stage2 leaves the scene
		// as it was.
		Assert.NotNull(Find("Stage2Lock"));
		Program.Click("Stage2");
		Engine.Run(1);
		Assert.Equal("SelectStage", Engine.sceneName);
		Program.Click("Stage1");
		Engine.Run(1);
		Assert.Equal("GamePlay", Engine.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("IndexEnemy"));
		Assert.Equal(100, PlayerPrefs.GetInt("Reward"));
		Assert.Equal("Stage1", PlayerPrefs.GetString("CurrentStageName"));
		// A 1 saved under a stage's name marks it passed, which unlocks the next stage only.
		PlayerPrefs.SetInt("Stage1", 1);
		Load("SelectStage");
		Assert.Null(Find("Stage2Lock"));
		Assert.NotNull(Find("Stage3Lock"));
		Program.Click("Back");
		Engine.Run(1);
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void ASwipeMakesThePlayerStrikeTheAttackingEnemy()
	{
		LoadFight(0);
		RunUntilEnemyAttacks();
		// A 200-pixel drag to the right strikes Right, and 0.3 s later the enemy's HP is 22 of 30,
		// also on screen.
		Program.Swipe(100, 100, 300, 100);
		Assert.Equal("Attack_Right", State(Player.GetComponent<Animator>()));
		Engine.Run(0.3f);
		Assert.Equal(22, Enemy.stat.currentHp);
		Assert.Equal("22/30", TextOf("EnemyHP"));
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		SoundManager.instance.PlayingSound("Sword Hit Block", 1, Player.transform, true);
		Assert.Contains("[sound] Sword Hit Block", log.ToString());
		Enemy.StopAllCoroutines();
		Player.enemyControl = null;
		Enemy.playerControl = null;
		// No object carries these names, so both searches find nothing over the next frame, and
		// once the real names are set they finish and link the fighters again.
		Player.findEnemyName = Enemy.findPlayerName = "NotSpawnedYet";
		Player.StartCoroutine(Player.FindEnemy());
		Enemy.StartCoroutine(Enemy.FindPlayer());
		Engine.Frame();
		Player.findEnemyName = "@Enemy";
		Enemy.findPlayerName = "@Player";
		RunUntil(() => State(Enemy.animator) == "Idle");
		RunUntilEnemyAttacks();
		Assert.Same(Enemy, Player.enemyControl);
	}

	[Fact]
	public void AWinPassesTheStageAndPaysTheRewardALossDoesNot()
	{
		LoadFight(0);
		// Enemy HP at 0 wins: within 5 s the game is back at stage select, Stage1 is marked passed
		// and the reward of 100 set by LoadFight is paid.
		Enemy.stat.currentHp = 0;
		Engine.Run(5);
		Assert.Equal("SelectStage", Engine.sceneName);
		Assert.Equal(1, PlayerPrefs.GetInt("Stage1"));
		Assert.Equal(100, PlayerPrefs.GetInt("MyMoney"));
		LoadFight(1);
		// A loss in the second fight leaves Stage2 unpassed and the money at the 100 already held.
		Player.equipment.status.currentHp = 0;
		Engine.Run(5);
		Assert.Equal("SelectStage", Engine.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("Stage2"));
		Assert.Equal(100, PlayerPrefs.GetInt("MyMoney"));
	}

	[Fact]
	public void ShopShowsBuysAndWearsItems()
	{
		PlayerPrefs.SetInt("MyMoney", 150);
		PlayerPrefs.SetString("Inventory", "H0001,UB0001,LB0001,1H0001");
		Load("Shop");
		Assert.Equal("Leather Cap", TextOf("ItemName"));
		Assert.Null(Find("Buy"));
		Program.Click("TwoHand");
		// The TwoHand tab hides the helm buttons, and the Great Sword model shows only once 2H0001
		// is picked.
		Assert.Null(Find("H0001"));
		Assert.Null(Find("Great Sword"));
		Program.Click("2H0001");
		Assert.Equal("$300", TextOf("Price"));
		Assert.Equal("Attack : +24", TextOf("Attack"));
		Assert.NotNull(Find("Great Sword"));
		Program.Click("Buy");
		// At $300 the sword costs more than the $150 held, so Buy changes neither the money nor
		// the inventory.
		Assert.Equal(150, PlayerPrefs.GetInt("MyMoney"));
		Assert.False(SavePlayer.CheckExistItem("2H0001"));
		Program.Click("OneHand");
		Program.Click("1H0002");
		Assert.True(Program.Click("Buy"));
		// Buying 1H0002 takes 150 down to 50, a price of 100, and the one-hand slot wears it at
		// once.
		Assert.Equal("$50", TextOf("Money"));
		Assert.True(SavePlayer.CheckExistItem("1H0002"));
		Assert.Equal("1H0002", SavePlayer.LoadItemID_OneHand());
		Program.Click("1H0001");
		Assert.True(Program.Click("Use"));
		Assert.Equal("1H0001", SavePlayer.LoadItemID_OneHand());
		Assert.Null(Find("Use"));
	}

	[Fact]
	public void TheCatalogueListsAddsAndDeletesItems()
	{
		EquipmentData data = (EquipmentData)Resources.Load("EquipmentDataSetting");
		EquipmentData.EquipmentList[] helms = data.GetEquipmentListWithType(TypeEquiptment.Helm);
		Assert.Equal(new string[] { "H0001", "H0002" }, Array.ConvertAll(helms, item => item.itemID));
		data.selectList_Val = TypeEquiptment.Shield;
		data.AddItem();
		EquipmentData.EquipmentList[] shields = data.GetEquipmentListWithType(TypeEquiptment.Shield);
		// AddItem appends a placeholder of the selected type after the one existing shield, and
		// DeleteItem removes it again by its index.
		Assert.Equal("[Enter ID]", shields[1].itemID);
		data.DeleteItem(shields[1].index);
		Assert.Single(data.GetEquipmentListWithType(TypeEquiptment.Shield));
		Assert.Equal("Iron Helm", EquipmentData.GetItemWithID("H0002").itemName);
	}

	[Fact]
	public void UIHelpersReachTheirTargets()
	{
		GameObject noCanvas = new GameObject("NoCanvas", typeof(RectTransform));
		// CanvasObject is added on a separate thread to an object with no canvas, and the test
		// fails if that does not end within 2 s.
		System.Threading.Thread awake = new System.Threading.Thread(() => noCanvas.AddComponent<CanvasObject>()) { IsBackground = true };
		awake.Start();
		Assert.True(awake.Join(2000));
		LoadFight(0);
		GameObject perfect = EffectManager.instance.PlayingEffect("TextPerfectDodge", Vector3.zero, Quaternion.identity, null);
		GameObject damage = EffectManager.instance.PlayingEffect("TextDamageEnemy", Vector3.zero, Quaternion.identity, null);
		Assert.Equal("Canvas", perfect.transform.parent.gameObject.name);
		Engine.Run(0.7f);
		Assert.InRange(perfect.GetComponent<RectTransform>().anchoredPosition3D.y, 100, 120);
		Assert.Equal(new Vector3(1, 1, 1), damage.transform.localScale);
		Engine.Run(1.5f);
		Assert.True(perfect == null);
		Assert.Equal(300, Find("UICamera").GetComponent<Camera>().orthographicSize);
		Assert.Equal(new Vector3(400, 300, -300), Find("UICamera").transform.position);
		Load("Shop");
		Assert.Equal(-60, Find("H0002").GetComponent<RectTransform>().anchoredPosition.y);
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndShakes()
	{
		LoadFight(0);
		Enemy.StopAllCoroutines();
		Engine.Run(2);
		Assert.True(Vector3.Distance(Find("MainCamera").transform.position, Find("@Player").transform.position + new Vector3(1, 2, -4)) < 0.5f);
		CameraFollow.instance.ShakeDirection(TouchHandle.DirectionTouch.Up, 0.3f, 1, 5);
		Engine.Run(0.3f);
		Assert.InRange(CameraFollow.instance.offsetLookAt.y, 0.2f, 0.3f);
		Engine.Run(4);
		// Assert.Equal on Vector3 goes through the stub's Equals, which accepts a difference under
		// 1e-5, so the shake must settle back to zero offset.
		Assert.Equal(Vector3.zero, CameraFollow.instance.offsetLookAt);
	}

	[Fact]
	public void TheITweenSamplesMoveAndTurnAndComeBack()
	{
		Load("MainMenu");
		Transform move = Find("MoveSample").transform;
		Transform rotate = Find("RotateSample").transform;
		Engine.Run(1.05f);
		Assert.Equal(2, move.position.x, 2);
		Engine.Run(0.3f);
		// sqrt(0.5) is sin 45°, a quaternion's x for a 90° turn about x, so by 1.35 s the sample
		// has turned 90°, and both samples are back at the start near 2.05 s and 2.35 s, to two
		// decimal places.
		Assert.Equal(Math.Sqrt(0.5), rotate.rotation.x, 2);
		Engine.Run(0.7f);
		Assert.Equal(0, move.position.x, 2);
		Engine.Run(0.3f);
		Assert.Equal(0, rotate.rotation.x, 2);
	}

	[Fact]
	public void EffectManagerSpawnsAKnownEffectWhereAsked()
	{
		LoadFight(0);
		GameObject swipe = EffectManager.instance.PlayingEffect("SwipeEffect", new Vector3(1, 2, 3), Quaternion.identity, null);
		Assert.Equal(new Vector3(1, 2, 3), swipe.transform.position);
		Assert.NotNull(swipe.transform.GetChild(0).GetComponent<ParticleSystem>());
		// An effect name the manager doesn't know gives null rather than an object.
		Assert.Null(EffectManager.instance.PlayingEffect("Fireworks", Vector3.zero, Quaternion.identity, null));
	}
}
