using System.Collections;
using UnityEngine;

/// <summary>
/// Tints this part's sprite with the flash colour for a short time on every hit, then restores it.
/// </summary>
public class Damage_Flasher : MonoBehaviour {
    [SerializeField] private Color flashColor = Color.red;
    [SerializeField] private float flashTime = 0.1f;

    private SpriteRenderer spriteRenderer;
    private Color originalColor;

    // Start is called before the first frame update
    void Start() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalColor = spriteRenderer.color;
    }

    public void CallDamageFlash() {
        StartCoroutine(DamageFlash());
    }

    IEnumerator DamageFlash() {
        spriteRenderer.color = flashColor;
        yield return new WaitForSeconds(flashTime);
        spriteRenderer.color = originalColor;
    }
}
