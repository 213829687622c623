/*
 * Checks the player's ship, on the quiet game scene or on a scene built in code. It covers
 * movement and drag under the arrow keys within the camera's bounds, the Boundaries script, the
 * fire rate and spread of Fire1, the charge and costs of the special weapon, and lives, with the
 * death that stops the ship and its weapons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play {
    [Fact]
    public void ArrowKeyPushesTheShipToThePaddedEdgeAndDragRisesWithNoKey() {
        GameObject player = null;
        Build(() => {
            Scenes.MainCamera();
            var manager = new GameObject("Game Manager");
            manager.AddComponent<InputController>();
            manager.AddComponent<Camera_Boundaries>();
            player = Make("Player", -6f, 0f);
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<PlayerController>();
        });
        Run(30, KeyCode.RightArrow);
        // Thirty frames of the right arrow move the ship less than one unit, with drag at 10 while
        // a key is held.
        Assert.InRange(player.transform.position.x, -5.9f, -5f);
        Assert.Equal(10f, player.GetComponent<Rigidbody2D>().drag);
        Run(600, KeyCode.RightArrow);
        // The camera's half width is 5 * 1920 / 1080, less xPadding 1; the physics step after the clamp
        // carries the ship on by one step at its top speed of 2.
        Assert.InRange(player.transform.position.x, 7.85f, 7.8889f + 0.04f);
        // Only the right arrow was held, so y stays 0.
        Assert.Equal(0f, player.transform.position.y);
        // Input is read in Update, after this frame's physics step.
        Run(2);
        Assert.Equal(15f, player.GetComponent<Rigidbody2D>().drag);
    }

    [Fact]
    public void BoundariesLeaveAnObjectOnScreenAndBringOneOutsideToTheEdge() {
        Build(() => {
            Scenes.MainCamera();
            Make("Inside", 3f, -2f, 1f).AddComponent<Boundaries>();
            Make("Outside", 20f, -9f, 1f).AddComponent<Boundaries>();
        });
        Run(1);
        At(GameObject.Find("Inside"), 3f, -2f);
        // Outside is clamped to the camera's edge with no padding: a half width of 5 * 1920 / 1080
        // and a half height of 5.
        At(GameObject.Find("Outside"), 5f * 1920 / 1080, -5f);
    }

    [Fact]
    public void Fire1FiresABulletACooldownWithSpreadAndNoneDuringASpecial() {
        LoadQuietGame();
        Run(54, KeyCode.LeftControl);
        // fireRate 0.2 s: shots at 0.2, 0.4, 0.6 and 0.8 s, each within the spread of the gun's height.
        Transform[] bullets = System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "Bullet(Clone)");
        Assert.Equal(4, bullets.Length);
        Assert.All(bullets, b => Assert.InRange(b.position.y, -0.1f, 0.1f));
        // The spread puts the first two bullets at different heights.
        Assert.NotEqual(bullets[0].position.y, bullets[1].position.y);
        Special_Weapon special = Get<Special_Weapon>("Player");
        for (int i = 0; i < 4; i++) { special.Fill(); }
        Run(120);
        Run(1, KeyCode.LeftAlt);
        // While the special fires, holding Fire1 adds no bullet to the four.
        Run(100, KeyCode.LeftControl, KeyCode.LeftAlt);
        Assert.Equal(4, Count("Bullet(Clone)"));
        Assert.Equal(1, Count("Special Shot(Clone)"));
    }

    [Fact]
    public void SpecialIsReadyAt20AndNotBelowThenNormalCosts20AndAt100TheUltimateEmptiesIt() {
        LoadQuietGame();
        Run(1);
        Special_Weapon special = Get<Special_Weapon>("Player");
        for (int i = 0; i < 3; i++) { special.Fill(); }
        // Three Fills stay below the 20 needed, so holding the special key fires nothing; a fourth
        // Fill makes it ready.
        Run(120, KeyCode.LeftAlt);
        Assert.False(Shown("Special Ready"));
        special.Fill();
        Run(120);
        Assert.True(Shown("Special Ready"));
        // A normal special costs 20, which leaves the charge below ready again.
        Run(70, KeyCode.LeftAlt);
        Assert.Equal(1, Count("Special Shot(Clone)"));
        Run(120);
        Assert.False(Shown("Special Ready"));
        // Twenty Fills reach 100, and holding the key then fires the ultimate, which empties the
        // bar.
        for (int i = 0; i < 20; i++) { special.Fill(); }
        Run(120);
        Run(190, KeyCode.LeftAlt);
        Assert.Equal(1, Count("Ultimate Shot(Clone)"));
        Run(180);
        Assert.InRange(Get<Slider>("Special").value, 0f, 0.1f);
    }

    [Fact]
    public void HitsCostLivesAndTheLastStopsTheShipAndWeaponsAndStartsGameOver() {
        LoadQuietGame();
        Run(1);
        Assert.Equal("X 3", Text("Lives"));
        PlayerHealth_Manager lives = Get<PlayerHealth_Manager>("Player");
        // One hurt takes the lives from 3 to 2 and plays the hurt state; two more take them to 0.
        lives.HurtPlayer();
        Run(1);
        Assert.Equal("X 2", Text("Lives"));
        Assert.True(InState("Player", "Hurt_State"));
        lives.HurtPlayer();
        lives.HurtPlayer();
        Run(1);
        Assert.Equal("X 0", Text("Lives"));
        Assert.True(InState("Player", "Death_State"));
        Assert.False(Get<PlayerController>("Player").enabled);
        Assert.False(Get<Primary_Weapon>("Player").enabled);
        Assert.False(Get<Special_Weapon>("Player").enabled);
        // The game over panel shows 60 frames after the last hurt.
        Run(60);
        Assert.True(Shown("Game Over Panel"));
    }
}
