/*
 * Clears the Summon_Active animator flag when its state is exited.
 */
using UnityEngine;

public class StarSummon_Checker : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("Summon_Active", false);
    }
}
