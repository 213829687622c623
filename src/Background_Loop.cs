using UnityEngine;

/// <summary>
/// Scrolls the texture offset horizontally instead of moving the object, so the background loops in
/// place.
/// </summary>
public class Background_Loop : MonoBehaviour {
    public float backgroundSpeed = 0f;

    public Renderer backgroundRenderer;

    // Start is called before the first frame update
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // The offset grows without bound; the image repeats only if the texture's wrap mode is
        // Repeat.
        backgroundRenderer.material.mainTextureOffset += new Vector2(backgroundSpeed * Time.deltaTime, 0f);
    }
}
