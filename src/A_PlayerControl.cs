/*
 * Drives player one's controls in fixed steps. It reads buttons and axes through
 * TeamUtility.IO.InputManager, selects and binds abilities stored in AAP, and moves and animates
 * this object within a clamped area. Start first compacts the global selected-ability arrays so
 * active slots are contiguous, and records the last active index, which bounds ability cycling.
 * Update and FixedUpdate share missed and fixedFrame so that a press in a frame without a physics
 * step is still seen. The clamped position is written every step to the static PlayControlPos.
 */
using UnityEngine;
using System;


public class A_PlayerControl : MonoBehaviour
{

    public Texture CursorTex;

    Transform MyTransform;

    public A_AbilProc AAP;

    /// <summary>
    /// Distance per second along each pressed axis. With a 0.02 s step, one step moves 0.018. A
    /// diagonal applies both axes, so it moves 0.018 on x and 0.018 on z together.
    /// </summary>
    float speed = 0.9f;

    /// <summary>
    /// Rate of the body tilt sway. FixedUpdate sets it to 120 while moving and back to 60 after
    /// each active step, so an inspector value only affects the first active step.
    /// </summary>
    public float angleRot = 60;
    public float const1 = 1;
    public float const2 = 2;

    /// <summary>
    /// These latches let one press of a switch button advance the selection only once. ButtonDown
    /// can stay true across several fixed steps of the same frame.
    /// </summary>
    bool BL_left = true;
    bool BL_right = true;

    int currentAbilUse;

    public static Vector3 PlayControlPos;

    /// <summary>
    /// Index of the last active ability slot after Start, not a count: three active slots give 2.
    /// It stays 0 when no slot is active.
    /// </summary>
    int countActiveAbil;

    public GameObject Greenlight;
    public Material BWMat;

    void Start()
    {
        // Compacts the first six slots. Each empty or locked slot pulls in the first active slot
        // after it and leaves that later slot empty. For example, [A, empty, B, locked, C] becomes
        // [A, B, C, locked, empty]: slot 1 takes B, then slot 2, now empty, takes C past the
        // locked slot 3.
        for (var i = 0; i < 6; i++)
        {
            if (AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.emptySlotTexture || AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.lockSlotTexture || AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.lockSlotTexture2)
            {
                for (var j = i + 1; j < AWE_trueGlobal.SLOTS; j++)
                {
                    if (AWE_trueGlobal.SelectedAbilsType7[j] != AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.SelectedAbilsType7[j] != AWE_trueGlobal.lockSlotTexture && AWE_trueGlobal.SelectedAbilsType7[j] != AWE_trueGlobal.lockSlotTexture2)
                    {
                        AWE_trueGlobal.SelectedAbilsCount7[i] = AWE_trueGlobal.SelectedAbilsCount7[j];
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.SelectedAbilsType7[j];
                        AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[j];
                        // The source slot is cleared to the empty texture, not to a lock, so a
                        // later i can fill it again.
                        AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[j] = 0;
                        AWE_trueGlobal.SelectedAbilsCount7[j] = 0;
                        AWE_trueGlobal.SelectedAbilsType7[j] = AWE_trueGlobal.emptySlotTexture;
                        break;
                    }
                }
            }
        }
        // Scans all SLOTS, not just six, and keeps the highest index that holds an active ability.
        for (var i = 0; i < AWE_trueGlobal.SLOTS; i++)
        {
            if (AWE_trueGlobal.SelectedAbilsType7[i] != AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.SelectedAbilsType7[i] != AWE_trueGlobal.lockSlotTexture && AWE_trueGlobal.SelectedAbilsType7[i] != AWE_trueGlobal.lockSlotTexture2)
            {
                countActiveAbil = i;
            }
        }
        print("countAbils " + countActiveAbil);
    
    }
    void Awake()
    {
        MyTransform = transform;
        // In local multiplayer, the team-one trainer gets the BWMat material and a red start color
        // on its Greenlight particles.
        if (AWE_trueGlobal.LocalMP)
        {
            if (tag == "TrainerTeam1")
            {
                Greenlight.GetComponent<ParticleSystemRenderer>().material = BWMat;
                Greenlight.GetComponent<ParticleSystem>().startColor = Color.red;
            }
        }
    }

    float HS;
    float VS;

    // A press in a frame that runs no fixed step waits in missed for the next frame's steps.
    string missed = "";
    /// <summary>
    /// Frame number of the latest fixed step. Unity runs a frame's fixed steps before its Update,
    /// so Update can tell whether this frame had one.
    /// </summary>
    int fixedFrame;

    void Update()
    {
        // A fixed step already ran this frame and saw any press directly, so the backlog is
        // dropped.
        if (fixedFrame == Time.frameCount)
        {
            missed = "";
        }
        else
        {
            // No fixed step ran this frame. Each press of the six watched buttons is appended with
            // a trailing space and stays until the Update of a frame that had a fixed step.
            foreach (string b in new[] { "SwitchAbilLeft", "SwitchAbilRight", "QuickAbilX", "QuickAbilB", "QuickAbilY", "Fire" })
                if (TeamUtility.IO.InputManager.GetButtonDown(b, TeamUtility.IO.PlayerID.One)) missed += b + " ";
        }
    }

    bool ButtonDown(string button)
    {
        // The trailing space matches a whole entry of missed. Because only Update clears missed, a
        // recorded press counts as down in every fixed step of the next frame that has one.
        return TeamUtility.IO.InputManager.GetButtonDown(button, TeamUtility.IO.PlayerID.One) || missed.Contains(button + " ");
    }

    void FixedUpdate()
    {
        fixedFrame = Time.frameCount;
        // The real position is reread every step, so a change made elsewhere to this transform is
        // kept before input is applied.
        PlayControlPos = MyTransform.position;

        if (AWE_trueGlobal.BeginMatch)
        {
            if(!AWE_trueGlobal.Pause)
            {
                // Holding any quick button for 1.5 s in total binds the selected ability to that
                // button; releasing all three resets the timer. In FixedUpdate, Time.deltaTime is
                // the fixed step length, so with 0.02 s steps this takes 75 steps.
                if (TeamUtility.IO.InputManager.GetButton("QuickAbilX", TeamUtility.IO.PlayerID.One) ||
                    TeamUtility.IO.InputManager.GetButton("QuickAbilB", TeamUtility.IO.PlayerID.One) ||
                    TeamUtility.IO.InputManager.GetButton("QuickAbilY", TeamUtility.IO.PlayerID.One))
                {
                    AAP.quickAbilCreate = AAP.quickAbilCreate + Time.deltaTime;
                }
                else
                {
                    AAP.quickAbilCreate = 0;
                }
                if (AAP.quickAbilCreate >= 1.5f)
                {
                    AAP.quickAbilCreate = 0;
                    // If several are held, X wins over B and B over Y. A negative binding means
                    // unbound. Otherwise the old slot's icon is hidden before the new slot is
                    // shown with the button's texture.
                    if (TeamUtility.IO.InputManager.GetButton("QuickAbilX", TeamUtility.IO.PlayerID.One))
                    {
                        if (AAP.quickAbilX >= 0) 
                        {
                            AAP.AbilQuickImages[AAP.quickAbilX].SetVisible(false);
                        }
                        AAP.quickAbilX = AAP.currentAbilUse; 
                        AAP.AbilQuickImages[AAP.currentAbilUse].GetComponent<GUITexture>().texture = AAP.XButton; 
                        AAP.AbilQuickImages[AAP.currentAbilUse].SetVisible(true);
                    }
                    else
                    {
                        if (TeamUtility.IO.InputManager.GetButton("QuickAbilB", TeamUtility.IO.PlayerID.One))
                        {
                            if (AAP.quickAbilB >= 0) 
                            {
                                AAP.AbilQuickImages[AAP.quickAbilB].SetVisible(false);
                            }
                            AAP.quickAbilB = AAP.currentAbilUse; 
                            AAP.AbilQuickImages[AAP.currentAbilUse].GetComponent<GUITexture>().texture = AAP.BButton; 
                            AAP.AbilQuickImages[AAP.currentAbilUse].SetVisible(true);
                        }
                        else
                        {
                            if (TeamUtility.IO.InputManager.GetButton("QuickAbilY", TeamUtility.IO.PlayerID.One))
                            {
                                if (AAP.quickAbilY >= 0) 
                                {
                                    AAP.AbilQuickImages[AAP.quickAbilY].SetVisible(false);
                                }
                                AAP.quickAbilY = AAP.currentAbilUse; 
                                AAP.AbilQuickImages[AAP.currentAbilUse].GetComponent<GUITexture>().texture = AAP.YButton; 
                                AAP.AbilQuickImages[AAP.currentAbilUse].SetVisible(true);
                            }
                        }
                    }
                }

                // Left wraps from index 0 to countActiveAbil, and right wraps from countActiveAbil
                // to 0. The newly selected button gets Action set.
                if (ButtonDown("SwitchAbilLeft"))
                {
                    if (BL_left)
                    {
                        BL_left = false;
                        AAP.currentAbilUse--;
                        if (AAP.currentAbilUse < 0) 
                        {
                            AAP.currentAbilUse = countActiveAbil;
                        }
                        AAP.AbilButtons [AAP.currentAbilUse].Action = true; 
                    }
                }
                else
                {
                    BL_left = true;
                }
            
                if (ButtonDown("SwitchAbilRight"))
                {
                    if (BL_right)
                    {
                        BL_right = false;
                        AAP.currentAbilUse++;
                        if (AAP.currentAbilUse > countActiveAbil) 
                        {
                            AAP.currentAbilUse = 0;
                        }
                        AAP.AbilButtons [AAP.currentAbilUse].Action = true; 
                    }
                }
                else
                {
                    BL_right = true;
                }
            
            
                // Only the first of X, B, Y and Fire found down is handled. A quick button with a
                // negative binding returns at once, which also skips the animation and movement
                // below for this step.
                if (ButtonDown("QuickAbilX") ||
                    ButtonDown("QuickAbilB") ||
                    ButtonDown("QuickAbilY") ||
                    ButtonDown("Fire"))
                {
                    if (ButtonDown("QuickAbilX"))
                    {
                        if (AAP.quickAbilX >= 0) 
                        {
                            AAP.BL_ButtonDown = true;
                            // InstrumentSlottemp is one-based: slot index 0 is stored as 1.
                            AAP.InstrumentSlottemp = AAP.quickAbilX + 1;
                        } 
                        else
                        {
                            return;
                        }
                    } 
                    else
                    {
                        if (ButtonDown("QuickAbilB"))
                        {
                            if (AAP.quickAbilB >= 0) 
                            {
                                AAP.BL_ButtonDown = true;
                                AAP.InstrumentSlottemp = AAP.quickAbilB + 1;
                            } 
                            else
                            {
                                return;
                            }
                        } 
                        else
                        {
                            if (ButtonDown("QuickAbilY"))
                            {
                                if (AAP.quickAbilY >= 0) 
                                {
                                    AAP.BL_ButtonDown = true;
                                    AAP.InstrumentSlottemp = AAP.quickAbilY + 1;
                                } 
                                else
                                {
                                    return;
                                }
                            } 
                            else
                            {    
                                if (ButtonDown("Fire"))
                                {
                                    AAP.BL_ButtonDown = true;
                                    AAP.InstrumentSlottemp = AAP.currentAbilUse + 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // BL_ButtonDown is true only in steps where a handled press was seen.
                    AAP.BL_ButtonDown = false;
                }
            
            
                // Idle arm swing: children 1 and 2 swing 20 degrees around +40 and -40, at
                // different rates taken from A_PlayerAI.Timer. Movement below overrides this.
                MyTransform.GetChild(1).localRotation = Quaternion.Euler(0,0,-AWE.RADsin(A_PlayerAI.Timer*70*AWE.PI2)*20+40);
                MyTransform.GetChild(2).localRotation = Quaternion.Euler(0,0,AWE.RADsin(A_PlayerAI.Timer*56*AWE.PI2)*20-40);
     
                // The second axis is used only when the first one reads exactly 0.
                HS = TeamUtility.IO.InputManager.GetAxis("HorizontalMove", TeamUtility.IO.PlayerID.One);
                if (HS == 0) {
                    HS = TeamUtility.IO.InputManager.GetAxis("HorizontalSwitch2", TeamUtility.IO.PlayerID.One);
                }
                VS = TeamUtility.IO.InputManager.GetAxis("VerticalMove", TeamUtility.IO.PlayerID.One);
                if (VS == 0) {
                    VS = TeamUtility.IO.InputManager.GetAxis("VerticalSwitch2", TeamUtility.IO.PlayerID.One);
                }
          
                // The axes are mirrored: a negative horizontal value moves toward +x, and a
                // negative vertical value moves toward +z. Each direction past the 0.5 dead zone
                // also switches the arms to a faster swing around ±145 degrees and doubles the
                // tilt rate.
                if (HS < -0.5f)
                {
                    PlayControlPos += Vector3.right * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0,0,AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20+145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0,0,-AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20-145);
                    angleRot = 120;
                }
            
                if (HS > 0.5f)
                {
                    PlayControlPos += Vector3.left * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0,0,AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20+145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0,0,-AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20-145);
                    angleRot = 120;
                }
            
                
                if (VS < -0.5f)
                {
                    PlayControlPos += Vector3.forward * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0,0,AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20+145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0,0,-AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20-145);
                    angleRot = 120;
                }
            
                if (VS > 0.5f)
                {
                    PlayControlPos += Vector3.back * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0,0,AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20+145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0,0,-AWE.RADcos(A_PlayerAI.Timer*125*AWE.PI2)*20-145);
                    angleRot = 120;
                }
           
                // Keeps the player within x from -1.42 to 1.42 and z from -1.05 to 1.05. y is left
                // as the transform has it.
                if (PlayControlPos.x > 1.42f)
                {
                    PlayControlPos.x = 1.42f;
                }
                if (PlayControlPos.x < -1.42f)
                {
                    PlayControlPos.x = -1.42f;
                }
                if (PlayControlPos.z > 1.05f)
                {
                    PlayControlPos.z = 1.05f;
                }
                if (PlayControlPos.z < -1.05f)
                {
                    PlayControlPos.z = -1.05f;
                }
    
                MyTransform.position = new Vector3(PlayControlPos.x, MyTransform.position.y, PlayControlPos.z);
              
                // Body tilt of up to 3 degrees at rate angleRot. Resetting the rate to 60
                // afterwards means the faster rate applies only in steps with movement.
                MyTransform.localRotation = Quaternion.Euler(0, 0, -AWE.RADsin(A_PlayerAI.Timer * angleRot * AWE.PI2) * 3);
                angleRot = 60;
            }
        }
    }    
}
