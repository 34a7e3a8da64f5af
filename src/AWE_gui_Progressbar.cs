using UnityEngine;

[ExecuteInEditMode]
public class AWE_gui_Progressbar : MonoBehaviour {


    public float alignHorizontal; //0.5f - center. use 0f..1f to work
    public float alignVertical;//0.5f - center. use 0f..1f to work

    //сдвиг по вертикали 
    public float YPercentOffset; //offset of image, using as percent of width, however, to level with text, calc this:
    //offset = (screen_height_in_pixels - height_in_pixels) / 2 + height_in_pixels;
    public float PercentWidth = 0.1f;//0.1f - percent of screen width
    public float PercentHeight = 0.1f;//0.03f - percent of screen height
    public bool SelfUpdateEveryFrame = false;//update buttom position every frame
    public bool AttachToObject;//to attach GUI to objects (text messages for example)
    public GameObject AttachedTo;//on which object attach GUI0
    public Color[] ProgressColor = new Color[4];// progress colors
    public float Progress = 0.75f;//progress value, 0..1

    Transform MyTransform;
    AWE_gui Me;
    void Awake()
    {
        Me = gameObject.GetComponent<AWE_gui>();
        MyTransform = transform;
        LateUpdate();
    }

    public void SetVisible(bool vis)
    {
        Me.SetVisible(vis);
    }

    void LateUpdate()
    {
        Vector3 NewPos = MyTransform.position;

        // The left edge stays put as the bar shrinks: the center moves left by half of the width
        // lost.
        if (!AttachToObject)
            NewPos.x = alignHorizontal * (1 - PercentWidth) * 0.5f + 0.5f - PercentWidth * (0.5f - Progress * 0.5f);

        float scrHeight = Screen.height + 0.001f;
        // Height and y are recomputed only here, with self update on or after a resolution change;
        // otherwise the width still follows Progress, as x does.
        if (SelfUpdateEveryFrame || AWE.ResolutionChanged)
        {
            Vector3 Scale = new Vector3(PercentWidth * Progress, Screen.width / scrHeight * PercentHeight, 1f);

            if (!AttachToObject)
            {
                NewPos.y = alignVertical * (1 - Scale.y) * 0.5f + 0.5f; 
                NewPos.y += YPercentOffset / scrHeight * Screen.width;
            }
            MyTransform.localScale = Scale;
        }
        else
            MyTransform.localScale = new Vector3(PercentWidth * Progress, MyTransform.localScale.y, 1f);
        if (AttachToObject)
        {
            // AttachedTo must be set when AttachToObject is on, otherwise this throws.
            Vector2 Position = AWE.WorldToScreenPos(AttachedTo.transform.position);
            NewPos.x = Position.x / Screen.width - PercentWidth * (0.5f - Progress * 0.5f);
            NewPos.y = (Screen.height - Position.y) / scrHeight;
            NewPos.y += YPercentOffset / scrHeight * Screen.width;
        }

        MyTransform.position = NewPos;

        // Progress 0..1 maps to the four colors, e.g. 0.75 gives index 2; the clamp covers values
        // outside 0..1.
        int ColorId = Mathf.RoundToInt(Progress * 3f);
        if (ColorId > 3)
            ColorId = 3;
        else if (ColorId < 0)
            ColorId = 0;
        // The texture's current alpha is kept so fades applied elsewhere are not overwritten by
        // the palette color.
        ProgressColor[ColorId].a = GetComponent<GUITexture>().color.a;
        GetComponent<GUITexture>().color = ProgressColor[ColorId];
    }
}
