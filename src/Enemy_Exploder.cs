/*
 * Counts down a fuse, then destroys the enemy and hurts any object tagged Player within
 * explosionRadius on the layerToHit layers. The fuse runs from the start, or only after the player
 * enters the trigger, depending on explodeFromStart.
 */
using UnityEngine;

public class Enemy_Exploder : MonoBehaviour {
    [SerializeField] private bool explodeFromStart = true;
    [SerializeField] private float explodeTime;
    [SerializeField] private float explosionRadius = 2f;
    [SerializeField] private LayerMask layerToHit;

    private float _explodeTime;
    private bool inRange;

    void Start() {
        if (explodeFromStart) { inRange = true; } else { inRange = false; }
        _explodeTime = explodeTime;
    }

    // Update is called once per frame
    void Update() {
        if (inRange) { _explodeTime -= 1f * Time.deltaTime; }
        // Checked even while the fuse is idle, so an explodeTime of zero or less explodes on the
        // first frame.
        if (_explodeTime <= 0f) { Explode(); }
    }

    private void Explode() {
        Collider2D[] hitCols;

        hitCols = Physics2D.OverlapCircleAll(transform.position, explosionRadius, layerToHit);
        foreach (Collider2D col in hitCols) {
            if (col.tag == "Player") { col.GetComponent<PlayerHealth_Manager>().HurtPlayer(); Debug.Log("Exploded at Player!"); }
        }

        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "Player") { inRange = true; }
    }
}
