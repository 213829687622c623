/*
 * Moves an object in physics steps by any mix of three flags: a straight push along its negative x
 * axis, a vertical sine wave about its starting height, and a circle around a target. Straight
 * movement sets the Rigidbody2D velocity, while the sine and circle patterns write the transform
 * position directly.
 */
using UnityEngine;

public class Movement_Pattern : MonoBehaviour {
    [SerializeField] private float moveSpeed = 5f;
    [SerializeField] private bool moveForward = true;

    [Header("General Pattern Properties")]
    [SerializeField] float amplitude = 1f;
    [SerializeField] float patternFrequency = 2f; 

    [SerializeField] private bool sinePattern, invertPattern, circularPattern;

    private float sineCentreY;

    [Header("Circular Properties")]
    [SerializeField] private Transform target;
    [SerializeField] private Vector2 offset;
    private float angle, timeSpawned;

    private Rigidbody2D rb;



    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody2D>();
        sineCentreY = transform.position.y;
        timeSpawned = Time.fixedTime;
    }

    void Update() {
        
    }

    void FixedUpdate() {
        if (moveForward) { StraightMovement(); }
        if (sinePattern) { SineMovement(); }
        if (circularPattern) { CircularMovement(); }

    }

    private void StraightMovement() {

        rb.velocity = (-transform.right * moveSpeed); //Straight Forward


    }

    private void SineMovement() {
        Vector2 movePos = transform.position;

        // While moving forward, the wave follows the x position, so the path is a fixed curve in
        // space; otherwise it follows the time since spawn.
        float direction = Mathf.Sin((movePos.x * patternFrequency)) * amplitude;

        float time = Time.fixedTime - timeSpawned;
        if(!moveForward) { direction = Mathf.Sin((time * patternFrequency)) * amplitude;  }
        
        
        if (invertPattern) { direction *= -1f; }

        movePos.y = direction + sineCentreY;
        transform.position = movePos;
       
    }

    private void CircularMovement() {
        float x = target.position.x + Mathf.Cos(angle + offset.x) * amplitude;
        float y = target.position.y + Mathf.Sin(angle + offset.y) * amplitude;
        transform.position = new Vector2(x, y);

        // The angle advances at patternFrequency radians per second.
        angle += patternFrequency * Time.fixedDeltaTime;
    }
}
