/*
 * Spawns a random prefab from gameObjects whenever a random countdown between minTime and maxTime
 * runs out, then draws a new countdown. The countdown runs only while canSpawn is set; other
 * scripts toggle it through startSpawning and stopSpawning and read it through spawnState. Each
 * spawn goes either at a random offset within the min and max ranges or, with spread set, at this
 * position with a random extra z rotation.
 */
using UnityEngine;

public class Spawn_Object : MonoBehaviour {
    [SerializeField] private GameObject[] gameObjects;

    [SerializeField] private float maxTime = 5f;
    [SerializeField] private float minTime = 1f;
    [SerializeField] private float maxX = 0f;
    [SerializeField] private float maxY = 7.5f;
    [SerializeField] private float minX = 0f;
    [SerializeField] private float minY = -7.5f;

    [Header("Spread Properties")]
    [SerializeField] private bool spread;
    [SerializeField] private float maxAngle;
    [SerializeField] private float minAngle;

    private float spawnTime;

    [SerializeField] private bool canSpawn;
    // Start is called before the first frame update
    void Start() {
        RandomTimeGeneration();
    }

    // Update is called once per frame
    void Update() {
        if (canSpawn) { spawnTime = spawnTime - 1f * Time.deltaTime; }
        // Stopping pauses the countdown but keeps its value, so spawning resumes where it left
        // off.
        if (spawnTime <= 0f) {
            if (!spread) {
                SpawnObjects();
            } else {
                SpreadSpawnObjects();
            }
        }
    }

    void SpawnObjects() {
        float x_displace = Random.Range(minX, maxX);
        float y_displace = Random.Range(minY, maxY);
        int r_index = Random.Range(0, gameObjects.Length);
        // Offsets are added to this object's world position, e.g. the default y range of -7.5 to
        // 7.5 places spawns up to 7.5 units above or below it.
        Instantiate(gameObjects[r_index], transform.position + new Vector3(x_displace, y_displace), transform.rotation);
        RandomTimeGeneration();
    }

    void SpreadSpawnObjects() {
        int r_index = Random.Range(0, gameObjects.Length);
        float angle = Random.Range(minAngle, maxAngle);
        float z = transform.eulerAngles.z;
        Quaternion newRotation = Quaternion.Euler(0.0f, 0.0f, z + angle);
        Instantiate(gameObjects[r_index], transform.position, newRotation);
        RandomTimeGeneration();
    }

    void RandomTimeGeneration() { spawnTime = Random.Range(minTime, maxTime); }

    public void stopSpawning() { canSpawn = false; }
    public void startSpawning() { canSpawn = true; }
    public bool spawnState() { return canSpawn; }
}
