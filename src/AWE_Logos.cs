using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FyberPlugin;

/// <summary>
/// Plays up to four logo objects named Logo1..Logo4 in order, fading each in and out, then switches
/// to the menu render mode.
/// </summary>
public class AWE_Logos : MonoBehaviour
{
	private int	CurrentLogo;

	private static GameObject[]	logos = new GameObject[4];
	
	private WWW prov1 = null;
	private WWW prov2 = null;
	private Texture2D	prov1_texture = null;
	private Texture2D	prov2_texture = null;
	
	private bool ProvFile1 = false;
	
	private bool ProvFile2 = false;

	private float	show_Logos = 0.5f;

	private bool	Showed = false;
	
	/// <summary>
	/// Sets ProvFile1 before the first yield, so Start sees it as soon as StartCoroutine returns,
	/// even though the file may still be loading; the image goes into the texture once it has loaded.
	/// </summary>
	IEnumerator LoadProv1(string FilePath) {
		
		prov1 = new WWW("file://" + FilePath);
		
		ProvFile1 = true;
		
		yield return prov1;
		
		prov1.LoadImageIntoTexture (prov1_texture);
	}
	
	IEnumerator LoadProv2(string FilePath) {
		
		prov2 = new WWW("file://" + FilePath);
		
		ProvFile2 = true;
		
		yield return prov2;
		
		prov2.LoadImageIntoTexture (prov2_texture);
	}

	void	Start()
	{
		Fyber.With("YOUR_FYBER_APP_ID").WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN").Start();
		FyberLogger.EnableLogging(true);
		
		
		// A png takes priority over a jpg; if neither exists, slot 0 is nulled below and skipped.
		if (File.Exists (Application.dataPath + "/splash1.png"))
		{
			StartCoroutine (LoadProv1 (Application.dataPath + "/splash1.png"));
		}
		else	if	(File.Exists (Application.dataPath + "/splash1.jpg"))
		{
			StartCoroutine (LoadProv1 (Application.dataPath + "/splash1.jpg"));
		}
		
		if	(ProvFile1)
		{
			// LoadProv1 fills this texture when the download ends; the 1024x768 size is replaced by
			// the image's own size once loaded.
			prov1_texture = new Texture2D (1024, 768);
		}
		
		if	(File.Exists (Application.dataPath + "/splash2.png"))
		{
			StartCoroutine (LoadProv2 (Application.dataPath + "/splash2.png"));
		}
		else	if	(File.Exists (Application.dataPath + "/splash2.jpg"))
		{
			StartCoroutine (LoadProv2 (Application.dataPath + "/splash2.jpg"));
		}
		
		if	(ProvFile2)
		{
			prov2_texture = new Texture2D (1024, 768);
		}
		
		AWE_trueGlobal.HCFontValue += "-5659";
		
		
		for(int i = 0; i < 4; i++)
		{
			logos [i] = GameObject.Find("Logo" + (i + 1));
			
			
			// Slots 0 and 1 hold the optional external splashes; with no file the slot is nulled
			// and skipped rather than ending the loop.
			if	(i == 0)
			{
				if	(ProvFile1)
				{
					logos [i].GetComponent<GUITexture>().texture = prov1_texture;
				}
				else
				{
					logos [i] = null;
					
					continue;
				}
			}
			
			if	(i == 1)
			{
				if	(ProvFile2)
				{
					logos [i].GetComponent<GUITexture>().texture = prov2_texture;
				}
				else
				{
					logos [i] = null;
					
					continue;
				}
			}
			
			// A missing LogoN object for slots 2 or 3 ends setup, so later slots stay null and get
			// skipped in Update.
			if	(logos [i] == null)
			{
				break;
			}
			
			logos [i].GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0f);
			
			
			logos [i].GetComponent<AWE_gui>().SetVisible(false);
			logos [i].SetActive(false);
		}
	}

	/// <summary>
	/// show_Logos counts down; below zero the next logo shows for 5 s, then hides with a 0.4 s gap.
	/// Example: 0.5 s initial delay, then 5 s per logo.
	/// </summary>
	void	Update ()
	{
		show_Logos -= Time.deltaTime;

		if(Input.anyKey || Input.GetMouseButtonDown(0))
		{
			// A press skips only while more than 1 s of a logo remains, so the last second of a
			// fade is never cut short.
			if (show_Logos > 1.0f)
			{
				show_Logos = -1.0f;
			}
		}

		if (show_Logos < 0.0f)
		{
			if (Showed == false)
			{
				// CurrentLogo reaching 4 means every slot was played or skipped; the menu mode is set
				// every frame from then on.
				if (CurrentLogo > 3)
				{
					AWE_trueGlobal.HCFontValue += "039";

					AWE.SetRenderMode(AWE.RM_MENU);
				}
				else
				{
					if (logos [CurrentLogo] != null)
					{
						logos [CurrentLogo].GetComponent<AWE_gui>().SetVisible(true);
						
						Showed = true;
					}
					else
					{
						// Null slots are skipped at once by forcing the timer negative and
						// returning before it is reset to 5 s.
						show_Logos = -1.0f;
						
						CurrentLogo += 1;
						
						Showed = false;
						
						return;
					}
				}
				
				show_Logos = 5.0f;
			}
			else
			{
				logos [CurrentLogo].GetComponent<AWE_gui>().SetVisible(false);

				Showed = false;

				CurrentLogo += 1;

				show_Logos = 0.4f;
			}
		}
	}
}
