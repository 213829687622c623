/*
 * Each frame, copies this animator's Summon_Active flag into the Active flag of every summoner's
 * animator; SummonStars sets the flag.
 */
using UnityEngine;

public class Star_Summon : MonoBehaviour {
    [SerializeField] private GameObject[] summoners;

    private void Update() {
        foreach (GameObject summoner in summoners) {
            summoner.GetComponent<Animator>().SetBool("Active", GetComponent<Animator>().GetBool("Summon_Active"));
        }
    }

    private void SummonStars() {
        GetComponent<Animator>().SetBool("Summon_Active", true);
    }
}
