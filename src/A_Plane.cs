/*
 * Flies a bomber in a straight line at constant velocity during unpaused frames. It drops five
 * bombs in turn as its x passes five offsets around targetXpass, then destroys itself once x is
 * past 3.5. BombsDroped is a counter from 0 to 5. Each value waits only for its own threshold, so
 * at most one bomb falls per frame.
 */
using UnityEngine;

public class A_Plane : MonoBehaviour {

    float targetXpass;
    /// <summary>
    /// The direction is roughly unit length, so the plane moves about 3 units per second across x
    /// and -z.
    /// </summary>
    Vector3 movement = new Vector3(0.848f, 0f, -0.5299f) * 3f;
    public int BombsDroped;
    public GameObject BombPrefab;
    public int RocketCatch;

	void Awake () {
        // The target is fixed at spawn. For example, spawning at x = -3 gives a target of -0.5832,
        // and bombs fall at -1.1332, -0.8532, -0.5832, -0.3632 and -0.0732.
        targetXpass = transform.position.x + 2.4167998f;
        BombsDroped = 0;
	}
	
	void Update () {
        if(!AWE_trueGlobal.Pause) {
            transform.position += movement * Time.deltaTime;
            if(BombsDroped != 5) {
                if(BombsDroped == 0) {
                    if(transform.position.x > targetXpass - 0.55f) {
                        BombsDroped++;
                        // Bombs spawn at a fixed height with a small z offset from the plane's
                        // current z, at -32 yaw. The x comes from the threshold, not the plane, so
                        // a large frame step does not shift the drop point.
                        Instantiate(BombPrefab, new Vector3(targetXpass - 0.55f, 0.8603432f, transform.position.z - 0.05f), Quaternion.Euler(0, -32, 0));
                    }
                } else if(BombsDroped == 1) {
                    if(transform.position.x > targetXpass - 0.27f) {
                        BombsDroped++;
                        Instantiate(BombPrefab, new Vector3(targetXpass - 0.27f, 0.8603432f, transform.position.z + 0.03f), Quaternion.Euler(0, -32, 0));
                    }
                } else if(BombsDroped == 2) {
                    if(transform.position.x > targetXpass) {
                        BombsDroped++;
                        Instantiate(BombPrefab, new Vector3(targetXpass, 0.8603432f, transform.position.z), Quaternion.Euler(0, -32, 0));
                    }
                } else if(BombsDroped == 3) {
                    if(transform.position.x > targetXpass + 0.22f) {
                        BombsDroped++;
                        Instantiate(BombPrefab, new Vector3(targetXpass + 0.22f, 0.8603432f, transform.position.z - 0.02f), Quaternion.Euler(0, -32, 0));
                    }
                } else if(BombsDroped == 4) {
                    if(transform.position.x > targetXpass + 0.51f) {
                        BombsDroped++;
                        Instantiate(BombPrefab, new Vector3(targetXpass + 0.51f, 0.8603432f, transform.position.z + 0.04f), Quaternion.Euler(0, -32, 0));
                    }
                }
            } else {
                // Only after all five drops does the plane despawn, once past the edge at x 3.5.
                if(transform.position.x > 3.5f) {
                    Destroy(gameObject);
                }
            }
        }
	}
}
