/*
 * Lets the player pick one of four match modes as a radio group stored in
 * AWE_trueGlobal.GameModeType. Start uses MapMenuMode to show or hide the window and bind
 * children, and Update turns presses into a new GameModeType, then rechecks the buttons.
 */
using UnityEngine;
using Facebook.Unity;
public class SelectMatchMode : MonoBehaviour {
	AWE_window	win;
	bool		SteamSelected = false;
	AWE_guiProc_button[]	btn;
	AWE_guiProcText[]		lab;
	// Use this for initialization
	void Start () {
		if( AWE_trueGlobal.MapMenuMode == 2 && !GamePadMode.ChangeUI )
			AWE_trueGlobal.GameModeType = 0;
		btn = new AWE_guiProc_button[4];
		lab = new AWE_guiProcText[4];
		win = this.gameObject.GetComponent<AWE_window> ();
		if( AWE_trueGlobal.MapMenuMode == 0 ){
			win.SetVisible( false );
			// Deactivating also stops Update, which would otherwise index the unfilled btn array.
			this.gameObject.SetActive( false ); 
		}
		else
		if( AWE_trueGlobal.MapMenuMode == 1 ){
			win.SetVisible( true );
		}
		else
		if( AWE_trueGlobal.MapMenuMode == 2 ){
			win.SetVisible( true );
		}

		if( AWE_trueGlobal.MapMenuMode == 2 ){
			for( int i = 0; i < 4; i++ ){
				btn[i] = this.gameObject.transform.GetChild( i   ).GetComponent<AWE_guiProc_button>();
				// Children 0-3 must be the buttons and children 4-7 their labels.
				lab[i] = this.gameObject.transform.GetChild( i+4 ).GetComponent<AWE_guiProcText>();
				btn[i].SetCheced( i == AWE_trueGlobal.GameModeType );
			}
		}
		if( AWE_trueGlobal.MapMenuMode == 1 ){//SELECT MATCH
			for( int i = 0; i < 4; i++ ){
				btn[i] = this.gameObject.transform.GetChild( i   ).GetComponent<AWE_guiProc_button>();
				btn[i].SetCheced( i == AWE_trueGlobal.GameModeType );
			}
		}
	}
	
	void Update () {
		if( AWE.RenderMode != AWE.NewRenderMode )
			win.SetVisible( false );

		if( AWE_trueGlobal.MapMenuMode == 2 ){
			// Reapplied every frame in mode 2, keeping button 1 and its label hidden.
			btn[1].SetVisible( false );
			lab[1].SetVisible( false );
		}

		if( btn[0].Action || btn[1].Action 
		  || btn[2].Action || btn[3].Action ){
			if( btn[0].Action ){
				AWE_trueGlobal.GameModeType = 0;
				btn[0].Action = false;
			}
			if( btn[1].Action ){
				AWE_trueGlobal.GameModeType = 1;
				btn[1].Action = false;
			}
			if( btn[2].Action ){
				AWE_trueGlobal.GameModeType = 2;
				btn[2].Action = false;
			}
			if( btn[3].Action ){
				// If several fire in one frame, the highest wins: 1 and 3 leave GameModeType at 3.
				AWE_trueGlobal.GameModeType = 3;
				btn[3].Action = false;
			}


			for( int i = 0; i < 4; i++ )
				btn[i].SetCheced( i == AWE_trueGlobal.GameModeType );
		}
	
	}
}
