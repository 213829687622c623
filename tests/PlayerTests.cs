using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests {
    // Builds a scene from the given objects and loads it, as the host does.
    static void Load(System.Action build) {
        Time.timeScale = 1f;
        Input.held.Clear();
        SceneManager.builders["Test"] = build;
        SceneManager.LoadScene("Test");
    }

    static void Run(int frames, params KeyCode[] keys) {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++) { Engine.Frame(); }
    }

    static GameObject Camera() {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        return camera;
    }

    [Fact]
    public void ArrowKeyPushesTheShipToThePaddedEdge() {
        GameObject player = null;
        Load(() => {
            Camera();
            var manager = new GameObject("Game Manager");
            manager.AddComponent<InputController>();
            manager.AddComponent<Camera_Boundaries>();
            player = new GameObject("Player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<PlayerController>();
        });
        Run(30, KeyCode.RightArrow);
        float moved = player.transform.position.x;
        Assert.InRange(moved, 0.1f, 1f);
        Run(600, KeyCode.RightArrow);
        // The camera's half width is 5 * 1920 / 1080, less xPadding 1; the physics step after the clamp
        // carries the ship on by one step at its top speed of 2.
        Assert.InRange(player.transform.position.x, 7.85f, 7.8889f + 0.04f);
        Assert.Equal(0f, player.transform.position.y);
    }
}
