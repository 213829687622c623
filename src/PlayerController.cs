/*
 * Moves the player each physics step by force from normalized input, with heavier drag when there
 * is no input so the ship stops quickly. It then clamps the position to the camera's padded
 * limits.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    [SerializeField] private float moveSpeed = 1000f;
    [SerializeField] private float moveDrag = 10f, stopDrag = 15f;

    private Rigidbody2D rb;
    private InputController inputController;
    private Camera_Boundaries camBounds;

    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody2D>();
        inputController = GameObject.Find("Game Manager").GetComponent<InputController>();
        camBounds = GameObject.Find("Game Manager").GetComponent<Camera_Boundaries>();
    }

    void FixedUpdate() {
        // Normalizing keeps diagonal input from moving faster than straight input.
        Vector2 direction = new Vector2(inputController.horizontal, inputController.vertical).normalized;

        if(direction != Vector2.zero) {
            rb.drag = moveDrag;
        } else { 
            rb.drag = stopDrag; 
        }
        
        rb.AddForce(direction * moveSpeed * Time.fixedDeltaTime);
        rb.position = camBounds.ClampPosition(rb.position);
    }
}
