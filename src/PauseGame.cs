/*
 * Toggles pause when InputController reports Escape, freezing time and showing the pause panel
 * with its main menu. Pausing is refused once the player has no health, but unpausing still works.
 * Resume, Exit, Controls and ExitControls are public for menu buttons, and Controls and
 * ExitControls swap between the pause menu and the controls menu.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {
    [SerializeField] private GameObject pausePanel;
    [SerializeField] private GameObject pauseMenu;
    [SerializeField] private GameObject controlsMenu;

    private PlayerHealth_Manager playerHealth;
    private InputController inputController;

    private bool isPaused;

    // Start is called before the first frame update
    void Start() {
        // Expects InputController on this same object.
        inputController = GetComponent<InputController>();
        playerHealth = GameObject.FindWithTag("Player").GetComponent<PlayerHealth_Manager>();
        pausePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        if (inputController.pauseGame) {
            Pause();
        }
    }

    private void Pause() {
        // A refused pause leaves the flag and the time as they are.
        if (!isPaused && playerHealth.GetHealth() <= 0) { return; }
        isPaused = !isPaused;
        if (isPaused) {
            if (playerHealth.GetHealth() > 0) {
                Time.timeScale = 0f; pausePanel.SetActive(true); pauseMenu.SetActive(true); controlsMenu.SetActive(false);
            }



        } else {
            Resume();
        }
    }

    public void Resume() {
        isPaused = false;
        // pauseMenu is left as it is; Pause turns it back on when pausing again.
        pausePanel.SetActive(false); controlsMenu.SetActive(false); Time.timeScale = 1f;
    }

    public void Exit() {
        Application.Quit();
    }

    public void Controls() {
        pauseMenu.SetActive(false);
        controlsMenu.SetActive(true);
    }

    public void ExitControls() {
        pauseMenu.SetActive(true);
        controlsMenu.SetActive(false);
    }
}
