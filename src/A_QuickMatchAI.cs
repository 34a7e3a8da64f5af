using UnityEngine;

/// <summary>
/// The computer side (team 2) when no second player plays. Every 6-12 s of play it takes one of
/// the abilities the level gives the computer (AITournamentAbils, id + 100 per level) and uses it
/// the way A_AbilProc does: slow motion, a fireball, a red card for the team 1 player nearest the
/// ball, or Gate2 shifted in front of the ball. Abilities that need a prefab are passed over.
/// </summary>
public class A_QuickMatchAI : MonoBehaviour
{
    float AbilTimer = 10f;

    void Update()
    {
        if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause && AWE_trueGlobal.WinLose == 0 && AWE_trueGlobal.MapMenuMode != 2)
        {
            AbilTimer -= Time.deltaTime;
            if (AbilTimer > 0)
            {
                return;
            }
            AbilTimer = Random.Range(6f, 12f);

            int[] abils = AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected];
            GameObject ball = GameObject.FindWithTag("Ball");
            if (abils.Length == 0 || ball == null)
            {
                return;
            }
            int abil = abils[Random.Range(0, abils.Length)] % 100;

            if (abil == 6)
            {
                if (A_AbilProc.turnSlowMo <= 0)
                {
                    A_AbilProc.turnSlowMo = 7f;
                }
            }
            else if (abil == 8)
            {
                ball.GetComponent<A_Ball>().Burning = 5;
            }
            else if (abil == 12)
            {
                float closest = 100f;
                GameObject closestPlayer = null;
                foreach (GameObject player in GameObject.FindGameObjectsWithTag("team1"))
                {
                    float dist = AWE.FindDistance3D_opt(player.transform.position, ball.transform.position);
                    if (closest > dist && player.GetComponent<A_PlayerAI>().RedCard == 0)
                    {
                        closest = dist;
                        closestPlayer = player;
                    }
                }
                if (closestPlayer != null)
                {
                    closestPlayer.GetComponent<A_PlayerAI>().RedCard = 20;
                    closestPlayer.transform.GetChild(5).gameObject.SetActive(true);
                }
            }
            else if (abil == 17)
            {
                float target = ball.transform.position.z;
                if (target > 0.9f) target = 0.9f;
                else if (target < -0.9f) target = -0.9f;

                foreach (GameObject Gate in GameObject.FindGameObjectsWithTag("Gate2"))
                {
                    Gate.GetComponent<A_Gates>().Target = target;
                }
            }
        }
    }
}
