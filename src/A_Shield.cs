using UnityEngine;

/// <summary>
/// A shield on a player: it follows MeAttachedTo and after 10 s takes InShield off it and goes.
/// </summary>
public class A_Shield : MonoBehaviour
{
    public GameObject MeAttachedTo;

    float lifeTime = 10f;

    void Update()
    {
        if (MeAttachedTo == null)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = MeAttachedTo.transform.position + new Vector3(0, 0.04f, 0.02f);

        if (!AWE_trueGlobal.Pause)
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime <= 0)
            {
                MeAttachedTo.GetComponent<A_PlayerAI>().InShield = false;
                Destroy(gameObject);
            }
        }
    }
}
