/*
 * Passes hits on a boss part to the parent Boss_Health, flashes the part, and hurts the player on
 * contact. Each frame it copies the boss's health into the animator's Health parameter, using the
 * animator on this object or else one on a parent.
 */
using UnityEngine;

public class Damage_Boss : MonoBehaviour {
    private Boss_Health bossHealth;
    private Animator anim;
    private Damage_Flasher damageFlash;



    // Start is called before the first frame update
    void Start() {
        anim = GetComponent<Animator>();
        if (anim == null) { anim = GetComponentInParent<Animator>(); }
        bossHealth = GetComponentInParent<Boss_Health>();
        damageFlash = GetComponent<Damage_Flasher>();
    }

    // Update is called once per frame
    void Update() {
        if (anim != null) { anim.SetFloat("Health", bossHealth.getHealth()); }
    }

    public void ReceiveDamage(float damage) {
        bossHealth.HurtBoss(damage);
        damageFlash.CallDamageFlash();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == "Player") {
            collision.collider.GetComponent<PlayerHealth_Manager>().HurtPlayer();
        }
    }
}
