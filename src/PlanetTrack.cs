using UnityEngine;

/// <summary>
/// Empty scene behaviour; Start and Update do nothing.
/// </summary>
public class PlanetTrack : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
