/*
 * A fragment flies off randomly, falls under constant gravity and bounces at height 0.03 with
 * halved speed until it freezes and is destroyed.
 */
using UnityEngine;

public class _A_CagePart : MonoBehaviour {
	Vector3 Dir;
	bool Freez;
	void Awake () {
	        transform.rotation = Random.rotation;
		Dir = Random.insideUnitSphere;
		Dir *= Random.Range (0.005f,0.020f);
		Dir.y += Dir.y*0.85f;
	}
	
	void Update () {
	if (!Freez) {
	Dir.y -= 0.05f * Time.deltaTime;
	Vector3 pos = transform.position;
	pos += Dir*Time.deltaTime*60;
	if (pos.y <= 0.03f) {
	Dir.x *= 0.50f;
	Dir.z *= 0.50f;
	Dir.y *= -0.50f;
	if (Mathf.Abs(Dir.y)<0.01f) {
	// The int overload of Random.Range excludes 2, so the delay is 0 or 1 second.
	Destroy(gameObject,Random.Range(0,2));
	Freez = true;
	}
	}
	transform.position = pos;
	}
	}
}
