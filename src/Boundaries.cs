using UnityEngine;

/// <summary>
/// Keeps this object inside the screen area measured once at start.
/// </summary>
public class Boundaries : MonoBehaviour {

    private Vector2 screenBounds;
    private float objectWidth;
    private float objectHeight;

    // Start is called before the first frame update
    void Start() {
        CamSize();
        objectWidth = transform.GetComponent<BoxCollider2D>().size.x / 2f;
        objectHeight = transform.GetComponent<BoxCollider2D>().size.y / 2f;
    }

    /// <summary>
    /// Runs after every Update, so this clamp overrides any movement made earlier in the frame.
    /// </summary>
    void LateUpdate() {
        Vector3 viewPoint = transform.position;
        // Limits run from the stored corner's mirror across zero to the corner itself, so the camera
        // must be centred on the origin.
        viewPoint.x = Mathf.Clamp(viewPoint.x, screenBounds.x * -1f, screenBounds.x);
        viewPoint.y = Mathf.Clamp(viewPoint.y, screenBounds.y * -1f, screenBounds.y);
        transform.position = viewPoint;
    }
    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Uses the camera's z as depth; the result is cached once and does not follow later resolution
    /// changes.
    /// </summary>
    void CamSize() {
        screenBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, Camera.main.transform.position.z));
    }
}
