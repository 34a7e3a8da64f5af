/*
 * Fades a GUITexture's colour toward OriginalColor each LateUpdate. SetVisible(true) activates the
 * object at zero alpha so it fades in; hiding fades alpha to 0 and then deactivates it.
 */
using UnityEngine;

public class AWE_gui : MonoBehaviour
{
    public bool Visible;
    public bool RestoreVisiblity;
    public Color OriginalColor = Color.grey;

    public void SetVisible(bool vis)
    {
        if (Visible != vis)
        {
            if (vis)
            {
                gameObject.SetActive(true);
                Color C = GetComponent<GUITexture>().color;
                C.a = 0f;
                GetComponent<GUITexture>().color = C;
            }
            Visible = vis;
        }
    }

    void Awake()
    {
        GetComponent<GUITexture>().color = new Color(OriginalColor.r, OriginalColor.g, OriginalColor.b, 0f);

        RestoreVisiblity = Visible;
    }

    void LateUpdate()
    {
        Color C = GetComponent<GUITexture>().color;

        AWE.Fade(ref C.r, OriginalColor.r, 1.5f);
        AWE.Fade(ref C.g, OriginalColor.g, 1.5f);
        AWE.Fade(ref C.b, OriginalColor.b, 1.5f);
        GetComponent<GUITexture>().color = C;

        // Alpha rises at rate 3, or 100 in render mode 3, and falls at 100.
        if (Visible)
            AWE.Fade(ref C.a, OriginalColor.a, AWE.RenderMode == 3 ? 100 : 3);
        else
        {
            AWE.Fade(ref C.a, 0f, 100);
            // The object stays active, and LateUpdate keeps running, until the fade-out reaches
            // exactly 0.
            if (C.a == 0f)
            {
                gameObject.SetActive(false);
            }

        }
        GetComponent<GUITexture>().color = C;
    }
}
