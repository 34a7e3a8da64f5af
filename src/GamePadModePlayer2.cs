/*
 * Moves a second gamepad highlight over the AWE buttons for player two in local multiplayer. Each
 * frame Update reads player two's switch axes, refills IndexesOfButtonTempX with candidate slots
 * through FillIndexes, and on a fresh stick push looks for the nearest button in that direction.
 * ChangeOriolSelect then copies that button's layout onto tempRect and places the NL glow. Submit
 * presses the chosen button through its remote flags. FixedUpdate calls WaitonStart every twelfth
 * step, Update pulses the glow's alpha, and FixedUpdate, Update and LateUpdate each set
 * AbilsWindow2.submitButton from player two's Submit press.
 */
using System;
using UnityEngine;
using TeamUtility.IO;

public partial class GamePadModePlayer2 : MonoBehaviour {
	
	/// <summary>
	/// Half-width of the band around the highlight's row or column in which a button counts as
	/// lying in the pushed direction; a search doubles it while nothing is found and restores it
	/// afterwards.
	/// </summary>
	public float interval = 0.1f;

	private bool GMenu=true;
	private ushort[] IndexesOfButton=new ushort[100];
	private ushort[] IndexesOfButtonEnd=new ushort[100];
	/// <summary>
	/// Holds indexes into AWE.UI_btn_list; the searches and ChangeOriolSelect work with slots of
	/// this array, not with list indexes.
	/// </summary>
	private ushort[] IndexesOfButtonTempX=new ushort[100];
	private ushort[] IndexesOfButtonTempY=new ushort[100];
	private bool BL_DownAxis=true;
	private bool BL_submit=false;
	private bool BL_CutIndexes=false;
	/// <summary>
	/// Last slot chosen by ChangeOriolSelect or submitted; 99 is the same no-result marker the
	/// searches use.
	/// </summary>
	private ushort tempIndex2=99;
	private ushort tempIndex3=999;
	private bool BL_Exit=false;
	private bool BL_Options=false;
	private bool BL_NewMulti=false;
	private bool BL_DownAxisTemp=true;
	
	public AWE_guiProc_image tempRect;
	

	public GameObject NL;
	public GameObject NL2;
	public Color ColorOfOriol=Color.red;
	/// <summary>
	/// Working copy of ColorOfOriol whose alpha, held in COOfloat, the pulse in Update raises and
	/// lowers.
	/// </summary>
	private Color COOtemp;
	public Texture SquareGlow;
	public Texture CycleGlow;
	public Texture LangGlow;
	public Texture AbilGlow;
	public Texture BigGlow;
	public bool MnMenu=false;
	public A_MainMenuProc AMMP;
	public AWE_guiProc_button AWEGPB_NewMulti;
	public AWE_guiProc_image AWEGPI_GamePad;
	public bool SCMenu=false;
	public AWE_guiProc_button AWEGPB_AdditionalMenu;
	public AbilsPanel AP;
	public A_menu_map AMM;
	public bool inGame=false;
	public Tutorz tutorial;
	public int CountOfButton;
	public int CountOfButtonX;
	public int CountOfButtonY;
	public int CountOfButtonTemp;
	public int CountOfButtonEnd;
	public GUIText cons;
	private bool BL_OneSwitch1 = true;
	private bool BL_OneSwitch2 = true;
	private bool BL_OneSwitch3 = true;
	private bool BL_OneSwitch4 = true;

	private bool BL_Tutorial=false;
	private int PStemp;
	private ushort tempIndex;
	private float COOfloat;
	/// <summary>
	/// Counts FixedUpdate steps. A submit sets it to 7, so WaitonStart then runs on the sixth step
	/// instead of the twelfth.
	/// </summary>
	private int frm=0;
	/// <summary>
	/// Drives the glow pulse. Example: frames 25 to 36 give remainders 1 to 12 of 24 and lower
	/// alpha by 0.06 each, frames 37 to 47 raise it, and any frame divisible by 20, such as 40,
	/// resets the color.
	/// </summary>
	private int frm2=0;

	private float HS;
	private float VS;
		
	private float Xtemp1;
	private float Ytemp1;
	private float Xtemp2;	
	private float Ytemp2;

	void Awake(){
		// Outside local multiplayer the highlight and this object are deactivated, so none of
		// player two's input is read.
		if (!AWE_trueGlobal.LocalMP) {
			tempRect.gameObject.SetActive(false);
			this.gameObject.SetActive(false);
		}
	}

	void Start () {
	}

	void FixedUpdate(){
		if (frm == 12) {
				WaitonStart ();
				frm = 0;
		}
		frm++;
		if (InputManager.GetButtonDown ("Submit", PlayerID.Two)) {
						AbilsWindow2.submitButton = true;
				}

	}

	void Update()
	{
		if (frm2 > 19) {
						if (frm2 % 20 != 0) {
								if (frm2 % 24 <= 12) {
										COOfloat -= 0.06f;
										COOtemp.a = COOfloat;
										NL.GetComponent<GUITexture> ().color = COOtemp;
								}
								if (frm2 % 24 > 12) {
										COOfloat += 0.06f;
										COOtemp.a = COOfloat;
										NL.GetComponent<GUITexture> ().color = COOtemp;
								}
				
				
						} else {
								COOtemp = ColorOfOriol;
								COOfloat = ColorOfOriol.a;
						}
				}
		frm2++;
				
		// The second axis is read only when the first reads exactly 0, so either mapping can move
		// the highlight.
		HS = InputManager.GetAxis ("HorizontalSwitch", PlayerID.Two);
		if (HS == 0)
			HS = InputManager.GetAxis ("HorizontalSwitch2", PlayerID.Two);
				
		VS = InputManager.GetAxis ("VerticalSwitch", PlayerID.Two);
		if (VS == 0)
			VS = InputManager.GetAxis ("VerticalSwitch2", PlayerID.Two);
		// Refreshed every frame before any search, so the candidates follow whichever buttons
		// FillIndexes currently reports.
		CountOfButtonTemp = FillIndexes (IndexesOfButtonTempX, true);
				
		// Here the stick slides the AWEGPI_GamePad image in steps of 0.7, one step per push.
		// Example: from 0, a left push gives -0.7 and turns it red, and further left pushes are
		// blocked; two right pushes give about 0 and then 0.7, which turns it blue.
		if (ChangeMainUI.BL_ChooseYourDestiny) {
										if (HS < -0.5f && AWEGPI_GamePad.alignHorizontal > -0.6f && BL_OneSwitch4) {
										BL_OneSwitch4 = false;
												AWEGPI_GamePad.alignHorizontal -= 0.7f;
												if (AWEGPI_GamePad.alignHorizontal < -0.6f) {
													AWEGPI_GamePad.GetComponent<AWE_gui> ().OriginalColor = Color.red;
												}
										}
										if (HS > 0.5f && AWEGPI_GamePad.alignHorizontal < 0.6f && BL_OneSwitch4) {
										BL_OneSwitch4 = false;
												AWEGPI_GamePad.alignHorizontal += 0.7f;
												if (AWEGPI_GamePad.alignHorizontal > 0.6f) {
														AWEGPI_GamePad.GetComponent<AWE_gui> ().OriginalColor = Color.blue;
												}
										}
					// The stick must return inside ±0.5 before another step is allowed.
					if(HS > -0.5f && HS < 0.5f) BL_OneSwitch4=true;
				}else 
				if (AWE_trueGlobal.LocalMP && BL_DownAxis) {
			if (HS < -0.5f) {
				if (tempRect.gameObject.transform.position.x >= 0) {

					// 99 marks that no button has been found yet.
					tempIndex=99;

					bool BL_Searching=true;
					float interval2=interval;
					// Up to eight passes; each pass that finds nothing doubles interval, and
					// passes stop once a button is found or interval reaches 1. Example: 0.1
					// searches at 0.1, 0.2, 0.4 and 0.8, then becomes 1.6 and the rest are
					// skipped.
					for(int i=2;i<10;i++){
						if(interval<1 && BL_Searching){
						
								// With one candidate or none, slot 0 is taken without checking
								// direction whenever the count is nonzero.
								if(CountOfButtonTemp>1){
										bool MoreFirstTemp=true;							
										for (int j=0; j<CountOfButtonTemp; j++) {
											// A button at exactly the highlight's position is the
											// current selection and is skipped.
											if(AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
												continue;
											float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y;
											float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x;
											// Left search: a candidate must lie left of the
											// highlight and within ±interval vertically; among
											// such buttons the one with the largest x, the nearest
											// on the left, is kept.
											if(tempRect.gameObject.transform.position.x>touchX)
												if(tempRect.gameObject.transform.position.y-interval<=touchY)
														if(tempRect.gameObject.transform.position.y+interval>=touchY)																														
																if(MoreFirstTemp){
																	tempIndex=Convert.ToByte(j);
																	MoreFirstTemp=false;
																}else{
																	if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.x < touchX)
																		tempIndex=Convert.ToByte(j);
																}
									}
								}else{
								if(CountOfButtonTemp!=0)
										tempIndex=0;
										}
						if(tempIndex!=99)
							BL_Searching=false;
						else
							interval=interval*2;
						}
					}
					Debug.Log(tempIndex);
				
					if(tempIndex!=99){
						ChangeOriolSelect(tempIndex);
					}
					// Clearing BL_DownAxis stops a held stick from repeating the move, and
					// interval goes back to its value before the search.
					BL_DownAxis=false;
					interval=interval2;
				}
			}
			
			if (HS > 0.5f) {
				if (tempRect.gameObject.transform.position.x <= 1) {	
					tempIndex=99;
					bool BL_Searching=true;
					float interval2=interval;
					for(int i=2;i<10;i++){
						if(interval<1 && BL_Searching){
						
								if(CountOfButtonTemp>1){
										bool MoreFirstTemp=true;							
										for (int j=0; j<CountOfButtonTemp; j++) {
											if(AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
												continue;
											float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y;
											float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x;
											// Right search: the candidate must lie to the right
											// within the vertical band, and the one with the
											// smallest x wins.
											if(tempRect.gameObject.transform.position.x<touchX)
												if(tempRect.gameObject.transform.position.y-interval<=touchY)
														if(tempRect.gameObject.transform.position.y+interval>=touchY)																														
																if(MoreFirstTemp){
																	tempIndex=Convert.ToByte(j);
																	MoreFirstTemp=false;
																}else{
																	if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.x > touchX)
																		tempIndex=Convert.ToByte(j);
																}
									}
								}else{
								if(CountOfButtonTemp!=0)
										tempIndex=0;
										}
						if(tempIndex!=99)
							BL_Searching=false;
						else
							interval=interval*2;
						}
					}
					Debug.Log(tempIndex);
					if(tempIndex!=99){
						ChangeOriolSelect(tempIndex);
					}
					BL_DownAxis=false;
					interval=interval2;
				}
			}
			
			if (VS < -0.5f) {
				if (tempRect.gameObject.transform.position.y >= 0) {
					tempIndex=99;
					bool BL_Searching=true;
					float interval2=interval;
					for(int i=2;i<10;i++){
						if(interval<1 && BL_Searching){
						
								if(CountOfButtonTemp>1){
										bool MoreFirstTemp=true;							
										for (int j=0; j<CountOfButtonTemp; j++) {
											if(AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
												continue;
											float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y;
											float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x;
											// Down search: the candidate must have a smaller y
											// within ±interval horizontally, and the largest y
											// wins.
											if(tempRect.gameObject.transform.position.y>touchY)
												if(tempRect.gameObject.transform.position.x-interval<=touchX)
														if(tempRect.gameObject.transform.position.x+interval>=touchX)																														
																if(MoreFirstTemp){
																	tempIndex=Convert.ToByte(j);
																	MoreFirstTemp=false;
																}else{
																	if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.y < touchY)
																		tempIndex=Convert.ToByte(j);
																}
									}
								}else{
								if(CountOfButtonTemp!=0)
										tempIndex=0;
										}
						if(tempIndex!=99)
							BL_Searching=false;
						else
							interval=interval*2;
						}
					}
					Debug.Log(tempIndex);
					if(tempIndex!=99){
						ChangeOriolSelect(tempIndex);
					}
					BL_DownAxis=false;
					interval=interval2;
				}
			}
			
			if (VS > 0.5f) {
				if (tempRect.gameObject.transform.position.y <= 1) {
					BL_DownAxis=false;
					tempIndex=99;
					bool BL_Searching=true;
					float interval2=interval;
					for(int i=2;i<10;i++){
						if(interval<1 && BL_Searching){
						
								if(CountOfButtonTemp>1){
										bool MoreFirstTemp=true;							
										for (int j=0; j<CountOfButtonTemp; j++) {
											if(AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
												continue;
											float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.y;
											float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[j]].gameObject.transform.position.x;
											// Up search: the candidate must have a larger y within
											// the horizontal band, and the smallest y wins.
											if(tempRect.gameObject.transform.position.y<touchY)
												if(tempRect.gameObject.transform.position.x-interval<=touchX)
													if(tempRect.gameObject.transform.position.x+interval>=touchX)																														
														if(MoreFirstTemp){
															tempIndex=Convert.ToByte(j);
															MoreFirstTemp=false;
														}else{
															if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.y > touchY)
																tempIndex=Convert.ToByte(j);
														}
									}
								}else{
								if(CountOfButtonTemp!=0)
										tempIndex=0;
										}
						if(tempIndex!=99)
							BL_Searching=false;
						else{
							interval=interval*2;
							}
						}
					}
					if(tempIndex!=99){
						ChangeOriolSelect(tempIndex);
					}
					BL_DownAxis=false;
					interval=interval2;
				}
			}
		}
				
		// Submit presses the selected button through its remote flags, then collapses the
		// highlight width. A search that found nothing leaves the last button picked selected,
		// which ChangeOriolSelect keeps in tempIndex2.
		if (tempIndex == 99)
			tempIndex = tempIndex2;
		// A slot holding 999 counts as no button, so Submit then does nothing here.
		if (InputManager.GetButtonDown("Submit",PlayerID.Two) && IndexesOfButtonTempX[tempIndex] != 999) {
			BL_submit = true;
			// Set true on a Submit press here and also in FixedUpdate and LateUpdate, so it reads
			// true on that frame whichever of them runs.
			AbilsWindow2.submitButton=true;
			AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].GetComponent<AWE_guiProc_button>().RemoteDowned = true;
			AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].GetComponent<AWE_guiProc_button>().RemoteAction = true;
			
			Debug.Log("Player2:"+AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.name.ToLower());
				
				
			
			// Zero width hides the highlight until ChangeOriolSelect copies a button's width
			// again; frm=7 brings the next WaitonStart forward.
			tempRect.PercentWidth=0;
			frm=7;
			tempIndex2=tempIndex;

		} else {
						AbilsWindow2.submitButton = false;
				}
		// Cleared every frame and set again only when both axes are inside ±0.5, so each search
		// needs the stick released first.
		BL_DownAxis = false;
		if (HS > -0.5f && HS < 0.5f && VS > -0.5f && VS < 0.5f)
			BL_DownAxis = true;
	}
		
	/// <summary>
	/// Runs after every Update, so the flag at the end of the frame follows only whether Submit
	/// went down this frame.
	/// </summary>
	void LateUpdate(){
		if (InputManager.GetButtonDown("Submit",PlayerID.Two)) 
			AbilsWindow2.submitButton=true;
		else
			AbilsWindow2.submitButton=false;
	}
	
	/// <summary>
	/// Copies the chosen button's layout onto the highlight rect and keeps its slot in tempIndex2.
	/// The glow is placed just in front of the button, with z lowered by 0.0001.
	/// </summary>
	void ChangeOriolSelect(int x){
		tempIndex2=(ushort)x;
		tempRect.alignHorizontal=AWE.UI_btn_list[IndexesOfButtonTempX[x]].alignHorizontal;
		tempRect.alignVertical=AWE.UI_btn_list[IndexesOfButtonTempX[x]].alignVertical;
		tempRect.YPercentOffset=AWE.UI_btn_list[IndexesOfButtonTempX[x]].YPercentOffset;
		tempRect.PercentHeight=AWE.UI_btn_list[IndexesOfButtonTempX[x]].PercentHeight;
		tempRect.PercentWidth=AWE.UI_btn_list[IndexesOfButtonTempX[x]].PercentWidth;
		NL.transform.localPosition=new Vector3(0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z-0.0001f);
		// Default glow scale; the SCMenu branches below may replace the texture, scale and depth.
		NL.transform.localScale=new Vector3(1.1f,1.1f,1);
		// Only in SCMenu is the texture chosen, by substrings of the lowercased button name. The
		// first matching test wins: a "buy" button under ui_window_restabils takes the BigGlow
		// branch with z 12, other "buy" buttons the later one scaled 1.07 by 1.15.
		if (SCMenu) {
			if(AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("lang") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("col")){
				NL.GetComponent<GUITexture> ().texture = LangGlow;
				NL.transform.localScale=new Vector3(1.3f,1.3f,1);
				
			}

			else if (AWE.UI_btn_list [IndexesOfButtonTempX [x]].gameObject.name.ToLower().Contains("abilunlock")) {
				NL.GetComponent<GUITexture> ().texture = AbilGlow;
				// A fixed depth of -0.45 is used here instead of one derived from the button.
				NL.transform.localPosition=new Vector3(0,0,-0.45f);
				NL.transform.localScale=new Vector3(1.05f,1f,1);
			}else if(AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("select_instrument")){
				NL.GetComponent<GUITexture> ().texture = AbilGlow;
				NL.transform.localScale=new Vector3(0.85f,1.15f,1);
				// Depth is the button's z plus 1, not the default minus 0.0001.
				NL.transform.localPosition=new Vector3(0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z+1f);
			}else if(AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("tournament")){
				NL.GetComponent<GUITexture> ().texture = AbilGlow;
				NL.transform.localScale=new Vector3(0.85f,1f,1);
				NL.transform.localPosition=new Vector3(0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z+1f);
			}else 
				
				if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("clear_choose")
						   || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("random")
				           || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_achives")
				           || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_gardercall")
				           || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_storecall")) {
				NL.GetComponent<GUITexture> ().texture = CycleGlow;
				NL.transform.localScale=new Vector3(1.1f,1.1f,1);
			}else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("garderob")){
				NL.GetComponent<GUITexture> ().texture = CycleGlow;
				NL.transform.localScale=new Vector3(0.9f,0.9f,1);	
			}else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("abilsclose") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("cose") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("close")
				|| AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("zzz_buyconfirm")
				|| (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("buy") && AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.parent.name.ToLower()=="ui_window_restabils")){
				// BigGlow for close and confirm style buttons sits at a fixed z of 12, flattened
				// to 0.85 in height.
				NL.GetComponent<GUITexture> ().texture = BigGlow;
				NL.transform.localPosition=new Vector3(0,0,12f);
				NL.transform.localScale=new Vector3(1.1f,0.85f,1);
			}else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("buy")){
				NL.GetComponent<GUITexture> ().texture = BigGlow;
				NL.transform.localScale=new Vector3(1.07f,1.15f,1);
			}else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ach_")){
				// SquareGlow keeps the 1.1 scale and the depth set before the name tests.
				NL.GetComponent<GUITexture> ().texture = SquareGlow;
			}
		}
	}	
}
