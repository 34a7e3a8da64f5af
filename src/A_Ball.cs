using UnityEngine;

/// <summary>
/// A ball: flies by Dir under gravity, rolls with friction, bounces off the side and end lines
/// and scores when it crosses the end line inside a goal mouth. Gate1 is the goal team 1 shoots
/// at, Gate2 the one team 2 shoots at.
/// </summary>
public class A_Ball : MonoBehaviour
{
    public Vector3 Dir;

    public float Burning;

    public float HitMeTimer;

    public static int AccBCount;
    public static float AccCoordX;
    public static float AccCoordY;

    void Update()
    {
        AccBCount++;
        AccCoordX += transform.position.x;
        AccCoordY += transform.position.z;

        if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause && AWE_trueGlobal.WinLose == 0)
        {
            if (Burning > 0)
            {
                Burning -= Time.deltaTime;
                if (Burning < 0)
                {
                    Burning = 0;
                }
            }

            if (HitMeTimer > 0)
            {
                HitMeTimer -= Time.deltaTime;
                if (HitMeTimer < 0)
                {
                    HitMeTimer = 0;
                }
            }

            // Gravity first: the ball lands no faster than it rose, so it settles at any frame rate.
            Dir.y -= 2.7f * Time.deltaTime;
            Vector3 pos = transform.position + Dir * Time.deltaTime;

            // The ball rests at y 0.03, low enough for the kick (y < 0.048) and mine tests.
            if (pos.y <= 0.03f)
            {
                pos.y = 0.03f;
                Dir.y = -Dir.y * 0.5f;
                if (Dir.y < 0.1f)
                {
                    Dir.y = 0;
                }
                // At 0.4 a kick (power 0.7 + 0.3 x distance, A_PlayerFAN.Punch) rolls to the goal.
                Dir.x -= Dir.x * 0.4f * Time.deltaTime;
                Dir.z -= Dir.z * 0.4f * Time.deltaTime;
            }

            if (Mathf.Abs(pos.z) > 1.1f)
            {
                pos.z = pos.z > 0 ? 1.1f : -1.1f;
                Dir.z = -Dir.z * 0.7f;
            }

            if (Mathf.Abs(pos.x) > 1.45f)
            {
                int team = 0;
                foreach (GameObject G in GameObject.FindGameObjectsWithTag("Gate1"))
                {
                    if (G.transform.position.x * pos.x > 0 && Mathf.Abs(G.transform.position.z - pos.z) < 0.2f)
                    {
                        team = 1;
                    }
                }
                foreach (GameObject G in GameObject.FindGameObjectsWithTag("Gate2"))
                {
                    if (G.transform.position.x * pos.x > 0 && Mathf.Abs(G.transform.position.z - pos.z) < 0.2f)
                    {
                        team = 2;
                    }
                }

                if (team == 0)
                {
                    pos.x = pos.x > 0 ? 1.45f : -1.45f;
                    Dir.x = -Dir.x * 0.7f;
                }
                else
                {
                    // In the fireball mode (7) only a burning ball counts.
                    if (AWE_trueGlobal.GameModeType != 7 || Burning > 0)
                    {
                        if (team == 1)
                        {
                            AWE_trueGlobal.team1_points++;
                            AWE_trueGlobal.happyTeam1 = 5;
                            AWE_trueGlobal.Ach_Resheto++;
                        }
                        else
                        {
                            AWE_trueGlobal.team2_points++;
                            AWE_trueGlobal.happyTeam2 = 5;
                        }
                    }
                    pos = new Vector3(0, 0.25f, 0);
                    Dir = Vector3.zero;
                    Burning = 0;
                }
            }

            transform.position = pos;
        }
    }
}
