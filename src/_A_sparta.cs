/*
 * Particle effect that plays a sound, follows MeAttachedTo each unpaused frame, and once that
 * object's A_PlayerAI.Sparta reaches 0 stops emitting, destroying itself only after its last
 * particle is gone.
 */
using UnityEngine;

public class _A_sparta : MonoBehaviour {
public GameObject MeAttachedTo;
public AudioClip SpartSound;
bool destr = false;
	void Start () {
AudioSource.PlayClipAtPoint (SpartSound,transform.position);
	}
	
	

	void Update () { if (!AWE_trueGlobal.Pause) {
	        transform.position = MeAttachedTo.transform.position;
	        if (destr==false) {
            if (MeAttachedTo.GetComponent<A_PlayerAI>().Sparta == 0) {
			destr = true;
			}
	        }else{
	        GetComponent<ParticleSystem>().enableEmission = false;
            if (GetComponent<ParticleSystem>() != null)
            {
                if (GetComponent<ParticleSystem>().particleCount == 0) {
				MeAttachedTo = null;
				Destroy(gameObject); }
            }
	        }
	}}
}
