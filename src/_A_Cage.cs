/*
 * Drops a cage from height 1.1 onto the ground, then for 20 unpaused seconds keeps characters
 * tagged team1, team2, FAN1 and FAN2 either inside or outside its bars and under its roof. Awake
 * sets the start height; Update handles the fall, the landing effects, the per-tag pushing and the
 * lifetime countdown; OnDisable spawns the break effects. Nothing moves or counts down while the
 * global pause flag is set.
 */
using UnityEngine;

public class _A_Cage : MonoBehaviour {
public GameObject CagePart, CageFallPFX_prefab, CageDestr_PFX_pref;
public AudioClip[] open = new AudioClip[2];
public AudioClip FallSound;
/// <summary>
/// Seconds of unpaused time before the cage destroys itself.
/// </summary>
float destrTime = 20f;
	// Use this for initialization
	void Start () {
		destrTime = 20f;
	}
	
		/// <summary>
		/// Runs on any disable, including the Destroy at the end of the lifetime, so the break
		/// burst plays then too; it is skipped while the application is quitting and unless render
		/// mode is 3.
		/// </summary>
		void OnDisable () {
		if (AWE.isQuitting==false) {
if (AWE.RenderMode==3) {
Instantiate (CageDestr_PFX_pref, transform.position+new Vector3(0,0.15f,0), Quaternion.Euler(0,0,0));
// Twelve fragments at random offsets within 0.12 either way horizontally and 0.07 to 0.22 above
// the cage.
for (int f=0; f<12; f++) {
Instantiate (CagePart, transform.position+new Vector3(Random.Range(-0.12f,0.12f),Random.Range(0.07f,0.22f),Random.Range(-0.12f,0.12f)), Random.rotation);
}
AudioSource.PlayClipAtPoint (open[Random.Range(0,open.Length)],transform.position);
 }
		}
		}
	
	void Awake () {
Vector3 pos = transform.position;
pos.y = 1.1f;
transform.position = pos;
	}
	
	void Update () {
if (!AWE_trueGlobal.Pause) {
Vector3 pos = transform.position;
// Falls at 6 units per second, so from 1.1 the ground is reached after about 0.18 s; the landing
// branch fires once because y is then held at 0.
if (pos.y > 0f) {
pos.y -=6*Time.deltaTime;
if (pos.y<=0f) {
AWE.CamShakeOnce(10f);
pos.y = 0f;
Instantiate (CageFallPFX_prefab, transform.position, Quaternion.Euler(-90,0,0));
AudioSource.PlayClipAtPoint (FallSound,transform.position);
}
transform.position = pos;
}

// Each tag group is searched anew every frame; team1 and FAN1 use the smaller radii, team2 and
// FAN2 the larger ones.
foreach (GameObject chr in GameObject.FindGameObjectsWithTag("team1")) {
float distance = AWE.FindDistance2D(new Vector2(transform.position.x, transform.position.z), new Vector2(chr.transform.position.x, chr.transform.position.z));
if (distance<0.17f) {
 // The bars form a ring from 0.09 to 0.17 on the XZ plane with 0.13 as its middle: outer-half
 // characters move by the gap to 0.17, inner-half ones by the gap to 0.09 in the opposite
 // direction, e.g. distances 0.15 and 0.11 both move 0.02.
 if (distance>0.13f) {
 float del = 0.17f-distance;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (-AWE.RADsin(an)*del,0,-AWE.RADcos(an)*del);
 }else if (distance>0.09f) {
 float del = distance-0.09f;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (AWE.RADsin(an)*del,0,AWE.RADcos(an)*del);
 }

 // Characters within 0.13 cannot rise higher than 0.17 above the cage's own height.
 if (distance<0.13f) {
 if (chr.transform.position.y>transform.position.y+0.17f) {
 Vector3 pv1 =  chr.transform.position;
 pv1.y = transform.position.y+0.17f;
 chr.transform.position=pv1;
 }
 }

}
}

// Same rules with a ring from 0.13 to 0.2 split at 0.17, and the height limit applied inside 0.17.
foreach (GameObject chr in GameObject.FindGameObjectsWithTag("team2")) {
float distance = AWE.FindDistance2D(new Vector2(transform.position.x, transform.position.z), new Vector2(chr.transform.position.x, chr.transform.position.z));
if (distance<0.2f) {
 if (distance>0.17f) {
 float del = 0.2f-distance;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (-AWE.RADsin(an)*del,0,-AWE.RADcos(an)*del);
 }else if (distance>0.13f) {
 float del = distance-0.13f;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (AWE.RADsin(an)*del,0,AWE.RADcos(an)*del);
 }

 if (distance<0.17f) {
 if (chr.transform.position.y>transform.position.y+0.17f) {
 Vector3 pv1 =  chr.transform.position;
 pv1.y = transform.position.y+0.17f;
 chr.transform.position=pv1;
 }
 }

}
}

foreach (GameObject chr in GameObject.FindGameObjectsWithTag("FAN1")) {
float distance = AWE.FindDistance2D(new Vector2(transform.position.x, transform.position.z), new Vector2(chr.transform.position.x, chr.transform.position.z));
if (distance<0.17f) {
 if (distance>0.13f) {
 float del = 0.17f-distance;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (-AWE.RADsin(an)*del,0,-AWE.RADcos(an)*del);
 }else if (distance>0.09f) {
 float del = distance-0.09f;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (AWE.RADsin(an)*del,0,AWE.RADcos(an)*del);
 }

 if (distance<0.13f) {
 if (chr.transform.position.y>transform.position.y+0.17f) {
 Vector3 pv1 = chr.transform.position;
 pv1.y = transform.position.y+0.17f;
 chr.transform.position=pv1;
 }
 }
}
}

foreach (GameObject chr in GameObject.FindGameObjectsWithTag("FAN2")) {
float distance = AWE.FindDistance2D(new Vector2(transform.position.x, transform.position.z), new Vector2(chr.transform.position.x, chr.transform.position.z));
if (distance<0.2f) {
 if (distance>0.17f) {
 float del = 0.2f-distance;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (-AWE.RADsin(an)*del,0,-AWE.RADcos(an)*del);
 }else if (distance>0.13f) {
 float del = distance-0.13f;
 float an = AWE.GetAngle2D(transform.position.x, transform.position.z, chr.transform.position.x, chr.transform.position.z);
                chr.transform.position += new Vector3 (AWE.RADsin(an)*del,0,AWE.RADcos(an)*del);
 }

 if (distance<0.17f) {
 if (chr.transform.position.y>transform.position.y+0.17f) {
 Vector3 pv1 = chr.transform.position;
 pv1.y = transform.position.y+0.17f;
 chr.transform.position=pv1;
 }
 }

}
}
             // The countdown runs only while unpaused, so pauses lengthen the cage's real
             // lifetime.
             destrTime -= Time.deltaTime;
             if (destrTime < 0f) {
             Destroy(gameObject);
             }

}

	}
}
