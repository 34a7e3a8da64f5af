/*
 * Keeps a particle effect offset by 0.07 in x and z from Attach, and stops its emission once
 * Attach is null or destroyed.
 */
using UnityEngine;

public class A_MilitaryFireing : MonoBehaviour {

    public GameObject Attach;
	
	void Start () {
	
	}
	
	void Update () {
        if(Attach == null) {
            GetComponent<ParticleSystem>().enableEmission = false;
        }else{
            transform.position = Attach.transform.position + new Vector3(0.07f, 0f, 0.07f);
        }
	}
}
