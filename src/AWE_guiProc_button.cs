/*
 * Lays out a GUITexture button from percent sizes and alignment, and turns press flags into Action
 * and Downed results. RemoteAction and RemoteDowned are public flags, set here only for an Escape
 * shortcut. MyUpdate consumes and clears them, plays the click sound, toggles checkbox textures
 * and tints relative to the AWE_gui's OriginalColor. Action and Downed are reset at the start of
 * every MyUpdate, so they must be read between calls. LateUpdate repeats the text layout rules
 * with its own list of full-size buttons.
 */
using UnityEngine;
using System;

[ExecuteInEditMode()]
public class AWE_guiProc_button : MonoBehaviour
{
	public	bool	Enabled;

	public float PercentWidth = 0.1f;
	public float PercentHeight = 0.1f;
	public float alignHorizontal;
	public float alignVertical;
	public bool specialOffset;
	public float YPercentOffset;

	public bool	Lock;
	public bool	TouchOff;

	public	KeyCode	ShortCut;

	public bool SelfUpdateEveryFrame = false;
	public	GameObject AttachedToObject;
	public	AudioClip ClickSound;

	public	bool	State = true;
	public	Texture CheckStateON;
	public	Texture CheckStateOFF;

	private	Transform myTransform;

	private	AWE_gui	MeGui;

	public	bool	Action;
	public	bool	Downed;
	
	public string[] TextLANG = new string[7];

	public	bool	RemoteAction;

	public	bool	RemoteDowned;

	/// <summary>
	/// MyUpdate reads MeGui.Visible without a null check, so the object needs an AWE_gui here,
	/// unlike SetVisible, which tolerates its absence.
	/// </summary>
	public	void	Awake()
	{
		MeGui = GetComponent<AWE_gui>();
		myTransform = transform;
		

		MyUpdate();
		
		LateUpdate();
	}

	void	OnEnable()
	{
		SelfUpdateObj = true;
	}

	public	void	SetVisible(bool vis)
	{
		if	(MeGui != null)
		{
			MeGui.SetVisible(vis);
		}
	}
	
	void	Start()
	{
		// Only checkbox buttons, those with CheckStateON set, apply the initial State texture.
		if (CheckStateON != null)
			SetCheced(State);
	}

	public	void	SetCheced(bool Check)
	{
		State = Check;

		if (Check)
		{
			GetComponent<GUITexture>().texture = CheckStateON;
		}
		else
		{
			GetComponent<GUITexture>().texture = CheckStateOFF;
		}
	}

	public	void	MyUpdate()
	{
		Action = false;
		Downed = false;
		
		if	(MeGui.Visible)
		{
			Color Tint = GetComponent<GUITexture>().color;

			if	(Enabled && !TouchOff)
			{
                // Releasing Escape fires an action and holding it counts as pressed; other
                // ShortCut keys are not read here.
                if (ShortCut == KeyCode.Escape)
                {
                    if (Input.GetKeyUp(ShortCut))
                    {
                        RemoteAction = true;
                    }
                    else if (Input.GetKey(ShortCut))
                    {
                        RemoteDowned = true;
                    }
                }

				if (RemoteAction)
				{
					Action = true;

					RemoteAction = false;

					// Tint is 1.6x OriginalColor on action, 1.15x while held and 0.7x when
					// disabled; Downed overrides Action, and Lock, applied last, overrides both.
					Tint = MeGui.OriginalColor * 1.6f;

					if (ClickSound != null)
					{
						// Played at the main camera's position at volume 0.8, so Camera.main must
						// exist.
						AudioSource.PlayClipAtPoint(ClickSound, Camera.main.transform.position, 0.8f);
					}

					if (CheckStateON != null)
					{
						State = !State;

						SetCheced(State);
					}
				}
				
				if (RemoteDowned)
				{
					Downed = true;

					RemoteDowned = false;

					Tint = MeGui.OriginalColor * 1.15f;
				}
			}
			else if	(!TouchOff)
			{
				Tint = MeGui.OriginalColor * 0.7f;
			}

			if	(Lock)
			{
				Tint = MeGui.OriginalColor * 0.7f;
			}
		
			GetComponent<GUITexture>().color = Tint;
		}
		else
		{
			// Flags raised while the button is hidden are dropped, so such a press does not fire
			// when it reappears.
			RemoteAction = false;

			RemoteDowned = false;
		}
	}
	
	private	bool	SelfUpdateObj;

	void	LateUpdate ()
	{
		Vector3 Pos = myTransform.position;

		bool Specialscale = (float)Screen.width / Screen.height > 1.4f && specialOffset;

		float FontSizeX = Screen.width;
		bool wideScreen = (float)Screen.width / Screen.height >= 2f;

		bool fullSize = gameObject.name.Equals("UI_options") ||
					gameObject.name.Equals("UI_Credits") ||
					gameObject.name.Equals("UI_Back") ||
					gameObject.name.Equals("UI_gotomenu") ||
					gameObject.name.Equals("UI_ACHIVES") ||
					gameObject.name.Equals("UI_GarderCall") ||
					gameObject.name.Equals("UI_StoreCall") ||
					gameObject.name.Equals("UI_MUSIC_ON_OFF") ||
					gameObject.name.Equals("Random") ||
					gameObject.name.Equals("UI_cameraMode") ||
					gameObject.name.Equals("UI_moregames") ||
					gameObject.name.Equals("START_GAME") ||
					gameObject.name.Equals("Choose_Planet_Next") ||
					gameObject.name.Equals("Choose_Planet_Prev") ||
					gameObject.name.Equals("UI_everyplay") ||
					gameObject.name.Equals("UI_Exit");

		if (transform.parent != null)
		{
			if (transform.parent.name.Equals("UI_optionsWin"))
			{
				fullSize = true;
			}
			
			if (transform.parent.name.Equals("UI_window_Store") ||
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

		float FontSizeY = Screen.height + 0.001f;

		// Height times width/height makes PercentHeight a fraction of screen width; e.g. 0.1 at
		// 1024x768 gives ≈ 0.133.
		Vector3 Scale = new Vector3(PercentWidth, FontSizeX / FontSizeY * PercentHeight, 1);

		if (wideScreen)
		{
			Scale = new Vector3(PercentWidth * (fullSize ? 1f : 0.8f), FontSizeX / FontSizeY * PercentHeight * (fullSize ? 1f : 0.8f), 1);
		}

		myTransform.localScale = Scale;

		if	(AttachedToObject == null)
		{
			if (wideScreen)
			{
				// (1 - Scale.x) scales alignment by the free width. On wide screens x is pulled in
				// by 0.8, then moved another eighth of that shift the same way: align 1, Scale.x
				// 0.1, not full size gives 0.86, base 0.95, DeltaX -0.09, result ≈ 0.849.
				Pos.x = alignHorizontal * (fullSize ? 1f : 0.8f) * (1.0f - Scale.x) * 0.5f + 0.5f;
				
				float DeltaX = Pos.x - (alignHorizontal * (1.0f - Scale.x) * 0.5f + 0.5f);
				
				Pos.x += DeltaX / 8;
			}
			else
			{
				Pos.x = alignHorizontal * (1.0f - Scale.x) * 0.5f + 0.5f;
			}


			Pos.y = alignVertical * (1.0f - Scale.y) * 0.5f + 0.5f;
			
			if (transform.parent != null)
			{
				if (transform.parent.name.Equals("UI_window_Garderobe") ||
				    transform.parent.name.Equals("WinLoseWindow") ||
				    transform.parent.name.Equals("UI_Window_Achive"))
				{
					Pos.y -= Pos.y * 0.2f;
				}
			}
			
			if (Specialscale)
			{
				// Overrides y: alignVertical 0 lands at 0.45, against 0.44 for text.
				Pos.y = alignVertical * 1.2f * 0.5f + 0.45f;
			}
			
			if (wideScreen)
			{
				// Wide screens shrink the offset to 0.8 whether or not the button is full size.
				Pos.y += YPercentOffset * 0.8f / FontSizeY * FontSizeX;
			}
			else
			{
				Pos.y += YPercentOffset / FontSizeY * FontSizeX;
			}

			myTransform.position=Pos;
		}

		if	(AttachedToObject != null)
		{
			float FontSizeY_Att = Screen.height + 0.001f;

			Vector3 PosAtt = myTransform.position;

			Vector2 TmpPos = AWE.WorldToScreenPos(AttachedToObject.transform.position);

			// Attached buttons ignore alignment and wide-screen rules and take no x offset; the
			// screen position is divided by screen size with y flipped.
			PosAtt.x = TmpPos.x / FontSizeX;



			PosAtt.y = (Screen.height - TmpPos.y) / FontSizeY_Att;

			PosAtt.y += YPercentOffset / FontSizeY_Att * FontSizeX;

			myTransform.position = PosAtt;
		}
	}
}
