/*
 * Builds the match arena when the scene starts and then runs its ambient effects. Start calls
 * GenRandomLevel, which keeps one arena out of StadionChange, destroys the others, and picks the
 * ground texture and sky dome from AWE_trueGlobal.PlanetSelectedInSpace; it then removes objects
 * tagged PConly. Other scripts call the static Punch_Sound, which leaves a flag and a position for
 * Update to turn into a punch clip. FixedUpdate writes the score text for the current game mode
 * and plays a crowd clip on a repeating timer.
 */
using UnityEngine;

public class AWE_coreCalc : MonoBehaviour {

    public GameObject[] StadionChange = new GameObject[4]; //stadion retexturing
    public Texture[] PoleTex = new Texture[5]; //pole texture
    public GameObject SkyDom; //sky dom
    public GameObject SkyDomSpace; //space sky dome
    public Material SkyDomMat; 
    public GUIText pointsOut;
    public AudioClip[] Publica = new AudioClip[4];
    public AudioClip[] PunchSound = new AudioClip[4];
    public Material GrassChange;
    public Material TRONstyle;

    /// <summary>
    /// Static, so the countdown is shared by every instance of this component. The first crowd clip
    /// plays after about one second, and each later one every 20 seconds.
    /// </summary>
    static float publicActivationTimer = 1f;

    private static bool SoundP;
    private static Vector3 Where;

    Vector2 ofsAnimTron = new Vector2(0f, 0f);

    /// <summary>
    /// Only records the request; Update plays the sound. Several calls before the next Update
    /// collapse into one sound at the last position given.
    /// </summary>
    public static void Punch_Sound(Vector3 poos)
    {
        SoundP = true;
        Where = poos;
    }

    void GenRandomLevel()
    {

        //TEAM GAME

        int RandomMap = Random.Range(0, 3);

        //FOR PLANETS
        //0-землянка, 1-марсианка, 2 - юпитерианка, 3 - нептуна
        if (AWE_trueGlobal.PlanetSelectedInSpace == 1)
            RandomMap = 3;
        else if (AWE_trueGlobal.PlanetSelectedInSpace == 2)
            RandomMap = 4;
        else if (AWE_trueGlobal.PlanetSelectedInSpace == 3)
            RandomMap = 5;

        // Every arena except the chosen index is destroyed. Integer Random.Range excludes its
        // upper bound, so planet 0 picks 0 to 2, while planets 1, 2 and 3 force 3, 4 and 5.
        if (RandomMap != 0)
        {
            Destroy(StadionChange[0]);
        }

        if (RandomMap != 1)
        {
            Destroy(StadionChange[1]);
        }

        if (RandomMap != 2)
        {
            Destroy(StadionChange[2]);
        }

        if (RandomMap != 3)
        {
            Destroy(StadionChange[3]);
        }

        if (RandomMap != 4)
        {
            Destroy(StadionChange[4]);
        }

        if (RandomMap != 5)
        {
            Destroy(StadionChange[5]);
        }

        if (AWE_trueGlobal.PlanetSelectedInSpace == 0)
        {
            // Random.Range(0, 20) yields 0 to 19, and only 18 or 19 pass, so the alternate ground
            // texture has a 2 in 20 chance.
            if (Random.Range(0, 20) > 17)
            {
                GrassChange.mainTexture = PoleTex[1];
            }
            else
            {
                GrassChange.mainTexture = PoleTex[0];
            }
            Destroy(SkyDomSpace);

            // The camera's CameraAlign gets whichever dome survives, since the other one is
            // destroyed in the same branch.
            Camera.main.GetComponent<CameraAlign>().SkyDome = SkyDom;

            int skyQuarter = Random.Range(0, 4);

            // skyQuarter 0 to 3 gives a vertical offset of 0, 0.25, 0.5 or 0.75; for example 2
            // gives 0.5.
            SkyDomMat.mainTextureOffset = new Vector2(0, skyQuarter * 0.25f);

        }
        else if (AWE_trueGlobal.PlanetSelectedInSpace == 1)
        {
            GrassChange.mainTexture = PoleTex[2];

            Destroy(SkyDom);
            Destroy(SkyDomSpace.transform.GetChild(1).gameObject);

            Camera.main.GetComponent<CameraAlign>().SkyDome = SkyDomSpace;

            SkyDomMat.mainTextureOffset = new Vector2(0, 0);
        }
        else if (AWE_trueGlobal.PlanetSelectedInSpace == 2)
        {
            GrassChange.mainTexture = PoleTex[3];

            Destroy(SkyDom);

            // Destroy takes effect at the end of the frame, so GetChild(1) on the next line still
            // finds the original second child.
            Destroy(SkyDomSpace.transform.GetChild(0).gameObject);
            Destroy(SkyDomSpace.transform.GetChild(1).gameObject);

            Camera.main.GetComponent<CameraAlign>().SkyDome = SkyDomSpace;

            SkyDomMat.mainTextureOffset = new Vector2(0, 0);
        }
        else if (AWE_trueGlobal.PlanetSelectedInSpace == 3)
        {
            GrassChange.mainTexture = PoleTex[4];
            Destroy(SkyDom);

            Destroy(SkyDomSpace.transform.GetChild(0).gameObject);

            Camera.main.GetComponent<CameraAlign>().SkyDome = SkyDomSpace;

            SkyDomMat.mainTextureOffset = new Vector2(0, 0);
        }

        // Activates the one arena that was not destroyed above.
        StadionChange[RandomMap].SetActive(true);
    }

    void Start () {
        GenRandomLevel();

       

        GameObject[] OnlyPC = GameObject.FindGameObjectsWithTag("PConly");

        foreach (GameObject item in OnlyPC)
        {
            Destroy(item);
        }


    }

    void Update()
    {

        if (SoundP)
        {
            SoundP = false;

            // Random.Range(0, 4) returns 0 to 3, picking one of four punch clips.
            AudioSource.PlayClipAtPoint(PunchSound[Random.Range(0, 4)], Where);
        }

        if (AWE_trueGlobal.PlanetSelectedInSpace == 3)
        {
            // Scrolls at half a texture width per second and wraps past 1, so 0.99 plus 0.02
            // becomes 0.01.
            ofsAnimTron.x += 0.5f * Time.deltaTime;
            if (ofsAnimTron.x > 1f)
            {
                ofsAnimTron.x -= 1f;
            }

            TRONstyle.mainTextureOffset = ofsAnimTron;
        }
        
    }

    void FixedUpdate()
    {
       if (AWE_trueGlobal.GameModeType == 7) //Team King
        {
            // Mode 7 shows only team 1's points and mode 8 shows speedPl_count. Every other mode
            // shows both scores as "a:b", for example "3:1".
            pointsOut.text = "" + AWE_trueGlobal.team1_points;
        }
        else if (AWE_trueGlobal.GameModeType == 8)
        {
            pointsOut.text = "" + AWE_trueGlobal.speedPl_count;
        }
        else
        {
            pointsOut.text = "" + AWE_trueGlobal.team1_points + ":" + AWE_trueGlobal.team2_points;
        }

        publicActivationTimer -= Time.deltaTime;

        if (publicActivationTimer < 0f)
        {
            // Resetting the timer to 20 spaces crowd clips about 20 seconds apart.
            publicActivationTimer = 20f;

            AudioSource.PlayClipAtPoint(Publica[Random.Range(0, 4)], Vector3.zero, 0.46f);
        }
    }
}
