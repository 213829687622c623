using UnityEngine;

/// <summary>
/// Switches its spawner off after a random active period, then picks a new period.
/// </summary>
public class Off_OverTime : MonoBehaviour {
    [SerializeField] private float minTime = 5f;
    [SerializeField] private float maxTime = 8f;
    private float time;

    private Spawn_Object spawnObject;

    // Start is called before the first frame update
    void Start() {
        spawnObject = GetComponent<Spawn_Object>();
        RandomTimeGeneration();
    }

    // Update is called once per frame
    void Update() {
        // Counts down only while spawning, so time spent switched off is not counted.
        if (spawnObject.spawnState()) { time -= 1f * Time.deltaTime; }
        if (time <= 0f) { spawnObject.stopSpawning(); RandomTimeGeneration(); }
    }
    private void RandomTimeGeneration() { time = Random.Range(minTime, maxTime); }
}
