/*
 * Gives the test classes their harness. The static constructor registers the scenes and counts
 * quits, and Load and Build reset time and input before loading a scene. Run holds keys across
 * engine frames, and the remaining helpers make objects and shots and look up objects, texts and
 * animator states by name.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene as the host does and runs frames on the stand-in.
/// </summary>
public abstract class Play {
    protected static int quits;

    static Play() {
        Scenes.Register();
        Application.quitting += () => quits++;
    }

    /// <summary>Loads a scene with the named objects switched off.</summary>
    protected static void Load(string scene, params string[] off) {
        // Tests leave time scaled to 0 or 0.5 and keys held, so both are reset before each load.
        Time.timeScale = 1f;
        Input.held.Clear();
        SceneManager.LoadScene(scene);
        // Find sees only active objects, so each named object must exist and be active, or this
        // throws.
        foreach (string name in off) { GameObject.Find(name).SetActive(false); }
    }

    /// <summary>The game scene with no spawner, boss or escort, for a test of one part.</summary>
    protected static void LoadQuietGame() { Load("Game", "Enemy Spawner", "Boss", "Summoner", "Boss Spawner", "Escort"); }

    protected static void Build(Action build) {
        // Each Build replaces the one builder stored under Test.
        SceneManager.builders["Test"] = build;
        Load("Test");
    }

    protected static void Run(int frames, params KeyCode[] keys) {
        // The keys are held for every frame of this call and released by the next call.
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++) { Engine.Frame(); }
    }

    protected static GameObject Make(string name, float x, float y, float size = 0f, bool trigger = false) {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        // A size of 0 leaves the object without a collider.
        if (size > 0f) {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(size, size);
            box.isTrigger = trigger;
        }
        return go;
    }

    protected static GameObject Shot(float x, float y, bool isPlayer, bool isDestroyable = true, float angle = 0f) {
        GameObject shot = Make("Shot", x, y, 0.2f, true);
        shot.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        shot.AddComponent<Rigidbody2D>();
        Engine.Set(shot.AddComponent<Projectile>(), ("isPlayer", isPlayer), ("isDestroyable", isDestroyable));
        return shot;
    }

    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    /// <summary>
    /// Find skips inactive objects, so a switched-off panel counts as not shown.
    /// </summary>
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static string Text(string name) { return Get<Text>(name).text; }
    /// <summary>
    /// Counts active objects whose name matches exactly, such as Bullet(Clone).
    /// </summary>
    protected static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name); }
    protected static bool InState(string name, string state) { return Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName(state); }

    protected static void At(GameObject go, float x, float y, float within = 0.01f) {
        Assert.InRange(go.transform.position.x, x - within, x + within);
        Assert.InRange(go.transform.position.y, y - within, y + within);
    }
}
