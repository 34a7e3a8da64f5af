/*
 * Draws an editable IMGUI text area whose rectangle LateUpdate computes and OnGUI uses. The
 * rectangle is recomputed while UpdateStyle is set (until the first OnGUI), on resolution change,
 * or every frame with SelfUpdateEveryFrame. It is divided by FontSizeX and FontSizeY because OnGUI
 * scales GUI.matrix by those same sizes. The first OnGUI also sets GUI.skin's text area font,
 * which every text area drawn with that skin shares.
 */
using UnityEngine;
using System;

public class AWE_guiProcTextBar : MonoBehaviour
{
	private	bool	RestoreVisiblity;

	static public int	currentBar = 1;

	public	bool	Enabled;

	public	string	ObjectName = string.Empty;

	public float PercentWidth;
	public float PercentHeight;
	public float alignHorizontal;
	public float alignVertical;
	public float YPercentOffset;

	public float PercentFontSizeX;
	public float PercentFontSizeY;
	private float FontSizeX;
	private	float FontSizeY;

	public bool SelfUpdateEveryFrame = false;

	/// <summary>
	/// 0 means no limit; any other value is passed to GUI.TextArea as the maximum length.
	/// </summary>
	public	int	LimitLenght = 0;

	public	Color	textColor;

	public	string	text = "SomeEditable Text";

	public	bool	AllowEnter = true;

	private	Rect TexBarArea;

	public	Font	SetFont;

	public	Material	SetFontMaterial;

	private	bool UpdateStyle = true;
	
	private	string	focusedControl = "zero";

	public	void	SetVisible(bool vis)
	{
		gameObject.SetActive(vis);
	}

	public	void	VisRestore()
	{
		gameObject.SetActive(RestoreVisiblity);
	}

	public	void	SetRestore(bool rest)			{
		RestoreVisiblity = rest;
	}

	void Awake()
	{
		// Both factors derive from Screen.width, so the text scales uniformly with screen width.
		FontSizeX = PercentFontSizeX * 0.01f * Screen.width;
		FontSizeY = PercentFontSizeY * 0.01f * Screen.width;

		LateUpdate();

		RestoreVisiblity = gameObject.activeSelf;
	}

	void Start()
	{
		UpdateStyle = true;
	}

	void LateUpdate()
	{
		// Above 2:1 aspect, font sizes, width, height and offset all shrink to 0.8.
		bool Specialscale = (float)Screen.width / Screen.height > 2.0f;

		if	(SelfUpdateEveryFrame || AWE.ResolutionChanged || UpdateStyle)
		{
			FontSizeX = PercentFontSizeX * (Specialscale ? 0.8f : 1) * 0.01f * Screen.width;
			FontSizeY = PercentFontSizeY * (Specialscale ? 0.8f : 1) * 0.01f * Screen.width;
			
			Vector2 Pos, Scale;
			
			Scale.x = PercentWidth * (Specialscale ? 0.8f : 1) / FontSizeX;
			
			Scale.y = Screen.width;
			
			Scale.y /= Screen.height;
			
			Scale.y *= PercentHeight * (Specialscale ? 0.8f : 1);
			
			Pos.x = (alignHorizontal * (1.0f - PercentWidth) * 0.5f + 0.5f) / FontSizeX;
			
			Pos.y = alignVertical * (1.0f - Scale.y) * 0.5f - 0.5f;
			
			Pos.y += YPercentOffset / Screen.height * Screen.width * (Specialscale ? 0.8f :1);
			
			
			TexBarArea = new Rect((Pos.x - Scale.x * 0.5f) * Screen.width,
			                      (-Pos.y - Scale.y * 0.5f) * Screen.height / FontSizeY,
			                      Scale.x * Screen.width,
			                      Scale.y / FontSizeY * Screen.height);
		}
	}

	void OnGUI()
	{
		if (UpdateStyle)
		{
			UpdateStyle = false;

			GUI.skin.textArea.font = SetFont;
			GUI.skin.textArea.font.material = SetFontMaterial;

			GUI.skin.textArea.fontSize = 21 + 8;
		}
		
		GUI.color = textColor;
		
		if (Enabled)
		{
			Vector3 position = new Vector3(0, 0, 0);
			Quaternion rotation = Quaternion.Euler(0, 0, 0);
			Vector3 scale = new Vector3(FontSizeX, FontSizeY, 1);
			Matrix4x4 matrix = Matrix4x4.TRS(position, rotation, scale);
			GUI.matrix = matrix;
			
			GUI.SetNextControlName (gameObject.name);
			
			focusedControl = GUI.GetNameOfFocusedControl();
			
			if	(LimitLenght == 0)
			{
				text = GUI.TextArea (TexBarArea, text);
			}
			else
			{
				text = GUI.TextArea (TexBarArea, text, LimitLenght);
			}
			
			if	(!AllowEnter)
			{
				// With AllowEnter off, newlines are stripped right after each edit, keeping the
				// text on one line.
				text = text.Replace("\n", string.Empty);
			}
		}
	}
}
