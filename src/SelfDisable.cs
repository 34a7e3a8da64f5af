/*
 * Deactivates its object after T seconds of fixed steps have passed since it was last enabled.
 */
using UnityEngine;

public class SelfDisable : MonoBehaviour {
	public float T;
	float elapsed;

	void OnEnable () {
		elapsed = 0;
	}

	void FixedUpdate () {
		elapsed += Time.deltaTime;

		if (elapsed >= T) {
			elapsed = 0;
			this.gameObject.SetActive (false);
		}
	}
}
