using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class BossesTests
{
	static ShipContol Stage(bool boosts = false)
	{
		GameRun.Boot(GameRun.NewFolder());
		// Bought boosts: one charge of each special.
		GameEnvironment.GreenBonus = GameEnvironment.YellowBonus = GameEnvironment.RedBonus = boosts;
		// A player who has seen the ship's tutorials.
		foreach (TutorInfo t in GameEnvironment.DataBase.Tutorials) t.Done = t.Count;
		MainMenu.Open();
		StageRun.Place("S_01EASY");
		return ShipContol.Instance;
	}

	static GameObject Put(string prefab, Vector3 pos, float turn = 0)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), pos, Quaternion.Euler(0, turn, 0));
	}

	static void Kill(GameObject go)
	{
		go.GetComponent<NPCControl>().DoDamage(new DmgPar(1000, go.transform.position));
	}

	[Fact]
	public void PickupsDriftBackAreMagnetisedAndAddToTheRun()
	{
		ShipContol ship = Stage();
		Vector3 s = ship.transform.position;
		GameObject coin = Put("Bonuses/Coin", s + new Vector3(4, 0, 6));
		Engine.Step(10);
		Assert.True(coin.transform.position.z < s.z + 6);
		Assert.Equal(4, coin.transform.position.x - s.x, 3);
		Assert.Equal(0, StageEnviroment.Coins);

		ship.CoinsMagnetOn = true;
		Engine.RunSeconds(2);
		Assert.True(coin == null);
		Assert.Equal(1, StageEnviroment.Coins);

		Put("Bonuses/Crystal", ship.transform.position);
		Put("Bonuses/Energy", ship.transform.position);
		GameObject special = Put("Bonuses/Special Loot", ship.transform.position);
		Engine.Step(3);
		Assert.Equal(1, StageEnviroment.Crystals);
		Assert.Equal(5, StageEnviroment.Energy);
		Assert.Single(StageEnviroment.Specials);
		Assert.Equal(CoreType.Uncommon, StageEnviroment.Specials[0].Core[1].Type);
		Assert.Equal(1, StageEnviroment.Coins);

		Vector3 c = ship.transform.position + new Vector3(0, 0, 12);
		Put("Bonuses/Coins Explosion", c);
		Engine.RunSeconds(0.55f);
		CoinBonus[] coins = Object.FindObjectsOfType<CoinBonus>();
		Assert.Equal(6, coins.Length);
		Assert.All(coins, k => Assert.True(Mathf.Abs(k.transform.position.x - c.x) <= 2));
	}

	static int Count(Transform t, string name)
	{
		return t.GetComponentsInChildren<Transform>().Count(c => c.name.StartsWith(name));
	}

	[Fact]
	public void ColourOrbsScoreFillTheSlotsAndGiveACharge()
	{
		ShipContol ship = Stage();
		Transform slots = GameGUI.Instance.CollectSlots;
		GameObject orb = Put("Bonuses/Orb Green", ship.transform.position + new Vector3(0, 0, 3));
		Engine.Step(60);
		Assert.True(orb == null);
		Assert.Equal(100, StageEnviroment.Scores);
		Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "+100");
		Assert.Equal(1, slots.GetChild(2).childCount);

		Put("Bonuses/Orb Green", ship.transform.position);
		Engine.Step();
		Put("Bonuses/Orb Green", ship.transform.position);
		Engine.Step();
		Assert.Equal(1, slots.GetChild(0).childCount);
		Engine.RunSeconds(0.2f);
		Assert.Equal(1, ShipContol.GreenActive);
		Assert.Equal(3, StageEnviroment.GreenBall);
		Assert.True(GameGUI.Instance.OrbGreenReady.activeSelf);
		Assert.Equal(0, slots.GetChild(0).childCount + slots.GetChild(1).childCount + slots.GetChild(2).childCount);
		Assert.Equal(1, Count(slots, "Orb Green"));

		Put("Bonuses/Orb Red", ship.transform.position);
		Engine.Step();
		Put("Bonuses/Orb Yellow", ship.transform.position);
		Engine.Step(2);
		Assert.Equal(500, StageEnviroment.Scores);
		Assert.Equal(0, slots.GetChild(1).childCount + slots.GetChild(2).childCount);
		Assert.Equal(3, Count(slots, "Orb Red"));
		Assert.Equal(0, ShipContol.RedActive);
	}

	[Fact]
	public void CratesTakeHitsAndRammingAndDropTheirLootInAFan()
	{
		ShipContol ship = Stage();
		CrateBonus crate = Put("Bonuses/Crate", Vector3.zero).GetComponent<CrateBonus>();
		Engine.Step();
		Vector3 p = crate.transform.position;
		Assert.Equal(15, p.z, 1);
		Assert.InRange(p.x, CameraSlider.Instance.ScreenBorderLeft, CameraSlider.Instance.ScreenBorderRight);

		// A crate that finds its line taken moves one radius further on.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 0, 15);
		wall.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
		CrateBonus late = Put("Bonuses/Crate", Vector3.zero).GetComponent<CrateBonus>();
		Engine.Step();
		Assert.Equal(16.1f, late.transform.position.z, 1);
		Object.Destroy(late.gameObject);
		Object.Destroy(wall);

		// Aimed at the ship, it comes at the ship's x.
		ship.transform.position = new Vector3(2, 0, ship.transform.position.z);
		CrateBonus aimed = Put("Bonuses/Crate", Vector3.zero).GetComponent<CrateBonus>();
		aimed.AimToPlayer = true;
		Engine.Step();
		Assert.Equal(2, aimed.transform.position.x, 3);
		Object.Destroy(aimed.gameObject);
		ship.transform.position = new Vector3(crate.transform.position.x + 5, 0, ship.transform.position.z);

		Engine.RunSeconds(2);
		Vector3 at = crate.transform.position;
		Put("Bullets/PlayerBullet", at);
		Engine.Step(2);
		Assert.Equal(40, crate.Health);
		MeshRenderer mr = crate.GetComponentInChildren<MeshRenderer>();
		Assert.Equal("Bonuses/Crate Flash", mr.sharedMaterials.Last().name);
		Engine.RunSeconds(0.2f);
		Assert.DoesNotContain(mr.sharedMaterials, m => m && m.name == "Bonuses/Crate Flash");

		float shield = ship._shild;
		crate.transform.position = ship.transform.position;
		Engine.Step();
		ship.transform.position += new Vector3(8, 0, 0);
		Engine.Step();
		Assert.True(crate == null);
		Assert.Equal(shield - 20, ship._shild, 3);
		Assert.Equal(50, StageEnviroment.Scores);
		Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "+50");
		Assert.NotNull(GameObject.Find("Crate Break(Clone)"));
		Assert.Single(Object.FindObjectsOfType<CoinBonus>(), c => c.CrystalsCount == 1);
		Vector3[] fan = Object.FindObjectsOfType<CoinBonus>().Where(c => c.CoinsCount == 1).Select(c => c.Velosity).ToArray();
		Assert.Equal(5, fan.Length);
		float[] angles = fan.Select(v => Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg).OrderBy(a => a).ToArray();
		for (int i = 1; i < 5; i++)
			Assert.Equal(18, Mathf.DeltaAngle(angles[i - 1], angles[i]), 2);
		Assert.All(fan, v => Assert.InRange(v.magnitude, 2, 3));
	}

	static GameObject Specials(ShipContol ship, string prefab)
	{
		ship.Slots = new[] { new ModSlot { Mod = new Modificator { Points = 10, Grade = new[] { new ModGrade { Grade = 1, Point = 10, Rate = 25, Damage = 50 } } } } };
		GameObject sp = Put(prefab, ship.transform.position);
		sp.transform.SetParent(ship.transform);
		return sp;
	}

	[Fact]
	public void FireFlySpecialsHealSwapTurretsAndSpendTheirCharges()
	{
		ShipContol ship = Stage(true);
		GameObject sp = Specials(ship, "Bonuses/FireFly Specials");
		Engine.Step();
		GameObject t2 = sp.transform.Find("Turrets2").gameObject, t3 = sp.transform.Find("Turrets3").gameObject;
		Assert.Equal(0.02f, t2.GetComponent<Turret>().addRof, 4);
		Assert.Equal(5f, t2.GetComponent<Turret>().addDMG, 4);
		SuperPowerFireFly super = t3.GetComponent<SuperPowerFireFly>();
		Assert.Equal(0.375f, super.Time, 4);
		Assert.Equal(30f, super.Damage, 4);

		ship._health = 20;
		GameGUI.Instance.GreenB.onClick.Invoke();
		GameGUI.Instance.YellowB.onClick.Invoke();
		Engine.Step();
		Assert.Equal(70, ship._health);
		Assert.Equal(0, ShipContol.GreenActive);
		Assert.Equal(1, ShipContol.YellowActive);
		Assert.True(sp.transform.Find("Heal").gameObject.activeSelf);
		Assert.False(GameGUI.Instance.OrbGreenReady.activeSelf);
		Engine.RunSeconds(1.1f);
		Assert.Equal(100, ship._health);
		Engine.RunSeconds(2.2f);
		Assert.False(ShipContol.BonusUsed);

		GameGUI.Instance.YellowB.onClick.Invoke();
		Engine.Step();
		Assert.True(t2.activeSelf);
		Assert.All(ship.OriginalTurrets, t => Assert.False(t.enabled));

		// Three red orbs fill the slots while the special runs; the next orb finds them full.
		for (int i = 0; i < 3; i++)
		{
			Put("Bonuses/Orb Red", ship.transform.position);
			Engine.Step();
		}
		GameObject green = Put("Bonuses/Orb Green", ship.transform.position);
		Engine.Step(2);
		Assert.True(ShipContol.BonusFull);
		Assert.True(green != null);
		Assert.Equal(300, StageEnviroment.Scores);
		Assert.Equal(1, Count(GameGUI.Instance.CollectSlots, "Orb Failure"));
		Assert.Equal(1, GameGUI.Instance.CollectSlots.GetChild(0).childCount);
		Object.Destroy(green);

		// When the swap ends the full slots turn into a second red charge, which fires at once.
		NPCControl enemy = Put("Enemies/Fighter", ship.transform.position + new Vector3(4, 0, 8)).GetComponent<NPCControl>();
		Engine.RunSeconds(3.2f);
		Assert.False(t2.activeSelf);
		Assert.True(t3.activeSelf);
		Assert.Equal(1, ShipContol.RedActive);
		Assert.All(ship.OriginalTurrets, t => Assert.False(t.enabled));
		Engine.RunSeconds(1);
		Assert.True(enemy.Health < 120);
		Assert.Equal(0, enemy.Health % 30);
		Engine.RunSeconds(2);
		Assert.False(t3.activeSelf);
		Assert.All(ship.OriginalTurrets, t => Assert.True(t.enabled));
	}

	[Fact]
	public void MeatBallHealsInSmallStepsAndSwapsItsOwnGuns()
	{
		ShipContol ship = Stage(true);
		GameObject sp = Specials(ship, "Bonuses/MeatBall Specials");
		MeatBall meat = sp.GetComponent<MeatBall>();
		meat.OrdinarTurrets = ship.OriginalTurrets;
		Engine.Step();
		Turret t3 = sp.transform.Find("Turrets3").GetComponent<Turret>();
		Assert.Equal(0.01f, t3.addRof, 4);

		ship._health = 20;
		meat.Special1();
		Engine.Step();
		Assert.Equal(25, ship._health);
		Engine.RunSeconds(1.2f);
		Assert.Equal(70, ship._health);

		ShipContol.RedActive = 2;
		Engine.Step();
		Assert.Equal(1, ShipContol.RedActive);
		Assert.True(t3.gameObject.activeSelf);
		Assert.All(ship.OriginalTurrets, t => Assert.False(t.enabled));
		ship.gameObject.SetActive(false);
		Assert.False(t3.gameObject.activeSelf);
		Assert.False(ShipContol.BonusUsed);
		Assert.All(ship.OriginalTurrets, t => Assert.True(t.enabled));
	}

	[Fact]
	public void Boss6RunsItsTimelineTurnsItsPlanesAndDies()
	{
		ShipContol ship = Stage();
		ship.transform.position += new Vector3(6, 0, 0);
		GameObject boss = Put("Bosses/Boss 6", new Vector3(0, 0, 12), 180);
		Transform t = boss.transform;
		Animator anim = boss.GetComponent<Animator>();
		Engine.Step();
		Image bar = GameGUI.Instance.UI_BossHP;
		Assert.True(bar.transform.parent.parent.gameObject.activeSelf);
		Assert.False(t.Find("Arm 2").gameObject.activeSelf);
		Assert.True(t.Find("Arm 1").gameObject.activeSelf);

		Engine.RunSeconds(0.6f);
		Assert.True(anim.GetBool("RockAttack"));
		Assert.True(t.Find("Bolder").gameObject.activeSelf);
		Engine.RunSeconds(0.3f);
		Assert.True(t.position.z < 12);
		Engine.RunSeconds(0.6f);
		Assert.Equal(12, t.position.z, 3);
		Assert.False(t.Find("Bolder").gameObject.activeSelf);
		Engine.RunSeconds(2);
		Assert.True(anim.GetBool("HandAttack"));
		Assert.Equal(new[] { false, true, false }, t.Find("Lasers").GetComponentsInChildren<Turret>().Select(x => x.enabled));
		Engine.RunSeconds(1);
		Assert.True(anim.GetBool("AssAttack"));
		Assert.Equal(new[] { false, false, true }, t.Find("Center").GetComponents<Turret>().Select(x => x.enabled));
		Assert.False(t.Find("Lasers").gameObject.activeSelf);

		Transform plane = t.Find("Rotor/Middle/Plane 1");
		plane.Find("Mob 1").GetComponent<NPCControl>().DoDamage(new DmgPar(50, t.position));
		Engine.Step();
		Assert.Equal(0.875f, bar.fillAmount, 3);
		Kill(plane.Find("Mob 1").gameObject);
		Kill(plane.Find("Mob 2").gameObject);
		Engine.RunSeconds(2.5f);
		Assert.Equal(0.5f, bar.fillAmount, 3);
		Assert.True(t.Find("Arm 2").gameObject.activeSelf);
		Assert.Equal(120, Quaternion.Angle(Quaternion.identity, t.Find("Rotor").localRotation), 1);
		Engine.Step(5);
		Assert.Equal(120, Quaternion.Angle(Quaternion.identity, t.Find("Rotor").localRotation), 1);

		Transform second = t.Find("Rotor/Middle/Plane 2");
		Kill(second.Find("Mob 3").gameObject);
		Kill(second.Find("Mob 4").gameObject);
		Engine.Step(2);
		Assert.True(boss == null);
		Assert.True(StageEnviroment.Win);
		Assert.Equal(1, StageEnviroment.KillBoss);
		Assert.False(bar.transform.parent.parent.gameObject.activeSelf);
	}

	[Fact]
	public void Boss9PartsComeOneAfterAnotherAndTheLastWinsTheRun()
	{
		ShipContol ship = Stage();
		ship.transform.position += new Vector3(6, 0, 0);
		GameObject boss = Put("Bosses/Boss 9", new Vector3(0, 0, 12), 180);
		Transform t = boss.transform;
		Engine.Step();
		Image bar = GameGUI.Instance.UI_BossHP;
		Assert.True(bar.transform.parent.parent.gameObject.activeSelf);
		Assert.False(t.Find("Part 2").gameObject.activeSelf);
		Turret gun = t.Find("Part 1").GetComponent<Turret>();
		Assert.False(gun.enabled);
		Engine.RunSeconds(0.6f);
		Assert.True(gun.enabled);
		Engine.RunSeconds(2);
		Assert.NotEqual(0, t.position.x);
		Engine.RunSeconds(6);
		Assert.InRange(t.position.x, -4.5f, 4.5f);

		Kill(t.Find("Part 1").gameObject);
		Engine.Step();
		Assert.Equal(2f / 3, bar.fillAmount, 3);
		Transform second = t.Find("Part 2");
		Assert.True(second.gameObject.activeSelf);
		Assert.True(t.Find("FX 2").gameObject.activeSelf);
		Engine.RunSeconds(1);
		Assert.Equal(12, second.position.z, 0);

		Kill(second.gameObject);
		Engine.Step(2);
		Assert.Equal(t.GetComponent<Boss9>().T25Tube, t.Find("Part 3").GetComponent<Turret>().MultyTube);
		Kill(t.Find("Part 3").gameObject);
		Engine.Step();
		Assert.True(StageEnviroment.Win);
		Assert.Equal(1, StageEnviroment.KillBoss);
		Assert.True(FontainOfCoins.isWork);
		Assert.False(bar.transform.parent.parent.gameObject.activeSelf);
		Engine.RunSeconds(0.5f);
		Assert.True(boss == null);
		Assert.NotEmpty(Object.FindObjectsOfType<CoinBonus>());
	}

	[Fact]
	public void BossEggFliesOutSlowsFallsBackAndIsRemoved()
	{
		Stage();
		GameObject egg = Put("Bosses/Boss Egg", new Vector3(0, 3, 8), 90);
		Engine.Step(10);
		Vector3 a = egg.transform.position;
		Assert.True(a.x > 0.5f);
		Assert.Equal(3, a.y);
		Engine.Step(10);
		Vector3 b = egg.transform.position;
		Assert.True(b.x - a.x < a.x);
		Engine.RunSeconds(2);
		Assert.True(egg.transform.position.z < b.z - 1);
		Engine.RunSeconds(8);
		Assert.True(egg == null);
	}

	static Vector3[] Mines(string name)
	{
		return Object.FindObjectsOfType<RandomResper>().Where(m => m.name.StartsWith(name)).Select(m => m.transform.position).ToArray();
	}

	[Fact]
	public void SpawnersSpawnOverTimeOnAFreeSpotOrAtThePlayer()
	{
		ShipContol ship = Stage();
		GameObject wave = Put("Bosses/Mine Wave", Vector3.zero);
		Engine.Step();
		Vector3[] first = Mines("Mine");
		Assert.Single(first);
		Assert.Equal(14, first[0].z, 1);
		Assert.InRange(first[0].x, -5, 5);
		Engine.RunSeconds(1);
		Assert.Equal(2, Mines("Mine").Length);
		Assert.True(Mines("Mine").Min(p => p.z) < 12.1f);
		Engine.RunSeconds(1);
		Assert.Equal(3, Mines("Mine").Length);
		Assert.True(wave != null);
		Engine.RunSeconds(1.1f);
		Assert.True(wave == null);
		Assert.Equal(3, Mines("Mine").Length);

		// With its whole line taken a spawn goes one radius further on.
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 0, 14);
		wall.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
		Put("Bosses/Mine Wave", Vector3.zero).GetComponent<ObjectRespawn>().count = 1;
		Engine.Step();
		Assert.Equal(15, Mines("Mine").Max(p => p.z), 1);
		Object.Destroy(wall);

		ship.transform.position = new Vector3(-3, 0, ship.transform.position.z);
		GameObject aimed = Put("Bosses/Aimed Wave", Vector3.zero);
		Engine.RunSeconds(0.6f);
		Assert.Equal(2, Mines("Aimed Mine").Length);
		Assert.All(Mines("Aimed Mine"), p => Assert.Equal(-3, p.x, 3));
		Engine.RunSeconds(1);
		Assert.True(aimed != null);
		Engine.RunSeconds(0.5f);
		Assert.True(aimed == null);
	}

	[Fact]
	public void TrainWagonsFollowAndSwitchGunsThenBoss8ComesAndStopsTheTimer()
	{
		ShipContol ship = Stage();
		ship.transform.position += new Vector3(6, 0, 0);
		UI_Pnl_Timer timer = ((GameObject)Object.Instantiate(Resources.Load("Stage/Timer"), GameGUI.Instance.transform)).GetComponent<UI_Pnl_Timer>();
		Transform train = Put("Bosses/Train", new Vector3(0, 0, 10)).transform;
		Transform loco = train.Find("Loco"), wagon = train.Find("Wagon");
		Engine.Step();
		Image bar = GameGUI.Instance.UI_BossHP;
		Assert.False(bar.transform.parent.parent.gameObject.activeSelf);
		Turret[] guns = { wagon.Find("Mount 1").GetComponentInChildren<Turret>(), wagon.Find("Mount 2").GetComponentInChildren<Turret>() };

		loco.position += new Vector3(3, 0, 0);
		Engine.RunSeconds(1.2f);
		Assert.True(wagon.position.x > 2);
		Transform coupler = wagon.Find("Front").GetChild(0);
		Assert.Equal((loco.Find("Back").position - coupler.position).magnitude, coupler.localScale.z, 3);
		Engine.RunSeconds(1);
		Assert.False(guns[0].enabled);
		Assert.True(guns[1].enabled);
		Engine.RunSeconds(1);
		Assert.False(guns[1].enabled);

		Engine.RunSeconds(1);
		Assert.Equal(TrainAction.Boss, Train.Instance.Action);
		Assert.True(bar.transform.parent.parent.gameObject.activeSelf);
		Assert.True(loco.GetComponent<PlaySound>().pAS.isPlaying);
		Engine.Step(2);
		UI_ShowDialog dialog = Object.FindObjectOfType<UI_ShowDialog>();
		Assert.Equal("d28", dialog.Replica.ReplicID);
		dialog.CloseBtn();
		Engine.Step(2);

		loco.GetComponent<NPCControl>().DoDamage(new DmgPar(50, loco.position));
		Engine.Step();
		Assert.Equal(0.75f, bar.fillAmount, 3);
		Kill(loco.gameObject);
		Engine.Step();
		Assert.True(StageEnviroment.Win);
		Assert.Equal(1, StageEnviroment.KillBoss);
		Assert.False(bar.transform.parent.parent.gameObject.activeSelf);
		Assert.False(timer.enabled);
	}

	[Fact]
	public void SurvivalBossIsBuiltForItsRankDescendsAndHandsFireOnEachPause()
	{
		ShipContol ship = Stage();
		ship.transform.position += new Vector3(6, 0, 0);
		GameObject boss = Put("Bosses/Survival Boss", new Vector3(0, 0, 20), 180);
		boss.GetComponent<BossSurvival>().Rank = 7;
		NPCControl npc = boss.GetComponent<NPCControl>();
		Engine.Step(2);
		Transform t = boss.transform;
		Turret main = t.GetComponentsInChildren<Turret>().Single(x => x.name.StartsWith("Survival Main High"));
		Turret[] mid = t.Find("Mid L").GetComponentsInChildren<Turret>().Concat(t.Find("Mid R").GetComponentsInChildren<Turret>()).ToArray();
		Turret[] side = t.Find("Side L").GetComponentsInChildren<Turret>().Concat(t.Find("Side R").GetComponentsInChildren<Turret>()).ToArray();
		Assert.Equal(2, mid.Length);
		Assert.All(mid.Concat(side), x => Assert.True(x.name.StartsWith("Survival Gun High") && x.Rank == 7));
		Assert.True(npc.Indestructible);
		Image bar = GameGUI.Instance.UI_BossHP;
		Assert.False(bar.transform.parent.parent.gameObject.activeSelf);

		Engine.RunSeconds(2);
		Assert.InRange(t.position.z, 12, 12.5f);
		Assert.True(bar.transform.parent.parent.gameObject.activeSelf);
		Assert.False(npc.Indestructible);
		Assert.True(main.enabled);
		Assert.All(mid, x => Assert.False(x.enabled));
		Engine.RunSeconds(3);
		Assert.NotEqual(0, t.position.x);
		Assert.False(main.enabled);
		Assert.All(mid, x => Assert.True(x.enabled));
		Engine.RunSeconds(2);
		Assert.All(mid, x => Assert.False(x.enabled));
		Assert.All(side, x => Assert.True(x.enabled));

		npc.DoDamage(new DmgPar(250, t.position));
		Engine.Step();
		Assert.Equal(0.75f, bar.fillAmount, 3);
		Kill(boss);
		Engine.Step();
		Assert.False(bar.transform.parent.parent.gameObject.activeSelf);
	}

	[Fact]
	public void Boss5StageTakesTheCamerasFliesTheShipAndTurnsTheWorld()
	{
		ShipContol ship = Stage();
		CameraSlider.Instance.name = "GameCameraContainer";
		GameObject back = Put("Bosses/BackGround_move", Vector3.zero);
		back.name = "BackGround_move";
		Transform mirror = back.transform.Find("Mirror"), drift = back.transform.Find("Drift");
		Engine.Step();
		Assert.Null(back.GetComponent<S_06_serv>());
		Assert.Equal(ship.gameObject, mirror.GetComponent<MirrorMove>().Target);
		ship.transform.position += new Vector3(2, 0, 0);
		Engine.Step();
		Assert.Equal(-2, mirror.position.x, 3);

		GameObject level = Put("Bosses/Level 5", Vector3.zero);
		Engine.Step();
		Assert.Same(level.transform, back.transform.parent);
		Assert.Equal("Пивот  игровой камеры", CameraSlider.Instance.transform.parent.name);
		Assert.Same(CameraSlider.Instance.transform.parent, ship.transform.parent.parent);
		Assert.Same(ship.transform.parent, StartLevel.Instance.transform.parent);
		Assert.False(mirror.GetComponent<MirrorMove>().enabled);
		Assert.False(drift.GetComponent<SimpleMove>().enabled);
		Assert.True(level.GetComponent<PlaySound>().pAS.isPlaying);
		Assert.Equal(ShipControlType.Non, ship.ControlType);

		// The stage's first pause lets the camera settle and the boss come in.
		GameGUI.Instance.Pause();
		Engine.Step(2);
		Assert.True(CameraSlider.Instance.transform.position.magnitude < 0.01f);
		Assert.True(CameraSlider.Instance.Off);
		Transform boss = level.transform.Find("Boss 5");
		Assert.True(boss.GetComponent<Animator>().GetBool("Intro"));
		Object.Destroy(Object.FindObjectOfType<UI_Pnl_Pause>().gameObject);
		Engine.RunSeconds(1.1f);
		Assert.True(Boss5.isLaunched);
		Assert.True(boss.GetComponent<Turret>().enabled);

		Quaternion turn = level.transform.rotation;
		Vector3 p = ship.transform.position;
		Engine.SetMouse(new Vector3(540, 600, 0), true);
		Engine.Step();
		for (int i = 1; i <= 20; i++)
		{
			Engine.SetMouse(new Vector3(540 + i * 20, 600, 0), true);
			Engine.Step();
		}
		Assert.True(ship.transform.position.x > p.x + 1);
		Engine.RunSeconds(0.5f);
		Assert.True(Quaternion.Angle(turn, level.transform.rotation) > 1);
	}
}
