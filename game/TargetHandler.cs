/*
 * Every 15 seconds after start, this hides the first seven targets and shows one picked at random.
 */
using UnityEngine;

public class TargetHandler : MonoBehaviour {

	public GameObject[] Targets;

	int i;

	void Start () {
		Invoke ("select", 15f);
	}

	void select() {
		for (i = 0; i <= 6; i++) {
			Targets [i].SetActive (false);
		}
		// Integer Random.Range excludes the upper bound, so this picks 0 to 6.
		i = Random.Range (0, 7);
		Targets [i].SetActive (true);
		Invoke ("select", 15f);
	}

	void Update () {

	}
}
