/*
 * Shows the achievements window: AchivesButton toggles it and Close hides it. Opening the window
 * fills in the win count, a rank title and the icons of gained achievements. While the window is
 * visible, a click on one of the first 15 child buttons puts that achievement's name and short
 * description, in the current language, into Describe. In freemium mode a star reward is appended
 * as well.
 */
using UnityEngine;
using HeroCraft.SDK.ForwardClasses;

public class AchiveWindow : MonoBehaviour {
    public Texture AchiveOpened;
    public AWE awe;

    public AWE_guiProc_button AchivesButton;
    public AWE_guiProc_button Close;
    public AWE_window AchWind;


    public AWE_guiProcText Victories;
    public AWE_guiProcText Rank;
    public AWE_guiProcText Describe;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Close.Action) {
            AchWind.SetVisible(false);
        }

        if (AchivesButton.Action) {
            // Opening refreshes the content; pressing the button again closes the window.
            if (!AchWind.isVisible){
                AchWind.SetVisible(true);

                Victories.TextLANG[AWE.LANG] = AWE_trueGlobal.WinsCounter.ToString();
                Victories.Refreh_Text_Lang();
                
                // Wins map to rank bands: under 5 is 0, under 10 is 1, under 25 is 2, under 50 is
                // 3, under 75 is 4, under 100 is 5, under 150 is 6, under 200 is 7, and anything
                // else is 8. For example, 30 wins gives 3.
                int Index = 0;
                if (AWE_trueGlobal.WinsCounter < 5) { Index = 0; } else
                    if (AWE_trueGlobal.WinsCounter < 10) { Index = 1; } else
                        if (AWE_trueGlobal.WinsCounter < 25) { Index = 2; } else
                            if (AWE_trueGlobal.WinsCounter < 50) { Index = 3; } else
                                if (AWE_trueGlobal.WinsCounter < 75) { Index = 4; } else
                                    if (AWE_trueGlobal.WinsCounter < 100) { Index = 5; } else
                                        if (AWE_trueGlobal.WinsCounter < 150) { Index = 6; } else
                                            if (AWE_trueGlobal.WinsCounter < 200) { Index = 7; } else
                                                { Index = 8; }

                // Ranks holds nine titles per language, so LANG 2 with index 3 reads entry 21.
                Rank.TextLANG[AWE.LANG] = AWE_trueGlobal.Ranks[Index + AWE.LANG*9];
                Rank.Refreh_Text_Lang();
                Describe.TextLANG[AWE.LANG] = " ";
                Describe.Refreh_Text_Lang();
                // Children 0 to 14 must be the achievement buttons. Only gained ones are switched
                // to AchiveOpened; the others keep their current texture.
                for (int i = 0; i < 15; i++) {
                    if (AWE.AchivesGained[i]) {
                        transform.GetChild(i).GetComponent<GUITexture>().texture = AchiveOpened;
                    }
                }
            }else{
                AchWind.SetVisible(false);
            }
        }       

        if (AchWind.isVisible) {
            int ClickOnAchive = -1;
            // The first pressed achievement wins.
            for (int i = 0; i < 15; i++) {
                if (transform.GetChild(i).GetComponent<AWE_guiProc_button>().Action) {
                    ClickOnAchive = i;
                    break;
                }
            }

            if (ClickOnAchive != -1) {
                // Each language has its own name and description arrays on awe, and a LANG above 6
                // leaves the previous text. Languages 5 and 6 turn "~" into line breaks.
                if (AWE.LANG == 0)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG0[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG0[ClickOnAchive];
                else if (AWE.LANG == 1)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG1[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG1[ClickOnAchive];
                else if (AWE.LANG == 2)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG2[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG2[ClickOnAchive];
                else if (AWE.LANG == 3)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG3[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG3[ClickOnAchive];
                else if (AWE.LANG == 4)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG4[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG4[ClickOnAchive];
                else if (AWE.LANG == 5)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG5[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG5[ClickOnAchive].Replace("~", "\n");
                else if (AWE.LANG == 6)
                    Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG6[ClickOnAchive] + "\n" + awe.AchivesDescribeShort_LANG6[ClickOnAchive].Replace("~", "\n");

                if (!AWE.Freemium) { }
                else {
                    // Only achievements from index 5 onward carry stars, read at ClickOnAchive -
                    // 5. Achievement 7 reads AchiveBringStars[2], shown as its absolute value.
                    if (ClickOnAchive > 4) {
                        Describe.TextLANG[AWE.LANG] += "\n+" + Mathf.Abs(AWE_trueGlobal.AchiveBringStars[ClickOnAchive - 5]).ToString() + AWE_trueGlobal.Star;
                    }
                }
                Describe.Refreh_Text_Lang();
            }

        }

    }
}
