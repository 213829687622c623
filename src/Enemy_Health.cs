/*
 * Holds an ordinary enemy's health, destroys the enemy once health reaches zero, and refills the
 * player's special weapon on each hit. Touching the player costs the player one life and, when
 * contactDeath is set, destroys the enemy at once.
 */
using UnityEngine;

public class Enemy_Health : MonoBehaviour {

    private Transform player;

    [SerializeField] private float maxHealth = 5f;
    [SerializeField] private float health;
    [SerializeField] private bool contactDeath = true;

    // Start is called before the first frame update
    void Start() {
        health = maxHealth;
        player = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update() {
        // Death is checked in Update, so an enemy remains until the frame after a fatal hit.
        if (health <= 0f) {
            health = 0f;
            Die();
        }
    }

    private void Die() {
        Destroy(gameObject);
    }

    public void HurtEnemy(float amount) {
        health -= amount;
        player.GetComponent<Special_Weapon>().Fill();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == "Player") {
            collision.collider.GetComponent<PlayerHealth_Manager>().HurtPlayer();
            if (contactDeath) { Die(); }
        }
    }
}
