using UnityEngine;

/// <summary>
/// A block put on the field. A blast hides it for hidingTimer seconds; it shows again at 0.
/// </summary>
public class A_block : MonoBehaviour
{
    public float hidingTimer;

    void Update()
    {
        if (hidingTimer > 0 && !AWE_trueGlobal.Pause)
        {
            hidingTimer -= Time.deltaTime;
            if (hidingTimer < 0)
            {
                hidingTimer = 0;
            }
        }

        foreach (Renderer R in GetComponentsInChildren<Renderer>())
        {
            R.enabled = hidingTimer == 0;
        }
    }
}
