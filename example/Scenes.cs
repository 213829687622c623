// The host's part that Unity's scene files play: the "Start Menu" and "Game" scenes, their objects with
// the serialized fields set as the inspector would, the prefabs and the animator controllers.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scene files: each builder makes one scene's objects from code, and
/// SceneManager.Build calls it only after the previous scene's roots, routines and pending destroys
/// have been cleared.
/// </summary>
public static class Scenes {
    /// <summary>
    /// The player is put on this layer, and the mine's layerToHit mask is built as 1 &lt;&lt;
    /// PlayerLayer, which is 8 for layer 3, so changing the constant moves both together.
    /// </summary>
    public const int PlayerLayer = 3;

    /// <summary>
    /// Must run before the first LoadScene, because Build looks the name up in builders and an
    /// unregistered name fails. The keys must match "Start Menu" from the host and "Game" from
    /// StartMenu's gameScene field.
    /// </summary>
    public static void Register() {
        SceneManager.builders["Start Menu"] = StartMenuScene;
        SceneManager.builders["Game"] = GameScene;
    }

    static void StartMenuScene() {
        MainCamera();
        Engine.Set(Label("Menu", "Play or Exit").gameObject.AddComponent<StartMenu>(), ("gameScene", "Game"));
    }

    /// <summary>
    /// Built in dependency order: labels and sliders first, then prefabs, then the objects whose
    /// fields point at them, since Engine.Set needs each value to exist already.
    /// </summary>
    static void GameScene() {
        MainCamera();
        GameObject background = Make("Background");
        Background_Loop loop = background.AddComponent<Background_Loop>();
        loop.backgroundSpeed = 0.1f;
        loop.backgroundRenderer = background.AddComponent<Renderer>();

        Text lives = Label("Lives", "");
        Slider special = Make("Special").AddComponent<Slider>();
        Text ready = Label("Special Ready", "SPECIAL READY: Fire2");
        Text progress = Label("Boss Progress", "");
        Slider bossBar = Make("Boss Bar").AddComponent<Slider>();
        GameObject pausePanel = Make("Pause Panel");
        GameObject pauseMenu = Label("Pause Menu", "PAUSED: Resume, Controls or Exit", pausePanel.transform).gameObject;
        GameObject controlsMenu = Label("Controls Menu", "Arrows fly, Fire1 shoots, Fire2 fires the special, Escape pauses: ExitControls", pausePanel.transform).gameObject;
        GameObject gameOverPanel = Label("Game Over Panel", "GAME OVER: Restart or Quit").gameObject;
        GameObject gameCompletePanel = Label("Game Complete Panel", "LEVEL COMPLETE").gameObject;
        GameObject fadePanel = Label("Fade Panel", "THANKS FOR PLAYING").gameObject;

        GameObject manager = Make("Game Manager");
        manager.AddComponent<InputController>();
        manager.AddComponent<Camera_Boundaries>();
        Engine.Set(manager.AddComponent<PauseGame>(), ("pausePanel", pausePanel), ("pauseMenu", pauseMenu), ("controlsMenu", controlsMenu));
        Engine.Set(manager.AddComponent<GameOver>(), ("gameOverPanel", gameOverPanel));
        Engine.Set(manager.AddComponent<GameComplete>(), ("gameCompletePanel", gameCompletePanel), ("fadePanel", fadePanel));

        // Prefabs wait under an inactive holder, out of play, until Instantiate copies them in.
        Transform prefabs = Make("Prefabs").transform;
        // Engine starts and updates only scripts whose object is active in the hierarchy, and
        // drops coroutines of inactive owners, so every prefab under this holder stays idle.
        prefabs.gameObject.SetActive(false);
        // After the holder come speed, damage, whether the player fired it, whether it can be
        // destroyed, and the side of its square trigger. The player's bullet is 12, 1 and 0.2; the
        // ultimate shot is 6, 10 and 3.
        GameObject bullet = Shot("Bullet", prefabs, 12f, 1f, true, true, 0.2f);
        GameObject specialShot = Shot("Special Shot", prefabs, 8f, 3f, true, false, 1f);
        GameObject ultimateShot = Shot("Ultimate Shot", prefabs, 6f, 10f, true, false, 3f);
        GameObject enemyBullet = Shot("Enemy Bullet", prefabs, 6f, 1f, false, true, 0.2f);

        GameObject enemy = Body("Enemy", prefabs, 1f, 3f);
        Engine.Set(enemy.AddComponent<Movement_Pattern>(), ("moveSpeed", 2f), ("sinePattern", true), ("patternFrequency", 1f));
        // The muzzle sits 0.8 to the enemy's left and is turned 180 degrees, so its right axis
        // points along -x, toward the player who starts at x = -6.
        Transform muzzle = Make("Muzzle", -0.8f, 0f, enemy.transform).transform;
        muzzle.localRotation = Quaternion.Euler(0f, 0f, 180f);
        Engine.Set(enemy.AddComponent<Enemy_Shooter>(), ("shootPoints", new[] { muzzle }), ("fireRate", 3f), ("projectile", enemyBullet));

        GameObject mine = Body("Mine", prefabs, 0.8f, 2f);
        Box(mine, 3f, 3f, true);
        Engine.Set(mine.AddComponent<Movement_Target>(), ("moveSpeed", 1.5f), ("constant", true));
        Engine.Set(mine.AddComponent<Enemy_Exploder>(), ("explodeFromStart", false), ("explodeTime", 1.5f), ("explosionRadius", 1.5f), ("layerToHit", (LayerMask)(1 << PlayerLayer)));
        Engine.Set(Make("Spikes", 0f, 0f, mine.transform).AddComponent<Rotate_Object>(), ("rotateSpeed", 180f));

        GameObject player = Make("Player", -6f, 0f);
        player.tag = "Player";
        player.layer = PlayerLayer;
        player.AddComponent<Rigidbody2D>();
        Box(player, 1f, 1f);
        // Idle comes first, so the stub's animator enters it on its first tick. Hurt_State and the
        // two Special states go back to Idle after 0.5, 1 and 3 s. Idle and Death_State have no
        // transitions, so only a jump by name leaves them.
        player.AddComponent<Animator>().states = new List<AnimatorState> {
            new AnimatorState { name = "Idle" },
            new AnimatorState { name = "Hurt_State", length = 0.5f, transitions = { When("Idle") } },
            new AnimatorState { name = "Death_State" },
            new AnimatorState { name = "Special_Normal", length = 1f, transitions = { When("Idle") } },
            new AnimatorState { name = "Special_Ultimate", length = 3f, transitions = { When("Idle") } },
        };
        player.AddComponent<PlayerController>();
        player.AddComponent<Boundaries>();
        Engine.Set(player.AddComponent<PlayerHealth_Manager>(), ("healthText", lives));
        Transform gun = Make("Gun", 0.8f, 0f, player.transform).transform;
        Engine.Set(player.AddComponent<Primary_Weapon>(), ("fireRate", 0.2f), ("shootPoint", gun), ("minSpread", -0.1f), ("maxSpread", 0.1f), ("bulletPrefab", bullet));
        Engine.Set(player.AddComponent<Special_Weapon>(), ("slider", special), ("availableText", ready), ("normalProjectile", specialShot),
            ("ultimateProjectile", ultimateShot), ("shootPoint", gun), ("maxAmount", 100f));

        GameObject spawner = Make("Enemy Spawner", 10f, 0f);
        // Given the enemy and mine prefabs, times of 2.5 to 5 and y limits of -4 to 4. It stands
        // at x = 10, across the screen from the player.
        Engine.Set(spawner.AddComponent<Spawn_Object>(), ("gameObjects", new[] { enemy, mine }), ("minTime", 2.5f), ("maxTime", 5f), ("minY", -4f), ("maxY", 4f), ("canSpawn", true));
        Engine.Set(spawner.AddComponent<Off_OverTime>(), ("minTime", 60f), ("maxTime", 90f));

        GameObject boss = Make("Boss", 6.5f, 0f);
        // Both stages sit at the boss's origin. The two thresholds, 20 and 0, match the two stages
        // in count, against a maxHealth of 40.
        GameObject[] stages = { BossStage("Stage 1", boss), BossStage("Stage 2", boss) };
        Engine.Set(boss.AddComponent<Boss_Health>(), ("progressText", progress), ("progressSlider", bossBar), ("states", stages),
            ("maxHealth", 40f), ("level2Time", 2f), ("healthThreshold", new[] { 20f, 0f }));
        // Idle leaves on the Summon or Stars trigger, which the stub consumes when the transition
        // is taken; triggerModes lists the same two names. Summon returns after 1 s and Stars
        // after 3 s, and entering Stars sends SummonStars to the boss object.
        boss.AddComponent<Animator>().states = new List<AnimatorState> {
            new AnimatorState { name = "Idle", transitions = { When("Summon", trigger: "Summon"), When("Stars", trigger: "Stars") },
                behaviours = { Engine.Set(new Boss1_State1_IdleBehaviour(), ("minTime", 3f), ("maxTime", 6f), ("triggerModes", new[] { "Summon", "Stars" })) } },
            new AnimatorState { name = "Summon", length = 1f, transitions = { When("Idle") },
                behaviours = { Engine.Set(new Boss1_State1_SummonBehaviour(), ("spawnPointName", "Boss Spawner")) } },
            new AnimatorState { name = "Stars", length = 3f, animationEvent = "SummonStars", transitions = { When("Idle") }, behaviours = { new StarSummon_Checker() } },
        };
        GameObject summoner = Make("Summoner", 7f, 0f);
        // Both points are named Star Point and sit 1.5 left of the summoner and 3.5 above or below
        // it, so at (5.5, 3.5) and (5.5, -3.5) in the world.
        Transform[] starPoints = { Make("Star Point", -1.5f, 3.5f, summoner.transform).transform, Make("Star Point", -1.5f, -3.5f, summoner.transform).transform };
        Engine.Set(summoner.AddComponent<Instantiate_Object>(), ("spawnPoints", starPoints), ("spawnObjects", new[] { mine, enemy }));
        // While the Active bool is set, Waiting moves to Summoning on the next tick. Summoning
        // sends SpawnObject on entry and returns to Waiting after 1 s, so with Active kept on it
        // spawns about once a second.
        summoner.AddComponent<Animator>().states = new List<AnimatorState> {
            new AnimatorState { name = "Waiting", transitions = { When("Summoning", boolSet: "Active") } },
            new AnimatorState { name = "Summoning", length = 1f, animationEvent = "SpawnObject", transitions = { When("Waiting") } },
        };
        Engine.Set(boss.AddComponent<Star_Summon>(), ("summoners", new[] { summoner }));

        // The name must match the Summon behaviour's spawnPointName above. It is turned 180
        // degrees, so it faces -x, toward the player.
        GameObject bossSpawner = Make("Boss Spawner", 5f, 0f);
        bossSpawner.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        // Unlike the enemy spawner, canSpawn is not set here and keeps its declared default. A
        // spread of -30 to 30 degrees is given instead of a y range.
        Engine.Set(bossSpawner.AddComponent<Spawn_Object>(), ("gameObjects", new[] { enemyBullet }), ("minTime", 0.5f), ("maxTime", 1f),
            ("spread", true), ("minAngle", -30f), ("maxAngle", 30f));
        Engine.Set(bossSpawner.AddComponent<Off_OverTime>(), ("minTime", 2f), ("maxTime", 3f));

        GameObject escort = Make("Escort", 9f, 0f);
        Box(escort, 0.8f, 0.8f);
        Engine.Set(escort.AddComponent<Enemy_Health>(), ("maxHealth", 4f));
        Engine.Set(escort.AddComponent<Movement_Pattern>(), ("moveForward", false), ("circularPattern", true), ("target", boss.transform),
            ("amplitude", 2.5f), ("patternFrequency", 1f));

        GameObject killZone = Make("Kill Zone", -11f, 0f);
        Box(killZone, 2f, 20f, true);
        killZone.AddComponent<DestroyObject>();
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent, or world
    /// coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, Transform parent = null) {
        var go = new GameObject(name);
        if (parent != null) { go.transform.parent = parent; }
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    public static void MainCamera() {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
    }

    static Text Label(string name, string text, Transform parent = null) {
        Text label = Make(name, 0f, 0f, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false) {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Shot(string name, Transform prefabs, float speed, float damage, bool isPlayer, bool isDestroyable, float size) {
        GameObject shot = Make(name, 0f, 0f, prefabs);
        shot.AddComponent<Rigidbody2D>();
        Box(shot, size, size, true);
        Engine.Set(shot.AddComponent<Projectile>(), ("moveSpeed", speed), ("damageAmount", damage), ("isPlayer", isPlayer), ("isDestroyable", isDestroyable));
        return shot;
    }

    static GameObject Body(string name, Transform prefabs, float size, float health) {
        GameObject body = Make(name, 0f, 0f, prefabs);
        body.AddComponent<Rigidbody2D>();
        Box(body, size, size);
        Engine.Set(body.AddComponent<Enemy_Health>(), ("maxHealth", health));
        return body;
    }

    /// <summary>
    /// Each stage needs its SpriteRenderer because Damage_Flasher reads the renderer and its colour
    /// in Start.
    /// </summary>
    static GameObject BossStage(string name, GameObject boss) {
        GameObject stage = Make(name, 0f, 0f, boss.transform);
        Box(stage, 1.5f, 9f);
        stage.AddComponent<SpriteRenderer>();
        stage.AddComponent<Damage_Flasher>();
        stage.AddComponent<Damage_Boss>();
        return stage;
    }

    /// <summary>
    /// A transition with neither a trigger nor a bool is taken once its state has run for its
    /// length.
    /// </summary>
    static AnimatorTransition When(string to, string trigger = null, string boolSet = null) {
        return new AnimatorTransition { to = to, trigger = trigger, boolSet = boolSet };
    }
}
