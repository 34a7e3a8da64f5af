using UnityEngine;

/// <summary>
/// Cursor3D is where abilities go: the pointer (mouse or first touch) ray met with the field
/// plane y = 0, or while the pad figure is in play its spot on the field (player 2's while its
/// button is down).
/// </summary>
public class PlaneIntersect : MonoBehaviour
{
    public static Vector3 Cursor3D;

    A_AbilProc2 AAP2;
    A_PlayerControl Figure;

    void Start()
    {
        AAP2 = FindObjectOfType<A_AbilProc2>();
        Figure = FindObjectOfType<A_PlayerControl>();
    }

    void Update()
    {
        if (Figure != null && Figure.isActiveAndEnabled)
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
