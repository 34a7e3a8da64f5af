/*
 * Reworks the in-match interface for gamepad play when GamePadMode.ChangeUI is set at Awake;
 * otherwise the component disables itself and hides the on-screen keyboard and the two input
 * buttons. Awake calls ChangeMUItoGMM once. That call hides touch-only controls, moves ability and
 * timer widgets for local multiplayer, overwrites prompt text in the shared
 * AWE_trueGlobal.TranerSpeech array, and places the end-of-match buttons through
 * ReplaceButtonsOutLang. After that, LateUpdate polls global state every frame: it hides the main
 * game UI while paused, locks the pause controls when a second controller is missing, opens the
 * keyboard window from the name and net buttons, writes the winner once, and shows key hints at
 * tutorial map points. Private BL_oneTime flags act as latches, so these actions fire once per
 * press or once per match rather than every frame.
 */
using UnityEngine;

public class ChangeInGameUI : MonoBehaviour
{
	
	public A_AbilProc AAP;
	public A_AbilProc2 AAP2;
	public Tutorz_inGame TIG;
	public GameObject bgTimer;
	public GUITexture bgAbil;
	public Material MatFont;
	public AWE_guiProcText TXTRestart;
	public AWE_guiProcText TXTContinue;
	public AWE_guiProc_image BTNRestart;
	public AWE_guiProc_image BTNContinue;
	public GUITexture BGContinueRestart;
	public GUIText Awards;
	public GUIText Summed;
	public GUIText Bonus;
	public AWE_guiProcText TXTWinTeam;
	public GUITexture WinTeamFlag;
	
	public AWE_guiProc_image KeyLB;
	public AWE_guiProc_image KeyRB;
	public AWE_guiProc_image KeyLT;
	public AWE_guiProc_image KeyRT;
	public AWE_guiProc_button GMon;
	public AWE_guiProc_button GMoff;
	
	/// <summary>
	/// Static, so its value is shared by every instance. LateUpdate sets it true and BL_Name false
	/// when the net button opens the keyboard, and does the reverse for the name button, so at most
	/// one of the two is true after either press.
	/// </summary>
	public static bool BL_NetName = false;
	
	public GameObject MultiPlayerWindow;
	public GameObject MultiPlayerWindowBG;
	public GameObject KeyboardGO;
	
	public AWE_guiProc_button AWEGPB_InputBTName;
	public AWE_guiProc_button AWEGPB_InputBTNet;
	
	/// <summary>
	/// Indexed by AWE.LANG when a tied match is written, so it needs an entry for every language
	/// index in use.
	/// </summary>
	public string[] Draw;
	
	/// <summary>
	/// BL_oneTime1 lets the controller lock run once, and BL_oneTime2 records that the lock is in
	/// place so it can be undone once. BL_oneTime3 keeps the winner text from being appended on
	/// every frame.
	/// </summary>
	private bool BL_oneTime1=true;
	private bool BL_oneTime2;
	private bool BL_oneTime3=true;
	
	/// <summary>
	/// BL_oneTime4 and BL_oneTime5 are re-armed whenever their button reports no Action, so each
	/// press opens the keyboard only once.
	/// </summary>
	private bool BL_oneTime4 = true;
	private bool BL_oneTime5 = true;
	private bool BL_oneTime6 = true;
	
	public static bool BL_Name = false;
	
	/// <summary>
	/// Disabling this.enabled here stops FixedUpdate and LateUpdate for the whole session, so none
	/// of the per-frame gamepad logic runs without ChangeUI.
	/// </summary>
	void Awake()
	{
		if(GamePadMode.ChangeUI)
		{
			ChangeMUItoGMM();
		}
		else
		{
			this.enabled = false;
			KeyboardGO.SetActive(false);
			AWEGPB_InputBTName.SetVisible(false);
			AWEGPB_InputBTNet.SetVisible(false);
		}
	}

	void Start ()
	{
	}
	
	void FixedUpdate ()
	{
		// Once the win/lose window shows in modes 0 and 3, this hides the bgTimer that
		// ChangeMUItoGMM turned on for those same modes.
		if(AAP.WinLoseWin.isVisible)
		{
			if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3)
			{
				bgTimer.SetActive(false);
			}
		}
	}
	
	void LateUpdate ()
	{

		// Re-applied every frame, so the main UI follows AWE_trueGlobal.Pause. The second player's
		// UI is touched only in local multiplayer.
		if(AWE_trueGlobal.BeginMatch)
		{
			if(AWE_trueGlobal.Pause)
			{
				AAP.MainGameUI.gameObject.SetActive(false);
				if(AWE_trueGlobal.LocalMP)
				{
					AAP2.MainGameUI.gameObject.SetActive(false);
				}
			}
			else
			{
				AAP.MainGameUI.gameObject.SetActive(true);
				if(AWE_trueGlobal.LocalMP)
				{
					AAP2.MainGameUI.gameObject.SetActive(true);
				}
			}
		}
		
		if(AWE_trueGlobal.GamePadMode && AWE_trueGlobal.LocalMP)
		{
			if(ChangeControllers.NoTwoControllers)
			{
				// While the restart item is hidden, RemoteAction is forced true on every frame
				// that the second controller is missing.
				if(!AAP.Pause_Restart.GetComponent<AWE_gui>().Visible)
				{
					
					AAP.Pause_Pause.RemoteAction=true;
				}
				
				// Runs once per loss of a controller: it disables the pause and restart items,
				// leaving Pause_Menu as the only choice. Choosing that item drops local
				// multiplayer and switches to render mode 2.
				if(!AAP.Pause_Pause.RemoteAction && !AAP.Pause_Pause.Action && BL_oneTime1)
				{
					BL_oneTime1=false;
					BL_oneTime2=true;
					
					AAP.Pause_Pause.Enabled=false;
					AAP.Pause_Restart.Enabled=false;
					
				}
				
				if(AAP.Pause_Menu.Action)
				{
					AWE_trueGlobal.LocalMP = false;
					AWE.SetRenderMode(2);
				}
			}
			else
			{
				// When both controllers are present again, this restores the pause and restart
				// items once and re-arms BL_oneTime1 for the next loss.
				if(BL_oneTime2)
				{
					BL_oneTime1=true;
					BL_oneTime2=false;
					
					AAP.Pause_Pause.Enabled=true;
					AAP.Pause_Restart.Enabled=true;
				}
			}
		}
		
		if(AWEGPB_InputBTName.Action)
		{
			if(BL_oneTime4)
			{
				BL_oneTime4 = false;
				
				BL_Name =true;
				BL_NetName =false;
				
				MultiPlayerWindow.SetActive(false);
				MultiPlayerWindowBG.SetActive(false);
				// Prefills the keyboard field, for the current language only, with the text
				// already in the name field, so editing starts from the existing name.
				KeyboardGO.GetComponent<KeyBoardGPM>().AWEGPT_InputField.TextLANG[AWE.LANG] = KeyboardGO.GetComponent<KeyBoardGPM>().AWEGPTB_Name.text;
				KeyboardGO.GetComponent<AWE_window>().SetVisible(true);
			}
		}
		else
		{
			BL_oneTime4 = true;
		}
		
		if(AWEGPB_InputBTNet.Action)
		{
			if(BL_oneTime5)
			{
				BL_oneTime5 = false;
				
				BL_NetName =true;
				BL_Name =false;

				MultiPlayerWindow.SetActive(false);
				MultiPlayerWindowBG.SetActive(false);
				// The net field starts empty instead of being prefilled.
				KeyboardGO.GetComponent<KeyBoardGPM>().AWEGPT_InputField.TextLANG[AWE.LANG] = string.Empty;
				KeyboardGO.GetComponent<AWE_window>().SetVisible(true);
			}
		}
		else
		{
			BL_oneTime5 = true;
		}
		
		if(AWE_trueGlobal.LocalMP)
		{
			// Hidden every frame while local multiplayer is on, so nothing elsewhere can bring it
			// back.
			AAP.timer.SetActive(false);
			// WinLose == 1 with the latch makes this run once per match. Without the latch, the +=
			// below would append the country name again on every frame.
			if(AWE_trueGlobal.WinLose == 1 && BL_oneTime3)
			{
				BL_oneTime3=false;
				// With no country chosen team 2 plays as country 2, as A_AbilProc.SetTeamsVisual dresses it.
				int CountryTeam2 = AWE_trueGlobal.CountrySelectedTeam2 == -1 ? 2 : AWE_trueGlobal.CountrySelectedTeam2;
				
				if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3)
				{
					// For example, 3 points to 1 appends Countries[CountrySelectedTeam1] and shows
					// that team's flag. On a tie, the text is replaced with Draw and the flag
					// texture is left as it was.
					if(AWE_trueGlobal.team1_points > AWE_trueGlobal.team2_points)
					{
						TXTWinTeam.TextLANG[AWE.LANG] += AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam1];
						WinTeamFlag.texture = AAP.FLAGS[AWE_trueGlobal.CountrySelectedTeam1];
						
					}
					else if(AWE_trueGlobal.team1_points < AWE_trueGlobal.team2_points)
					{
						TXTWinTeam.TextLANG[AWE.LANG] += AWE_trueGlobal.Countries[CountryTeam2];
						WinTeamFlag.texture = AAP.FLAGS[CountryTeam2];
						
					}
					else
					{
						TXTWinTeam.TextLANG[AWE.LANG] = Draw[AWE.LANG];
					}
				}
				else if (AWE_trueGlobal.GameModeType == 1)
				{
					// Team 1 is written when both scores exactly equal their targets. Team 2 is
					// written when either score exceeds its target. Any other result writes
					// nothing.
					if(AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargPoints)
					{
						TXTWinTeam.TextLANG[AWE.LANG] += AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam1];
						WinTeamFlag.texture = AAP.FLAGS[AWE_trueGlobal.CountrySelectedTeam1];
						
					}
					else if(AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargPoints)
					{
						TXTWinTeam.TextLANG[AWE.LANG] += AWE_trueGlobal.Countries[CountryTeam2];
						WinTeamFlag.texture = AAP.FLAGS[CountryTeam2];
						
					}
				}
				else if (AWE_trueGlobal.GameModeType == 2)
				{
					// The winner must lead by exactly 5. For example, 7 to 2 names team 1 and 2 to
					// 7 names team 2, while a gap of 4 or 6 writes no name.
					if(AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points+5)
					{
						TXTWinTeam.TextLANG[AWE.LANG] += AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam1];
						WinTeamFlag.texture = AAP.FLAGS[AWE_trueGlobal.CountrySelectedTeam1];
						
					}
					else if(AWE_trueGlobal.team1_points+5 == AWE_trueGlobal.team2_points)
					{
						TXTWinTeam.TextLANG[AWE.LANG] += AWE_trueGlobal.Countries[CountryTeam2];
						WinTeamFlag.texture = AAP.FLAGS[CountryTeam2];
					}
					
				}
			}
		}
		
		if(A_MapPoints.PointSelected == 1)
		{
			// While the match runs with SlowMo below 0.375 and InstrumentSlot other than 2,
			// LangChange1 rewrites the prompt every frame. Otherwise the prompt and both bumper
			// hints are hidden.
			if(AWE_trueGlobal.BeginMatch && A_AbilProc.InstrumentSlot !=2 && AWE.SlowMo < 0.375f)
			{
				LangChange1();
				
				TIG.TapAnywhere.SetVisible(true);
				TIG.TapAnywhereBG.SetVisible(true);
			}
			else
			{
				TIG.TapAnywhere.SetVisible(false);
				TIG.TapAnywhereBG.SetVisible(false);
				
				KeyLB.SetVisible(false);
				KeyRB.SetVisible(false);
			}
		}
		
		if(A_MapPoints.PointSelected == 10)
		{
			// The trigger and GM hints simply follow the visibility of TIG.Trener.
			if(TIG.Trener.Visible)
			{
				KeyLT.SetVisible(true);
				KeyRT.SetVisible(true);
				GMoff.SetVisible(true);
				GMon.SetVisible(true);
			}
			else
			{
				KeyLT.SetVisible(false);
				KeyRT.SetVisible(false);
				GMoff.SetVisible(false);
				GMon.SetVisible(false);
			}
		}
	}
	
	/// <summary>
	/// Overwrites all six language strings of TapAnywhere and refreshes it. The runs of spaces in
	/// each string leave gaps where the KeyLB and KeyRB images are placed by the offsets below.
	/// </summary>
	void LangChange1()
	{
		TIG.TapAnywhere.TextLANG[0] = "          для смены умений";
		TIG.TapAnywhere.TextLANG[1] = "Press        to continue.\nPress       for return to mainmenu.";
		TIG.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.\nDrücken Sie       ,um zum Hauptmenü\nzurückzukehren.";
		TIG.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.\nAppuyez sur       pour revenir au menu.";
		TIG.TapAnywhere.TextLANG[4] = "Presione       para continuar.\nPresione      para regresar al menu.";
		TIG.TapAnywhere.TextLANG[5] = "Premere       per continuare.\nPremere       per tornare al menu.";
		TIG.TapAnywhere.Refreh_Text_Lang();
		
		KeyLB.GetComponent<AWE_gui>().SetVisible(true);
		KeyRB.GetComponent<AWE_gui>().SetVisible(true);
		
		// Language 0 puts both images on one line, with LB at -0.02 and RB at 0.1. Languages 1 to
		// 5 put LB at 0.1 and 0.228 and RB at -0.02 and 0.178, matching their two-line text. Any
		// other index keeps the previous placement.
		if(AWE.LANG == 0)
		{
			KeyLB.alignVertical = -1;
			KeyLB.alignHorizontal = -0.02f;
			KeyLB.YPercentOffset = 0.205f;
			
			KeyRB.alignVertical = -1;
			KeyRB.alignHorizontal = 0.1f;
			KeyRB.YPercentOffset = 0.205f;
		}
		else if(AWE.LANG == 1)
		{
			KeyLB.alignVertical = -1;
			KeyLB.alignHorizontal = 0.1f;
			KeyLB.YPercentOffset = 0.228f;
			
			KeyRB.alignVertical = -1;
			KeyRB.alignHorizontal = -0.02f;
			KeyRB.YPercentOffset = 0.178f;
		}
		else if(AWE.LANG == 2)
		{
			KeyLB.alignVertical = -1;
			KeyLB.alignHorizontal = 0.1f;
			KeyLB.YPercentOffset = 0.228f;
			
			KeyRB.alignVertical = -1;
			KeyRB.alignHorizontal = -0.02f;
			KeyRB.YPercentOffset = 0.178f;
		}
		else if(AWE.LANG == 3)
		{
			KeyLB.alignVertical = -1;
			KeyLB.alignHorizontal = 0.1f;
			KeyLB.YPercentOffset = 0.228f;
			
			KeyRB.alignVertical = -1;
			KeyRB.alignHorizontal = -0.02f;
			KeyRB.YPercentOffset = 0.178f;
		}
		else if(AWE.LANG == 4)
		{
			KeyLB.alignVertical = -1;
			KeyLB.alignHorizontal = 0.1f;
			KeyLB.YPercentOffset = 0.228f;
			
			KeyRB.alignVertical = -1;
			KeyRB.alignHorizontal = -0.02f;
			KeyRB.YPercentOffset = 0.178f;
		}
		else if(AWE.LANG == 5)
		{
			KeyLB.alignVertical = -1;
			KeyLB.alignHorizontal = 0.1f;
			KeyLB.YPercentOffset = 0.228f;
			
			KeyRB.alignVertical = -1;
			KeyRB.alignHorizontal = -0.02f;
			KeyRB.YPercentOffset = 0.178f;
		}
	}
	
	/// <summary>
	/// Places the restart and continue controller images for each language so they sit over the
	/// gaps in the text. Only languages 2 and 3 also replace that text.
	/// </summary>
	void ReplaceButtonsOutLang()
	{
		if(AWE.LANG==0)
		{
			BTNRestart.alignHorizontal = -0.48f;
			BTNRestart.alignVertical = 0;
			BTNRestart.YPercentOffset = -0.18f;
			
			BTNContinue.alignHorizontal = -0.48f;
			BTNContinue.alignVertical = 0;
			BTNContinue.YPercentOffset = -0.135f;
		}
		else if(AWE.LANG==1)
		{
			BTNRestart.alignHorizontal = -0.15f;
			BTNRestart.alignVertical = 0;
			BTNRestart.YPercentOffset = -0.225f;
			
			BTNContinue.alignHorizontal = -0.24f;
			BTNContinue.alignVertical = 0;
			BTNContinue.YPercentOffset = -0.153f;
		}
		else if(AWE.LANG==2)
		{
			BTNRestart.alignHorizontal = -0.185f;
			BTNRestart.alignVertical = 0;
			BTNRestart.YPercentOffset = -0.205f;
			
			BTNContinue.alignHorizontal = -0.115f;
			BTNContinue.alignVertical = 0;
			BTNContinue.YPercentOffset = -0.135f;
			
			TXTRestart.TextLANG[AWE.LANG] = "Drücken Sie       , um die Übereinstimmung\nneu zu starten.";
			TXTContinue.TextLANG[AWE.LANG] = "Drücken Sie        , um zum Hauptmenü\nzurückzukehren.";
		}
		else if(AWE.LANG==3)
		{
			BTNRestart.alignHorizontal = -0.305f;
			BTNRestart.alignVertical = 0;
			BTNRestart.YPercentOffset = -0.22f;
			
			BTNContinue.alignHorizontal = -0.31f;
			BTNContinue.alignVertical = 0;
			BTNContinue.YPercentOffset = -0.155f;
			
			// Only the restart string changes for language 3; the continue text keeps its existing
			// value.
			TXTRestart.TextLANG[AWE.LANG] = "Appuyez sur        pour redémarrer\nla correspondance.";
		}
		else if(AWE.LANG==4)
		{
			BTNRestart.alignHorizontal = -0.05f;
			BTNRestart.alignVertical = 0;
			BTNRestart.YPercentOffset = -0.207f;
			
			BTNContinue.alignHorizontal = -0.125f;
			BTNContinue.alignVertical = 0;
			BTNContinue.YPercentOffset = -0.155f;
		}
		else if(AWE.LANG==5)
		{
			BTNRestart.alignHorizontal = -0.155f;
			BTNRestart.alignVertical = 0;
			BTNRestart.YPercentOffset = -0.225f;
			
			BTNContinue.alignHorizontal = -0.153f;
			BTNContinue.alignVertical = 0;
			BTNContinue.YPercentOffset = -0.153f;
		}
	}
	
	/// <summary>
	/// Called once from Awake. A zero PercentWidth or FontPercentWidth is how touch-only controls
	/// are hidden here, instead of deactivating them.
	/// </summary>
	void ChangeMUItoGMM()
	{
		//убираем кнопку камеры MOBILE UI
		AAP.CameraButton.PercentWidth =0;
		
		if(AWE_trueGlobal.LocalMP)
		{
			//двигаем умения MOBILE UI
			for(int i = 0;i<AWE_trueGlobal.SLOTS;i++)
			{
				// The positions step per slot. For slot 2, the button is at -0.95 + 0.4 = -0.55,
				// the label at -0.425 + 0.18 = -0.245, and the quick image at -0.871 + 0.366 =
				// -0.505. All three arrays need at least SLOTS entries.
				AAP.AbilButtons[i].alignHorizontal=-0.95f+i*0.200f;
				AAP.AbilLabel[i].XPercentOffset=-0.425f+i*0.09f;
				AAP.AbilQuickImages[i].alignHorizontal=-0.871f+i*0.183f;
			}
			
			if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3)
			{
				bgTimer.SetActive(true);
			}
			//двигаем таймер
			AAP.TimerLabel.GetComponent<GUIText>().material=MatFont;
			// Restyles the timer with MatFont and centres it horizontally at alignVertical 0.75,
			// with its offsets cleared.
			AAP.TimerLabel.FontPercentHeight=0.12f;
			AAP.TimerLabel.FontPercentWidth=0.14f;
			AAP.TimerLabel.alignVertical=0.75f;
			AAP.TimerLabel.alignHorizontal=0;
			AAP.TimerLabel.XPercentOffset=0f;
			AAP.TimerLabel.YPercentOffset=0f;
			
			//убираем кнопки камер 
			AAP.GuardModeButton.PercentWidth	=0;
			AAP2.GuardModeButton.PercentWidth	=0;
			
			//убираем  фон
			AAP.WinLoseBG1.GetComponent<GUITexture>().enabled=false;
			AAP.WinLoseBG2.GetComponent<GUITexture>().enabled=false;
			AAP.WinLoseBG3.GetComponent<GUITexture>().enabled=false;
			
			Awards.enabled=false;
			Bonus.enabled=false;
			Summed.enabled=false;
			
			AAP.target1.GetComponent<GUITexture>().enabled=false;
			AAP.target2.GetComponent<GUITexture>().enabled=false;
			
			AAP.targetsub1.GetComponent<GUIText>().enabled=false;
			AAP.targetsub2.GetComponent<GUIText>().enabled=false;
			
			TXTWinTeam.GetComponent<GUIText>().enabled=true;
			WinTeamFlag.enabled=true;
			bgAbil.enabled=true;
			
			
		}
		
		//меняем текст подсказки1 
		AWE_trueGlobal.TranerSpeech[1] = "Используйте аналог\n для перемещения.";
		// Indices step by 70 per language: 1, 71, 141, 211, 281 and 351 hold the same tip for
		// languages 0 to 5. So the index is tip + 70 × language, and tips 2 and 14 follow the same
		// pattern.
		AWE_trueGlobal.TranerSpeech[71] = "Use analog\nfor move.";
		AWE_trueGlobal.TranerSpeech[141] = "Use analog\nfor move.";
		AWE_trueGlobal.TranerSpeech[211] = "Use analog\nfor move.";
		AWE_trueGlobal.TranerSpeech[281] = "Use analog\nfor move.";
		AWE_trueGlobal.TranerSpeech[351] = "Use analog\nfor move.";
		//меняем текст подсказки2
		AWE_trueGlobal.TranerSpeech[2] = "Нажми на кнопку А под вратарем,\n чтобы поставить мину.";
		AWE_trueGlobal.TranerSpeech[72] = "Press A\nunder the goalkeeper\nto set a mine.";
		AWE_trueGlobal.TranerSpeech[142] = "Press A\nunder the goalkeeper\nto set a mine.";
		AWE_trueGlobal.TranerSpeech[212] = "Appuyez sur A\nsous le gardien pour\nplacer une mine.";
		AWE_trueGlobal.TranerSpeech[282] = "Pulsa en A\nbajo el portero para\nfijar una mina.";
		AWE_trueGlobal.TranerSpeech[352] = "Premi sul A\ni piedi del portiere\nper piazzare una mina.";
		//меняем текст подсказки3	
		AWE_trueGlobal.TranerSpeech[14] = "Используй  тактику    \nВ обороне игроки бегают\nбыстрее на своей половине\nполя. Смена тактики:          ";
		AWE_trueGlobal.TranerSpeech[84] = "In defense, players run\nfaster on their side\nof the field.\nChange tactics:        ";
		AWE_trueGlobal.TranerSpeech[154] = "In der Verteidigung laufen\nSpieler schneller auf ihrer\nSeite des Feldes.\nChange tactics:         ";
		AWE_trueGlobal.TranerSpeech[224] = "En défense, les joueurs\ncourent plus vite de\nleur coté du terrain.\nChange tactics:         ";
		AWE_trueGlobal.TranerSpeech[294] = "En defensa, los jugadores corren\nmás rápido en su lado\ndel campo.\nChange tactics:         ";
		AWE_trueGlobal.TranerSpeech[364] = "In difesa, i giocatori corrono\npiù velocemente sul\nloro lato del campo.\nChange tactics:         ";
		
		//меняем текст OK
		TIG.TapAnywhere.TextLANG[0]="Нажми любую кнопку,\nчтобы продолжить";
		// Refreh_Text_Lang is needed to apply the new strings. LangChange1 later overwrites these
		// strings at map point 1.
		TIG.TapAnywhere.TextLANG[1]="Press any button,\nto continue";
		TIG.TapAnywhere.TextLANG[2]="Press any button,\nto continue";
		TIG.TapAnywhere.TextLANG[3]="Press any button,\nto continue";
		TIG.TapAnywhere.TextLANG[4]="Press any button,\nto continue";
		TIG.TapAnywhere.TextLANG[5]="Press any button,\nto continue";
		TIG.TapAnywhere.Refreh_Text_Lang();	  
		
		//скрываем кнопки окончания игры
		AAP.VideoBonusBtn.PercentWidth=0;
		AAP.VideoBonusIcon.PercentWidth=0;
		AAP.VideoBonusTxt.FontPercentWidth=0;
		
		AAP.Win_restart.PercentWidth=0;
		AAP.Win_next.PercentWidth=0;
		
		// Reads AWE.LANG only at this moment, so a language change afterwards does not move the
		// buttons again.
		ReplaceButtonsOutLang();
		
		//MUItoGUI
		TXTRestart.GetComponent<GUIText>().enabled=true;
		TXTContinue.GetComponent<GUIText>().enabled=true;
		BTNRestart.GetComponent<GUITexture>().enabled=true;
		BTNContinue.GetComponent<GUITexture>().enabled=true;
		
		// The keyboard window stays active but hidden, so LateUpdate can show it from the name and
		// net buttons.
		KeyboardGO.GetComponent<AWE_window>().SetVisible(false);
	}
}
