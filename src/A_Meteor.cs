/*
 * Moves a meteor on a fixed diagonal during unpaused frames. Once it drops below y 0, it places a
 * crater with random yaw at ground level, triggers an explosion and area destruction just below
 * ground, and removes itself at once.
 */
using UnityEngine;

public class A_Meteor : MonoBehaviour {

    public GameObject CraterPref;
    void Update() {
        if(!AWE_trueGlobal.Pause) {
            Vector3 pos = transform.position;
            // The speed per second is 2.25 in x, 1.125 in z and 3.375 in y.
            pos.x -= 1.5f * Time.deltaTime * 1.5f;
            pos.z -= 0.75f * Time.deltaTime * 1.5f;
            pos.y -= 2.25f * Time.deltaTime * 1.5f;
            transform.position = pos;
            if(pos.y < 0f) {
                pos.y = 0f;
                Instantiate(CraterPref, pos, Quaternion.Euler(-90, Random.Range(0, 360), 0));
                pos.y = -0.07f;
                A_AbilProc.Explosion(pos, 0.4f, 32f, true, 2);
                A_AbilProc.DestructArea(pos, 0.17f, false);
                DestroyImmediate(gameObject);
            }
        }
    }
}
