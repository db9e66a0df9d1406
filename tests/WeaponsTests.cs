/*
 * Tests for weapons, bullets and enemy turrets, each driving a fresh game through whole engine
 * frames and checking what results. Every test first calls Stage, which boots a new save folder,
 * loads a stage and returns the player's ship, with its guns on or off. Put spawns prefabs
 * relative to the ship, Engine.Step and Engine.RunSeconds advance time, and Count tallies live
 * objects by name prefix. Tests share static state such as StageEnviroment counters, so each
 * relies on Stage to reset it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The boss a timeline steers: it keeps the messages it gets.
public class MoveLog : MonoBehaviour
{
	/// <summary>
	/// Messages are kept in arrival order, so tests can compare the whole list against the expected
	/// sequence.
	/// </summary>
	public List<string> Got = new List<string>();
	void StartMove() { Got.Add("StartMove"); }
	void StopMove() { Got.Add("StopMove"); }
	void StopMoveCenter() { Got.Add("StopMoveCenter"); }
}

public class WeaponsTests
{
	/// <summary>
	/// With armed false, every Turret under the ship is disabled, so player bullets cannot disturb
	/// the test. The mouse is set before ShipContol.Instance is read.
	/// </summary>
	static ShipContol Stage(bool armed = true)
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		// Each tutorial's Done is set to its Count before the stage is placed.
		foreach (TutorInfo t in GameEnvironment.DataBase.Tutorials) t.Done = t.Count;
		StageRun.Place("S_01EASY");
		Engine.SetMouse(new Vector3(500, 500, 0), true);
		ShipContol ship = ShipContol.Instance;
		foreach (Turret t in ship.GetComponentsInChildren<Turret>()) t.enabled = armed;
		return ship;
	}

	static Vector3 Ship(float x, float z)
	{
		// Offsets are in the XZ plane, where +z is ahead of the ship. Reading Player each time
		// keeps spawns relative to wherever the ship has moved.
		return ShipContol.Player.transform.position + new Vector3(x, 0, z);
	}

	static GameObject Put(string prefab, Vector3 pos, float yaw = 0)
	{
		return (GameObject)Object.Instantiate(Resources.Load(prefab), pos, Quaternion.Euler(0, yaw, 0));
	}

	static int Count(string name)
	{
		// Only active objects are found, so pooled bullets that are switched off are not counted.
		// Child transforms and "(Clone)" names match by prefix.
		return Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(name));
	}

	[Fact]
	public void ShipAndEnemyFightBulletsHitDamageAndKill()
	{
		ShipContol ship = Stage();
		NPCControl npc = Put("Enemies/Fighter", Ship(0, 10), 0).GetComponent<NPCControl>();
		GameObject dead = null;
		// OnDie supplies the dying object, so the test can confirm the event fired even after npc
		// compares equal to null.
		npc.OnDie += go => dead = go;
		var seen = new HashSet<Bullet>();
		for (int i = 0; i < 180; i++)
		{
			Engine.Step();
			// A HashSet keeps each bullet instance once, so a pooled bullet that is fired again is
			// not counted twice.
			foreach (Bullet b in Object.FindObjectsOfType<Bullet>()) if (b.name.StartsWith("PlayerBullet")) seen.Add(b);
		}
		// A destroyed Unity object compares equal to null, so this checks that the fighter is
		// gone.
		Assert.True(npc == null);
		Assert.NotNull(dead);
		Assert.Equal(1, StageEnviroment.DestroyEnemy);
		Assert.Equal(10, StageEnviroment.Scores);
		Assert.True(Count("Blast") >= 2);
		Assert.True(ship._shild < ship.Shild - 20);
		// 3 s of two guns every 0.25 s is 24 shots; spent bullets fly again.
		Assert.InRange(seen.Count, 8, 16);
	}

	[Fact]
	public void TurretFiresAtItsRateOnScreenAndModsRaiseRateAndDamage()
	{
		// Stage(false) leaves the player's guns off, so they cannot hit the fighters.
		ShipContol ship = Stage(false);
		// A new player's fitted railguns, +13 % rate and damage, are on the ship's guns.
		Turret gun1 = ship.transform.Find("Gun 1").GetComponent<Turret>();
		Assert.Equal(1.3f, gun1.addDMG, 3);
		// addRof is the amount cut from a 0.25 s delay: 0.25 − 0.25/1.13 ≈ 0.0288, which leaves a
		// firing interval of about 0.221 s, 13 % faster.
		Assert.Equal(0.25f - 0.25f / 1.13f, gun1.addRof, 4);
		// At z+60 this fighter is off screen, so it is expected not to fire until AllwaysInRect is
		// set near the end.
		Turret far = Put("Enemies/Fighter", Ship(5, 60)).GetComponentInChildren<Turret>();
		Turret gun = Put("Enemies/Fighter", Ship(5, 10)).GetComponentInChildren<Turret>();
		Engine.RunSeconds(1.7f);
		// Only the near fighter shoots, so all four bullets are its own.
		Assert.Equal(4, Count("Enemy Bullet"));

		Object.Destroy(gun.transform.parent.gameObject);
		gun = Put("Enemies/Fighter", Ship(-5, 10)).GetComponentInChildren<Turret>();
		float dmg, rof;
		// AddModsTurrets changes the gun and also reports the resulting damage and rate through
		// its out values. Here rof comes out as 0.2.
		ShipContol.AddModsTurrets(100, 50, gun, out dmg, out rof);
		Assert.Equal(0.2f, rof, 3);
		Engine.RunSeconds(1.7f);
		// The new fighter sits at x−5, so x < 0 picks out only its shots.
		Bullet[] shots = Object.FindObjectsOfType<Bullet>().Where(b => b.transform.position.x < 0).ToArray();
		Assert.Equal(8, shots.Length);
		Assert.All(shots, b => Assert.Equal(15, b.Damage));

		far.AllwaysInRect = true;
		Engine.Step(2);
		// A bullet beyond z+50 can only come from the far fighter, which shows AllwaysInRect lets
		// it fire off screen.
		Assert.Contains(Object.FindObjectsOfType<Bullet>(), b => b.transform.position.z > Ship(0, 50).z);
	}

	[Fact]
	public void PooledBulletsKeepTheirLifetimeAndTheirParts()
	{
		Stage(false);
		Bullet proto = Resources.Load<GameObject>("Bullets/Remote").GetComponent<Bullet>();
		// Resources.Load returns the prefab asset itself, so these edits reach every clone the
		// turret makes.
		proto.DestroyList = new List<GameObject> { proto.transform.Find("Body").gameObject };
		proto.DestroyTimer = 0.1f;
		proto.MinTimeForDestroy = proto.MaxTimeForDestroy = 0.5f;
		Put("Enemies/Fighter", Ship(5, 10)).GetComponentInChildren<Turret>().Bullet = proto.gameObject;
		Engine.RunSeconds(3);
		Bullet[] shots = Object.FindObjectsOfType<Bullet>().Where(b => b.name.StartsWith("Remote")).ToArray();
		Assert.InRange(shots.Length, 1, 2);
		// Every shot, including a reused one, must have its Body back at local zero, so reuse
		// restores the parts in DestroyList.
		Assert.All(shots, b => Assert.Equal(Vector3.zero, b.transform.Find("Body").localPosition));
	}

	[Fact]
	public void BulletFliesTurnsAndDiesAfterItsDistanceOrLifetime()
	{
		Stage(false);
		Bullet straight = Put("Bullets/Enemy Bullet", Ship(-4, 0)).GetComponent<Bullet>();
		Bullet turning = Put("Bullets/Enemy Bullet", Ship(4, 0)).GetComponent<Bullet>();
		turning.RotateAngle = 90;
		Bullet timed = Put("Bullets/Enemy Bullet", Ship(0, 5)).GetComponent<Bullet>();
		timed.MinTimeForDestroy = 0.3f;
		timed.MaxTimeForDestroy = 0.5f;
		Vector3 from = straight.transform.position;
		Engine.RunSeconds(1);
		// A 10-unit move in 1 s means this bullet's speed is about 10 units per second.
		Assert.Equal(10, (straight.transform.position - from).z, 1);
		Assert.Equal(90, turning.transform.eulerAngles.y, 0);
		// A lifetime of 0.3 to 0.5 s has already run out within the first second.
		Assert.True(timed == null);
		Assert.True(straight.BulletCollider.enabled);

		Engine.RunSeconds(1.5f);
		// The collider is expected off by 2.5 s, before the object itself is gone at 3.1 s.
		Assert.False(straight.BulletCollider.enabled);
		Engine.RunSeconds(0.6f);
		Assert.True(straight == null);
	}

	[Fact]
	public void PiercingBulletKeepsWhatOutlivesItsTargetsAndLayer13StopsIt()
	{
		Stage(false);
		NPCControl a = Put("Enemies/Cannon", Ship(-4, 4)).GetComponent<NPCControl>();
		NPCControl b = Put("Enemies/Cannon", Ship(-4, 8)).GetComponent<NPCControl>();
		var wall = new GameObject("Wall");
		// The test name and the final check expect a layer 13 collider to stop a piercing bullet.
		wall.layer = 13;
		wall.transform.position = Ship(-4, 14);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
		wall.AddComponent<Rigidbody>().isKinematic = true;
		Bullet p = Put("Bullets/PlayerBullet", Ship(-4, 1)).GetComponent<Bullet>();
		p.Health = 100;
		p.Damage = 50;
		Engine.Step(20);
		Assert.True(a == null && b == null);
		Assert.Equal(2, StageEnviroment.DestroyEnemy);
		Assert.True(p != null);
		// From 100 Health, 80 is expected to be spent on the two cannons, 40 each, before the
		// bullet reaches the wall.
		Assert.Equal(20, p.Health);
		Engine.Step(12);
		Assert.True(p == null);
	}

	[Fact]
	public void IndestructibleEnemyTakesNoDamageBulletsPassOrRicochet()
	{
		ShipContol ship = Stage(false);
		NPCControl rock = Put("Enemies/Asteroid", Ship(-4, 5)).GetComponent<NPCControl>();
		Bullet pass = Put("Bullets/PlayerBullet", Ship(-4.5f, 1)).GetComponent<Bullet>();
		Bullet bounce = Put("Bullets/PlayerBullet", Ship(-3.5f, 1)).GetComponent<Bullet>();
		bounce.Ricochet = true;
		Engine.Step(12);
		// The asteroid keeps its 10 Health whether a bullet passes through it or bounces off.
		Assert.Equal(10, rock.Health);
		Assert.True(pass != null && pass.transform.position.z > rock.transform.position.z);
		// A forward z near −1 means the ricochet reversed the bullet's direction.
		Assert.True(bounce != null && bounce.transform.forward.z < -0.99f);

		float shield = ship._shild;
		rock.transform.position = ship.transform.position;
		Engine.Step(2);
		// Ramming costs the shield 30, and the asteroid survives the collision unharmed.
		Assert.Equal(shield - 30, ship._shild, 1);
		Assert.True(rock != null && rock.Health == 10);
	}

	[Fact]
	public void EnemyDiesByRammingAndByDamageWithBlastScoreAndCounter()
	{
		ShipContol ship = Stage(false);
		float shield = ship._shild;
		Put("Enemies/Cannon", ship.transform.position);
		Engine.Step(2);
		// A cannon rammed by the ship costs the shield 20, dies, and scores 20.
		Assert.Equal(shield - 20, ship._shild, 1);
		Assert.Equal(1, StageEnviroment.DestroyEnemy);
		Assert.Equal(20, StageEnviroment.Scores);

		NPCControl npc = Put("Enemies/Fighter", Ship(-4, 8)).GetComponent<NPCControl>();
		var crate = new GameObject("Crate");
		crate.transform.position = npc.transform.position + new Vector3(-2, 0, 0);
		crate.AddComponent<SphereCollider>();
		Rigidbody body = crate.AddComponent<Rigidbody>();
		// DoDamage is reached both through SendMessage and through a direct call. Since 119 damage
		// leaves 1 Health, the fighter is expected to start at 120.
		npc.gameObject.SendMessage("DoDamage", new DmgPar(119, Vector3.zero));
		Engine.Step();
		Assert.Equal(1, npc.Health);
		npc.DoDamage(new DmgPar(5, Vector3.zero));
		Engine.Step(2);
		Assert.True(npc == null);
		Assert.Equal(2, StageEnviroment.DestroyEnemy);
		// 20 from the cannon plus 10 for this fighter, the same score as in the first test, gives
		// 30.
		Assert.Equal(30, StageEnviroment.Scores);
		Assert.Equal(1, Count("Blast"));
		// The crate sits 2 units to the left of the fighter, so its death blast should push it
		// further left.
		Assert.True(body.velocity.x < -1);
	}

	[Fact]
	public void HomingMissileTurnsToThePlayerIsShotDownAndLeavesItsEffect()
	{
		// This test arms the player's guns, because the middle missile has to be shot down.
		Stage();
		Transform turning = Put("Bullets/Missile", Ship(4, 6), 180).transform;
		GameObject down = Put("Bullets/Missile", Ship(0, 9), 180);
		// This missile starts 4 units below the bottom screen border and is expected to be removed
		// within 0.3 s.
		GameObject below = Put("Bullets/Missile", new Vector3(3, 0, CameraSlider.Instance.ScreenBorderDown - 4), 180);
		Engine.RunSeconds(0.3f);
		Assert.True(turning.forward.x < -0.3f);
		Assert.True(below == null);
		Engine.RunSeconds(0.3f);
		Assert.True(down == null);
		Assert.Equal(1, Count("Blast"));
	}

	[Fact]
	public void MineWaitsForThePlayerThenPlacesItsBlastOnContact()
	{
		ShipContol ship = Stage(false);
		Transform far = Put("Bullets/Mine", Ship(3, 12), 180).transform;
		Vector3 at = far.position;
		GameObject mine = Put("Bullets/Mine", Ship(3, 4), 180);
		float shield = ship._shild;
		Engine.RunSeconds(2);
		// The far mine at z+12 does not move, while the near mine reaches the ship and detonates.
		Assert.Equal(at, far.position);
		Assert.True(mine == null);
		Assert.Equal(1, Count("Blast"));
		Assert.Equal(shield - 30, ship._shild, 1);
	}

	[Fact]
	public void ElipseBrakerAndJetPackBulletsFlyTheirSchedules()
	{
		Stage(false);
		Transform loop = Put("Bullets/Elipse", Ship(-4, 0)).transform;
		Vector3 from = loop.position;
		Bullet brake = Put("Bullets/Braker", Ship(3, 0)).GetComponent<Bullet>();
		Bullet jet = Put("Bullets/JetPack", Ship(5, 0)).GetComponent<Bullet>();
		Engine.RunSeconds(0.55f);
		Vector3 d = loop.position - from;
		// After 0.55 s the Elipse bullet is expected about 2 units right and 4 ahead of where it
		// started.
		Assert.Equal(2, d.x, 0);
		Assert.Equal(4, d.z, 0);
		Assert.InRange(brake.Speed, 5, 7);
		Assert.Equal(6, jet.AddSpeed);
		Assert.Equal(90, jet.AddAngle);
		Engine.RunSeconds(0.55f);
		Assert.Equal(2, brake.Speed);
		// Once the slowdown ends at speed 2, the BulletBraker component removes itself.
		Assert.Null(brake.GetComponent<BulletBraker>());
		Assert.Equal(0, jet.AddSpeed);
		Assert.Equal(0, jet.AddAngle);
		// The JetPack bullet alternates. Its boost values return to zero, leaving a 45° heading,
		// and then return to 6.
		Assert.Equal(45, jet.transform.eulerAngles.y, 0);
		Engine.RunSeconds(0.5f);
		Assert.Equal(6, jet.AddSpeed);
		Engine.RunSeconds(0.5f);
		Assert.True(loop == null);
	}

	[Fact]
	public void RemoteBulletPassesHitsAndLaserStopsAtTheFirstEnemy()
	{
		Stage(false);
		NPCControl npc = Put("Enemies/Cannon", Ship(-4, 6)).GetComponent<NPCControl>();
		GameObject hit = Put("Bullets/Remote", Ship(-4, 2));
		GameObject shot = Put("Bullets/Remote", Ship(4, 2));
		shot.transform.Find("Body").gameObject.SendMessage("DoDamage", new DmgPar(1, Vector3.zero));
		Engine.Step(30);
		// The shot remote bullet dies before reaching the cannon, so only the other one deals the
		// damage seen in Health.
		Assert.Equal(25, npc.Health);
		Assert.True(hit == null && shot == null);

		Transform ray = Put("Enemies/Laser", npc.transform.position - new Vector3(0, 0, 5)).transform.Find("Ray");
		Transform free = Put("Enemies/Laser", Ship(4, 1)).transform.Find("Ray");
		Engine.Step(2);
		// This laser starts 5 units behind the cannon and its ray stops at length 4. The unblocked
		// laser keeps its full length of 12.
		Assert.Equal(4, ray.localScale.z, 1);
		Assert.Equal(12, free.localScale.z, 1);
	}

	[Fact]
	public void CannonPumpsItsChargeThenFires()
	{
		Stage(false);
		GameObject cannon = Put("Enemies/Cannon", Ship(-4, 8));
		Turret t = cannon.GetComponent<Turret>();
		Transform glow = cannon.transform.Find("Glow");
		Engine.RunSeconds(1.5f);
		// At 1.5 s the cannon is still charging, with its Glow part part-grown and no bullet fired
		// yet.
		Assert.Equal(TurretState.Pump, t._state);
		Assert.InRange(glow.localScale.x, 0.4f, 0.7f);
		Assert.Equal(0, Count("Enemy Bullet"));
		Engine.RunSeconds(0.6f);
		Assert.Equal(TurretState.Idle, t._state);
		Assert.Equal(1, Count("Enemy Bullet"));
		Assert.Equal(1, Count("Blast"));
		// After firing, the glow resets to 0.1 and the state returns to Idle.
		Assert.Equal(0.1f, glow.localScale.x, 3);
	}

	[Fact]
	public void TurretsTimeLineStartsWithItsEnemyOnScreenAndLoops()
	{
		Stage(false);
		var wave = new GameObject("Wave");
		GameObject ship = Put("Enemies/Gunship", Ship(-4, 40));
		ship.transform.parent = wave.transform;
		Turret[] guns = ship.GetComponentsInChildren<Turret>();
		var tl = ship.GetComponent<TurretsTimeLine>();
		int pauses = 0;
		tl.OnPause += () => pauses++;
		Engine.RunSeconds(1);
		// Held at z+40, off screen, the timeline keeps both guns off.
		Assert.False(guns[0].enabled || guns[1].enabled);

		ship.transform.position = Ship(-4, 8);
		Engine.Step(2);
		Assert.True(guns[0].enabled && !guns[1].enabled);
		Engine.RunSeconds(1);
		Assert.True(guns[0].enabled && guns[1].enabled);
		Engine.RunSeconds(1.1f);
		// About 2.1 s after starting, the timeline has paused exactly once, and the guns keep
		// their state while paused.
		Assert.Equal(1, pauses);
		Engine.RunSeconds(1);
		Assert.True(guns[0].enabled && guns[1].enabled);
		tl.Pause = false;
		Engine.Step(2);
		// Clearing Pause restarts the sequence, so only the first gun is on again.
		Assert.True(guns[0].enabled && !guns[1].enabled);

		// A timeline whose one step comes at once still lets the frames run.
		GameObject fast = Put("Enemies/Gunship", Ship(4, 8));
		fast.GetComponent<TurretsTimeLine>().TimeLine = new[] { new TurretActionElmnt { Action = TurretAction.Activate, Idx = 1 } };
		Engine.Step(2);
		Assert.True(fast.GetComponentsInChildren<Turret>().All(g => g.enabled));
	}

	[Fact]
	public void TurretTimeLineSwitchesOneTurretAndSteersTheBoss()
	{
		Stage(false);
		GameObject go = Put("Enemies/Boss Guns", Ship(-4, 8));
		MoveLog boss = go.AddComponent<MoveLog>();
		var tl = go.GetComponent<TurretTimeLine>();
		// BossInstance receives the boss messages, so the MoveLog records them.
		tl.BossInstance = boss;
		// GetComponents (not InChildren) is used because this prefab keeps both turrets on its
		// root.
		Turret[] guns = go.GetComponents<Turret>();
		bool paused = false;
		tl.OnPause += () => paused = true;
		Engine.Step(2);
		Assert.Equal(new[] { "StartMove" }, boss.Got);
		Assert.False(guns[0].enabled || guns[1].enabled);
		Engine.RunSeconds(0.55f);
		Assert.True(!guns[0].enabled && guns[1].enabled);
		Engine.RunSeconds(0.5f);
		Assert.Equal(new[] { "StartMove", "StopMove", "StopMoveCenter" }, boss.Got);
		Assert.False(guns[1].enabled);
		Engine.RunSeconds(0.5f);
		Assert.True(paused && tl.Pause);
		tl.Pause = false;
		Engine.Step(2);
		// Unpausing adds one more message, which shows the timeline restarts from its first step.
		Assert.Equal(4, boss.Got.Count);

		// A timeline whose one step comes at once still lets the frames run.
		GameObject fast = Put("Enemies/Boss Guns", Ship(4, 8));
		fast.GetComponent<TurretTimeLine>().TimeLine = new[] { new TurretActionElmnt { Action = TurretAction.Activate, Idx = 1 } };
		Engine.Step(2);
		Assert.True(fast.GetComponents<Turret>().All(g => g.enabled));
	}

	[Fact]
	public void ASpentElipseBulletShotAgainFliesItsLoopFromTheTube()
	{
		Stage(false);
		var gun = new GameObject("Gun").AddComponent<Turret>();
		gun.transform.position = Ship(-6, 2);
		gun.Bullet = (GameObject)Resources.Load("Bullets/Elipse");
		// With a 2.5 s delay and AllwaysInRect, the gun keeps firing Elipse bullets with nothing
		// on screen to trigger it.
		gun.BulletDelay = 2.5f;
		gun.AllwaysInRect = true;
		Engine.RunSeconds(5.55f);
		// Earlier Elipse bullets have ended by now, so exactly one is active.
		Bullet b = Object.FindObjectsOfType<Bullet>().Single(x => x.gameObject.activeInHierarchy);
		Vector3 d = b.transform.position - gun.transform.position;
		// The same (2, 4) offset as a fresh Elipse after 0.55 s means the reused bullet restarts
		// its loop from the gun.
		Assert.Equal(2, d.x, 0);
		Assert.Equal(4, d.z, 0);
	}
}
