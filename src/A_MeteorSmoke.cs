/*
 * Moves at the same per-frame velocity as A_Meteor so the smoke keeps pace with it. Below ground
 * it stops emitting; existing particles remain and the object is not destroyed here.
 */
using UnityEngine;

public class A_MeteorSmoke : MonoBehaviour {

	void Update () {
        if(!AWE_trueGlobal.Pause) {
            Vector3 pos = transform.position;
            pos.x -= 1.5f * Time.deltaTime * 1.5f;
            pos.z -= 0.75f * Time.deltaTime * 1.5f;
            pos.y -= 2.25f * Time.deltaTime * 1.5f;
            transform.position = pos;
            if(pos.y < 0f) {
                GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
	}
}
