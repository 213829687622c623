/*
 * Counts the player's lives, starting at three, shows them as text each frame, and plays a hurt or
 * death animation on each hit. The death path disables movement and both weapons and starts the
 * game-over sequence. Other scripts read the count through GetHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth_Manager : MonoBehaviour {

    [SerializeField] private int health;
    [SerializeField] private Text healthText;

    private Animator anim;
    private PlayerController controller;
    private Primary_Weapon primaryWeapon;
    private Special_Weapon specialWeapon;

    private GameOver gameOver;

    // Start is called before the first frame update
    void Start() {
        // This overwrites the serialized value, so inspector edits to health have no effect.
        health = 3;
        anim = GetComponent<Animator>();
        controller = GetComponent<PlayerController>();
        primaryWeapon = GetComponent<Primary_Weapon>();
        specialWeapon = GetComponent<Special_Weapon>();
        gameOver = GameObject.Find("Game Manager").GetComponent<GameOver>();
    }

    // Update is called once per frame
    void Update() {
        healthText.text = "X " + health.ToString() ;
    }

    public void HurtPlayer() {
        health -= 1;
        // Each hit costs one life; the hit that reaches zero plays death instead of hurt.
        if (health > 0) {
            HurtAnimation();
        } else {
            DeathAnimation();
        }
    }

    public void AddHealth() {
        health += 1;
    }

    private void HurtAnimation() {
        anim.CrossFadeInFixedTime("Hurt_State", 0.01f);
    }

    private void DeathAnimation() {
        controller.enabled = false; primaryWeapon.enabled = false; specialWeapon.enabled = false;
        anim.CrossFadeInFixedTime("Death_State", 0.01f);
        gameOver.GameOverSeq();
        
    }

    public int GetHealth() { return health; }
}
