/*
 * Checks the menus and the flow of a game by sending the scene's button messages and running
 * frames. Quits are counted by Play through the application's quitting event, and the asserts
 * treat 60 frames as one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : Play {
    [Fact]
    public void StartMenuPlayLoadsTheGameAndExitQuits() {
        Load("Start Menu");
        int before = quits;
        GameObject.Find("Menu").SendMessage("Exit");
        Assert.Equal(before + 1, quits);
        // Play switches to the game scene with no frame in between.
        GameObject.Find("Menu").SendMessage("Play");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(Shown("Player"));
    }

    [Fact]
    public void GameOverWaitsASecondThenStopsTimeAndRestartReloadsOrQuitQuits() {
        LoadQuietGame();
        Run(1);
        Get<GameOver>("Game Manager").GameOverSeq();
        // Game over waits 60 frames: the panel appears and time stops on the 60th.
        Run(59);
        Assert.False(Shown("Game Over Panel"));
        Assert.Equal(1f, Time.timeScale);
        Run(1);
        Assert.True(Shown("Game Over Panel"));
        Assert.Equal(0f, Time.timeScale);
        int before = quits;
        GameObject.Find("Game Manager").SendMessage("Quit");
        Assert.Equal(before + 1, quits);
        // Restart brings time back to normal and the lives back to 3 within one frame.
        GameObject.Find("Game Manager").SendMessage("Restart");
        Run(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Game Over Panel"));
        Assert.Equal("X 3", Text("Lives"));
    }

    [Fact]
    public void BeatingTheBossShowsVictoryAtHalfSpeedThenFadesAndQuits() {
        Load("Game", "Enemy Spawner", "Escort");
        Get<Animator>("Boss").enabled = false;
        Run(1);
        // 40 damage on the first stage beats the boss at once.
        Get<Damage_Boss>("Stage 1").ReceiveDamage(40f);
        Run(1);
        Assert.True(Shown("Game Complete Panel"));
        Assert.Equal(0.5f, Time.timeScale);
        // The victory panel shows for 120 frames before the fade, and the quit comes 18 seconds
        // after that.
        Run(119);
        Assert.True(Shown("Game Complete Panel"));
        Run(1);
        Assert.False(Shown("Game Complete Panel"));
        Assert.True(Shown("Fade Panel"));
        Assert.Equal(1f, Time.timeScale);
        int before = quits;
        Run(18 * 60 + 1);
        Assert.Equal(before + 1, quits);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheMenuSwapsToControlsAndBackAndExits() {
        LoadQuietGame();
        Run(1);
        Run(1, KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Pause Menu"));
        GameObject manager = GameObject.Find("Game Manager");
        manager.SendMessage("Controls");
        Assert.True(Shown("Controls Menu"));
        Assert.False(Shown("Pause Menu"));
        manager.SendMessage("ExitControls");
        Assert.False(Shown("Controls Menu"));
        Assert.True(Shown("Pause Menu"));
        // An empty frame releases Escape, so the next Run holds it anew.
        Run(1);
        Run(1, KeyCode.Escape);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Pause Panel"));
        int before = quits;
        manager.SendMessage("Exit");
        Assert.Equal(before + 1, quits);
    }

    [Fact]
    public void EscapeAtNoLivesLeavesTheGameOverScreenFrozen() {
        LoadQuietGame();
        Run(1);
        for (int i = 0; i < 3; i++) { Get<PlayerHealth_Manager>("Player").HurtPlayer(); }
        // After three hurts, 61 frames reach the frozen game over. Escape then neither resumes
        // time nor opens the pause panel.
        Run(61);
        Run(1, KeyCode.Escape);
        Run(1);
        Run(1, KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Shown("Pause Panel"));
    }

    [Fact]
    public void TheBackgroundScrollsItsTexture() {
        LoadQuietGame();
        Run(60);
        // The texture offset reaches 0.1 in one second.
        Assert.InRange(Get<Renderer>("Background").material.mainTextureOffset.x, 0.099f, 0.101f);
    }
}
