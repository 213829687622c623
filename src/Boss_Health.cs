/*
 * Tracks the boss's health, shows the damage dealt as a percentage and a slider, and steps through
 * a list of phase objects as health crosses thresholds. Only one entry of states is active at a
 * time, and healthThreshold is read at the same index, so it needs at least as many entries as
 * states. HurtBoss lowers health and may start a delayed coroutine that swaps phases, while Update
 * reports the level complete once health reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Boss_Health : MonoBehaviour {

    [SerializeField] private float maxHealth = 100f;

    [SerializeField] private float health;

    [SerializeField] private Text progressText;
    [SerializeField] private Slider progressSlider;
    [SerializeField] private GameObject[] states;
    private GameObject currentState;
    [SerializeField] private float level2Time = 4f;
    /// <summary>
    /// Phase i ends once health falls strictly below healthThreshold[i].
    /// </summary>
    [SerializeField] private float[] healthThreshold;
    private int currentStateNumber;

    private float currentHealthThreshold;

    private bool stopChecking;

    private Transform player;
    void Start() {
        health = maxHealth;
        progressSlider.maxValue = maxHealth;
        player = GameObject.FindWithTag("Player").transform;

        currentStateNumber = 0;
        stopChecking = false;

        foreach (var state in states) {
            state.SetActive(false);
        }

        currentState = states[currentStateNumber];
        currentHealthThreshold = healthThreshold[currentStateNumber];
        currentState.SetActive(true);
    }

    // Update is called once per frame
    void Update() {
        if (health <= 0f) {
            health = 0f;
            GameObject.Find("Game Manager").GetComponent<GameComplete>().LevelComplete();
        }
        ProgressInfo();
    }

    private void ProgressInfo() {
        // Share of health lost, e.g. maxHealth 100 and health 37.5 give 62.5%.
        float progress = ((maxHealth - health) / maxHealth) * 100f;
        progressText.text = Math.Round(progress, 2).ToString() + "%";
        progressSlider.value = maxHealth - health;
    }

    public void HurtBoss(float damageAmount) {
        health -= damageAmount;
        player.GetComponent<Special_Weapon>().Fill();

        // stopChecking blocks further coroutines while a phase change waits out its delay.
        if (health < currentHealthThreshold && !stopChecking) {
            NextState();
        }
    }

    private void NextState() {

        // The last phase has no successor, so hits there only reduce health.
        if (currentStateNumber + 1 != states.Length) {
            StartCoroutine(DeathToNextState());
        }

    }

    IEnumerator DeathToNextState() {
        stopChecking = true;
        yield return new WaitForSeconds(level2Time);
        currentStateNumber += 1;

        foreach (var state in states) {
            state.SetActive(false);
        }

        currentState = states[currentStateNumber];
        currentHealthThreshold = healthThreshold[currentStateNumber];
        currentState.SetActive(true);
        stopChecking = false;
    }

    public float getHealth() { return health; }
}
