using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The Gameplay scene: the player on the "Character" layer, the managers, the spawn points, and
/// the pool with one prefab per tag: each effect, and each enemy type with its body, sight points
/// and health bar.
/// </summary>
public static partial class Scenes
{
    static readonly string[] EffectTags = { "EfAppearEnemy", "EffectExplosive", "ExplosionChar2", "ExplosionChar3", "NumBerHit",
        "NumBerCritHit", "ice_skill_area", "EfEnemy1Die", "EfEnemy2Die", "EfEnemy3Die", "EfEnemy4Die", "EfEnemy5Die" };

    static void Gameplay()
    {
        Begin();
        for (int n = 1; n <= 15; n++) Inside["healthEne" + n] = "healthEnemy" + n;
        // WaveController is here too, so that quitting or pausing in a mission saves the game.
        foreach (var type in new[] { typeof(WaveController), typeof(GameControler), typeof(SpawnController), typeof(MutilKill), typeof(SoundManager) })
            Add(new GameObject(type.Name), type);
        var player = Root<CharControl>(true).gameObject;
        player.name = "Player";
        player.layer = LayerMask.NameToLayer("Character");
        player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Add(player, typeof(CharAnimCtrl));
        Root<ObjectPooler>(true).objectsToPool = EffectTags.Select(Effect)
            .Concat(Enumerable.Range(1, 15).Select(Enemy)).ToList();
        Root<SpawnEnemyCtrl>(true).posSpawns = new[] { -10f, -6f, 6f, 10f }.Select(x => Point("posSpawn", null, x)).ToList();
        FillAll();
        // The raid boss's bar: only raid mode shows it.
        ((GameControler)single[typeof(GameControler)]).healthBoss.gameObject.SetActive(false);
    }

    static Transform Point(string name, GameObject parent, float x)
    {
        var t = new GameObject(name).transform;
        t.parent = parent?.transform;
        t.localPosition = new Vector3(x, 0, 0);
        return t;
    }

    /// <summary>An effect's prefab: it hides itself once its clip has played.</summary>
    static GameObject Effect(string tag)
    {
        var go = new GameObject(tag) { tag = tag };
        go.AddComponent<DestroyUnit>().anim = go.AddComponent<Animator>();
        return Engine.Prefab(go);
    }

    /// <summary>Enemy n's prefab, tagged with its class name: body, collider and skeleton on the enemy's own
    /// object, sight lines to each side (attack range farther for the shooters), bullets hidden.</summary>
    static GameObject Enemy(int n)
    {
        var go = new GameObject("Enemy" + n) { tag = "Enemy" + n };
        var e = (EnemyController)go.AddComponent(typeof(EnemyController).Assembly.GetType("Enemy" + n));
        e.rid2d = go.AddComponent<Rigidbody2D>();
        e.boxEne = go.AddComponent<BoxCollider2D>();
        e.boxEne.size = new Vector2(1, 2);
        e.allAnimEne = go.AddComponent<SkeletonAnimation>();
        var f = e.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        bool shoots = f.Any(x => x.Name.StartsWith("bullet"));
        foreach (var (name, x) in new[] { ("sightEnd", 12f), ("sightAtk", shoots ? 11f : 2f), ("sightRun", 1.5f), ("spawn", 1f) })
            foreach (var (side, sx) in new[] { ("Left", -x), ("Right", x) })
                f.FirstOrDefault(p => p.Name == name + side)?.SetValue(e, Point(name + side, go, sx));
        Fill(e, go);
        filled.Add(e);
        foreach (var bullet in f.Where(x => x.Name.StartsWith("bullet"))) ((GameObject)bullet.GetValue(e)).SetActive(false);
        ((Transform)e.GetType().GetField("spawnHit").GetValue(e)).localPosition = new Vector3(0, 2, 0);
        return Engine.Prefab(go);
    }
}
