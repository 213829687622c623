/*
 * On entering its animator state, finds the scene object named spawnPointName and switches on its
 * Spawn_Object spawner.
 */
using UnityEngine;

public class Boss1_State1_SummonBehaviour : StateMachineBehaviour {
    [SerializeField] private string spawnPointName;
    private GameObject spawnPoint;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        spawnPoint = GameObject.Find(spawnPointName);
        spawnPoint.GetComponent<Spawn_Object>().startSpawning();
    }
}
