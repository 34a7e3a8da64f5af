/*
 * Stops the particle emission three seconds after start, counting only while AWE_trueGlobal.Pause
 * is false.
 */
using UnityEngine;

public class A_portalOutDestr : MonoBehaviour
{
    float timeDestr;
    
	void Start ()
	{
	    timeDestr = 3.0f;
	}


    void Update ()
    {
        if (!AWE_trueGlobal.Pause)
        {
            if (timeDestr > 0.0f)
            {
                timeDestr -= Time.deltaTime;
                if (timeDestr <= 0.0f)
                {
                    // Clamping to zero keeps the outer check false, so emission is turned off only
                    // once.
                    timeDestr = 0.0f;
                    GetComponent<ParticleSystem>().enableEmission = false;                     /////остановить дым из портала
                }
            }
        }

    }
}
