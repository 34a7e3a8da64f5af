/*
 * Shows one of eight win-condition texts chosen by the global game mode and keeps its numbers
 * current for 4.5 seconds. Start picks and fills the text; Update counts the timer down and, once
 * it has run out, waits for the first child to be inactive before destroying the object. The timer
 * value 0 alone tells Update which of these two phases it is in.
 */
using UnityEngine;

/// <summary>
/// Banner that shows the level's win condition for 4.5 seconds, then hides its window, image and
/// second child, and then removes itself.
/// </summary>
public class Uslowie : MonoBehaviour {
/// <summary>
/// Seconds left to show the text; 0 means the display time is over or never began.
/// </summary>
private float TimeToHide = 0f;
/// <summary>
/// Eight text slots: game modes 1, 2, 4, 5, 6, 7 and 8 map to slots 1 to 7, and any other mode,
/// such as 3, to slot 0.
/// </summary>
public AWE_guiProcText[] Uslo = new AWE_guiProcText[8];
// Use this for initialization
	void Start () {
		// In map menu mode 2 the banner is removed at once, so Update never runs.
		if (AWE_trueGlobal.MapMenuMode==2)
		{
		DestroyImmediate(gameObject);
		}else{
		TimeToHide = 4.5f;
		Uslo[0].SetVisible (false);
		Uslo[1].SetVisible (false);
		Uslo[2].SetVisible (false);
		Uslo[3].SetVisible (false);
		Uslo[4].SetVisible (false);
		Uslo[5].SetVisible (false);
		Uslo[6].SetVisible (false);
		Uslo[7].SetVisible (false);
		// Mode 1 shows the localized text plus the two team target scores, e.g. 3 and 5 give a
		// second line "3:5"; modes 6 to 8 replace the "@" placeholder with their target number.
		if (AWE_trueGlobal.GameModeType==1) {Uslo[1].SetVisible (true); Uslo[1].GetComponent<GUIText>().text = Uslo[1].TextLANG[AWE.LANG]+'\n'+AWE_trueGlobal.team1_TargPoints.ToString()+":"+AWE_trueGlobal.team2_TargPoints.ToString();}
		else if (AWE_trueGlobal.GameModeType==2) {Uslo[2].SetVisible (true);}
		else if (AWE_trueGlobal.GameModeType==4) {Uslo[3].SetVisible (true);}
		else if (AWE_trueGlobal.GameModeType==5) {Uslo[4].SetVisible (true);}
		else if (AWE_trueGlobal.GameModeType==6) {Uslo[5].SetVisible (true); Uslo[5].GetComponent<GUIText>().text = Uslo[5].GetComponent<GUIText>().text.Replace("@", AWE_trueGlobal.lose_diff.ToString());}
		else if (AWE_trueGlobal.GameModeType==7) {Uslo[6].SetVisible (true); Uslo[6].GetComponent<GUIText>().text = Uslo[6].GetComponent<GUIText>().text.Replace("@", AWE_trueGlobal.fireball_need.ToString());}
		else if (AWE_trueGlobal.GameModeType==8) {Uslo[7].SetVisible (true); Uslo[7].GetComponent<GUIText>().text = Uslo[7].GetComponent<GUIText>().text.Replace("@", AWE_trueGlobal.speedPl_need.ToString());} else {Uslo[0].SetVisible (true);}
		}
	}
	
	// Update is called once per frame
	void Update () {
        if (TimeToHide != 0f) {
			TimeToHide -= Time.deltaTime;
			// The mode 1 score line is rebuilt every frame; for modes 6 to 8 the "@" check means a
			// replacement happens only while a placeholder remains.
			if (AWE_trueGlobal.GameModeType==1) {Uslo[1].GetComponent<GUIText>().text = Uslo[1].TextLANG[AWE.LANG]+'\n'+AWE_trueGlobal.team1_TargPoints.ToString()+":"+AWE_trueGlobal.team2_TargPoints.ToString();}
			else if (AWE_trueGlobal.GameModeType==6) {if (Uslo[5].GetComponent<GUIText>().text.IndexOf('@')!=-1) {Uslo[5].GetComponent<GUIText>().text = Uslo[5].GetComponent<GUIText>().text.Replace("@", AWE_trueGlobal.lose_diff.ToString());}}
			else if (AWE_trueGlobal.GameModeType==7) {if (Uslo[6].GetComponent<GUIText>().text.IndexOf('@')!=-1) {Uslo[6].GetComponent<GUIText>().text = Uslo[6].GetComponent<GUIText>().text.Replace("@", AWE_trueGlobal.fireball_need.ToString());}}
			else if (AWE_trueGlobal.GameModeType==8) {if (Uslo[7].GetComponent<GUIText>().text.IndexOf('@')!=-1) {Uslo[7].GetComponent<GUIText>().text = Uslo[7].GetComponent<GUIText>().text.Replace("@", AWE_trueGlobal.speedPl_need.ToString());}}


            // Resetting to exactly 0 sends every later frame to the removal branch below.
            if (TimeToHide <= 0) {
				TimeToHide = 0;
				transform.GetComponent<AWE_window>().SetVisible(false);
				transform.GetChild (0).GetComponent<AWE_guiProc_image>().SetVisible(false);
				transform.GetChild (1).gameObject.SetActive(false);
			}
		} else {
			// Destruction waits until the first child is no longer active in the hierarchy.
			if (!transform.GetChild(0).gameObject.activeInHierarchy) {
				DestroyImmediate(gameObject);
			}
		}
	}
}
