/*
 * Plays the win sequence once: the complete panel in half-speed time, then a fade panel, then the
 * application quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameComplete : MonoBehaviour
{
    [SerializeField] private GameObject gameCompletePanel;
    [SerializeField] private GameObject fadePanel;

    private bool won;
    // Start is called before the first frame update
    void Start()
    {
        gameCompletePanel.SetActive(false);
        fadePanel.SetActive(false);
        won = false;
    }

    public void LevelComplete() {
        // won guards against the repeated calls Boss_Health makes every frame once health is zero.
        if (!won) {
            StartCoroutine(PlayerVictory());
        }
    }

    IEnumerator PlayerVictory() {
        won = true;
        gameCompletePanel.SetActive(true);
        Time.timeScale = 0.5f;

        // At half time scale this one-second wait takes about two real seconds.
        yield return new WaitForSeconds(1f);

        Time.timeScale = 1f;
        gameCompletePanel.SetActive(false);
        fadePanel.SetActive(true);

        yield return new WaitForSeconds(18f);

        Application.Quit();

    }
}
