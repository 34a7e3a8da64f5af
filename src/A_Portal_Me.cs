/*
 * Teleports this object through any Portal it touches near the ground, keeping its offset from the
 * entry portal around the exit point. It also counts how many portal trips in a row were made by a
 * Ball.
 */
using UnityEngine;

public class A_Portal_Me : MonoBehaviour 
{
    public GameObject portIN;
    public GameObject portOUT;

    float portalFreez = 0;

	void Start () 
    {
	}
	
	void Update () 
    {
        if (portalFreez <= 0)
        {
            foreach (GameObject PortalB in GameObject.FindGameObjectsWithTag("Portal"))
            {
                // Entry needs y below 0.1 and x and z within 0.1 of the portal. For example, an
                // object at (0.53, 0.2), with a portal at (0.5, 0.2) and FromTo (-0.5, 0.2), lands
                // at (-0.47, 0.2).
                if (transform.position.y < 0.1f)
                {
                    if (Mathf.Abs(transform.position.x - PortalB.transform.position.x) < 0.1f)
                    {
                        if (Mathf.Abs(transform.position.z - PortalB.transform.position.z) < 0.1f)
                        {
                            Instantiate(portIN, transform.position, Quaternion.Euler(0, 0, 0));
                            Vector2 tempPos1;
                            tempPos1.x = transform.position.x - PortalB.transform.position.x;
                            tempPos1.y = transform.position.z - PortalB.transform.position.z;
        
                            tempPos1 = tempPos1 + PortalB.GetComponent<A_Portal>().FromTo;
            
                            transform.position = new Vector3(tempPos1.x, transform.position.y, tempPos1.y);
                            Instantiate(portOUT, transform.position, Quaternion.Euler(0, 0, 0));

                            // A teleport of anything other than a Ball resets the shared streak to
                            // 0.
                            if (tag == "Ball")
                            {
                                AWE_trueGlobal.Ach_PortalBallOnly = AWE_trueGlobal.Ach_PortalBallOnly + 1;
                            }
                            else
                            {
                                AWE_trueGlobal.Ach_PortalBallOnly = 0;
                            }

                            // For 0.5 s after a jump no portal is checked, and break stops the
                            // loop after the first match. This countdown also runs while paused.
                            portalFreez = 0.5f;
                            break;
                        }
                    }
                }
            }
        }
        else
            if (portalFreez > 0)
        {
            portalFreez = portalFreez - Time.deltaTime;
        }
	}
}
