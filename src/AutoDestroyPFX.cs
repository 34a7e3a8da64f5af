using UnityEngine;

/// <summary>
/// Removes the object once its particles are gone. The 0.5 s grace time keeps it from being removed
/// before the first emission.
/// </summary>
public class AutoDestroyPFX : MonoBehaviour {        
    private float waitSecond = 0.5f; 
    // Use this for initialization
	void Start () {
        waitSecond = 0.5f; 
	}

    // Update is called once per frame
    void Update() {

        if (waitSecond >= 0) {
            waitSecond -= Time.deltaTime;
        }

        // An object without a ParticleSystem is never removed.
        if (GetComponent<ParticleSystem>() != null && GetComponent<ParticleSystem>().particleCount == 0 && waitSecond < 0) {
            Destroy(gameObject);
        }

    }
}
