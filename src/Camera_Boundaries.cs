using UnityEngine;

/// <summary>
/// Gives the play area, less padding, that the player ship is clamped into.
/// </summary>
public class Camera_Boundaries : MonoBehaviour {
    [SerializeField] private float xPadding = 1f;
    [SerializeField] private float yPadding = 0.5f;

    private float minX, maxX;
    private float minY, maxY;

    // Start is called before the first frame update
    void Start() {
        // The first physics step may come before the first Update, and it clamps with these limits.
        UpdateCamBounds();
    }

    // Update is called once per frame
    void Update() {
        // Recomputed every frame so resolution or camera changes are followed.
        UpdateCamBounds();
    }

    private void UpdateCamBounds() {
        Camera cam = Camera.main;
        Vector3 _minBounds = cam.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 _maxBounds = cam.ViewportToWorldPoint(new Vector3(1, 1, 0));

        // Example: a viewport spanning -8.9 to 8.9 with xPadding 1 gives x limits of -7.9 to 7.9.
        minX = _minBounds.x + xPadding;
        maxX = _maxBounds.x - xPadding;
        minY = _minBounds.y + yPadding;
        maxY = _maxBounds.y - yPadding;
    }

    public Vector2 ClampPosition(Vector2 position) {
        return new Vector2(Mathf.Clamp(position.x, minX, maxX), Mathf.Clamp(position.y, minY, maxY));
    }
}
