using UnityEngine;

/// <summary>
/// Store window of the map (A_menu_map.Store). It sells levels of the grades
/// AWE_trueGlobal.GradesCur: [0] slots, [1] charges per pick, [2] match money, [3] ability
/// points, [4][5] player stats. Its child buttons other than Garder, ButBtn and CloseBtn are the
/// grades in child order; a tap selects one, AskGrade shows its price in place of "99", and ButBtn
/// buys one level at GradesCost[grade] (above 0 coins, else stars). It also holds the wardrobe
/// textures that Garderobe_Window shows.
/// </summary>
public class Store_Window : MonoBehaviour {

	public AWE_guiProc_button Garder;
	public AWE_guiProc_button ButBtn;
	public AWE_guiProcText ButTxt;
	public AWE_guiProcText AskGrade;
	public AWE_guiProc_button CloseBtn;
	public AWE_guiProcText CloseTxt;

	public Texture[] FLAGS = new Texture[40];
	public Texture[] FORMS = new Texture[40];
	public Texture[] HATS = new Texture[8];
	public Texture[] EYES = new Texture[13];

	AWE_window MySelf;
	AWE_guiProc_button[] GradeBtn = new AWE_guiProc_button[6];
	int Grade = 0;

	/// <summary>
	/// Opens the store. A tap on the paid slot (AbilsPanel.LockedAbilClick) offers the slot grade.
	/// </summary>
	public void CallStore()
	{
		if (AbilsPanel.LockedAbilClick) Grade = 0;
		MySelf.SetVisible(true);
	}

	void Awake()
	{
		MySelf = GetComponent<AWE_window>();
	}

	void Start()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount && n < 6; i++)
		{
			AWE_guiProc_button b = transform.GetChild(i).GetComponent<AWE_guiProc_button>();
			if (b != null && b != Garder && b != ButBtn && b != CloseBtn) GradeBtn[n++] = b;
		}
	}

	void Update()
	{
		A_menu_map map = A_menu_map.Singletone;
		if (!MySelf.isVisible)
		{
			if (map.callstore.Action) CallStore();
			return;
		}

		if (CloseBtn.Action || Garder.Action)
		{
			MySelf.SetVisible(false);
			if (Garder.Action) map.Garderobe.GetComponent<Garderobe_Window>().ShowGarderobe();
			return;
		}

		for (int i = 0; i < 6; i++)
			if (GradeBtn[i] != null && GradeBtn[i].Action) Grade = i;

		// Slots open up to grade 5 in freemium (slots 2-6) and 2 otherwise (slots 5-6), see
		// AbilsPanel.StartFillAbilsButton; the other grades also stop at 5.
		int cost = AWE_trueGlobal.GradesCost[Grade];
		bool more = AWE_trueGlobal.GradesCur[Grade] < (Grade == 0 && !AWE.Freemium ? 2 : 5);
		ButBtn.SetVisible(more);
		ButTxt.SetVisible(more);
		AskGrade.SetVisible(more);
		AskGrade.GetComponent<GUIText>().text = AskGrade.TextLANG[AWE.LANG].Replace("99", cost > 0 ? "-" + cost + "$" : cost + AWE_trueGlobal.Star);

		if (more && ButBtn.Action && map.DecreaseModeny(cost))
		{
			AWE_trueGlobal.GradesCur[Grade]++;
			// Slots, charges per pick and points change the loadout, so it is built anew.
			if (Grade != 2 && Grade < 4) AbilsPanel.myself.CallClear();
			A_menu_map.SAVE();
		}
	}
}
