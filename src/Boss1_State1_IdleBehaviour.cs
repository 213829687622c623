using UnityEngine;

/// <summary>
/// Waits a random time on entering the idle state, then fires one randomly chosen attack trigger.
/// </summary>
public class Boss1_State1_IdleBehaviour : StateMachineBehaviour {
    [SerializeField] private float maxTime = 8f;
    [SerializeField] private float minTime = 3f;
    [SerializeField] private string[] triggerModes;

    private float timer = 0f;

    [SerializeField] private int random = 0;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // The int overload excludes the upper bound, so the index is always valid for a non-empty
        // array.
        random = Random.Range(0, triggerModes.Length);
        timer = Random.Range(minTime, maxTime);

    }


    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Once time runs out the trigger is set again each frame until the state is left.
        if (timer <= 0f) {
            for (int i = 0; i < triggerModes.Length; i++) {
                // This matches when i equals random, so the chosen trigger is always set for a
                // non-empty array.
                if (triggerModes[random] == triggerModes[i]) {
                    animator.SetTrigger(triggerModes[random]);
                    return;
                }
            }


        } else {
            timer = timer - 1f * Time.deltaTime;
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Clears every trigger so one set but not consumed cannot fire on the next entry.
        for (int i = 0; i < triggerModes.Length; i++) {
            animator.ResetTrigger(triggerModes[i]);
        }
    }
}
