/*
 * In local multiplayer, each press of player one's QuickAbilY button switches both background
 * images between two heights.
 */
using UnityEngine;
using Enums = TeamUtility.IO;

using TeamUtility.IO;

public class FastChangeLine : MonoBehaviour {
	public AWE_guiProc_image bg1;
	public AWE_guiProc_image bg2;
	/// <summary>
	/// Starts false, so the first press picks the taller 0.093 height.
	/// </summary>
	bool tallBars;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (AWE_trueGlobal.LocalMP) {
			if(InputManager.GetButtonDown ("QuickAbilY",TeamUtility.IO.PlayerID.One)){
				if(tallBars){
					tallBars=false;
					bg1.PercentHeight=0.06f;
					bg2.PercentHeight=0.06f;
				}
				else{
					tallBars=true;
					bg1.PercentHeight=0.093f;
					bg2.PercentHeight=0.093f;
				}
			}
		}
	
	}
}
