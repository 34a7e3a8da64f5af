using UnityEngine;

/// <summary>
/// A computer-controlled team player. The one of its team nearest the ball runs for it and kicks
/// it toward the goal the team shoots at (team 1 at Gate1, team 2 at Gate2, as the fans of a
/// gate's team do); the others keep their place, nearer their own goal in guard mode. It flies
/// when blown up like a fan, runs about while burning, leaves the field while it has a red card
/// and pushes rivals away while Sparta lasts.
/// </summary>
public class A_PlayerAI : MonoBehaviour
{
    // The shared sway clock. The callers use it as Timer*70 turns, so it runs at 0.01 per second.
    public static float Timer;
    static int TimerFrame = -1;

    public int fly = 0;

    public float BlockedTime = 0;

    public Vector3 ExplosionDir;
    float FlyRotation;

    public float Burning;

    public bool InShield;

    public bool InSpeed;

    public float RedCard;

    public float Sparta;

    public GameObject Greenlight;

    Vector2 Home;
    float GroundY;

    Vector2 targRand;
    float BurnPanic = 0;

    GameObject Gates;
    GameObject MyGates;
    string tagToPush = "team2";

    void Awake()
    {
        Home = new Vector2(transform.position.x, transform.position.z);
        GroundY = transform.position.y;
    }

    void Start()
    {
        if (tag == "team1")
        {
            Gates = GameObject.FindWithTag("Gate1");
            MyGates = GameObject.FindWithTag("Gate2");
        }
        else
        {
            Gates = GameObject.FindWithTag("Gate2");
            MyGates = GameObject.FindWithTag("Gate1");
            tagToPush = "team1";
        }
    }

    void Update()
    {
        if (TimerFrame != Time.frameCount)
        {
            TimerFrame = Time.frameCount;
            if (!AWE_trueGlobal.Pause)
            {
                Timer += Time.deltaTime * 0.01f;
            }
        }

        if (!AWE_trueGlobal.BeginMatch || AWE_trueGlobal.Pause)
        {
            return;
        }

        if (Burning > 0)
        {
            Burning -= Time.deltaTime;
            if (Burning < 0)
            {
                Burning = 0;
            }
        }

        // A_AbilProc shows child 5 for the red card and children 6-8 for Sparta.
        if (RedCard > 0)
        {
            RedCard -= Time.deltaTime;
            if (RedCard <= 0)
            {
                RedCard = 0;
                transform.GetChild(5).gameObject.SetActive(false);
            }
        }

        if (Sparta > 0)
        {
            Sparta -= Time.deltaTime;
            if (Sparta <= 0)
            {
                Sparta = 0;
                for (int i = 6; i < 9; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        Vector3 myPos = transform.position;

        // Flight states as the fans have them: 1 ballistic until y < 0, 2 lie until BlockedTime
        // passes 2 s, 3 hop back up, 4 settle the rotation, then 0 play.
        if (fly != 0)
        {
            if (fly == 1)
            {
                transform.position = myPos + ExplosionDir * Time.deltaTime;
                ExplosionDir.y -= 2.7f * Time.deltaTime;
                if (myPos.y < 0f)
                {
                    myPos.y = 0f;
                    transform.position = myPos;
                    ExplosionDir = Vector3.zero;
                    fly = 2;
                }
                FlyRotation = (FlyRotation + 200 * Time.deltaTime) % 360;
                transform.rotation = Quaternion.Euler(0, 0, FlyRotation);
            }
            else if (fly == 2)
            {
                BlockedTime += Time.deltaTime;
                if (BlockedTime > 2)
                {
                    BlockedTime = 0;
                    ExplosionDir.y = 1;
                    fly = 3;
                }
            }
            else if (fly == 3)
            {
                transform.position = myPos + ExplosionDir * Time.deltaTime;
                ExplosionDir.y -= 2.7f * Time.deltaTime;
                AWE.Flow(ref FlyRotation, 0, 2, 3);
                transform.rotation = Quaternion.Euler(0, 0, FlyRotation);

                myPos = transform.position;
                if (myPos.y < GroundY && ExplosionDir.y < 0)
                {
                    myPos.y = GroundY;
                    transform.position = myPos;
                    fly = 4;
                }
            }
            else
            {
                AWE.Flow(ref FlyRotation, 0, 1, 2);
                AWE.Fade(ref FlyRotation, 0, 40);
                transform.rotation = Quaternion.Euler(0, 0, FlyRotation);
                if (FlyRotation == 0)
                {
                    fly = 0;
                }
            }
            return;
        }

        GameObject ball = null;
        float findminTarget = 500;
        foreach (GameObject B in GameObject.FindGameObjectsWithTag("Ball"))
        {
            float findDist = AWE.FindDistance3D_opt(myPos, B.transform.position);
            if (findDist < findminTarget)
            {
                findminTarget = findDist;
                ball = B;
            }
        }

        Vector2 targetPoint = Home;
        if ((tag == "team1" ? AWE_trueGlobal.Guard_team1 : AWE_trueGlobal.Guard_team2) && MyGates != null)
        {
            targetPoint = (Home + new Vector2(MyGates.transform.position.x, MyGates.transform.position.z)) * 0.5f;
        }

        bool chase = ball != null;
        if (chase)
        {
            foreach (GameObject P in GameObject.FindGameObjectsWithTag(tag))
            {
                if (AWE.FindDistance3D_opt(P.transform.position, ball.transform.position) < findminTarget)
                {
                    chase = false;
                }
            }
        }

        if (RedCard > 0)
        {
            // Off the field past the side line until the card runs out.
            targetPoint = new Vector2(myPos.x, 1.3f);
            chase = false;
        }
        else if (Burning > 0)
        {
            BurnPanic += Time.deltaTime;
            if (BurnPanic > 0.15f)
            {
                BurnPanic = 0;
                targRand = new Vector2(Random.Range(-1.4f, 1.4f), Random.Range(-1f, 1f));
            }
            targetPoint = targRand;
            chase = false;
        }
        else if (chase)
        {
            targetPoint = new Vector2(ball.transform.position.x, ball.transform.position.z);
        }

        Vector2 difference = targetPoint - new Vector2(myPos.x, myPos.z);
        difference.Normalize();
        difference = difference * (InSpeed ? 1f : 0.5f);

        AWE.Fade(ref myPos.x, targetPoint.x, Mathf.Abs(difference.x));
        AWE.Fade(ref myPos.z, targetPoint.y, Mathf.Abs(difference.y));
        transform.position = myPos;

        if (Sparta > 0)
        {
            A_AbilProc.Sumo(myPos, 0.1f, 1750, tagToPush);
        }

        if (chase && Gates != null && ball.GetComponent<A_Ball>().HitMeTimer == 0)
        {
            if (ball.transform.position.y < 0.048f &&
                Mathf.Abs(myPos.x - ball.transform.position.x) < 0.035f &&
                Mathf.Abs(myPos.z - ball.transform.position.z) < 0.035f)
            {
                A_PlayerFAN.Punch(ball, Gates.transform.position, InSpeed ? 1.5f : 1f, 0.3f, 0.7f);

                // The speed-players mode (8) counts kicks by team 1 players under speed-up.
                if (InSpeed && tag == "team1" && AWE_trueGlobal.GameModeType == 8)
                {
                    AWE_trueGlobal.speedPl_count++;
                }
            }
        }
    }
}
