/*
 * Menu button handlers: Play loads the scene named gameScene, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour {

    [SerializeField] private string gameScene;
    public void Play() {
        SceneManager.LoadScene(gameScene);
    }

    public void Exit() {
        Application.Quit();
    }
}
