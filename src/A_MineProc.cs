/*
 * Runs a placed mine. Start snaps the mine to a fixed ground height, resets its blink timers and
 * plays a beep at its position. In each unpaused Update, child 0 blinks on a one-second cycle. The
 * mine then scans objects tagged team1, team2, FAN1, FAN2, Ball and Cow for one inside a box
 * around it and low enough. On any hit it triggers an explosion at its own position and destroys
 * itself. Pausing freezes both the blink timers and the trigger check.
 */
using UnityEngine;

public class A_MineProc : MonoBehaviour {

    public AudioClip Beep;
    /// <summary>
    /// Freqlight counts down to the next flash; FreqStoplight counts down to when the light goes
    /// off.
    /// </summary>
    float Freqlight = 0;
    float FreqStoplight = 0.2f;
    // Use this for initialization
    void Start () {
        // Starting Freqlight at 0 makes the light flash on the first unpaused frame, because 0
        // minus deltaTime is negative.
        Freqlight = 0;
        FreqStoplight = 0.2f;
        Vector3 pos = transform.position;
        pos.y = 0.01192564f;
        transform.position = pos;
        AudioSource.PlayClipAtPoint(Beep, transform.position);
	}
	
	void Update () {
        if(!AWE_trueGlobal.Pause) {
            Freqlight -= Time.deltaTime;
            FreqStoplight -= Time.deltaTime;
            // Each flash sets the off-timer to 0.07 s, so the light stays on for about 0.07 s.
            // After that the off-timer is set to 1.2 s, which is longer than the 1 s cycle, so the
            // next flash resets it before it fires again. The result is about 0.07 s on and 0.93 s
            // off.
            if(Freqlight < 0f) {
                Freqlight = 1f;
                FreqStoplight = 0.07f;
                transform.GetChild(0).gameObject.SetActive(true);
            }
            if(FreqStoplight < 0f) {
                FreqStoplight = 1.2f;
                transform.GetChild(0).gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
            //BALLS KILL
            bool intersain = false;
            // Units trigger the mine inside ±0.12 in x and z and below height 0.1. The
            // inequalities are strict, so a unit exactly on the edge does not count.
            foreach(GameObject unit in GameObject.FindGameObjectsWithTag("team1")) {
                if(unit.transform.position.x > transform.position.x - 0.12f) {
                    if(unit.transform.position.x < transform.position.x + 0.12f) {
                        if(unit.transform.position.z > transform.position.z - 0.12f) {
                            if(unit.transform.position.z < transform.position.z + 0.12f) {
                                if(unit.transform.position.y < 0.1f) {
                                    intersain = true;
                                }
                            }
                        }
                    }
                }
            }
            // The !intersain guards only skip work once a hit is found. The FAN1 scan runs
            // unguarded, but it can only set the flag, so the outcome is the same.
            if(!intersain) {
                foreach(GameObject unit in GameObject.FindGameObjectsWithTag("team2")) {
                    if(unit.transform.position.x > transform.position.x - 0.12f) {
                        if(unit.transform.position.x < transform.position.x + 0.12f) {
                            if(unit.transform.position.z > transform.position.z - 0.12f) {
                                if(unit.transform.position.z < transform.position.z + 0.12f) {
                                    if(unit.transform.position.y < 0.1f) {
                                        intersain = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach(GameObject unit in GameObject.FindGameObjectsWithTag("FAN1")) {
                if(unit.transform.position.x > transform.position.x - 0.12f) {
                    if(unit.transform.position.x < transform.position.x + 0.12f) {
                        if(unit.transform.position.z > transform.position.z - 0.12f) {
                            if(unit.transform.position.z < transform.position.z + 0.12f) {
                                if(unit.transform.position.y < 0.1f) {
                                    intersain = true;
                                }
                            }
                        }
                    }
                }
            }
            if(!intersain) {
                foreach(GameObject unit in GameObject.FindGameObjectsWithTag("FAN2")) {
                    if(unit.transform.position.x > transform.position.x - 0.12f) {
                        if(unit.transform.position.x < transform.position.x + 0.12f) {
                            if(unit.transform.position.z > transform.position.z - 0.12f) {
                                if(unit.transform.position.z < transform.position.z + 0.12f) {
                                    if(unit.transform.position.y < 0.1f) {
                                        intersain = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if(!intersain) {
                // Balls use a smaller box of ±0.07 and must be lower than 0.04.
                foreach(GameObject ball in GameObject.FindGameObjectsWithTag("Ball")) {
                    if(ball.transform.position.x > transform.position.x - 0.07f) {
                        if(ball.transform.position.x < transform.position.x + 0.07f) {
                            if(ball.transform.position.z > transform.position.z - 0.07f) {
                                if(ball.transform.position.z < transform.position.z + 0.07f) {
                                    if(ball.transform.position.y < 0.04f) {
                                        intersain = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if(!intersain) {
                // Cows use a rectangle of ±0.14 in x and ±0.1 in z, with a taller height limit of
                // 0.15.
                foreach(GameObject unit in GameObject.FindGameObjectsWithTag("Cow")) {
                    if(unit.transform.position.x > transform.position.x - 0.14f) {
                        if(unit.transform.position.x < transform.position.x + 0.14f) {
                            if(unit.transform.position.z > transform.position.z - 0.1f) {
                                if(unit.transform.position.z < transform.position.z + 0.1f) {
                                    if(unit.transform.position.y < 0.15f) {
                                        intersain = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if(intersain) {
                // Destroy takes effect at the end of the frame, so the mine cannot trigger twice
                // from one Update.
                A_AbilProc.Explosion(transform.position, 0.2f, 180f, false, 0);
                Destroy(gameObject);
            }
        }
	}
}
