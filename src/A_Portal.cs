/*
 * Moves a portal off the centre line and spawns its mirrored exit across x = 0. The exit's x-z
 * point is stored in FromTo for A_Portal_Me.
 */
using UnityEngine;

public class A_Portal : MonoBehaviour 
{
    public GameObject OutPortalPrefab;
    float timeDestr;
    public Vector2 FromTo;

    void Awake()
    {
        float PosX = transform.position.x;
        // An x within 0.125 of 0 snaps to 0.125 if positive, else to -0.125. For example, 0.05
        // becomes 0.125 and its exit sits at -0.125.
        if (Mathf.Abs(PosX) < 0.125f)
        {
            if ((PosX < 0.125) && (PosX > 0))
            {
                PosX = 0.125f;
            }
            else
            {
                PosX = -0.125f;
            }
        }
        transform.position = new Vector3(PosX, transform.position.y, transform.position.z);

        Vector3 distant = transform.position;
        distant.x = -distant.x;
        FromTo.x = distant.x;
        FromTo.y = distant.z;
        timeDestr = 3;

        Instantiate(OutPortalPrefab, distant, Quaternion.Euler(-90, 0, 0));
    }

	void Start () 
    {
	
	}
	
	void Update () 
    {
        if (!AWE_trueGlobal.Pause)
        {
            // Particle emission stops 3 unpaused seconds after creation.
            if (timeDestr > 0)
            {
                timeDestr = timeDestr - Time.deltaTime;
                if (timeDestr <= 0)
                {
                    timeDestr = 0;
                    GetComponent<ParticleSystem>().enableEmission = false;
                }
            }
        }
	}
}
