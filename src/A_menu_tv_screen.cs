/*
 * Animates the screen's texture offset while A_MainMenuProc.PlayChosemode is set, alternating
 * random bursts of scrolling static with steady frames; otherwise it shows static every frame. The
 * timers are static, so all instances share one schedule.
 */
using UnityEngine;

public class A_menu_tv_screen : MonoBehaviour {
	static float NoiseTimer = 0;
	static float NoisePeriods;
	static int TVision;

    void Start()
    {
    }


    void Update()
    {
        if ( A_MainMenuProc.PlayChosemode)
        {
            NoiseTimer-=Time.deltaTime;
            if (NoiseTimer < 0.0f)
            {
                NoiseTimer = Random.Range(0.5f, 1.5f);
                NoisePeriods = Random.Range(0.1f, 0.3f);
                // Integer Range excludes the upper bound, giving 0, 1 or 2.
                TVision = Random.Range(0, 3);
                if (TVision == 3)
                    TVision = 0;
            }
            if (NoisePeriods > 0.0f)
            {
                NoisePeriods -= Time.deltaTime;
                GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0f, Random.Range(0.0f, 1.0f));
            }
            else
            {
                // Each row is 0.21 apart, so TVision 2 gives 0.275 + 0.42 = 0.695; the tiny jitter
                // makes the picture shimmer.
                GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.5f + Random.Range(-0.001f, 0.001f), 0.275f + TVision * 0.21f + Random.Range(-0.0005f, 0.0005f));
            }
        }
        else
        {
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0f, Random.Range(0.0f, 1.0f));
        }
    }
}
