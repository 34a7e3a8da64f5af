using UnityEngine;

/// <summary>
/// Cursor3D is where abilities go: the pointer (mouse or first touch) ray met with the field
/// plane y = 0, or with a pad the figure's spot on the field (player 2's while its button is
/// down).
/// </summary>
public class PlaneIntersect : MonoBehaviour
{
    public static Vector3 Cursor3D;

    A_AbilProc2 AAP2;

    void Start()
    {
        AAP2 = FindObjectOfType<A_AbilProc2>();
    }

    void Update()
    {
        if (GamePadModeInGame.ActionOnGamePad)
        {
            Cursor3D = A_PlayerControl.PlayControlPos;
            if (AAP2 != null && AAP2.BL_ButtonDown)
            {
                Cursor3D = A_Player2Control.PlayControlPos;
            }
            Cursor3D.y = 0;
        }
        else
        {
            Vector3 pointer = Input.mousePosition;
            if (Input.touchCount > 0)
            {
                pointer = Input.GetTouch(0).position;
            }

            Ray ray = Camera.main.ScreenPointToRay(pointer);
            float dist;
            if (new Plane(Vector3.up, Vector3.zero).Raycast(ray, out dist))
            {
                Cursor3D = ray.GetPoint(dist);
            }
        }
    }
}
