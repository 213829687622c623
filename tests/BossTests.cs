/*
 * Drives the game scene, loaded without the enemy spawner and escort, to check the boss. Damage on
 * its stages moves the progress text and bar, flashes the hit stage red and hands over to the next
 * stage late, and its animator's states switch the spawner and summoner on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : Play {
    [Fact]
    public void HitsOnItsPartsFillTheBarFlashThePartAndBelowTheThresholdTheNextStageTakesOverLate() {
        Load("Game", "Enemy Spawner", "Escort");
        Get<Animator>("Boss").enabled = false;
        GameObject stage1 = GameObject.Find("Stage 1");
        Shot(4f, 0f, true);
        // The loop stops on the frame the shot's hit shows, after at most 30 frames.
        for (int i = 0; i < 30 && Text("Boss Progress") != "5%"; i++) { Run(1); }
        Assert.Equal("5%", Text("Boss Progress"));
        Assert.Equal(2f, Get<Slider>("Boss Bar").value);
        Assert.Equal(Color.red, stage1.GetComponent<SpriteRenderer>().color);
        Run(10);
        Assert.Equal(Color.white, stage1.GetComponent<SpriteRenderer>().color);
        // With 19 more damage Stage 1 hands over to Stage 2. It is still active 115 frames on and
        // gone by 125, so it leaves about two seconds late.
        stage1.GetComponent<Damage_Boss>().ReceiveDamage(19f);
        Run(115);
        Assert.True(stage1.activeSelf);
        Run(10);
        Assert.False(stage1.activeSelf);
        Assert.True(Shown("Stage 2"));
        // The last stage has no successor to pass to.
        Get<Damage_Boss>("Stage 2").ReceiveDamage(20f);
        Run(240);
        Assert.True(Shown("Stage 2"));
        Assert.Equal("100%", Text("Boss Progress"));
    }

    [Fact]
    public void ItsAnimatorIdlesThenAttacksASummonStartsTheSpawnerAndStarsSwitchTheSummonersOnAndOff() {
        Load("Game", "Enemy Spawner", "Escort");
        Animator boss = Get<Animator>("Boss");
        StateMachineBehaviour idle = boss.states[0].behaviours[0];
        // Idle now lasts exactly one second and picks only Summon, so the state changes between
        // frame 55 and frame 65.
        Engine.Set(idle, ("minTime", 1f), ("maxTime", 1f), ("triggerModes", new[] { "Summon" }));
        Run(55);
        Assert.True(InState("Boss", "Idle"));
        Assert.False(Get<Spawn_Object>("Boss Spawner").spawnState());
        Run(10);
        Assert.True(InState("Boss", "Summon"));
        Assert.True(Get<Spawn_Object>("Boss Spawner").spawnState());
        Engine.Set(idle, ("triggerModes", new[] { "Stars" }));
        Run(125);
        Assert.True(InState("Boss", "Stars"));
        Assert.True(Get<Animator>("Summoner").GetBool("Active"));
        Assert.True(Count("Mine(Clone)") + Count("Enemy(Clone)") >= 2);
        Run(180);
        Assert.True(InState("Boss", "Idle"));
        Assert.False(Get<Animator>("Summoner").GetBool("Active"));
    }
}
