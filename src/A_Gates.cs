using UnityEngine;

/// <summary>
/// A goal. It slides along z toward Target (set by the gate ability), 1 unit per second.
/// </summary>
public class A_Gates : MonoBehaviour
{
    public float Target;

    void Awake()
    {
        Target = transform.position.z;
    }

    void Update()
    {
        if (!AWE_trueGlobal.Pause)
        {
            Vector3 pos = transform.position;
            AWE.Fade(ref pos.z, Target, 1f);
            transform.position = pos;
        }
    }
}
