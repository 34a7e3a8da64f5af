using UnityEngine;
using System.Collections;

public class AbilsPanel2 : MonoBehaviour {

	public static bool LockedAbilClick = false;
	
	public AWE_guiProc_button ClearAbils;
	public AWE_guiProc_button RandomAbils;
	
	public AWE_window ClosedSlotMessage;
	public AWE_guiProcText ClosedSlotlabel;
	public AWE_guiProc_button ClosedSlotClose;
	private int LockedSlotInfo = -1;
	
	public AWE_window AbilsListlink;
	private AbilsWindow2 AbilsListWinlink;

	public AWE_guiProc_button[] AbilBtn;
	public AWE_guiProc_button[] AbilBtnBack;
	public AWE_guiProcText[] AbilCount;

	public Texture [] ABIL;
	public Texture BorderAbil;
	public Texture DecreaseAbil;
	
	public GUITexture AbilsBar_CUR;
	public GUITexture AbilsBar_LIM;
	public A_menu_map AMM; //Linka
	public AWE_window Store;
			
	static public AbilsPanel2 myself=null;
	
	/// <summary>
	/// Clears all slots, then puts back the saved layout from RestoreAbils and RestoreAbilsCount by
	/// spending points again. Each restored slot goes through AddStack in the same way as a manual
	/// pick, so its stack icons are rebuilt. Slots whose saved type is emptySlotTexture or higher
	/// are skipped.
	/// </summary>
	public void RestoreAbils	()
	{
		CallClear();
		
		// Points are handed out round-robin, one per picked slot per pass, until each slot is back
		// to its restored count or none are left; twenty passes over seven slots bound the loop.
		for(int i=0; i<20; i++)
		{
			for(int t=0; t<AWE_trueGlobal.SLOTS; t++)
			{
				// A slot takes a point only if its saved type is a real ability (below
				// emptySlotTexture), a point is left and its count is still below the saved count.
				// Once a slot reaches its saved count it is skipped on later passes.
				if(AWE_trueGlobal.RestoreAbils[t]<AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.CurrentAbilPoints2>0 && AWE_trueGlobal.SelectedAbilsCount27[t]<AWE_trueGlobal.RestoreAbilsCount[t])
				{
					AWE_trueGlobal.CurrentAbilPoints2--;
					
					AWE_trueGlobal.SelectedAbilsType27[t]	= AWE_trueGlobal.RestoreAbils[t];
					float abilCount = AWE_trueGlobal.abilsCountPick[AWE_trueGlobal.RestoreAbils[t]];
					// Each grade level in GradesCur[1] adds 10% to the per-pick amount. For
					// example, a base of 10 with GradesCur[1]=2 gives 10+10*0.1*2=12.
					abilCount = abilCount + abilCount*0.1f * AWE_trueGlobal.GradesCur[1];
					AWE_trueGlobal.SelectedAbilsCount27[t]	+= Mathf.RoundToInt(abilCount);
					
					AddStack(t,AWE_trueGlobal.SelectedAbilsType27[t]);
					
					if(AWE_trueGlobal.CurrentAbilPoints2==0)
					{ break;}
				}
			}
			
			if(AWE_trueGlobal.CurrentAbilPoints2==0)
			{ break;}
		}
		
		UpdateAbilsTexturesAndCount();
	}


	/// <summary>
	/// Hides every visible stack icon and points its target back at AbilsListButtons[4]. It then
	/// refills the point pool to OpenedAbilPoints+GradesCur[3] and calls StartFillAbilsButton,
	/// which resets every slot's type and count. If the ability list is open, it is refreshed and
	/// its selection is cleared.
	/// </summary>
	public void CallClear	()
	{
		for(int i=0; i<12; i++)
		{
			if(AbilsListWinlink.StackGUI[i].Visible)
			{
				AbilsListWinlink.Stack[i].SetVisible(false);
				AbilsListWinlink.StackTarget[i] = AbilsListWinlink.AbilsListButtons[4];			
			}

		}
		
		AWE_trueGlobal.CurrentAbilPoints2 = AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3];
		
		StartFillAbilsButton();
		UpdateAbilsTexturesAndCount();
		if(AbilsListlink.isVisible)
		{
			AbilsListlink.GetComponent<AbilsWindow2>().RefreshAbilsTexturesAndLabels();
			AbilsWindow2.ClickOnAbilIndex = -1;
			AbilsWindow2.LockedSelected = -1;
		}
	}
	
	/// <summary>
	/// Shows one stack icon for a pick just added to a slot, using the first hidden icon of the 12.
	/// If all 12 are visible, nothing is shown. Callers must add the slot's count before calling,
	/// because the icon's number is based on it.
	/// </summary>
	public void AddStack	(int slot, int type)
	{
		float abilCount = AWE_trueGlobal.abilsCountPick[type];
		abilCount = abilCount + abilCount*0.1f * AWE_trueGlobal.GradesCur[1];
		
		for(int i=0; i<12; i++)
		{
			if(!AbilsListWinlink.StackGUI[i].Visible)
			{			
				// StackPidjom is the slot's count divided by the per-pick amount, which is the
				// number of this pick in the slot. With an amount of 12 and a count of 24, it is
				// 2. Update uses the highest number to choose which icon to remove.
				AbilsListWinlink.StackPidjom[i] = 
				AWE_trueGlobal.SelectedAbilsCount27[slot] / Mathf.RoundToInt(abilCount);
				
				
				AbilsListWinlink.Stack[i].alignHorizontal = AbilBtn[slot].alignHorizontal;
				AbilsListWinlink.Stack[i].YPercentOffset = 0.03f;
				AbilsListWinlink.Stack[i].alignVertical = -1;
				
				AbilsListWinlink.Stack[i].GetComponent<GUITexture>().texture = ABIL[type];
								
				AbilsListWinlink.Stack[i].SetVisible(true);
				AbilsListWinlink.StackTarget[i] = AbilBtn[slot];
				// The icon starts with alpha 0.
				AbilsListWinlink.Stack[i].GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f,0);
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Clears the layout, then gives random, distinct abilities to empty slots from left to right.
	/// It then spends all points round-robin over the filled slots, using the same loop as
	/// CallUseRestand.
	/// </summary>
	public void CallRand	()
	{
		CallClear();
		
		// restPoints limits the assignment pass: each outer iteration uses up one, whether it
		// succeeds or not. So with 3 points at most 3 slots get a type, and often fewer if a draw
		// fails or repeats.
		int restPoints = AWE_trueGlobal.CurrentAbilPoints2;
		bool used = false;
		
		int slotIndex = 0;
		for(int i=0; i<AWE_trueGlobal.SLOTS; i++)
		{
			if(restPoints>0)
			{
				restPoints--;
				
				if(AWE_trueGlobal.SelectedAbilsType27[slotIndex]==AWE_trueGlobal.emptySlotTexture)
				{
					int rndFind = -1;
					
					// Tries up to 30 draws. Random.Range with int arguments excludes its upper
					// bound, so draws fall in 0..emptySlotTexture-1. A draw is taken when
					// ProfileOpenedAbilities marks it opened.
					for(int d=0;d<30;d++)
					{
						int rnd = Random.Range(0,AWE_trueGlobal.emptySlotTexture);
						
						// When PointSelected is 0, every draw is 0. Only ability 0 can then be
						// chosen, and the duplicate check below stops it from filling more than
						// one slot.
						if(A_MapPoints.PointSelected==0)
							rnd = 0; //статус квес только первый опыт в абилке может быть
						
						if(rnd==AWE_trueGlobal.emptySlotTexture)
							rnd = 0;
						
						if(AWE_trueGlobal.ProfileOpenedAbilities[rnd] || (used && rnd<8))
						{
							rndFind = rnd;
							break;
						}
					}
					
					if(rndFind!=-1)
					{
						bool testAdd = false;
						// If the drawn ability is already in a slot, slotIndex does not move, so
						// the next iteration tries the same slot again.
						for(int d=0;d<AWE_trueGlobal.SLOTS;d++)
						{
							if(AWE_trueGlobal.SelectedAbilsType27[d]==rndFind)
							{
								testAdd = true;
								break;
							}
						}
						
						if(!testAdd)
						{
							AWE_trueGlobal.SelectedAbilsType27[slotIndex] = rndFind;
							slotIndex++;
						}
					}
				}
				else
					slotIndex++;
	
				if(slotIndex>=AWE_trueGlobal.SLOTS)
					break;
			}
		}
		
		
		for(int i=0; i<20; i++)
		{
			for(int t=0; t<AWE_trueGlobal.SLOTS; t++)
			{
				if(AWE_trueGlobal.SelectedAbilsType27[t]<AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.CurrentAbilPoints2>0)
				{
					AWE_trueGlobal.CurrentAbilPoints2--;
					
					float abilCount = AWE_trueGlobal.abilsCountPick[AWE_trueGlobal.SelectedAbilsType27[t]];
					abilCount = abilCount + abilCount*0.1f * AWE_trueGlobal.GradesCur[1];
		
					AWE_trueGlobal.SelectedAbilsCount27[t]+=Mathf.RoundToInt(abilCount);
					
					AddStack(t,AWE_trueGlobal.SelectedAbilsType27[t]);
				
					if(AWE_trueGlobal.CurrentAbilPoints2==0)
					{ break;}
				}
			}
			
			if(AWE_trueGlobal.CurrentAbilPoints2==0)
			{ break;}
		}
		
		UpdateAbilsTexturesAndCount();
	}
	
	//Декремент
	public void CallUseRestand	()
	{
		for(int i=0; i<20; i++)
		{
			for(int t=0; t<AWE_trueGlobal.SLOTS; t++)
			{
				if(AWE_trueGlobal.SelectedAbilsType27[t]<AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.CurrentAbilPoints2>0)
				{
					AWE_trueGlobal.CurrentAbilPoints2--;
					
					float abilCount = AWE_trueGlobal.abilsCountPick[AWE_trueGlobal.SelectedAbilsType27[t]];
					abilCount = abilCount + abilCount*0.1f * AWE_trueGlobal.GradesCur[1];
		
					AWE_trueGlobal.SelectedAbilsCount27[t]+=Mathf.RoundToInt(abilCount);
					
					AddStack(t,AWE_trueGlobal.SelectedAbilsType27[t]);
				
					if(AWE_trueGlobal.CurrentAbilPoints2==0)
					{ break;}
				}
			}
			
			if(AWE_trueGlobal.CurrentAbilPoints2==0)
			{ break;}
		}
		
		UpdateAbilsTexturesAndCount();
	}
	
	
	/// <summary>
	/// Rebuilds every slot's state from the opened-slot count and GradesCur[0], and sets all counts
	/// to 0. Slots below SlotsOpened become empty and the rest become lockSlotTexture. After that,
	/// the grade checks override slots 2–6 in Freemium and slots 5–6 otherwise, whatever
	/// SlotsOpened says.
	/// </summary>
	public void StartFillAbilsButton	()
	{
		for(int i=0; i<12; i++)
		{
			if(AbilsListWinlink.StackGUI[i].Visible)
			{
				AbilsListWinlink.Stack[i].SetVisible(false);
				AbilsListWinlink.StackTarget[i] = AbilsListWinlink.AbilsListButtons[4];			
			}
		}
		
		bool used = false;
		int useSlotForMMCore = 1;
		
		for(int i=0; i<AWE_trueGlobal.SLOTS; i++)
		{
			if(i<AWE_trueGlobal.SlotsOpened || (used && i<useSlotForMMCore))
				AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
			else
				AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture;
			
			
			if(AWE.Freemium)
			{
				if(i==2)
				{
					if(AWE_trueGlobal.GradesCur[0] >= 1)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
				if(i==3)
				{
					if(AWE_trueGlobal.GradesCur[0] >= 2)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
				if(i==4)
				{
					if(AWE_trueGlobal.GradesCur[0] >= 3)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
				if(i==5)
				{
					if(AWE_trueGlobal.GradesCur[0] >= 4)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
				if(i==6)
				{
					// Slot 6 needs GradesCur[0] to be exactly 5 here, and exactly 2 in the
					// non-Freemium branch. Any other value, including a higher one, locks it with
					// lockSlotTexture2.
					if(AWE_trueGlobal.GradesCur[0] == 5)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
				// The first grade-locked slot after an open one becomes 1000, the store entry
				// point. Its i-1 index is safe because slot 0 is always open: SlotsOpened is at
				// least 1 (LOAD turns a saved 0 into 1).
				if(AWE_trueGlobal.SelectedAbilsType27[i] > AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.SelectedAbilsType27[i-1]<=AWE_trueGlobal.emptySlotTexture)
					AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture3;
			}
			else
			{
				if(i==5)
				{
					if(AWE_trueGlobal.GradesCur[0] >= 1)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
				if(i==6)
				{
					if(AWE_trueGlobal.GradesCur[0] == 2)
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.emptySlotTexture;
					else
						AWE_trueGlobal.SelectedAbilsType27[i]=AWE_trueGlobal.lockSlotTexture2;
				}
			}
			
			AWE_trueGlobal.SelectedAbilsCount27[i] = 0;
		}
		
		UpdateAbilsTexturesAndCount();
	}
	
	
	/// <summary>
	/// Syncs each slot's button, back button and count label with its type. The count and back
	/// button show only for real abilities (below emptySlotTexture). Both ability and empty slots
	/// use ABIL[24] as the button texture.
	/// </summary>
	public void UpdateAbilsTexturesAndCount	()
	{
		for(int i=0; i<AWE_trueGlobal.SLOTS; i++)
		{
			
			// In Freemium, slots 2–4 take their base colour from slot 5's button.
			if(AWE.Freemium && i>=2 && i<=4)
				AbilBtn[i].GetComponent<AWE_gui>().OriginalColor = AbilBtn[5].GetComponent<AWE_gui>().OriginalColor;
			
			
			// Types above lockSlotTexture hide the button. The lockSlotTexture3 branch below shows
			// it again.
			AbilBtn[i].SetVisible (!(AWE_trueGlobal.SelectedAbilsType27[i]>AWE_trueGlobal.lockSlotTexture));
			
			if(AWE_trueGlobal.SelectedAbilsType27[i]<=AWE_trueGlobal.emptySlotTexture)
				AbilBtn[i].GetComponent<GUITexture>().texture = ABIL[24];
			else if (AWE_trueGlobal.SelectedAbilsType27[i]==AWE_trueGlobal.lockSlotTexture)
				AbilBtn[i].GetComponent<GUITexture>().texture = ABIL[25];
			else if(AWE_trueGlobal.SelectedAbilsType27[i]==AWE_trueGlobal.lockSlotTexture3)
			{
				AbilBtn[i].SetVisible(true);
				AbilBtn[i].GetComponent<GUITexture>().texture = ABIL[25];
			}
			
			AbilBtnBack[i].SetVisible(!(AWE_trueGlobal.SelectedAbilsType27[i]>=AWE_trueGlobal.emptySlotTexture));			
			AbilCount[i].SetVisible(!(AWE_trueGlobal.SelectedAbilsType27[i]>=AWE_trueGlobal.emptySlotTexture));
			
			// While the ability list is open, the back button shows DecreaseAbil and is hidden if
			// it is disabled. Otherwise it shows BorderAbil.
			if(AbilsListlink.isVisible)
			{
				AbilBtnBack[i].GetComponent<GUITexture>().texture = DecreaseAbil;
				if(!AbilBtnBack[i].Enabled)
					AbilBtnBack[i].SetVisible(false);				
			}
			else
				AbilBtnBack[i].GetComponent<GUITexture>().texture = BorderAbil;
		}
		FREEMIUM_QUICKMATCH_LOCKER.TexReset = true;
	}
	
	/// <summary>
	/// Caches the AbilsWindow2 that every other method uses. Start runs after this, so
	/// StartFillAbilsButton there can use the cache.
	/// </summary>
	void Awake()
	{
		myself = this;
		AbilsListWinlink = AbilsListlink.GetComponent<AbilsWindow2>();	
	}
	
	void Start()
	{
		StartFillAbilsButton();
	}	
	
	/// <summary>
	/// Each frame, it first sends back-button clicks on to their slot buttons. It then handles at
	/// most one slot click, with behaviour that depends on whether the ability list is open. After
	/// that it updates the closed-slot message and the Clear and Random buttons, then refreshes the
	/// count labels and progress bars.
	/// </summary>
	void Update()
	{		
		for (int i=0; i<AWE_trueGlobal.SLOTS; i++)
		{
			if (AbilBtnBack[i].Action)
			{
				AbilBtn[i].RemoteAction = true;
				AbilBtnBack[i].Action = false;
			}
		}
		
		
		if(AbilsListlink.isVisible)
		{
			for(int i=0; i<AWE_trueGlobal.SLOTS; i++)
			{
				if(AbilBtn[i].Action)
				{
					int type = AWE_trueGlobal.SelectedAbilsType27[i];
					Debug.Log(type);
					if(type<AWE_trueGlobal.emptySlotTexture)
					{
						float abilCount = AWE_trueGlobal.abilsCountPick[type];
						abilCount = abilCount + abilCount*0.1f * AWE_trueGlobal.GradesCur[1];
						
						// Removing a pick gives back one point and takes off one rounded per-pick
						// amount. A count of 0 ignores the click.
						if(AWE_trueGlobal.SelectedAbilsCount27[i]>0)
						{
							AWE_trueGlobal.SelectedAbilsCount27[i] -= Mathf.RoundToInt(abilCount);
							AWE_trueGlobal.CurrentAbilPoints2++;
							
							// Finds the highest pick number among visible icons aimed at this
							// slot. Only one icon with that number is hidden and sent back toward
							// the ability's list button.
							float findPidjom = -1;
							for(int t=0; t<12; t++)
							{
								if(AbilsListWinlink.StackGUI[t].Visible && AbilsListWinlink.StackTarget[t]==AbilBtn[i])
								{
									if(findPidjom<AbilsListWinlink.StackPidjom[t])
										findPidjom=AbilsListWinlink.StackPidjom[t];
								}
							}
							
							for(int t=0; t<12; t++)
							{
								if(AbilsListWinlink.StackGUI[t].Visible && AbilsListWinlink.StackTarget[t]==AbilBtn[i] && findPidjom==AbilsListWinlink.StackPidjom[t])
								{
									AbilsListWinlink.Stack[t].SetVisible(false);
									AbilsListWinlink.StackTarget[t] = AbilsListWinlink.AbilsListButtons[type];
									break;
								}
							}						
							
							// The slot goes back to empty only when its count lands exactly on 0.
							if(AWE_trueGlobal.SelectedAbilsCount27[i]==0)
								AWE_trueGlobal.SelectedAbilsType27[i] = AWE_trueGlobal.emptySlotTexture;
							

							
							//refresh back
							AbilsListlink.GetComponent<AbilsWindow2>().RefreshAbilsTexturesAndLabels();
							UpdateAbilsTexturesAndCount();
						}
					}
					else if(type==AWE_trueGlobal.lockSlotTexture3)
					{
						AbilsListlink.SetVisible(false);
						if(!Store.isVisible)
						{
							LockedAbilClick = true;
							Store.GetComponent<Store_Window>().CallStore();
						}
					}
					else if(type!=AWE_trueGlobal.emptySlotTexture && type!=AWE_trueGlobal.lockSlotTexture3)
					{
						AbilsListWinlink.NoAbils.SetVisible(false);
						ClosedSlotMessage.SetVisible(true);
						LockedSlotInfo = i;
					}
					
					break;
				}
			}
		}
		else
		{
			for(int i=0; i<AWE_trueGlobal.SLOTS; i++)
			{
				if(AbilBtn[i].Action)
				{					
					// With the list closed, clicking an empty or filled slot opens the list.
					// Clicking a lockSlotTexture3 slot opens the store without breaking, so later
					// slots are still checked that frame. Other locks only record the slot.
					if(AWE_trueGlobal.SelectedAbilsType27[i]<=AWE_trueGlobal.emptySlotTexture)
					{
						A_menu_map.HideAllWhenCall_AbilList = true;
						AbilsListlink.SetVisible(true);
						AbilsListlink.GetComponent<AbilsWindow2>().RefreshAbilsTexturesAndLabels();
						AbilsWindow2.ClickOnAbilIndex = -1;
						AbilsWindow2.LockedSelected = -1;
						UpdateAbilsTexturesAndCount();
						break;
					}
					else if(AWE_trueGlobal.SelectedAbilsType27[i]==AWE_trueGlobal.lockSlotTexture3)
					{
						AbilsListlink.SetVisible(false);
						if(!Store.isVisible)
						{
							LockedAbilClick = true;
							Store.GetComponent<Store_Window>().CallStore();
						}
					}
					else
					{
						LockedSlotInfo = i;
						break;
					}						
				}
			}
		}
		
		
		
		if(ClosedSlotMessage.isVisible)
		{
			// The localized text contains the placeholder "99", which is replaced with a level
			// number for slots 1–4. For other slots the label is left as it was.
			if(LockedSlotInfo==1)
				ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99","2"); //_2 уровень
			if(LockedSlotInfo==2)
				ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99","10"); //_10 уровень
			if(LockedSlotInfo==3)
				ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99","15"); //_15 уровень
			if(LockedSlotInfo==4)
				ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99","35"); //_35 уровень
			
			if(ClosedSlotClose.Action)
				ClosedSlotMessage.SetVisible(false);
		}
		
		
		// Clear shows only once some points have been spent, and only in NewRenderMode.
		ClearAbils.SetVisible
		(AWE_trueGlobal.CurrentAbilPoints2 != (AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3]) && AWE.RenderMode==AWE.NewRenderMode);
		
		// Random clears here and CallRand clears again before rolling. The analytics event is sent
		// only for GameModeType 0, 1 or 2.
		if(ClearAbils.Action || RandomAbils.Action)
			CallClear();
		if(RandomAbils.Action)
		{
			CallRand();
			if(AWE_trueGlobal.GameModeType==0)
			{
				HeroCraft.SDK.ForwardClasses.Analytics.Track("Auto_Abil", "From=campaing");
			}
			else if(AWE_trueGlobal.GameModeType==1)
			{
				HeroCraft.SDK.ForwardClasses.Analytics.Track("Auto_Abil", "From=quickmatch");
			}
			else if(AWE_trueGlobal.GameModeType==2)
			{
				HeroCraft.SDK.ForwardClasses.Analytics.Track("Auto_Abil", "From=multiplayer");
			}
		}
		
		// The count labels are rewritten every frame, so changes from any method show up in the
		// next Update.
		for(int i=0; i<AWE_trueGlobal.SLOTS; i++)
		{
			AbilCount[i].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[i].ToString();
			AbilCount[i].Refreh_Text_Lang();
		}
		
		//	для отображения прогресс бара с абилками -----------		
		int totalPoints = AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3];
		// Both progress bar arrays are indexed by point totals. The EMPTY array needs an entry for
		// every possible totalPoints, while the fill index is capped at 12.
		AbilsBar_CUR.texture =  AMM.ProgressBARAbilsEMPTY[totalPoints];
		
		// The fill is the number of points spent. With a total of 8 and 3 points left,
		// ProgressBARAbils[5] is used.
		int FillnessAbils = totalPoints - AWE_trueGlobal.CurrentAbilPoints2;
		if (FillnessAbils > 12){FillnessAbils = 12;}
		AbilsBar_LIM.texture =   AMM.ProgressBARAbils[FillnessAbils]; 
	}
}
