/*
 * Builds enemies, shots, movers and spawners, either on a quiet game scene or on a scene made in
 * code, then runs frames and checks positions, counts, lives and texts. The Exploder and Mover
 * helpers make an object and set fields on the script they add. The asserts treat 60 frames as one
 * second.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Play {
    [Fact]
    public void ProjectilesFlyRightHurtTheirTargetsAndGoOnAHitUnlessPiercingOrAfterFiveSeconds() {
        LoadQuietGame();
        Engine.Set(Make("Target", 0f, 0f, 1f).AddComponent<Enemy_Health>(), ("maxHealth", 2f));
        Engine.Set(Make("Pierced", 0f, -2f, 1f).AddComponent<Enemy_Health>(), ("maxHealth", 2f));
        // The first shot is destroyed by its hit, the second is not destroyable and flies on, and
        // the third crosses nothing. The enemy shot is turned 180 degrees, so it flies left.
        GameObject hit = Shot(-2f, 0f, true), pierce = Shot(-2f, -2f, true, false), miss = Shot(-2f, 3f, true);
        GameObject enemyShot = Shot(-4.5f, 0f, false, true, 180f);
        Run(30);
        Assert.False(hit);
        Assert.False(enemyShot);
        Assert.Equal(0, Count("Target") + Count("Pierced"));
        Assert.Equal("X 2", Text("Lives"));
        Assert.True(pierce);
        // The missing shot went 5 units in 30 frames, from x -2 to 3. It still exists at frame 294
        // and is gone by 304, so it lasts about five seconds.
        At(miss, 3f, 3f, 0.5f);
        Run(264);
        Assert.True(miss);
        Run(10);
        Assert.False(miss);
    }

    [Fact]
    public void HitsTakeHealthAndChargeTheSpecialAndRammingCostsALifeAndTheEnemyWithContactDeath() {
        LoadQuietGame();
        Enemy_Health enemy = Engine.Set(Make("Target", 0f, 3f, 1f).AddComponent<Enemy_Health>(), ("maxHealth", 5f));
        Make("Rammer", -4f, 0f, 1f).AddComponent<Enemy_Health>();
        Engine.Set(Make("Survivor", -4f, 0.5f, 1f).AddComponent<Enemy_Health>(), ("contactDeath", false));
        Run(1);
        // Two hits of 2 leave this 5-health target at 1, so it survives and the hits charge the
        // special past 5. A third hit finishes it, and it is gone a frame later.
        enemy.HurtEnemy(2f);
        enemy.HurtEnemy(2f);
        Run(30);
        Assert.True(enemy);
        Assert.True(Get<Slider>("Special").value > 5f);
        enemy.HurtEnemy(2f);
        Run(1);
        Assert.False(enemy);
        // The player, moved onto the overlapping Rammer and Survivor, touches both at once and
        // loses a life to each, going from 3 to 1. Rammer, left at the default contactDeath, is
        // removed, while Survivor, set to false, stays.
        GameObject.FindWithTag("Player").transform.position = new Vector3(-4f, 0f);
        Run(3);
        Assert.Equal("X 1", Text("Lives"));
        Assert.Equal(0, Count("Rammer"));
        Assert.Equal(1, Count("Survivor"));
    }

    [Fact]
    public void ShootersFireFromEveryPointEachFireRateAndExplodingOnesGoAfterOneVolley() {
        Build(() => {
            GameObject pellet = Make("Pellet", 0f, 20f);
            Transform[] points = { Make("Point", 1f, 0f).transform, Make("Point", -1f, 0f).transform };
            Engine.Set(Make("Shooter", 0f, 0f).AddComponent<Enemy_Shooter>(), ("shootPoints", points), ("fireRate", 1f), ("projectile", pellet));
            Engine.Set(Make("Exploding", 0f, 3f).AddComponent<Enemy_Shooter>(), ("shootPoints", points), ("fireRate", 1f), ("projectile", pellet), ("explode", true));
        });
        // With a fire rate of 1, no pellet exists at frame 58 and four exist by frame 62, because
        // both shooters fire from both points. Exploding is gone after that volley, so the next 60
        // frames add only Shooter's two.
        Run(58);
        Assert.Equal(0, Count("Pellet(Clone)"));
        Run(4);
        Assert.Equal(4, Count("Pellet(Clone)"));
        Assert.Equal(0, Count("Exploding"));
        Run(60);
        Assert.Equal(6, Count("Pellet(Clone)"));
    }

    static GameObject Exploder(float x, bool explodeFromStart, float reach) {
        // The side of the trigger box is the given reach, and the layer mask holds only the
        // player's layer.
        GameObject exploder = Make("Exploder", x, 0f, reach, true);
        Engine.Set(exploder.AddComponent<Enemy_Exploder>(), ("explodeFromStart", explodeFromStart), ("explodeTime", 0.5f), ("explosionRadius", 3f),
            ("layerToHit", (LayerMask)(1 << Scenes.PlayerLayer)));
        return exploder;
    }

    [Fact]
    public void ExplodersCountDownAtOnceOrOnceThePlayerEntersAndCostALifeInTheirRadius() {
        LoadQuietGame();
        // The first exploder counts down from the start and is gone within 35 frames, and the
        // player loses a life. The second still stands after 155 frames and goes only once the
        // right arrow carries the player into its 5-wide box, costing the second life.
        GameObject now = Exploder(-3.5f, true, 0.5f), waiting = Exploder(-1.5f, false, 5f);
        Run(35);
        Assert.False(now);
        Assert.Equal("X 2", Text("Lives"));
        Run(120);
        Assert.True(waiting);
        Run(150, KeyCode.RightArrow);
        Assert.False(waiting);
        Assert.Equal("X 1", Text("Lives"));
    }

    static GameObject Mover(string name, float x, float y, params (string, object)[] fields) {
        GameObject mover = Make(name, x, y);
        mover.AddComponent<Rigidbody2D>();
        Engine.Set(mover.AddComponent<Movement_Pattern>(), fields);
        return mover;
    }

    [Fact]
    public void EnemiesMoveStraightInWavesByPositionOrTimeInCirclesTowardThePlayerAndSpin() {
        GameObject target = null;
        Build(() => {
            Make("Player", -5f, 0f).tag = "Player";
            Mover("Straight", 0f, 0f, ("moveSpeed", 2f));
            Mover("Sine", 0f, 2f, ("moveSpeed", 2f), ("sinePattern", true));
            Mover("Timed", 0f, -2f, ("moveForward", false), ("sinePattern", true), ("invertPattern", true));
            Mover("Circle", 4f, 0f, ("moveForward", false), ("circularPattern", true), ("target", Make("Centre", 3f, 0f).transform));
            target = Make("Homing", 0f, 4f);
            target.AddComponent<Rigidbody2D>();
            Engine.Set(target.AddComponent<Movement_Target>(), ("constant", true));
            Engine.Set(Make("Once", 0f, -4f).AddComponent<Movement_Target>(), ("moveForward", false));
            Engine.Set(Make("Spinner", 0f, 0f).AddComponent<Rotate_Object>(), ("rotateSpeed", 90f));
        });
        // One second in, Straight has gone 2 units left and so has Sine, with its y on a sine of
        // x. Timed does not move forward, so it stays at x 0 with its y on the inverted sine of
        // time.
        Run(60);
        At(GameObject.Find("Straight"), -2f, 0f, 0.05f);
        GameObject sine = GameObject.Find("Sine");
        At(sine, -2f, 2f + Mathf.Sin((sine.transform.position.x + 0.04f) * 2f), 0.05f);
        At(GameObject.Find("Timed"), 0f, -2f - Mathf.Sin(0.98f * 2f), 0.05f);
        GameObject circle = GameObject.Find("Circle");
        Assert.InRange(((Vector2)circle.transform.position - new Vector2(3f, 0f)).magnitude, 0.99f, 1.01f);
        Assert.True(circle.transform.position.y > 0.5f);
        // The constant homer began 6.4 from the player at (-5, 0) and has closed to within 5.2.
        Assert.InRange(((Vector2)target.transform.position - new Vector2(-5f, 0f)).magnitude, 0f, 5.2f);
        // A mover that is not constant faces the player from its one turn at spawn: 51.3 degrees from (0, -4).
        Assert.InRange(GameObject.Find("Once").transform.eulerAngles.z, 51.2f, 51.4f);
        Assert.InRange(GameObject.Find("Spinner").transform.eulerAngles.z, 89.9f, 90.1f);
    }

    [Fact]
    public void SpawnersScatterOrFanRandomPicksUntilSwitchedOffAndSummonersFillEveryPoint() {
        Build(() => {
            GameObject a = Make("A", 0f, 20f), b = Make("B", 0f, 20f), fanned = Make("F", 0f, 20f);
            Engine.Set(Make("Scatter", 10f, 0f).AddComponent<Spawn_Object>(), ("gameObjects", new[] { a, b }), ("minTime", 0.5f), ("maxTime", 1f),
                ("minY", -4f), ("maxY", 4f), ("canSpawn", true));
            Engine.Set(GameObject.Find("Scatter").AddComponent<Off_OverTime>(), ("minTime", 3f), ("maxTime", 3f));
            Engine.Set(Make("Fan", -10f, 0f).AddComponent<Spawn_Object>(), ("gameObjects", new[] { fanned }), ("minTime", 0.5f), ("maxTime", 1f),
                ("spread", true), ("minAngle", 150f), ("maxAngle", 210f), ("canSpawn", true));
            Engine.Set(Make("Off", 0f, 0f).AddComponent<Spawn_Object>(), ("gameObjects", new[] { a }), ("minTime", 0.5f), ("maxTime", 1f));
            Transform[] points = { Make("Point", 5f, 1f).transform, Make("Point", 5f, -1f).transform };
            Engine.Set(Make("Summoner", 0f, 0f).AddComponent<Instantiate_Object>(), ("spawnPoints", points), ("spawnObjects", new[] { a, b }));
        });
        // Scatter spawns every 0.5 to 1 seconds until Off_OverTime stops it at 3 seconds. So 185
        // frames give 3 to 6 clones, and the next 120 frames add none.
        Run(185);
        int scattered = Count("A(Clone)") + Count("B(Clone)");
        Assert.InRange(scattered, 3, 6);
        Assert.False(Get<Spawn_Object>("Scatter").spawnState());
        Run(120);
        Assert.Equal(scattered, Count("A(Clone)") + Count("B(Clone)"));
        Assert.All(Object.FindObjectsOfType<Transform>(), t => {
            if (t.gameObject.name.EndsWith("(Clone)")) {
                Assert.InRange(t.position.y, -4f, 4f);
                if (t.gameObject.name == "F(Clone)") { Assert.InRange(t.eulerAngles.z, 150f, 210f); }
            }
        });
        Assert.InRange(Count("F(Clone)"), 5, 10);
        Get<Instantiate_Object>("Summoner").SpawnObject();
        // SpawnObject puts a copy at each point at x 5. Both copies come from one pick and mirror
        // each other in y.
        Transform[] summoned = System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.position.x == 5f && t.gameObject.name != "Point");
        Assert.Equal(2, summoned.Length);
        Assert.Equal(summoned[0].gameObject.name, summoned[1].gameObject.name);
        Assert.Equal(-summoned[0].position.y, summoned[1].position.y);
    }

    [Fact]
    public void TheKillZoneRemovesWhateverEntersIt() {
        LoadQuietGame();
        // The stray at (-11, 3) has a body, so the game scene's kill zone catches it within three
        // frames.
        Make("Stray", -11f, 3f, 1f).AddComponent<Rigidbody2D>();
        Run(3);
        Assert.Equal(0, Count("Stray"));
    }
}
