// Turrets and special enemies, for the level scenes: the gun and missile turrets, and the ranged, healer,
// mouther and crow prefabs that spawn points release.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static GameObject TurretBase(string name, Vector3 pos)
	{
		GameObject t = Obj(name, pos, "Turret");
		Box(t, new Vector3(1, 1, 1), new Vector3(0, 0.5f, 0));
		Add<TurretCogRotate>(Obj("Cog", pos + new Vector3(0, 0.5f, 0), "Untagged", t.transform));
		return t;
	}

	// Two guns on one base: each aims at the nearest zombie in sight that the other is not aiming at.
	public static GameObject GunTurret(Vector3 pos)
	{
		GameObject t = TurretBase("GunTurret", pos);
		var bullet = Add<Projectile>(Prefab("Bullet"));
		bullet.MoveSpeed = 10;
		var guns = new TurretControlls[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject g = Obj("Gun" + i, pos + new Vector3(i * 0.6f - 0.3f, 1, 0), "Untagged", t.transform);
			guns[i] = Add<TurretControlls>(g);
			guns[i].bullet = bullet;
			guns[i].BarrelPoint = Obj("BarrelPoint", g.transform.position, "Untagged", g.transform).transform;
			guns[i].AtackSpeed = 1;
			guns[i].Damage = 5;
			guns[i].AtackRange = 8;
		}
		guns[0].OtherWeapon = guns[1];
		guns[1].OtherWeapon = guns[0];
		return t;
	}

	// A launcher that fires a missile from each barrel while a zombie is in range. Nothing turns it, so it
	// faces the middle of the ground, where the zombies close in on the squad.
	public static GameObject MissileTurret(Vector3 pos)
	{
		GameObject t = TurretBase("MissileTurret", pos);
		GameObject l = Obj("Launcher", pos + new Vector3(0, 0.5f, 0), "Untagged", t.transform);
		l.transform.rotation = Quaternion.LookRotation(new Vector3(16 - pos.x, 0, 16 - pos.z));
		var m = Add<TurretControllMIssiles>(l);
		m.bullet = Add<Missile>(Prefab("Missile"));
		m.bullet.MoveSpeed = 8;
		m.BarrelPoint = new[] { -0.3f, 0.3f }.Select(x => Obj("BarrelPoint", l.transform.position + l.transform.rotation * new Vector3(x, 0, 0), "Untagged", l.transform).transform).ToArray();
		m.AtackSpeed = 2;
		m.Damage = 10;
		m.AtackRange = 8;
		return t;
	}

	public static GameObject RangedZombie()
	{
		GameObject g = Zombie("RangedZombie", 80, 4, 0.8f, 15);
		var z = g.GetComponent<Zombie>();
		z.IsRanged = true;
		z.AtackRange = 4;
		z.AtackSpeed = 2;
		z.Bullet = Add<ProjectileArch>(Prefab("Spit"));
		z.Bullet.MoveSpeed = 5;
		return g;
	}

	public static GameObject HealerZombie()
	{
		GameObject g = Zombie("HealerZombie", 40, 3, 0.7f, 20);
		var h = Add<Zombie_Heal>(g);
		GameObject effect = Prefab("HealEffect");
		Add<ParticleSystem>(effect);
		h.GraphicsHeal = effect;
		g.GetComponent<Zombie>().HealingSpike = Prefab("HealingSpike");
		Add<Zombie_HealBullet>(g.GetComponent<Zombie>().HealingSpike);
		h.Cooldown = 2;
		h.Heal = 5;
		return g;
	}

	// Stays where it is released and, every AtackSpeed seconds while its last one is gone, opens up and lets out a zombie.
	public static GameObject Mouther()
	{
		GameObject g = Zombie("Mouther", 60, 0, 0, 30);
		var z = g.GetComponent<Zombie>();
		z.IsMouther = true;
		z.AtackSpeed = 3;
		z.ZombieToSpawn = Walker();
		return g;
	}

	public static GameObject CrowEnemy()
	{
		GameObject g = Prefab("Crow", "Enemy");
		var c = Add<Crow>(g);
		c.health = 25;
		c.Exp = 10;
		c.Damage = 3;
		c.AtackSpeed = 1;
		c.MoveSpeed = 3.5f;
		Add<Renderer>(Obj("Body", new Vector3(0, 1.5f, 0), "Untagged", g.transform));
		return g;
	}
}
