/*
 * Drives the level map. When MapMenuMode is 0, Awake sets up sixty markers named A_Levelpoint0 to
 * A_Levelpoint59 from their LevelsGRID states, selects the last playable one and its planet, and
 * stores that marker in targObj. In any other mode it sets up every MapPoint-tagged marker hidden
 * and destroys itself. Each Update first applies a pending UpdatePoints request. It then hides
 * every marker while any listed window or the background GUI is visible. Otherwise it shows
 * markers above y 0.1, tints them, highlights targObj, and eases the selected planet's rotation
 * toward angles taken from targObj's local position.
 */
using UnityEngine;

public class A_MapPoints : MonoBehaviour {

    public AWE_window STORE_WIN;
    public AWE_window GARDER_WIN;
    public AWE_window ACHIVE_WIN;
    public AWE_window ABIL_WIN;
    public AWE_window CONFIRM_WIN;
    public AWE_window MONTEZ_WIN;
    public AWE_window MONTEZ_WIN_FREEMIUM;
    public AWE_window NotAllAbilsUsedWin;
    public AWE_gui AWEGPI_BG;
    /// <summary>
    /// Grey at half alpha; every marker that is visible in a frame gets this as its base colour
    /// before the target is highlighted.
    /// </summary>
    static Color DesCol = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    /// <summary>
    /// The RAD fields hold the smoothed angles in radians; the degree fields are recomputed from
    /// them every frame. XRotPlanetRAD starts at -π/2, which matches -90 degrees, so the +90 offset
    /// in Update begins with zero X tilt.
    /// </summary>
    float RotPlanet = 0;
    float RotPlanetRAD = 0;
    float XRotPlanet = -90;
    float XRotPlanetRAD = -1.570796f;
    /// <summary>
    /// Indexed by AWE_trueGlobal.PlanetSelectedInSpace, which Awake sets to a value from 0 to 3.
    /// </summary>
    public GameObject[] Planets = new GameObject[4];

    public static int PointSelected = 0;
    public static GameObject targObj = null;
    /// <summary>
    /// -1 means no request is pending; any other value is a marker index that Update handles once
    /// and then resets.
    /// </summary>
    public static int UpdatePoints = -1;
    /// <summary>
    /// Indexed directly by the LevelsGRID value, so each grid value must be less than this array's
    /// length.
    /// </summary>
    public Texture[] states = new Texture[10];

    void Awake() {
        if(AWE_trueGlobal.MapMenuMode == 0) {
            for(int i = 0; i < 60; i++) {
                GameObject A_LPoint = GameObject.Find("A_Levelpoint" + i.ToString());
                // Grid values 0 and 5 are not selectable. The loop runs upward, so the last
                // selectable index wins. For example, if levels 0 to 33 are playable,
                // PointSelected becomes 33 and the planet becomes 1 (30–39 → 1, 40–49 → 2, 50 and
                // above → 3).
                if(AWE_trueGlobal.LevelsGRID[i] != 0 && AWE_trueGlobal.LevelsGRID[i] != 5) {
                    PointSelected = i;
                    AWE_trueGlobal.PlanetSelectedInSpace = 0;
                    if(i >= 30) AWE_trueGlobal.PlanetSelectedInSpace = 1;
                    if(i >= 40) AWE_trueGlobal.PlanetSelectedInSpace = 2;
                    if(i >= 50) AWE_trueGlobal.PlanetSelectedInSpace = 3;
                }
                A_LPoint.transform.GetChild(1).gameObject.SetActive(false);
                A_LPoint.transform.GetChild(0).GetComponent<GUITexture>().texture = states[AWE_trueGlobal.LevelsGRID[i]];
                A_LPoint.transform.GetChild(0).GetComponent<AWE_guiProc_button>().Enabled = ((AWE_trueGlobal.LevelsGRID[i] != 0)&&(AWE_trueGlobal.LevelsGRID[i] != 5));
                // In this mode the buttons update themselves every frame; the other branch turns
                // this off.
                A_LPoint.transform.GetChild(0).GetComponent<AWE_guiProc_button>().SelfUpdateEveryFrame = true;
                A_LPoint.transform.GetChild(0).GetComponent<AWE_guiProc_button>().AttachedToObject = A_LPoint;
                A_LPoint.transform.GetChild(0).GetComponent<AWE_gui>().SetVisible(false);
            }
            // If no level is selectable, PointSelected keeps its previous static value (0 on first
            // load), so that marker becomes the target.
            targObj = GameObject.Find("A_Levelpoint" + PointSelected.ToString());
        } else {
            foreach(GameObject glob in GameObject.FindGameObjectsWithTag("MapPoint")) {
                glob.transform.GetChild(0).GetComponent<AWE_gui>().SetVisible(false);
                glob.transform.GetChild(0).GetComponent<AWE_guiProc_button>().SelfUpdateEveryFrame = false;
                glob.transform.GetChild(0).GetComponent<AWE_guiProc_button>().AttachedToObject = glob;
                glob.transform.GetChild(1).gameObject.SetActive(false);
            }

            // Destroying the object ends this component, so Update never runs outside map mode 0.
            Destroy(gameObject);
        }
    }

    void Update() {
        // A pending request gives that marker the states[1] texture and makes it the rotation
        // target.
        if(UpdatePoints != -1) {
            GameObject A_LPoint = GameObject.Find("A_Levelpoint" + UpdatePoints.ToString());
            A_LPoint.transform.GetChild(0).GetComponent<GUITexture>().texture = states[1];
            targObj = A_LPoint;
            UpdatePoints = -1;
        }
        // While any overlay is up, the planet rotation below is skipped, so the planet holds still
        // until the overlay closes.
        if(MONTEZ_WIN_FREEMIUM.isVisible || MONTEZ_WIN.isVisible || STORE_WIN.isVisible || ACHIVE_WIN.isVisible || ABIL_WIN.isVisible || CONFIRM_WIN.isVisible || GARDER_WIN.isVisible || NotAllAbilsUsedWin.isVisible || AWEGPI_BG.Visible) {
            foreach(GameObject point in GameObject.FindGameObjectsWithTag("MapPoint")) {
                point.transform.GetChild(0).GetComponent<AWE_gui>().SetVisible(false);
            }
        }else {
            GameObject A_LPoint = GameObject.Find("A_Levelpoint" + PointSelected.ToString());
            A_LPoint.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.r = A_LPoint.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.b = 0.5f;
            bool visib = false;
            for(int i = 0; i < 60; i++) {
                GameObject point = GameObject.Find("A_Levelpoint" + i.ToString());
                // A marker counts as visible only at world height 0.1 or above, so markers that
                // turn below that height with the planet are hidden.
                visib = (point.transform.position.y >= 0.1f);
                point.transform.GetChild(0).GetComponent<AWE_guiProc_button>().SetVisible(visib);
                if(visib) {
                    point.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor = DesCol;
                }
            }
            // The target yaw is the angle of targObj's local X/Y position around the origin.
            float ang = AWE.GetAngle2D(0, 0, targObj.transform.localPosition.x, targObj.transform.localPosition.y);
            // This runs after the DesCol loop; any earlier, the target's tint would be overwritten
            // by the grey.
            targObj.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.r = 0.3f;
            targObj.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.g = 0.5f;
            targObj.transform.GetChild(0).GetComponent<AWE_gui>().OriginalColor.b = 0.8f;
            AWE.AngularFlow_RAD(ref RotPlanetRAD, ang, 1, 2);
            // The pitch angle comes from the target's radial distance in X/Y against its local z.
            float f2D = AWE.FindDistance2D(new Vector2(targObj.transform.localPosition.x, targObj.transform.localPosition.y), new Vector2(0, 0));
            float ang1 = AWE.GetAngle2D(0, 0, f2D, targObj.transform.localPosition.z);
            AWE.AngularFlow_RAD(ref XRotPlanetRAD, ang1, 1, 2);

            // Converts radians to degrees for Quaternion.Euler.
            RotPlanet = RotPlanetRAD / AWE.PI * 180;
            XRotPlanet = XRotPlanetRAD / AWE.PI * 180;
            Planets[AWE_trueGlobal.PlanetSelectedInSpace].transform.rotation = Quaternion.Euler(XRotPlanet + 90, 0, RotPlanet + 180);
        }
    }
}
