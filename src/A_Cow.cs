using UnityEngine;

/// <summary>
/// A cow on the field. Blasts set it burning; the burn counts down to 0.
/// </summary>
public class A_Cow : MonoBehaviour
{
    public float Burning;

    void Update()
    {
        if (Burning > 0 && !AWE_trueGlobal.Pause)
        {
            Burning -= Time.deltaTime;
            if (Burning < 0)
            {
                Burning = 0;
            }
        }
    }
}
