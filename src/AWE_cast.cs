/*
 * Scrolls a credits list upward through a fixed set of child text lines. Each child that leaves
 * the top is reused for the next credit, and when the list is dragged back, each child that leaves
 * the bottom is reused for an earlier one. Awake fills the children in order with the first
 * credits and stacks them 0.15 apart downward from -1.15. LinesOuted counts the credits handed out
 * and is shared by both wrap directions in Update. A leading underscore marks a heading, which is
 * stripped and drawn larger with the Title material.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AWE_cast : MonoBehaviour
{
	public	Material	Title;
	public	Material	Text;
	
	public	string[] Credits;
	public	string[] Credits_nolinks;
	
	
	/// <summary>
	/// Render mode restored on exit; being static, it is shared by every instance of this
	/// component.
	/// </summary>
	private	static	int	backRendermodeIndex = AWE.RM_MENU;
	
	
	/// <summary>
	/// Index of the next credit to hand out; after Awake it equals the child count, even when that
	/// exceeds Credits.Length.
	/// </summary>
	private int	LinesOuted;
	
	void	Awake()
	{
		// When the SDK core reports itself initialized and WAP_JAVA is "0", the list without links
		// replaces Credits; otherwise Credits stays as assigned.
		if (HeroCraft.SDK.Core.Initialized())
		{
			if (A_MainMenuProc.WAP_JAVA.Equals("0"))
			{
				Credits = Credits_nolinks;
			}
		}
		
		
		LinesOuted = 0;
		
		// Each child takes one credit in order; children beyond the list get a single space, yet
		// still take a slot and advance LinesOuted.
		for (int j=0; j<transform.GetChildCount(); j++)
		{
			if (LinesOuted < Credits.Length)
			{
				if (Credits[LinesOuted].StartsWith("_"))
				{
					string[] TMP = transform.GetChild(j).GetComponent<AWE_guiProcText>().TextLANG;
					
					string TmpStr = Credits[LinesOuted].Remove(0, 1);
					
					transform.GetChild(j).GetComponent<GUIText>().text = TmpStr;
					// TMP is the component's own TextLANG array, so this store changes what
					// AWE_guiProcText shows whenever it next reads TextLANG, such as on enable.
					TMP[AWE.LANG] = TmpStr;
					
					transform.GetChild(j).GetComponent<AWE_guiProcText>().FontPercentWidth = 0.14f;
					transform.GetChild(j).GetComponent<AWE_guiProcText>().FontPercentHeight = 0.13f;
					
					transform.GetChild(j).GetComponent<GUIText>().material = Title;
				}
				else
				{
					string[] TMP = transform.GetChild(j).GetComponent<AWE_guiProcText>().TextLANG;
					
					string TmpStr = Credits[LinesOuted];
					
					transform.GetChild(j).GetComponent<GUIText>().text = TmpStr;
					TMP[AWE.LANG] = TmpStr;
					
					transform.GetChild(j).GetComponent<AWE_guiProcText>().FontPercentWidth = 0.11f;
					transform.GetChild(j).GetComponent<AWE_guiProcText>().FontPercentHeight = 0.12f;
					
					transform.GetChild(j).GetComponent<GUIText>().material = Text;
				}
			}
			else
			{
				string[] TMP = transform.GetChild(j).GetComponent<AWE_guiProcText>().TextLANG;
				
				string TmpStr = " ";
				
				transform.GetChild(j).GetComponent<GUIText>().text = TmpStr;
				TMP[AWE.LANG] = TmpStr;
			}

			// Example: child 0 sits at -1.15 and child 3 at -1.6, so all lines start below the
			// bottom edge at -1 and rise into view.
			transform.GetChild(j).GetComponent<AWE_guiProcText>().alignVertical = -1.15f - LinesOuted * 0.15f;
			
			LinesOuted++;
		}
	}

	void	Update ()
	{
		bool	EXIT = true;

		// The rate is 0.25 alignVertical units per second, an eighth of the screen height, since
		// AWE_guiProcText maps alignVertical -1..1 onto viewport 0..1.
		float	DeltaTime = 0.25f * Time.deltaTime;

		// While the first touch is held, auto-scroll halves and the touch's vertical movement this
		// frame, in screen heights, is subtracted, so the list follows the drag.
		if	(AWE.Input_Downed[0])
		{
			DeltaTime *= 0.5f;

			DeltaTime -= AWE.Input_Frame_delta[0].y / Screen.height;
		}

		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			AWE_guiProcText	Line = transform.GetChild(i).GetComponent<AWE_guiProcText>();

			

			Line.alignVertical += DeltaTime;



			// A line past 1.15 has left the top; it takes the next credit and drops by 2.3, the
			// whole -1.15 to 1.15 span, to reenter at the bottom. Sizes here are larger than in
			// Awake: headings use 0.16/0.15 rather than 0.14/0.13.
			if	(Line.alignVertical > 1.15f && LinesOuted < Credits.Length)
			{
				if (Credits[LinesOuted].StartsWith("_"))
				{
					string[] TMP = transform.GetChild(i).GetComponent<AWE_guiProcText>().TextLANG;

					string TmpStr = Credits[LinesOuted].Remove(0, 1);

					transform.GetChild(i).GetComponent<GUIText>().text = TmpStr;
					TMP[AWE.LANG] = TmpStr;

					Line.FontPercentWidth = 0.16f;
					Line.FontPercentHeight = 0.15f;
					
					transform.GetChild(i).GetComponent<GUIText>().material = Title;
				}
				else
				{
					string[] TMP = transform.GetChild(i).GetComponent<AWE_guiProcText>().TextLANG;
					
					string TmpStr = Credits[LinesOuted];
					
					transform.GetChild(i).GetComponent<GUIText>().text = TmpStr;
					TMP[AWE.LANG] = TmpStr;
					
					Line.FontPercentWidth = 0.13f;
					Line.FontPercentHeight = 0.14f;
					
					transform.GetChild(i).GetComponent<GUIText>().material = Text;
				}

				LinesOuted++;

				Line.alignVertical -= 2.3f;
			}

			// Scrolling back: a line dropping under -1.15 wraps up and takes the credit 17 back,
			// the one before the top line's, which assumes 16 recycled children; only once a line
			// has wrapped forward, as Awake lays the 16 out below -1.15.
			if	(Line.alignVertical < -1.15f && LinesOuted > 16)
			{
				if (Credits[LinesOuted - 17].StartsWith("_"))
				{
					string[] TMP = transform.GetChild(i).GetComponent<AWE_guiProcText>().TextLANG;
					
					string TmpStr = Credits[LinesOuted - 17].Remove(0, 1);
					
					transform.GetChild(i).GetComponent<GUIText>().text = TmpStr;
					TMP[AWE.LANG] = TmpStr;
					
					Line.FontPercentWidth = 0.16f;
					Line.FontPercentHeight = 0.15f;
					
					transform.GetChild(i).GetComponent<GUIText>().material = Title;
				}
				else
				{
					string[] TMP = transform.GetChild(i).GetComponent<AWE_guiProcText>().TextLANG;
					
					string TmpStr = Credits[LinesOuted - 17];
					
					transform.GetChild(i).GetComponent<GUIText>().text = TmpStr;
					TMP[AWE.LANG] = TmpStr;
					
					Line.FontPercentWidth = 0.13f;
					Line.FontPercentHeight = 0.14f;
					
					transform.GetChild(i).GetComponent<GUIText>().material = Text;
				}

				// Visible credits stay a run of consecutive indices, so a later forward wrap hands
				// out credit LinesOuted again.
				LinesOuted--;

				Line.alignVertical += 2.3f;
			}

			// EXIT stays true only if no line is below 0.9, that is, once the whole list has
			// scrolled up past that point.
			if	(Line.alignVertical < 0.9f)
			{
		        EXIT = false;
			}
		}

		// A click ends the credits only when the touch is not moving, so dragging to scroll does
		// not exit.
		if	(!AWE.Input_Moving[0])
		{
			if (AWE.Input_click[0] || Input.GetKeyUp(KeyCode.Escape))
			{
				EXIT = true;
			}
		}



		if (EXIT)
		{
			AWE.SetRenderMode(backRendermodeIndex);
		}
	}
}
