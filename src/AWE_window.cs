/*
 * Shows, hides and enables a window's direct children as a group. Each child's own visibility is
 * saved, so showing the window again brings back only the children that were visible. A child is
 * handled through the first of AWE_gui, AWE_guiProcText or AWE_guiProcTextBar it carries,
 * otherwise by plain activation. Start applies the inspector values of isVisible and isEnable,
 * using the transform cached in Awake.
 */
using UnityEngine;

public class AWE_window : MonoBehaviour {

    public bool isVisible;
    public bool isEnable;

    Transform MyTransform;
    /// <summary>
    /// Set visibility for object
    /// </summary>
    public void SetVisible(bool Vis)
    {
       
        // A call with the current value does nothing, so a second hide cannot overwrite the saved
        // states.
        if (isVisible != Vis)
        {
            isVisible = Vis;
            for (int i = 0; i < MyTransform.GetChildCount(); i++)
            {
                GameObject Child = MyTransform.GetChild(i).gameObject;

                AWE_gui l = Child.GetComponent<AWE_gui>();
                if (l != null)
                {
                    if (!Vis)
                    {
                        // Saves the child's state before hiding. Showing restores that state
                        // instead of true, so a child hidden inside the window stays hidden.
                        l.RestoreVisiblity = l.Visible;
                        l.SetVisible(Vis);
                    }
                    else
                    {
                        l.SetVisible(l.RestoreVisiblity);
                    }
                }
                else
                {
                    AWE_guiProcText m = Child.GetComponent<AWE_guiProcText>();

                    if (m != null)
                    {
                        if (!Vis)
                        {
                            m.SetRestore(Child.activeSelf);
                            Child.SetActive(Vis);
                        }
                        else
                        {
                            // Text children get back their saved activation and refresh their text
                            // for the current language.
                            m.VisRestore();
                            m.Refreh_Text_Lang();
                        }
                    } else
                    {
                        AWE_guiProcTextBar m2 = MyTransform.GetChild(i).GetComponent<AWE_guiProcTextBar>();

                        if (m2 != null)
                        {
                            if (!Vis)
                            {
                                m2.SetRestore(Child.activeSelf);
                                Child.SetActive(Vis);
                            } else
                            {
                                m2.VisRestore();
                            }
                        } else
                           Child.SetActive(Vis);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Set enabled for buttons on object
    /// </summary>
    public void SetEnable(bool Enable)
    {
        isEnable = Enable;
        // Unlike SetVisible, this always runs. Children with AWE_gui change only if they also
        // carry AWE_guiProc_button; others change only if they carry AWE_guiProcTextBar.
        for (int i = 0; i < MyTransform.GetChildCount(); i++)
        {
            AWE_gui l = MyTransform.GetChild(i).GetComponent<AWE_gui>();
            if (l != null)
            {
                AWE_guiProc_button m = MyTransform.GetChild(i).GetComponent<AWE_guiProc_button>();
                if (m != null)
                {
                    m.Enabled = Enable;
                }
            }
            else
            {

                AWE_guiProcTextBar m = MyTransform.GetChild(i).GetComponent<AWE_guiProcTextBar>();
                if (m != null)
                {
                    m.Enabled = Enable;
                }
            }
        }
    }
    void Awake()
    {
        MyTransform = transform;
        
    }
    void Start()
    {
        bool isvis = isVisible;
        // Inverting the flag first makes SetVisible see a change, so the inspector value reaches
        // every child at startup.
        isVisible = !isVisible;
        SetVisible(isvis);
        SetEnable(isEnable);
    }
}
