/*
 * Samples axes and buttons each frame into public fields for other scripts; pauseGame is set only
 * on the frame Escape goes down.
 */
using UnityEngine;

public class InputController : MonoBehaviour {
    public float horizontal;
    public float vertical;
    public bool isFiring, specialPower;
    public bool pauseGame;

    void Update() {
        horizontal = Input.GetAxis("Horizontal");
        vertical = Input.GetAxis("Vertical");
        isFiring = Input.GetButton("Fire1");
        specialPower = Input.GetButton("Fire2");
        pauseGame = Input.GetKeyDown(KeyCode.Escape);
    }
}
