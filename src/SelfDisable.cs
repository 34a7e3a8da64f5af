using UnityEngine;

/// <summary>
/// Deactivates its object T seconds after each enable; T of zero or less disables on the first
/// step.
/// </summary>
public class SelfDisable : MonoBehaviour {
	public float T;
	float tempT;

	/// <summary>
	/// Reset here so every re-enable starts a fresh countdown.
	/// </summary>
	void OnEnable () {
		tempT = 0;
	}

	void FixedUpdate () {
		tempT += Time.deltaTime;

		if (tempT >= T) {
			tempT = 0;
			this.gameObject.SetActive (false);
		}
	}
}
