/*
 * Checks the game's shots, turrets and special enemies by loading real levels through Play.Start
 * or by building bare objects in the main menu. Each test then advances the engine and compares
 * health, Experience and object lifetimes against expected numbers. Engine.Errors must stay empty
 * throughout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Turrets and special enemies, and the rules of the shots they rest on.
public class ShotsTests
{
	static T Spawn<T>(T prefab, Vector3 pos) where T : Object => (T)Object.Instantiate(prefab, pos, Quaternion.Euler(0, 0, 0));

	static Character UnitAt(Vector3 pos)
	{
		var c = (Character)Spawn(Scenes.Unit(3), pos).GetComponent(typeof(Character));
		c.MaxHealth = c.Health = 50;
		return c;
	}

	static Zombie ZombieAt(Vector3 pos, float health) =>
		(Zombie)Spawn(Scenes.Zombie("Zombie", health, 0, 0, 10), pos).GetComponent(typeof(Zombie));

	static List<T> All<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();

	[Fact]
	public void TurretsShootZombiesWhileRangedZombiesHealersCrowsAndMouthersDoTheirPart()
	{
		// A squad that cannot hurt anything and lasts: what the enemies lose, the turrets took.
		var squad = new (string, object)[] { ("Player0", "zCopz400z0z1z8z0z0z400z0z0"), ("Player1", "zMechanicz400z0z1z6z0z0z400z0z0"), ("CurrentTeam", "0z1z") };
		Play.Start("Level_Waves", squad);
		float shot = 0, healed = 0, lobbed = 0, pecked = 0;
		var kinds = new HashSet<string>();
		for (int f = 0; f < 30 * 75; f++)
		{
			// Health is snapshotted before Engine.Frame and compared after it, so each change is
			// credited to the one frame that caused it.
			var enemies = All<Zombie>().ToDictionary(z => z, z => z.health);
			var units = All<Character>().ToDictionary(c => c, c => c.Health);
			List<ProjectileArch> spits = All<ProjectileArch>();
			// Units within 1 of a crow before the frame are the only ones whose later loss can
			// count as pecked.
			List<Character> crowed = units.Keys.Where(u => All<Crow>().Any(c => Vector3.Distance(c.transform.position, u.transform.position) <= 1)).ToList();
			Engine.Frame();
			kinds.UnionWith(All<Projectile>().Select(p => "bullet").Concat(All<Missile>().Select(m => "missile")));
			// A rise in a zombie's health counts as healing; an unchanged zombie adds 0 to healed.
			foreach (var z in enemies)
				if (z.Key.health < z.Value) shot += z.Value - z.Key.health;
				else healed += z.Key.health - z.Value;
			// A spit that was alive before the frame and now compares equal to null was destroyed
			// by landing, so any unit damage in that frame counts as lobbed rather than pecked.
			bool landed = spits.Any(s => s == null);
			foreach (var u in units.Where(u => u.Key.Health < u.Value))
				if (landed) lobbed += u.Value - u.Key.Health;
				else if (crowed.Contains(u.Key)) pecked += u.Value - u.Key.Health;
		}
		// The set is sorted before comparing, so the order in which the kinds were seen does not
		// matter.
		Assert.Equal(new[] { "bullet", "missile" }, kinds.OrderBy(k => k));
		Assert.True(shot > 100 && healed > 0 && lobbed > 0 && pecked > 0, $"shot {shot} healed {healed} lobbed {lobbed} pecked {pecked}");

		// The Mechanic (Range 0: he hits nothing himself) lends his damage to the turrets put down in the defend
		// level, and earns the Exp of what they kill.
		Play.Start("Level_Defend", ("Player0", "zCopz400z0z1z8z0z0z400z0z0"), ("Player1", "zMechanicz400z9z1z0z0z0z400z0z0"), ("CurrentTeam", "0z1z"));
		Engine.Run(20);
		Character mechanic = All<Character>().Single(c => c.Name == "Mechanic");
		Assert.NotEmpty(All<TurretControlls>());
		// The 9 expected here is the third field of the Mechanic's save string in this level,
		// where the squad string has 0.
		Assert.All(All<TurretControlls>(), t => Assert.Equal(9, t.Damage));
		// Polls a second at a time for up to 60 seconds until the first turret kill pays
		// Experience.
		for (int i = 0; i < 60 && mechanic.Experience == 0; i++) Engine.Run(1);
		Assert.True(mechanic.Experience > 0);

		Play.Start("Level_Timed", squad);
		Engine.Run(20);
		Zombie mouther = All<Zombie>().Single(z => z.IsMouther);
		Assert.NotNull(mouther.CurrentZombie);
		Assert.Contains(mouther.CurrentZombie, Engine.Objects("Enemy"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AProjectileWhoseTargetIsGoneDoesNoHarm()
	{
		Play.Start("MainMenu");
		Scenes.ArraysObject(2);
		// The bystander sits 0.2 from the bullet's start, so a shot that fell through to whatever
		// is nearby would hit it.
		Zombie target = ZombieAt(new Vector3(5, 0, 0), 20), other = ZombieAt(new Vector3(0, 0, 0.2f), 20);
		var shot = Scenes.Add<Projectile>(Scenes.Obj("Bullet", Vector3.zero));
		shot.MoveSpeed = 10;
		shot.Target = target.gameObject;
		shot.Damage = 5;
		Object.Destroy(target.gameObject);
		Engine.Run(1);
		// A destroyed Unity object compares equal to null, so this checks that the bullet removed
		// itself.
		Assert.True(shot == null);
		Assert.Equal(20, other.health);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALobbedShotHurtsWhatStandsWhereItLandsAndNothingFartherAway()
	{
		Play.Start("MainMenu");
		Scenes.ArraysObject(2);
		Character hit = UnitAt(new Vector3(4, 0, 0.5f)), missed = UnitAt(new Vector3(4, 0, 1.6f));
		var box = Scenes.Add<AtackableTarget>(Scenes.Obj("Barricade", new Vector3(4.5f, 0, 0), "AtackableTargets"));
		box.Health = 30;
		var shot = Spawn(Scenes.RangedZombie().GetComponent<Zombie>().Bullet, new Vector3(0, 0.5f, 0));
		shot.Target = new Vector3(4, 0, 0);
		shot.Damage = 4;
		// After half a second the shot is still in the air, so nothing has been hurt yet.
		Engine.Run(0.5f);
		Assert.Equal(50, hit.Health);
		Engine.Run(1);
		Assert.True(shot == null);
		// Landing at (4,0,0) hurts the unit 0.5 away (50 to 46) and the barricade 0.5 away (30 to
		// 26), but not the unit 1.6 away.
		Assert.Equal(46, hit.Health);
		Assert.True(hit.TookDamage > 0);
		Assert.Equal(0, missed.TookDamage);
		Assert.Equal(26, box.Health);
		Assert.Equal(50, missed.Health);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheMechanicEarnsTheExpOfAZombieHisMissileKills()
	{
		Play.Start("MainMenu");
		Arrays arrays = Scenes.ArraysObject(2);
		Character mechanic = UnitAt(new Vector3(0, 0, -3));
		Zombie tough = ZombieAt(new Vector3(0, 0.5f, 3), 30), weak = ZombieAt(new Vector3(0, 0.5f, 6), 8);
		tough.enabled = weak.enabled = false; // standing still, as in the tutorial
		Engine.Run(0.3f);
		Missile Fire()
		{
			var m = Scenes.Add<Missile>(Scenes.Obj("Missile", new Vector3(0, 0.5f, 0)));
			m.MoveSpeed = 8;
			m.Damage = 10;
			m.ArraysList = arrays;
			m.Mechanic = mechanic;
			return m;
		}
		Fire();
		Engine.Run(1);
		// One 10-damage missile takes the tough zombie from 30 to 20 without killing it, so no
		// Experience is paid yet.
		Assert.Equal(20, tough.health);
		Assert.Equal(0, mechanic.Experience);
		Fire(); Fire();
		Engine.Run(1);
		Assert.True(tough.health <= 0);
		// Two more missiles finish it, and Experience rises by the 10 that ZombieAt passes to
		// Scenes.Zombie.
		Assert.Equal(10, mechanic.Experience);
		Fire();
		// The weak zombie stands twice as far away, so this run is longer; one missile's 10 damage
		// beats its 8 health.
		Engine.Run(1.5f);
		Assert.True(weak.health <= 0);
		Assert.Equal(20, mechanic.Experience);
		Assert.Empty(Engine.Errors);
	}
}
