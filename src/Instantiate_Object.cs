/*
 * SpawnObject picks one prefab at random and places a copy of it at every spawn point, using each
 * point's position and rotation.
 */
using UnityEngine;

public class Instantiate_Object : MonoBehaviour {
    [SerializeField] private Transform[] spawnPoints;

    [SerializeField] private GameObject[] spawnObjects;

    public void SpawnObject() {
        int r_index = Random.Range(0, spawnObjects.Length);

        foreach (Transform spawn in spawnPoints) {
            Instantiate(spawnObjects[r_index], spawn.position, spawn.rotation);
        }
    }
}
