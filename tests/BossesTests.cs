/*
 * Plays a stage through the engine's stepped clock and checks pickups, colour orbs, crates, ship
 * specials, bosses and spawners. Each test boots a new save folder through Stage, which can buy
 * boosts, mark tutorials seen and swap the ship before placing stage S_01EASY, then spawns prefabs
 * by resource path near the player. Time moves only through Run in seconds and Step in frames, so
 * every assertion sits at a set point of a timeline. GameEnvironment, StageEnviroment and
 * ShipContol's static counters are shared state, and each test reads them after its own fresh
 * boot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using Object = UnityEngine.Object;

public class BossesTests
{
	/// <summary>
	/// Slots run three per ship, so ship n owns slots 3n to 3n+2; with boosts all three get a
	/// 10-point mod with one grade, and only the first carries the bonus. The ship is swapped
	/// before the menu opens, so the stage is built with it.
	/// </summary>
	static ShipContol Stage(bool boosts = false, int ship = 0)
	{
		GameRun.Boot(GameRun.NewFolder());
		// Bought boosts give a charge of each special; tutorials are seen.
		GameEnvironment.GreenBonus = GameEnvironment.YellowBonus = GameEnvironment.RedBonus = boosts;
		foreach (TutorInfo t in GameEnvironment.DataBase.Tutorials) t.Done = t.Count;
		if (ship > 0)
		{
			GameEnvironment.CurrentShip = (GameObject)Resources.Load(GameEnvironment.DataBase.StartShip[ship]);
			GameEnvironment.AddModsForShip(GameEnvironment.CurrentShip, ship);
		}
		// With boosts the ship's mods give its specials +25 % rate and +50 % damage.
		for (int i = 0; boosts && i < 3; i++)
			GameEnvironment.ShipSlots[ship * 3 + i].Mod = new Modificator { Points = 10, Grade = new[] { new ModGrade { Grade = 1, Point = 10, Rate = i == 0 ? 25 : 0, Damage = i == 0 ? 50 : 0 } } };
		MainMenu.Open();
		StageRun.Place("S_01EASY");
		return ShipContol.Instance;
	}

	/// <summary>
	/// Turn is a yaw in degrees; bosses are placed with 180, facing the other way along z.
	/// </summary>
	static GameObject Put(string prefab, Vector3 pos = default, float turn = 0)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), pos, Quaternion.Euler(0, turn, 0));
	}

	static GameGUI Gui { get { return GameGUI.Instance; } }
	static void Run(float s) { Engine.RunSeconds(s); }
	static void Step(int n = 1) { Engine.Step(n); }
	static Vector3 V(float x, float z) { return new Vector3(x, 0, z); }
	/// <summary>
	/// Offsets are world x and z from the ship's current position, read anew on each call, so they
	/// follow the ship after it moves.
	/// </summary>
	static Vector3 At(float x = 0, float z = 0) { return ShipContol.Instance.transform.position + new Vector3(x, 0, z); }
	/// <summary>
	/// A single 1000-point hit destroys a target through its normal damage path, so deaths count as
	/// they would from real fire.
	/// </summary>
	static void Kill(GameObject go) { go.GetComponent<NPCControl>().DoDamage(new DmgPar(1000, default)); }
	/// <summary>
	/// The boss bar counts as shown when the object two levels above its fill image is active.
	/// </summary>
	static bool Bar() { return Gui.UI_BossHP.transform.parent.parent.gameObject.activeSelf; }
	static bool On(Transform t, string path) { return t.Find(path).gameObject.activeSelf; }
	/// <summary>
	/// Matches by name prefix, so clones with a suffix count, and so does the root if its name
	/// matches.
	/// </summary>
	static int Count(Transform t, string name) { return t.GetComponentsInChildren<Transform>().Count(c => c.name.StartsWith(name)); }
	static bool Shown(string text) { return Object.FindObjectsOfType<Text>().Any(t => t.text == text); }

	// A wall across a spawn line leaves no free spot on it.
	static GameObject Wall(float z)
	{
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 0, z);
		wall.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
		return wall;
	}

	[Fact]
	public void PickupsDriftBackAreMagnetisedAndAddToTheRun()
	{
		ShipContol ship = Stage();
		GameObject coin = Put("Bonuses/Coin", At(4, 6));
		// Ten frames let the unmagnetised coin drift back past the z it was placed at.
		Step(10);
		True(coin.transform.position.z < At(0, 6).z);
		ship.CoinsMagnetOn = true;
		// With the magnet on, the coin is pulled in and collected within two seconds, adding one
		// coin to the run.
		Run(2);
		True(coin == null);
		Equal(1, StageEnviroment.Coins);

		foreach (string p in new[] { "Crystal", "Energy", "Special Loot" }) Put("Bonuses/" + p, At());
		// Placed on the ship, all three are collected in three frames: energy counts 5 for one
		// pickup, the special holds an Uncommon core in its second core entry, and coins stay at
		// 1.
		Step(3);
		Equal(1, StageEnviroment.Crystals);
		Equal(5, StageEnviroment.Energy);
		Equal(CoreType.Uncommon, Single(StageEnviroment.Specials).Core[1].Type);
		Equal(1, StageEnviroment.Coins);

		Vector3 c = At(0, 12);
		Put("Bonuses/Coins Explosion", c);
		// 0.55 s after the explosion it has released six coins, all within 2 units of its x.
		Run(0.55f);
		CoinBonus[] coins = Object.FindObjectsOfType<CoinBonus>();
		Equal(6, coins.Length);
		All(coins, k => InRange(k.transform.position.x, c.x - 2, c.x + 2));
	}

	[Fact]
	public void ColourOrbsScoreFillTheSlotsAndGiveACharge()
	{
		Stage();
		Transform slots = Gui.CollectSlots;
		GameObject orb = Put("Bonuses/Orb Green", At(0, 3));
		// Starting 3 ahead, the orb is collected within 60 frames, scoring 100 and filling the
		// slot at child index 2.
		Step(60);
		True(orb == null);
		Equal(100, StageEnviroment.Scores);
		True(Shown("+100"));
		Equal(1, slots.GetChild(2).childCount);
		for (int i = 0; i < 2; i++) { Put("Bonuses/Orb Green", At()); Step(); }
		// Three greens of a kind spend the slots, leaving all three empty, and give one green
		// charge with its ready marker shown.
		Run(0.2f);
		Equal(1, ShipContol.GreenActive);
		True(Gui.OrbGreenReady.activeSelf);
		Equal(0, slots.GetChild(0).childCount + slots.GetChild(1).childCount + slots.GetChild(2).childCount);
		Equal(1, Count(slots, "Orb Green"));

		// Two colours that differ clear the slots.
		Put("Bonuses/Orb Red", At());
		Step();
		Put("Bonuses/Orb Yellow", At());
		Step(2);
		// Three greens and the red and yellow at 100 each make 500; the mismatched pair gives no
		// red charge.
		Equal(500, StageEnviroment.Scores);
		Equal(0, slots.GetChild(1).childCount + slots.GetChild(2).childCount);
		Equal(3, Count(slots, "Orb Red"));
		Equal(0, ShipContol.RedActive);
	}

	[Fact]
	public void CratesTakeHitsAndRammingAndDropTheirLootInAFan()
	{
		ShipContol ship = Stage();
		CrateBonus crate = Put("Bonuses/Crate").GetComponent<CrateBonus>();
		Step();
		// A crate placed at the origin is moved onto its spawn line at z 15 on its first frame;
		// Equal's third argument is the number of decimal places compared.
		Equal(15, crate.transform.position.z, 1);

		// With its line taken a crate comes one radius further on.
		GameObject wall = Wall(15);
		CrateBonus late = Put("Bonuses/Crate").GetComponent<CrateBonus>();
		Step();
		Equal(16.1f, late.transform.position.z, 1);
		Object.Destroy(late.gameObject);
		Object.Destroy(wall);

		ship.transform.position = new Vector3(2, 0, At().z);
		CrateBonus aimed = Put("Bonuses/Crate").GetComponent<CrateBonus>();
		// An aimed crate takes the player's x, here 2, instead of a free spot.
		aimed.AimToPlayer = true;
		Step();
		Equal(2, aimed.transform.position.x, 3);
		Object.Destroy(aimed.gameObject);
		// The ship is moved 5 to the side of the first crate, so only the bullet touches the
		// crate.
		ship.transform.position = new Vector3(crate.transform.position.x + 5, 0, At().z);

		Run(2);
		Put("Bullets/PlayerBullet", crate.transform.position);
		Step(2);
		// One player bullet leaves the crate at 40 health and puts the flash material last on its
		// renderer.
		Equal(40, crate.Health);
		Equal("Bonuses/Crate Flash", crate.GetComponentInChildren<MeshRenderer>().sharedMaterials.Last().name);

		float shield = ship._shild;
		// The crate touches the ship for one frame and then the ship moves off; the ram costs 20
		// shield, breaks the crate for 50 points and drops one crystal and five coins.
		crate.transform.position = At();
		Step();
		ship.transform.position += V(8, 0);
		Step();
		True(crate == null);
		Equal(shield - 20, ship._shild, 3);
		Equal(50, StageEnviroment.Scores);
		True(Shown("+50"));
		NotNull(GameObject.Find("Crate Break(Clone)"));
		Single(Object.FindObjectsOfType<CoinBonus>(), c => c.CrystalsCount == 1);
		float[] fan = Object.FindObjectsOfType<CoinBonus>().Where(c => c.CoinsCount == 1)
			.Select(c => Mathf.Atan2(c.Velosity.x, c.Velosity.z) * Mathf.Rad2Deg).OrderBy(a => a).ToArray();
		Equal(5, fan.Length);
		// The five coin velocities, turned into angles from z and sorted, are 18 degrees apart, a
		// 72-degree fan.
		for (int i = 1; i < 5; i++) Equal(18, Mathf.DeltaAngle(fan[i - 1], fan[i]), 2);
	}

	[Fact]
	public void FireFlySpecialsHealSwapTurretsAndSpendTheirCharges()
	{
		ShipContol ship = Stage(true, 2);
		GameObject sp = ship.transform.Find("Specials").gameObject;
		GameObject t2 = sp.transform.Find("Turrets2").gameObject, t3 = sp.transform.Find("Turrets3").gameObject;
		// Ship 2's expected turret and super values include the boosts bought in Stage.
		Equal(0.02f, t2.GetComponent<Turret>().addRof, 4);
		SuperPowerFireFly super = t3.GetComponent<SuperPowerFireFly>();
		Equal(0.375f, super.Time, 4);
		Equal(30f, super.Damage, 4);

		ship._health = 60;
		Gui.GreenB.onClick.Invoke();
		Gui.YellowB.onClick.Invoke();
		// After one frame, health has gone from 60 to 110 with no green charge left and one
		// yellow; the Heal effect then brings it to 150 by 1.1 s.
		Step();
		Equal(110, ship._health);
		Equal(0, ShipContol.GreenActive);
		Equal(1, ShipContol.YellowActive);
		True(On(sp.transform, "Heal"));
		Run(1.1f);
		Equal(150, ship._health);
		Run(2.2f);
		False(ShipContol.BonusUsed);

		// The next yellow press starts the turret swap: Turrets2 is shown and every original
		// turret is off while it lasts.
		Gui.YellowB.onClick.Invoke();
		Step();
		True(t2.activeSelf);
		All(ship.OriginalTurrets, t => False(t.enabled));

		// Three red orbs fill the slots while the special runs; the next orb finds them full.
		for (int i = 0; i < 3; i++) { Put("Bonuses/Orb Red", At()); Step(); }
		GameObject green = Put("Bonuses/Orb Green", At());
		Step(2);
		True(ShipContol.BonusFull);
		True(green != null);
		Equal(300, StageEnviroment.Scores);
		Equal(1, Count(Gui.CollectSlots, "Orb Failure"));
		Object.Destroy(green);

		// When the swap ends the full slots give a second red charge, which fires at once.
		NPCControl enemy = Put("Enemies/Fighter", At(4, 8)).GetComponent<NPCControl>();
		// By 3.2 s the swap has ended, and the stored red charge fires Turrets3 at once while the
		// original turrets stay off.
		Run(3.2f);
		False(t2.activeSelf);
		True(t3.activeSelf);
		Equal(1, ShipContol.RedActive);
		All(ship.OriginalTurrets, t => False(t.enabled));
		Run(1);
		// The fighter loses health only in whole steps of 30, the boosted red damage, so its
		// health stays a multiple of 30.
		True(enemy.Health < 120);
		Equal(0, enemy.Health % 30);
		// Two seconds on, the red special is over and the original turrets are back on.
		Run(2);
		False(t3.activeSelf);
		All(ship.OriginalTurrets, t => True(t.enabled));
	}

	[Fact]
	public void MeatBallHealsInSmallStepsAndSwapsItsOwnGuns()
	{
		ShipContol ship = Stage(true);
		GameObject sp = ship.transform.Find("Specials").gameObject;
		MeatBall meat = sp.GetComponent<MeatBall>();
		Turret t3 = sp.transform.Find("Turrets3").GetComponent<Turret>();
		// Without a ship argument Stage keeps ship 0, whose boosted Turrets3 adds 0.01 rate.
		Equal(0.01f, t3.addRof, 4);

		ship._health = 20;
		// Special1 heals 5 at once, 20 to 25, and keeps healing to 70 by 1.2 s.
		meat.Special1();
		Step();
		Equal(25, ship._health);
		Run(1.2f);
		Equal(70, ship._health);

		// Two red charges set directly make the ship spend one on the next frame and swap to
		// Turrets3.
		ShipContol.RedActive = 2;
		Step();
		Equal(1, ShipContol.RedActive);
		True(t3.gameObject.activeSelf);
		All(ship.OriginalTurrets, t => False(t.enabled));
		// The swapped guns fire ahead of the ship, not into it.
		Run(2.5f);
		Gui.YellowB.onClick.Invoke();
		Step();
		True(On(sp.transform, "Turrets2"));
		Run(3.5f);
		// Health still at 70 after seconds of swapped fire shows that none of those shots hit the
		// ship.
		Equal(70, ship._health);
	}

	[Fact]
	public void Boss6RunsItsTimelineTurnsItsPlanesAndDies()
	{
		// The ship is moved 6 to the side of the boss's line before the boss is placed.
		Stage().transform.position += V(6, 0);
		GameObject boss = Put("Bosses/Boss 6", V(0, 12), 180);
		Transform t = boss.transform;
		Animator anim = boss.GetComponent<Animator>();
		Step();
		True(Bar());
		False(On(t, "Arm 2"));

		// At 0.6 s the rock attack shows the boulder and the boss lunges below z 12, returning to
		// 12 without it by 1.5 s; about 3.5 s in, the hand attack enables only the middle laser,
		// and a second later the rear attack enables only the third centre turret and hides the
		// lasers.
		Run(0.6f);
		True(anim.GetBool("RockAttack"));
		True(On(t, "Bolder"));
		Run(0.3f);
		True(t.position.z < 12);
		Run(0.6f);
		Equal(12, t.position.z, 3);
		False(On(t, "Bolder"));
		Run(2);
		True(anim.GetBool("HandAttack"));
		Equal(new[] { false, true, false }, t.Find("Lasers").GetComponentsInChildren<Turret>().Select(x => x.enabled));
		Run(1);
		True(anim.GetBool("AssAttack"));
		Equal(new[] { false, false, true }, t.Find("Center").GetComponents<Turret>().Select(x => x.enabled));
		False(On(t, "Lasers"));

		Image bar = Gui.UI_BossHP;
		Transform plane = t.Find("Rotor/Middle/Plane 1"), rotor = t.Find("Rotor");
		plane.Find("Mob 1").GetComponent<NPCControl>().DoDamage(new DmgPar(50, t.position));
		Step();
		// 50 damage on one mob takes an eighth of the bar, 1 to 0.875; with plane 1's two mobs
		// dead the bar is at half, arm 2 appears and the rotor has turned 120 degrees and stays
		// there.
		Equal(0.875f, bar.fillAmount, 3);
		Kill(plane.Find("Mob 1").gameObject);
		Kill(plane.Find("Mob 2").gameObject);
		Run(2.5f);
		Equal(0.5f, bar.fillAmount, 3);
		True(On(t, "Arm 2"));
		Equal(120, Quaternion.Angle(Quaternion.identity, rotor.localRotation), 1);
		Step(5);
		Equal(120, Quaternion.Angle(Quaternion.identity, rotor.localRotation), 1);

		Kill(t.Find("Rotor/Middle/Plane 2/Mob 3").gameObject);
		Kill(t.Find("Rotor/Middle/Plane 2/Mob 4").gameObject);
		// Killing plane 2's two mobs ends the fight: the boss is removed, the stage is won with
		// one boss kill and the bar is hidden.
		Step(2);
		True(boss == null);
		True(StageEnviroment.Win);
		Equal(1, StageEnviroment.KillBoss);
		False(Bar());
	}

	[Fact]
	public void Boss9PartsComeOneAfterAnotherAndTheLastWinsTheRun()
	{
		Stage().transform.position += V(6, 0);
		GameObject boss = Put("Bosses/Boss 9", V(0, 12), 180);
		Transform t = boss.transform;
		Step();
		True(Bar());
		False(On(t, "Part 2"));
		Turret gun = t.Find("Part 1").GetComponent<Turret>();
		False(gun.enabled);
		// Part 1's gun is off on the first frame and on by 0.6 s; by 2.6 s the boss has left x 0.
		Run(0.6f);
		True(gun.enabled);
		Run(2);
		NotEqual(0, t.position.x);

		Kill(t.Find("Part 1").gameObject);
		Step();
		// Each part is a third of the bar, so killing part 1 leaves 2/3 and brings in part 2 with
		// its effect, settled at z 12 within a second.
		Equal(2f / 3, Gui.UI_BossHP.fillAmount, 3);
		True(On(t, "Part 2"));
		True(On(t, "FX 2"));
		Run(1);
		Equal(12, t.Find("Part 2").position.z, 0);

		Kill(t.Find("Part 2").gameObject);
		Step(2);
		// Part 3's turret takes the tube count set on Boss9 as T25Tube.
		Equal(t.GetComponent<Boss9>().T25Tube, t.Find("Part 3").GetComponent<Turret>().MultyTube);
		Kill(t.Find("Part 3").gameObject);
		Step();
		// The last part wins the stage, starts the coin fountain and hides the bar; the boss is
		// gone within half a second and its coins remain.
		True(StageEnviroment.Win);
		Equal(1, StageEnviroment.KillBoss);
		True(FontainOfCoins.isWork);
		False(Bar());
		Run(0.5f);
		True(boss == null);
		NotEmpty(Object.FindObjectsOfType<CoinBonus>());

		// An egg flies out sideways, slows, falls back and is removed.
		GameObject egg = Put("Bosses/Boss Egg", new Vector3(0, 3, 8), 90);
		Step(10);
		float a = egg.transform.position.x;
		Step(10);
		// After ten frames the egg is past x 0.5 and moves less in the next ten, so it is slowing.
		True(a > 0.5f && egg.transform.position.x - a < a);
		Run(2);
		True(egg.transform.position.z < 7);
		Run(8);
		True(egg == null);
	}

	[Fact]
	public void TrainWagonsFollowAndSwitchGunsThenBoss8ComesAndStopsTheTimer()
	{
		Stage().transform.position += V(6, 0);
		UI_Pnl_Timer timer = ((GameObject)Object.Instantiate(Resources.Load("Stage/Timer"), Gui.transform)).GetComponent<UI_Pnl_Timer>();
		Transform train = Put("Bosses/Train", V(0, 10)).transform;
		Transform loco = train.Find("Loco"), wagon = train.Find("Wagon");
		Step();
		False(Bar());
		Turret[] guns = { wagon.Find("Mount 1").GetComponentInChildren<Turret>(), wagon.Find("Mount 2").GetComponentInChildren<Turret>() };

		loco.position += V(3, 0);
		Run(1.2f);
		// The loco is pushed 3 to the side and the wagon follows, its coupler stretched to the
		// exact gap between its front and the loco's back.
		True(wagon.position.x > 2);
		Transform coupler = wagon.Find("Front").GetChild(0);
		Equal((loco.Find("Back").position - coupler.position).magnitude, coupler.localScale.z, 3);
		Run(1);
		// The wagon guns take turns: at about 2.2 s mount 2 fires with mount 1 off, and a second
		// later mount 2 stops too.
		False(guns[0].enabled);
		True(guns[1].enabled);
		Run(1);
		False(guns[1].enabled);

		Run(1);
		// About 4.2 s in, the train switches to its boss action, shows the bar and plays the loco
		// sound; two frames later a dialog opens, and it is closed before the fight goes on.
		Equal(TrainAction.Boss, Train.Instance.Action);
		True(Bar());
		True(loco.GetComponent<PlaySound>().pAS.isPlaying);
		Step(2);
		UI_ShowDialog dialog = Object.FindObjectOfType<UI_ShowDialog>();
		Equal("d28", dialog.Replica.ReplicID);
		dialog.CloseBtn();
		Step(2);

		loco.GetComponent<NPCControl>().DoDamage(new DmgPar(50, loco.position));
		Step();
		// 50 damage on the loco is a quarter of the bar; killing it wins the stage and disables
		// the timer panel placed at the start.
		Equal(0.75f, Gui.UI_BossHP.fillAmount, 3);
		Kill(loco.gameObject);
		Step();
		True(StageEnviroment.Win);
		Equal(1, StageEnviroment.KillBoss);
		False(Bar());
		False(timer.enabled);
	}

	/// <summary>
	/// Gathers the turrets under each named mount, keeping the order of the mounts given.
	/// </summary>
	static Turret[] Guns(Transform t, params string[] mounts)
	{
		return mounts.SelectMany(m => t.Find(m).GetComponentsInChildren<Turret>()).ToArray();
	}

	[Fact]
	public void SurvivalBossIsBuiltForItsRankDescendsAndHandsFireOnEachPause()
	{
		Stage().transform.position += V(6, 0);
		GameObject boss = Put("Bosses/Survival Boss", V(0, 20), 180);
		// The rank is set before the boss's first frames, and the mid and side guns it builds then
		// are the high variant at rank 7.
		boss.GetComponent<BossSurvival>().Rank = 7;
		NPCControl npc = boss.GetComponent<NPCControl>();
		Step(2);
		Transform t = boss.transform;
		Turret main = t.GetComponentsInChildren<Turret>().Single(x => x.name.StartsWith("Survival Main High"));
		Turret[] mid = Guns(t, "Mid L", "Mid R"), side = Guns(t, "Side L", "Side R");
		All(mid.Concat(side), x => True(x.name.StartsWith("Survival Gun High") && x.Rank == 7));
		// While coming down from z 20 the boss cannot be damaged and has no bar; by 2 s it has
		// stopped between z 12 and 12.5, takes damage and fires only its main gun.
		True(npc.Indestructible);
		False(Bar());

		Run(2);
		InRange(t.position.z, 12, 12.5f);
		True(Bar());
		False(npc.Indestructible);
		True(main.enabled);
		All(mid, x => False(x.enabled));
		// Fire is handed on in turns: at 5 s the boss has left x 0 and the mid guns fire instead
		// of the main gun, and at 7 s the side guns take over.
		Run(3);
		NotEqual(0, t.position.x);
		False(main.enabled);
		All(mid, x => True(x.enabled));
		Run(2);
		All(mid, x => False(x.enabled));
		All(side, x => True(x.enabled));

		npc.DoDamage(new DmgPar(250, t.position));
		Step();
		// 250 damage leaves three quarters of the bar.
		Equal(0.75f, Gui.UI_BossHP.fillAmount, 3);
		Kill(boss);
		Step();
		False(Bar());
	}

	[Fact]
	public void Boss5StageTakesTheCamerasFliesTheShipAndTurnsTheWorld()
	{
		ShipContol ship = Stage();
		CameraSlider.Instance.name = "GameCameraContainer";
		GameObject back = Put("Bosses/BackGround_move");
		back.name = "BackGround_move";
		Transform mirror = back.transform.Find("Mirror");
		Step();
		Equal(ship.gameObject, mirror.GetComponent<MirrorMove>().Target);
		ship.transform.position += V(2, 0);
		Step();
		// The mirror takes the ship as its target; after the ship moves 2 to the right the mirror
		// is at x -2.
		Equal(-2, mirror.position.x, 3);

		GameObject level = Put("Bosses/Level 5");
		Step();
		// Placing the level puts the background under it, the camera container under the pivot
		// named here, and the ship beside the start level, and it stops the mirror and background
		// movement.
		Same(level.transform, back.transform.parent);
		Equal("Пивот  игровой камеры", CameraSlider.Instance.transform.parent.name);
		Same(CameraSlider.Instance.transform.parent, ship.transform.parent.parent);
		Same(ship.transform.parent, StartLevel.Instance.transform.parent);
		False(mirror.GetComponent<MirrorMove>().enabled);
		False(back.GetComponentInChildren<SimpleMove>().enabled);
		True(level.GetComponent<PlaySound>().pAS.isPlaying);

		// The stage's first pause lets the camera settle and the boss come in.
		Gui.Pause();
		Step(2);
		// During the pause the camera settles at the origin and the boss starts its intro; once
		// the pause panel is gone, the boss launches within 1.1 s with its turret on.
		True(CameraSlider.Instance.transform.position.magnitude < 0.01f);
		Transform boss = level.transform.Find("Boss 5");
		True(boss.GetComponent<Animator>().GetBool("Intro"));
		Object.Destroy(Object.FindObjectOfType<UI_Pnl_Pause>().gameObject);
		Run(1.1f);
		True(Boss5.isLaunched);
		True(boss.GetComponent<Turret>().enabled);

		Quaternion turn = level.transform.rotation;
		float x = At().x;
		// The mouse is dragged with the button held from x 540 to 940 in 20-pixel steps, one per
		// frame; the ship moves more than 1 to the right, and within half a second the level has
		// turned by more than a degree.
		for (int i = 0; i <= 20; i++) { Engine.SetMouse(new Vector3(540 + i * 20, 600, 0), true); Step(); }
		True(At().x > x + 1);
		Run(0.5f);
		True(Quaternion.Angle(turn, level.transform.rotation) > 1);
	}

	static Vector3[] Mines(string name)
	{
		return Object.FindObjectsOfType<RandomResper>().Where(m => m.name.StartsWith(name)).Select(m => m.transform.position).ToArray();
	}

	[Fact]
	public void SpawnersSpawnOverTimeOnAFreeSpotOrAtThePlayer()
	{
		ShipContol ship = Stage();
		GameObject wave = Put("Bosses/Mine Wave");
		Step();
		Vector3 first = Single(Mines("Mine"));
		// The first mine appears on the first frame at z 14 with x within 5 of the centre; another
		// comes each second and the mines move down, so the lowest is below 12.1 by then.
		Equal(14, first.z, 1);
		InRange(first.x, -5, 5);
		Run(1);
		Equal(2, Mines("Mine").Length);
		True(Mines("Mine").Min(p => p.z) < 12.1f);
		Run(1);
		Equal(3, Mines("Mine").Length);
		// After its three mines the wave removes itself about a second later, and the mines stay.
		True(wave != null);
		Run(1.1f);
		True(wave == null);
		Equal(3, Mines("Mine").Length);

		GameObject wall = Wall(14);
		Put("Bosses/Mine Wave").GetComponent<ObjectRespawn>().count = 1;
		Step();
		// With z 14 blocked, the single mine is placed at z 15.
		Equal(15, Mines("Mine").Max(p => p.z), 1);
		Object.Destroy(wall);

		ship.transform.position = new Vector3(-3, 0, At().z);
		GameObject aimed = Put("Bosses/Aimed Wave");
		// The aimed wave spawns at the player's x of -3, two mines by 0.6 s, and the wave is gone
		// by 2.1 s.
		Run(0.6f);
		Equal(2, Mines("Aimed Mine").Length);
		All(Mines("Aimed Mine"), p => Equal(-3, p.x, 3));
		Run(1);
		True(aimed != null);
		Run(0.5f);
		True(aimed == null);
	}
}
