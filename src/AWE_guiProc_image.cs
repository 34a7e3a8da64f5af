/*
 * Sizes and places a GUI element each frame from fractions of the screen. Height is measured in
 * screen widths, so the element keeps its shape on any aspect ratio. LateUpdate uses either an
 * aligned spot on the screen or, when AttachedToObject is set, that object's projected screen
 * point. Screens at least twice as wide as tall shrink most elements to 80% and pull them toward
 * the center, with exceptions chosen by the object's or its parent's name. ExecuteInEditMode makes
 * this layout run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AWE_guiProc_image : MonoBehaviour {

    public float alignHorizontal; //0.5f - center. use 0f..1f to work
    public float alignVertical;//0.5f - center. use 0f..1f to work

    public bool specialOffset;

    //сдвиг по вертикали
    public float YPercentOffset; //offset of image, using as percent of width, however, to level with text, calc this:
    //offset = (screen_height_in_pixels - width_in_pixels) / 2 + height_in_pixels;

    public float PercentWidth = 0.1f;//0.1f - percent of screen width
    public float PercentHeight = 0.1f;//0.03f - percent of screen height
    public bool SelfUpdateEveryFrame = false;//update buttom position every frame
    public GameObject AttachedToObject;//to attach GUI to objects

    Transform MyTransform;
    AWE_gui Me;
    bool SelfUpdateObj;
    void Awake()
    {
        Me = gameObject.GetComponent<AWE_gui>();
        MyTransform = transform;
        // Runs the layout once here so the element is placed before its first rendered frame.
        LateUpdate();
    }
    void OnEnable()
    {
        SelfUpdateObj = true;
    }
    public void SetVisible(bool vis)
    {
        Me.SetVisible(vis);
    }

    void LateUpdate()
    {
        Vector3 NewPos = MyTransform.position;

        
        // Needs both specialOffset and an aspect above 1.4; for example 1920 by 1080 is about 1.78
        // and qualifies.
        bool longScreen = ((float)Screen.width / Screen.height) > 1.4f && specialOffset;

        //iPhoneX problem
        float sWidth = Screen.width;

        bool specialFit2 = ((float)Screen.width / Screen.height) >= 2f;
        if (specialFit2)
        {
            if (name.Equals("UI_BG_exitopt"))
            {
                gameObject.SetActive(false);
            }
        }

        // special elements keep full size on wide screens; these names, and children of the two
        // windows below, get it.
        bool special = name.Equals("TRENER") || name.Equals("Blackout") || name.Equals("Arrow");
        bool special2 = false;

        if (transform.parent != null)
        {
            if (transform.parent.name.Equals("TrenerFake_win") || transform.parent.name.Equals("UI_optionsWin"))
            {
                special = true; if (transform.parent.name.Equals("UI_optionsWin"))
                {
                    special2 = false;
                }
            }

            // Children of these windows skip the wide-screen shrink and the center pull entirely.
            if (transform.parent.name.Equals("UI_window_Store") || transform.parent.name.Equals("UI_targetAndCount") || transform.parent.name.Equals("UI_Window_Achive") || transform.parent.name.Equals("UI_window_Garderobe") || transform.parent.name.Equals("WinLoseWindow")
                || transform.parent.name.Equals("UI_All_gameplay") || transform.parent.name.Equals("FBLevelResultWindow"))
            {
                specialFit2 = false;
            }
        }


        SelfUpdateObj = false;

        // The added 0.001 avoids dividing by zero. Scale.y is PercentHeight times width over
        // height, so at 1920 by 1080, 0.1 becomes about 0.178 of the height.
        float scrHeight = Screen.height + 0.001f;
        Vector3 Scale = new Vector3(PercentWidth, sWidth / scrHeight * PercentHeight, 1f);
        if (specialFit2)
        {
            Scale = new Vector3(PercentWidth * (special && !special2 ? 1f : 0.8f), sWidth / scrHeight * PercentHeight * (special && !special2 ? 1f : 0.8f), 1f);
        }
        MyTransform.localScale = Scale;
        if (AttachedToObject == null)
        {


            if (specialFit2)
            {
                // Take alignHorizontal 1 and Scale.x 0.1. The shrunk value is 0.86 and the normal
                // one is 0.95. Adding an eighth of the -0.09 difference gives about 0.849.
                NewPos.x = alignHorizontal * (special ? 1f : 0.8f) * (1 - Scale.x) * 0.5f + 0.5f;
                float Delta = NewPos.x - (alignHorizontal * (1 - Scale.x) * 0.5f + 0.5f);
                NewPos.x += Delta / 8f;
            }
            else
            {
                // alignHorizontal 0 gives 0.5, and 1 with Scale.x 0.2 gives 0.9.
                NewPos.x = alignHorizontal * (1 - Scale.x) * 0.5f + 0.5f;
            }

            NewPos.y = alignVertical * (1 - Scale.y) * 0.5f + 0.5f;
            if (transform.parent != null)
            {
                if (transform.parent.name.Equals("UI_window_Garderobe") || transform.parent.name.Equals("WinLoseWindow") || transform.parent.name.Equals("UI_Window_Achive"))
                {
                    // Lowers the element by a fifth of its own y, for example from 0.7 to 0.56.
                    NewPos.y -= NewPos.y * 0.2f;
                }
            }
            
            if (longScreen)
            {
                // Replaces every y computed above and ignores scale: alignVertical 0.5 gives 0.75.
                NewPos.y = alignVertical * 1.2f * 0.5f + 0.45f;
            }

            if (specialFit2)
            {
                // YPercentOffset is in screen widths, so it is multiplied by width over height. On
                // wide screens it shrinks by 0.8 along with the element.
                NewPos.y += (YPercentOffset * 0.8f) / scrHeight * sWidth;
            }
            else
            {
                NewPos.y += YPercentOffset / scrHeight * sWidth;
            }


            MyTransform.position = NewPos;
        }

        if (AttachedToObject != null)
        {
            float scrHeight2 = Screen.height + 0.001f;
            // Attached elements skip the alignment maths. Projected x is divided by the width, and
            // y is flipped against the screen height before the offset is added.
            Vector2 Position = AWE.WorldToScreenPos(AttachedToObject.transform.position);
            NewPos.x = Position.x / sWidth;
            NewPos.y = (Screen.height - Position.y) / scrHeight2;
            NewPos.y += YPercentOffset / scrHeight2 * sWidth;
            MyTransform.position = NewPos;
        }

        
    }
}
