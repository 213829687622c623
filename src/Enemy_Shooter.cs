/*
 * Fires one projectile from every shoot point each time a countdown of fireRate seconds runs out,
 * then restarts the countdown. With explode set, the shooter destroys itself after its first
 * volley.
 */
using UnityEngine;

public class Enemy_Shooter : MonoBehaviour
{
    [SerializeField] private Transform[] shootPoints;
    [SerializeField] private float fireRate;
    [SerializeField] private GameObject projectile;
    [SerializeField] private bool explode;

    private float _fireRate;

    // Start is called before the first frame update
    void Start()
    {
        _fireRate = fireRate;
    }

    // Update is called once per frame
    void Update()
    {
        _fireRate -= 1f * Time.deltaTime;
        if(_fireRate <= 0f) {
            _fireRate = 0f;
            Fire();
        }
    }

    private void Fire() {
        foreach(Transform shootPoint in shootPoints) {
            Instantiate(projectile, shootPoint.position, shootPoint.rotation);
            // Destroy takes effect at the end of the frame, so the loop still spawns from every
            // remaining point.
            if (explode) { Explode(); }
        }
        _fireRate = fireRate;

        
    }
    private void Explode() {
        Destroy(gameObject);
    }
}
