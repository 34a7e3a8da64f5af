/*
 * Runs one crowd fan. On waking it joins the team of the nearer gate and takes that team's colour,
 * highlight and optional flag; its speed and looks come from FansNumber, the count of fans present
 * at that moment. In each unpaused frame of a match it either plays out a knock-back sequence
 * driven by fly, or walks toward the nearest ball with a per-fan wobble. While Burning is above 0
 * it runs to random points instead, and it sometimes punches a close ball toward its gate through
 * the static Punch. Fans with an even count also call Sumo and SumoFAN on the opposing tags every
 * frame, and after 20 s fans head to (0, 1.4) and are destroyed past z = 1.3.
 */
using UnityEngine;

public class A_PlayerFAN : MonoBehaviour
{
    public GameObject targetBall;
    float fanActivity = 0;

    public GameObject Highlight_left;
    public GameObject Highlight_right;
    public GameObject Gates;

    public float Accuracy;

    public float Power;

    float Speed;

    public float SpeedInCalc;
    
    /// <summary>
    /// Knock-back state: 0 walking, 1 thrown by ExplosionDir, 2 lying down, 3 hopping up, 4
    /// straightening. This class never sets fly to 1; once it is set, Update steps through 2, 3 and
    /// 4 back to 0.
    /// </summary>
    public int fly = 0;

    public float BlockedTime = 0;

    public Vector3 ExplosionDir;
    float FlyRotation;

    public Material Team1mtrl;
    public Material Team2mtrl;

    public GameObject FlagTeam1Pref;
    public GameObject FlagTeam2Pref;

    public GameObject Flaggy;

    /// <summary>
    /// Seconds left on fire. While this is above 0, the fan runs at speed 0.47 toward random
    /// points.
    /// </summary>
    public float Burning;

    Vector2 targRand;
    float BurnPanic = 0;

    public ParticleSystem MyFire;

    Transform LeftHand;
    Transform RightHand;

    /// <summary>
    /// Number of objects tagged FAN1 or FAN2 when this fan woke. It sets speed, spin, wobble, hand
    /// phase, the flag and the extra child.
    /// </summary>
    int FansNumber;

    /// <summary>
    /// Tags passed to Sumo and SumoFAN: the opposing team and its fans.
    /// </summary>
    string tagToPush1 = "team2";
    string tagToPush2 = "FAN2";

    void Awake()
    {
        LeftHand = transform.GetChild(2).transform;
        RightHand = transform.GetChild(3).transform;

        MyFire = gameObject.transform.GetChild(4).GetComponent<ParticleSystem>();

        FansNumber = GameObject.FindGameObjectsWithTag("FAN1").Length;
        FansNumber = FansNumber + GameObject.FindGameObjectsWithTag("FAN2").Length;   

        fanActivity = 0;

        Vector3 FanPos = transform.position;
        float distTemp = 20;

        bool team2gate = false;

        // The fan joins the nearer gate's team. Each Gate1 overwrites the choice, so the last one
        // found sets distTemp. A Gate2 takes over only when it is strictly closer than that, or
        // than 20 if there is no Gate1, so ties go to team one.
        foreach (GameObject G in GameObject.FindGameObjectsWithTag("Gate1"))
        {
            distTemp = AWE.FindDistance3D_opt(FanPos, G.transform.position);
            Gates = G;
            tagToPush1 = "team2";
            tagToPush2 = "FAN2";
            gameObject.tag = "FAN1";
            gameObject.GetComponent<Renderer>().material = Team1mtrl;
            team2gate = false;
        }

        foreach (GameObject G in GameObject.FindGameObjectsWithTag("Gate2"))
        {
            if (AWE.FindDistance3D_opt(FanPos, G.transform.position) < distTemp)
            {
                Gates = G;
                tagToPush1 = "team1";
                tagToPush2 = "FAN1";
                gameObject.tag = "FAN2";
                gameObject.GetComponent<Renderer>().material = Team2mtrl;
                team2gate = true;
            }
        }
        
        // The highlight goes at x = -0.7 or x = 0.7, on the gate's side of x = 0 and at the gate's
        // z.
        if (Gates.transform.position.x < 0)
        {
            Instantiate(Highlight_left, new Vector3(-0.7f, 0.1f, Gates.transform.position.z), Quaternion.Euler(-90, 0, 0));
        }
        else
        {
            Instantiate(Highlight_right, new Vector3(0.7f, 0.1f, Gates.transform.position.z), Quaternion.Euler(-90, 0, 0));
        }
        
        // Every fan starts at z = 1.2 and keeps its x.
        FanPos.z = 1.2f;
        transform.position = FanPos;
        
        // Base speed runs from 0.4 to 0.56 by FansNumber % 5. For example, 7 fans give 7 % 5 = 2
        // and a speed of 0.48.
        Speed = (0.4f + (FansNumber % 5) * 0.04f);
        SpeedInCalc = Speed;

        Burning = 0;

        Flaggy = null;
        // Every fourth count carries a team flag at 0.7 scale.
        if (FansNumber % 4 == 0)
        {
            if (!team2gate)
            {
                Flaggy = Instantiate(FlagTeam1Pref, transform.position, Quaternion.Euler(- 90, 0, 0)) as GameObject;
            }
            else
            {
                Flaggy = Instantiate(FlagTeam2Pref, transform.position, Quaternion.Euler(- 90, 0, 0)) as GameObject;
            }
            if (Flaggy != null)
            {
                Flaggy.transform.localScale = Flaggy.transform.localScale * 0.7f;
            }
        }

        // Child 5 is kept only when FansNumber % 3 is 1.
        if (FansNumber % 3 != 1)
        {
            Destroy(transform.GetChild(5).gameObject); 
        }

        if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
        {
            transform.GetChild(0).gameObject.SetActive(false); 
        }

    }
    void Start()
    {

    }
    /// <summary>
    /// Sends a ball toward to. Its direction is the angle to the target plus a random offset within
    /// ±Accuraci, and its strength grows with distance. For example, distance 2 and mulPower 1 give
    /// Power 0.7 + 0.6 = 1.3 and a vertical part of (0.65 - 0.2) * HeightMUL; the 1.3 is split over
    /// x and z by sin and cos of the angle. HitMeTimer is set nonzero, and fans only punch a ball
    /// whose HitMeTimer is 0.
    /// </summary>
    public static void Punch(GameObject ball, Vector3 to, float mulPower, float Accuraci, float HeightMUL)
    {
        float Angle = AWE.GetAngle2D(to.x, to.z, ball.transform.position.x, ball.transform.position.z) + UnityEngine.Random.Range(-Accuraci, Accuraci);

        float Power = 0.7f + AWE.FindDistance2D(new Vector2(to.x, to.z), new Vector2(ball.transform.position.x, ball.transform.position.z)) * 0.3f;
        Power *= mulPower;
        
        A_Ball ballScript = ball.GetComponent<A_Ball>();

        ballScript.Dir = new Vector3(AWE.RADsin(Angle) * Power, (Power * 0.5f - 0.2f) * HeightMUL, AWE.RADcos(Angle) * Power);
        ballScript.HitMeTimer = 0.85f;
        AWE_coreCalc.Punch_Sound(ball.transform.position);

    }
    void Update()
    {
        Vector3 myPos = transform.position;
        
        if (AWE_trueGlobal.BeginMatch)
        {
            if (!AWE_trueGlobal.Pause)
            {
                // While burning, the fire plays and speed is forced to 0.47. Emission stops once
                // the timer reaches 0.
                if (Burning > 0)
                {
                    if (!MyFire.isPlaying)
                    {
                        MyFire.Play();
                    }
                    MyFire.enableEmission = true;
                    Burning = Burning - Time.deltaTime;
                    Speed = 0.47f;
                    if (Burning <= 0)
                    {
                        MyFire.enableEmission = false;
                    }
                }
                
                // Once the countdown overshoots below 0, it is reset to 0 and the base speed from
                // Awake is restored.
                if (Burning < 0)
                {
                    Burning = 0;
                    MyFire.enableEmission = false;

                    Speed = (0.4f + (FansNumber % 5) * 0.04f);
                }
                
                if (fly != 0)
                {
                    Vector3 tempFanPos = transform.position;
                    
                    // Thrown: the fan moves by ExplosionDir with a downward pull of 2.7 per
                    // second. It spins at (FansNumber % 3 - 1.8) * 150 degrees per second, which
                    // is -270, -120 or +30. The ground test uses the position from before this
                    // frame's move; on landing the fan snaps to y = 0 and ExplosionDir is cleared.
                    if (fly == 1)
                    {
                        transform.position = transform.position + ExplosionDir * Time.deltaTime;
                        ExplosionDir.y = ExplosionDir.y - 2.7f * Time.deltaTime;
                        
                        if (tempFanPos.y < 0f)
                        {
                            tempFanPos.y = 0f;
                            transform.position = tempFanPos;
                            ExplosionDir = new Vector3(0, 0, 0);
                            fly = 2;
                        }
                        
                        FlyRotation = FlyRotation + ((FansNumber % 3 - 1.8f) * 150) * Time.deltaTime;
                        // Keeps FlyRotation between 0 and 360.
                        if (FlyRotation > 360)
                        {
                            FlyRotation = FlyRotation - 360;
                        }
                        if (FlyRotation < 0)
                        {
                            FlyRotation = FlyRotation + 360;
                        }
                        transform.rotation = Quaternion.Euler(0, 0, FlyRotation);
                    }
                    
                    else
                        
                        if (fly == 2)
                    {
                        // The fan lies for 2 s, then gets an upward speed of 1. ExplosionDir's x
                        // and z were cleared on landing, so the hop goes straight up.
                        BlockedTime = BlockedTime + Time.deltaTime;
                        if (BlockedTime > 2)
                        {
                            BlockedTime = 0;
                            ExplosionDir.y = 1;
                            fly = 3;
                        }
                    }
                    
                    else
                        
                        if (fly == 3)
                    {
                        transform.position = transform.position + ExplosionDir * Time.deltaTime;
                        ExplosionDir.y = ExplosionDir.y - 2.7f * Time.deltaTime;
                        
                        AWE.Flow(ref FlyRotation, 0, 2, 3);
                        transform.rotation = Quaternion.Euler(0, 0, FlyRotation);
                        
                        tempFanPos = transform.position;
                        // The fan lands only while falling, so the start of the hop, which begins
                        // near y = 0, is not caught.
                        if (tempFanPos.y < 0.05348875f && ExplosionDir.y < 0)
                        {
                            tempFanPos.y = 0.05348875f;
                            transform.position = tempFanPos;
                            fly = 4;
                        }
                    }
                    else
                        
                        if (fly == 4)
                    {
                        AWE.Flow(ref FlyRotation, 0, 1, 2);
                        AWE.Fade(ref FlyRotation, 0, 40);
                        transform.rotation = Quaternion.Euler(0, 0, FlyRotation);
                        
                        // The fan returns to walking only when the rotation is exactly 0.
                        if (FlyRotation == 0)
                        {
                            fly = 0;
                        }
                    }

                }
                else
                {
                    Vector2 targetPoint = new Vector2(0, 0);
                    
                    float findminTarget = 500;
                    
                    // Picks the nearest Ball on the x-z plane. With no ball, the target stays (0,
                    // 0) and targetBall keeps its last value.
                    foreach (GameObject Ball in GameObject.FindGameObjectsWithTag("Ball"))
                    {
                        float findDist = AWE.FindDistance2D_opt(new Vector2(myPos.x, myPos.z),
                        new Vector2(Ball.transform.position.x, Ball.transform.position.z));
                        
                        if (findDist < findminTarget)
                        {
                            findminTarget = findDist;
                            targetPoint.x = Ball.transform.position.x;
                            targetPoint.y = Ball.transform.position.z;
                            
                            targetBall = Ball;
                        }
                    }
                    // After 20 s the fan heads for (0, 1.4). Before that, a circling offset is
                    // added with radius ((FansNumber - 1) % 12) * 0.05 on x and ((FansNumber - 1)
                    // % 8) * 0.05 on z. FansNumber 1 gives radius 0, so that fan goes straight for
                    // the ball.
                    if (fanActivity > 20)
                    {
                        targetPoint = new Vector2(0, 1.4f);
                    }
                    else
                    {
                        targetPoint.x = targetPoint.x +
                            Mathf.Cos(FansNumber % 6 * 3.154f + A_PlayerAI.Timer * 47) * (((FansNumber - 1) % 12) * 0.05f);
                        targetPoint.y = targetPoint.y +
                            Mathf.Sin(FansNumber % 4 * 3.451f + A_PlayerAI.Timer * 40) * (((FansNumber - 1) % 8) * 0.05f);
                    }
                    
                    // Burning replaces the target with a random point redrawn every 0.15 s.
                    // Random.Range with ints excludes the maximum, so each coordinate is -2, -1, 0
                    // or 1.
                    if (Burning > 0)
                    {
                        BurnPanic = BurnPanic + Time.deltaTime;
                        if (BurnPanic > (0.15f))
                        {
                            BurnPanic = 0;
                            targRand.x = Random.Range(-2, 2);
                            targRand.y = Random.Range(-2, 2);
                        }

                        targetPoint = targRand;
                    }
                    
                    Vector2 difference = targetPoint;
                    difference.x = difference.x - myPos.x;
                    difference.y = difference.y - myPos.z;
                    
                    // Normalizing and then scaling splits SpeedInCalc between the axes the way the
                    // direction does. For example, direction (3, 4) gives 0.6 and 0.8 of it as the
                    // Fade amounts.
                    difference.Normalize();
                    difference = difference * SpeedInCalc;
                    
                    AWE.Fade(ref myPos.x, targetPoint.x, Mathf.Abs(difference.x));
                    AWE.Fade(ref myPos.z, targetPoint.y, Mathf.Abs(difference.y));
                    
                    transform.position = myPos;
                    
                    if (targetBall != null)
                    {
                        if (targetBall.GetComponent<A_Ball>().HitMeTimer == 0)
                        {
                            // A punch needs a ball with HitMeTimer 0, a 2-in-10 roll (8 or 9 out
                            // of 0 to 9), the ball below y = 0.048, and the ball within 0.035 on
                            // both x and z. The punch goes toward this fan's gate with Power + 0.6
                            // and a 0.7 height factor.
                            if ((Random.Range(0, 10)) > 7)
                            {
                                if (targetBall.transform.position.y < 0.048f)
                                {
                                    if (Mathf.Abs(myPos.x - targetBall.transform.position.x) < 0.035f)
                                    {
                                        if (Mathf.Abs(myPos.z - targetBall.transform.position.z) < 0.035f)
                                        {
                                            Punch(targetBall, Gates.transform.position, Power + 0.6f, Accuracy, 0.7f); 
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                    Quaternion myRot = transform.rotation;
                    // Writes the quaternion's z component directly, not an angle, so the tilt
                    // follows the cosine of the x position as the fan walks.
                    myRot.z = AWE.RADcos(transform.position.x * 100) * 0.03f; 
                    
                    transform.rotation = myRot;
                }
            }
        }
        // Runs every frame, even before the match or while paused, but only for an even
        // FansNumber.
        if ((FansNumber % 2) == 0)
        {
            A_AbilProc.Sumo(transform.position, 0.1f, 1750, tagToPush1);
            A_AbilProc.SumoFAN(transform.position, 0.1f, 1750, tagToPush2);
        }

        // SpeedInCalc is public and is reset to Speed each frame, so a change made to it elsewhere
        // lasts only until this line.
        SpeedInCalc = Speed;

        // Hands swing 60 degrees around ±90, phase-shifted by FansNumber so that fans move out of
        // step.
        LeftHand.localRotation = Quaternion.Euler(0, 0, -AWE.RADsin(A_PlayerAI.Timer * 70 * AWE.PI2 + FansNumber *0.3f) * 60 + 90);
        RightHand.localRotation = Quaternion.Euler(0, 0, AWE.RADsin(A_PlayerAI.Timer * 56 * AWE.PI2 + FansNumber * 0.3f) * 60 - 90);

        if(Flaggy != null)
        {
            // The flag follows the fan and sways up to 20 degrees with the x position, then is
            // laid back by -90 degrees about X.
            Flaggy.transform.position = transform.position + new Vector3(-0.025f, 0.25f, -0.02f);
            Flaggy.transform.rotation = Quaternion.Euler(0f, 0, AWE.RADcos(transform.position.x * 70) * 4 * 5);  
            Flaggy.transform.rotation *= Quaternion.Euler(-90, 0, 0);
        }

        if (!AWE_trueGlobal.Pause)
        {
            // fanActivity counts unpaused time from Awake, including time before the match begins.
            // After 20 s, a fan past z = 1.3 removes its flag and itself.
            fanActivity = fanActivity + Time.deltaTime;
            if (fanActivity > 20)
            {
                if (transform.position.z > 1.3f)
                {
                    if (Flaggy != null)
                    {
                        DestroyImmediate(Flaggy);
                    }
                    DestroyImmediate(gameObject);
                }
            }
        }
    }
}
