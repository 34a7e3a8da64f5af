/*
 * Makes the object hop above its starting height at random intervals.
 */
using UnityEngine;

public class A_public : MonoBehaviour {
	float Jump;
	float Position;
	float grav;
	
	// Use this for initialization
	void Start () {
		Jump=Random.Range(0.0f, 1.0f);
		
		Position=transform.position.y;
		grav=0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		Jump-=Time.deltaTime;
		if(Jump<0.0f){
			Jump=Random.Range(0.7f, 1.2f);
			// Speed 0.17 falls by one per second, so a hop peaks about 0.0145 units up.
			grav=0.17f;
			
		}
		
		
		Vector3 tempv=transform.position;
		tempv.y=tempv.y+grav*Time.deltaTime;
		grav-=Time.deltaTime;
		
		// The floor holds the object at its start height between hops.
		if(tempv.y<Position){
			tempv.y=Position;
		}
		
		transform.position=tempv;
		
		
	}
}
