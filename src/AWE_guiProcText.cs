/*
 * Places and sizes a GUIText in viewport terms from percent sizes and alignments, recomputing both
 * in every LateUpdate, also in the editor. It shows the TextLANG entry for AWE.LANG with '~'
 * turned into line breaks. Awake runs LateUpdate once so the text is placed before its first
 * frame, then records the active state that VisRestore returns to. At aspect 2:1 or wider, sizes
 * and horizontal placement shrink to 0.8 except for full-size objects, and listed parent windows
 * skip that shrink. With AttachToObject set, the text follows a world object's screen position
 * instead.
 */
using UnityEngine;
using System;

[ExecuteInEditMode()]
public class AWE_guiProcText : MonoBehaviour
{
	private	bool	RestoreVisiblity;

	public float FontPercentWidth = 0.1f;
	public float FontPercentHeight = 0.1f;
	public float alignHorizontal;
	public float alignVertical;

	public float XPercentOffset;
	public float YPercentOffset;
	/// <summary>
	/// Seven slots indexed by AWE.LANG, so AWE.LANG must stay within 0 to 6.
	/// </summary>
	public string[] TextLANG = new string[7];
	public bool SelfUpdateEveryFrame = false;

	public bool AttachToObject = false;
	public GameObject AttachedTo = null;

	public bool specialOffset = false;

	private	Transform MyTransform;

	void	OnEnable()
	{
		Refreh_Text_Lang ();

		SelfUpdateObj = true;
	}

	public	void	Refreh_Text_Lang()
	{
		GetComponent<GUIText>().text = TextLANG[AWE.LANG].Replace("~", "\n");
	}

	public	void	SetVisible(bool vis)
	{
		gameObject.SetActive(vis);
	}

	public	void	VisRestore()
	{
		gameObject.SetActive(RestoreVisiblity);
	}

	public	void	SetRestore(bool rest)			
	{
		RestoreVisiblity = rest;
	}

	void	Awake()
	{
		MyTransform = transform;

		LateUpdate();

		RestoreVisiblity = gameObject.activeSelf;
	}

	void	Start()
	{
		// On screens 480 pixels wide or less, fonts under 0.11 grow by 0.01 on both axes (0.1
		// becomes 0.11) and turn bold; language 6 then reverts to normal style.
		if	(Screen.width <= 480)
		{
			if	(FontPercentWidth < 0.11f)
			{
				FontPercentWidth += 0.01f;
				
				FontPercentHeight += 0.01f;
			}
			
			GetComponent<GUIText>().fontStyle = FontStyle.Bold;
		}
		
		if	(AWE.LANG == 6)
		{
			GetComponent<GUIText>().fontStyle = FontStyle.Normal;
		}

		GetComponent<GUIText>().text = TextLANG[AWE.LANG].Replace("~", "\n");
	}

	private	bool	SelfUpdateObj;
	
	void	LateUpdate ()
	{
		// The tilde is rewritten in TextLANG itself, so this branch runs once per stored text
		// containing '~'.
		if (TextLANG[AWE.LANG].Contains("~"))
		{
			TextLANG[AWE.LANG] = TextLANG[AWE.LANG].Replace("~", "\n");
			
			GetComponent<GUIText>().text = TextLANG[AWE.LANG].Replace("~", "\n");
		}
		
		// Aspect ratio 2 or wider shrinks text and offsets to 0.8 unless the object or its parent
		// is one of the named fullSize exceptions; the named windows opt out of that shrink.
		bool Specialscale = (float)Screen.width / Screen.height > 1.4f && specialOffset;
		
		float FontSizeX = Screen.width;
		bool wideScreen = (float)Screen.width / Screen.height >= 2f;
		
		bool fullSize = gameObject.name.Equals("UI_loltext") || gameObject.name.Equals("UI_timer") || gameObject.name.Equals("Trener_speech");
		
		if (transform.parent != null)
		{
			if (transform.parent.name.Equals("UI_optionsWin"))
			{
				fullSize = true;
			}
			
			if (transform.parent.name.Equals("UI_targetAndCount") ||
			    transform.parent.name.Equals("TrenerFake_win") ||
			    transform.parent.name.Equals("UI_window_Store") ||
			    transform.parent.name.Equals("UI_Window_Achive") ||
			    transform.parent.name.Equals("UI_window_Garderobe") ||
			    transform.parent.name.Equals("WinLoseWindow") ||
			    transform.parent.name.Equals("UI_All_gameplay") ||
			    transform.parent.name.Equals("FBLevelResultWindow"))
			{
				wideScreen = false;
			}
		}

		SelfUpdateObj = false;

		Vector3 Pos=MyTransform.position;

		// The added 0.001 keeps the width-over-height ratios finite when the height is 0.
		float FontSizeY = Screen.height + 0.001f;

		float DelatX = 0.0f;
		
		// Multiplying height by width/height makes FontPercentHeight a fraction of screen width;
		// e.g. 0.1 at 1920x1080 gives y scale ≈ 0.178. Narrow screens get 1.15x width and 1.5x
		// height.
		Vector3 Scale = new Vector3((FontPercentWidth + DelatX) * (Screen.width <= 480 ? 1.15f : 1.0f),
		                            FontSizeX * (Screen.width <= 480 ? 1.5f : 1.0f) / FontSizeY * (FontPercentHeight + DelatX),
		                            1);

		if (wideScreen)
		{
			Scale = new Vector3((FontPercentWidth * (fullSize ? 1f : 0.8f) + DelatX) * (Screen.width <= 480 ? 1.15f : 1.0f),
		                            FontSizeX * (Screen.width <= 480 ? 1.5f : 1.0f) / FontSizeY * (FontPercentHeight * (fullSize ? 1f : 0.8f) + DelatX),
		                            1);
		}

		if	(Screen.width <= 480)
		{
			GetComponent<GUIText>().lineSpacing = 0.8f;
		}
		
		MyTransform.localScale = Scale;
		
		if	(!AttachToObject)
		{
			if (wideScreen)
			{
				// Wide screens pull x toward the centre: alignHorizontal 1 gives 0.9 instead of
				// 1.0 unless the object is full size.
				Pos.x = alignHorizontal * (fullSize ? 1f : 0.8f) * 0.5f + 0.5f;
			}
			else
			{
				Pos.x = alignHorizontal * 0.5f + 0.5f;
			}

			// alignVertical -1..1 maps to viewport 0..1, with 0 at the centre.
			Pos.y = alignVertical  * 0.5f + 0.5f;
			
			if (transform.parent != null)
			{
				if (transform.parent.name.Equals("UI_window_Garderobe") ||
				    transform.parent.name.Equals("WinLoseWindow") ||
				    transform.parent.name.Equals("UI_Window_Achive") &&
				    !gameObject.name.Equals("XHint"))
				{
					// Lowers the line by 20% of its own height, e.g. 0.5 becomes 0.4.
					Pos.y -= Pos.y * 0.2f;
				}
			}
			
			if (Specialscale)
			{
				// Replaces y outright, including the window shift above: alignVertical is
				// stretched 1.2x around 0.44, so 0 lands at 0.44.
				Pos.y = alignVertical * 1.2f * 0.5f + 0.44f;
			}
			
			if (wideScreen)
			{
				Pos.x += XPercentOffset * (fullSize ? 1f : 0.8f);
				// YPercentOffset is scaled by width/height like the font height, so it is measured
				// in screen widths.
				Pos.y += YPercentOffset * (fullSize ? 1f : 0.8f) / FontSizeY * FontSizeX;
				
				if (gameObject.name.Equals("__GameCenterLabel"))
				{
					Pos.y += Pos.y * 0.15f;
				}
			}
			else
			{
				Pos.x += XPercentOffset;
				Pos.y += YPercentOffset / FontSizeY * FontSizeX;
			}

			MyTransform.position=Pos;
		}

		if	(AttachToObject)
		{
			float FontSizeY_Att = Screen.height + 0.001f;

			Vector3 PosAtt = MyTransform.position;

			// AttachedTo must be set while AttachToObject is on; its screen position is divided by
			// screen size with y flipped, i.e. treated as pixels counted from the top.
			Vector2 TmpPos = AWE.WorldToScreenPos(AttachedTo.transform.position);

			PosAtt.x = TmpPos.x / FontSizeX;
			PosAtt.y = (Screen.height - TmpPos.y) / FontSizeY_Att;

			PosAtt.x += XPercentOffset;
			PosAtt.y += YPercentOffset / FontSizeY_Att * FontSizeX;

			MyTransform.position = PosAtt;
		}
	}
}
