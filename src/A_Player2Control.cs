/*
 * Reads player two's input through TeamUtility's InputManager and drives this object and a shared
 * A_AbilProc2. Start compacts the global ability slot arrays so that filled slots come first, and
 * records the last filled index. Update buffers presses made in frames that run no fixed step.
 * FixedUpdate always publishes the position to static PlayControlPos. Once the match has begun and
 * while unpaused, it also handles quick-slot binding by holding a button, slot cycling, firing,
 * and movement clamped to the field, and animates two child parts from A_PlayerAI.Timer.
 */
using UnityEngine;
using TeamUtility.IO;

public class A_Player2Control : MonoBehaviour {

    public Texture CursorTex;

    /// <summary>
    /// Cached in Awake, which runs before Start and FixedUpdate.
    /// </summary>
    private Transform MyTransform;
    /// <summary>
    /// Static so that other code can read player two's position. It is written at the start of
    /// every fixed step, even before the match begins.
    /// </summary>
    public static Vector3 PlayControlPos;
    private float speed = 0.9f;
    public float angleRot = 60;
    public A_AbilProc2 AAP;
    /// <summary>
    /// Edge latches: a switch acts once per press and re-arms only when a fixed step sees that
    /// button not pressed.
    /// </summary>
    bool BL_left = true;
    bool BL_right = true;
    /// <summary>
    /// The highest filled slot index after compaction; cycling wraps within 0 to this value. It
    /// stays 0 if no slot is filled.
    /// </summary>
    int countActiveAbil;

    private float HS;
    private float VS;

    void Start() {
        // For each of the first six slots that is empty or locked, the next filled slot up to
        // SLOTS is moved into it and its source is cleared. For example, [A, empty, B, lock]
        // becomes [A, B, empty, lock]; a later empty slot finds only locks and stays as it is.
        for(int i = 0; i < 6; i++) {
            if(AWE_trueGlobal.SelectedAbilsType27[i] == AWE_trueGlobal.emptySlotTexture || AWE_trueGlobal.SelectedAbilsType27[i] == AWE_trueGlobal.lockSlotTexture || AWE_trueGlobal.SelectedAbilsType27[i] == AWE_trueGlobal.lockSlotTexture2) {
                for(int j = i + 1; j < AWE_trueGlobal.SLOTS; j++) {
                    if(AWE_trueGlobal.SelectedAbilsType27[j] != AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.SelectedAbilsType27[j] != AWE_trueGlobal.lockSlotTexture && AWE_trueGlobal.SelectedAbilsType27[j] != AWE_trueGlobal.lockSlotTexture2){
                        AWE_trueGlobal.SelectedAbilsCount27[i] = AWE_trueGlobal.SelectedAbilsCount27[j];
                        AWE_trueGlobal.SelectedAbilsType27[i] = AWE_trueGlobal.SelectedAbilsType27[j];
                        AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[i] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[j];
                        AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[j] = 0;
                        AWE_trueGlobal.SelectedAbilsType27[j] = AWE_trueGlobal.emptySlotTexture;
                        AWE_trueGlobal.SelectedAbilsCount27[j] = 0;
                        break;
                    }
                }
            }
        }
        // Scans every slot, so the last filled index wins.
        for(int i = 0; i < AWE_trueGlobal.SLOTS; i++) {
            if(AWE_trueGlobal.SelectedAbilsType27[i] != AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.SelectedAbilsType27[i] != AWE_trueGlobal.lockSlotTexture && AWE_trueGlobal.SelectedAbilsType27[i] != AWE_trueGlobal.lockSlotTexture2) {
                countActiveAbil = i;
            }
        }
    }

    void Awake()
    {
        MyTransform = transform;
    }

    // A press in a frame that runs no fixed step waits in missed for the next frame's steps.
    string missed = "";
    /// <summary>
    /// Holds the frame number of the most recent FixedUpdate.
    /// </summary>
    int fixedFrame;

    /// <summary>
    /// Unity runs FixedUpdate before Update within a frame. If a fixed step ran this frame, it has
    /// already seen the buffer, so the buffer is cleared. Otherwise presses are recorded. For
    /// example, Fire pressed in frame 10 with no step gives "Fire ", which frame 11's steps read
    /// before Update clears it.
    /// </summary>
    void Update() {
        if(fixedFrame == Time.frameCount) {
            missed = "";
        }else {
            foreach(string b in new[] { "SwitchAbilLeft", "SwitchAbilRight", "QuickAbilX", "QuickAbilB", "QuickAbilY", "Fire" })
                if(InputManager.GetButtonDown(b, PlayerID.Two)) missed += b + " ";
        }
    }

    /// <summary>
    /// The trailing space is the delimiter, so only whole button names match in the buffer.
    /// </summary>
    bool ButtonDown(string button) {
        return InputManager.GetButtonDown(button, PlayerID.Two) || missed.Contains(button + " ");
    }

    void FixedUpdate ()
    {
        fixedFrame = Time.frameCount;
        PlayControlPos = MyTransform.position;

        if(AWE_trueGlobal.BeginMatch)
        {
            if (!AWE_trueGlobal.Pause)
            {
                // Holding any quick button adds the step time. After 1.5 s, the current ability is
                // bound to the held button, with X checked before B and then Y. The timer then
                // resets, so a rebind needs another full hold.
                if (InputManager.GetButton("QuickAbilX", PlayerID.Two) || InputManager.GetButton("QuickAbilB", PlayerID.Two) || InputManager.GetButton("QuickAbilY", PlayerID.Two)) {
                    AAP.quickAbilCreate += Time.deltaTime;
                }else{
                    AAP.quickAbilCreate = 0;
                }
                if(AAP.quickAbilCreate >= 1.5f) {
                    AAP.quickAbilCreate = 0;
                    if(InputManager.GetButton("QuickAbilX", PlayerID.Two)) {
                        // A negative index means the button has no binding. Otherwise the old
                        // binding's image is hidden before it moves.
                        if(AAP.quickAbilX >= 0)
                            AAP.AbilQuickImages[AAP.quickAbilX].SetVisible(false);
                        AAP.quickAbilX = AAP.currentAbilUse;
                        AAP.AbilQuickImages[AAP.currentAbilUse].GetComponent<GUITexture>().texture = AAP.XButton;
                        AAP.AbilQuickImages[AAP.currentAbilUse].SetVisible(true);
                    }else if(InputManager.GetButton("QuickAbilB", PlayerID.Two)) {
                        if(AAP.quickAbilB >= 0)
                            AAP.AbilQuickImages[AAP.quickAbilB].SetVisible(false);
                        AAP.quickAbilB = AAP.currentAbilUse;
                        AAP.AbilQuickImages[AAP.currentAbilUse].GetComponent<GUITexture>().texture = AAP.BButton;
                        AAP.AbilQuickImages[AAP.currentAbilUse].SetVisible(true);
                    }else if(InputManager.GetButton("QuickAbilY", PlayerID.Two)){
                        if(AAP.quickAbilY >= 0)
                            AAP.AbilQuickImages[AAP.quickAbilY].SetVisible(false);
                        AAP.quickAbilY = AAP.currentAbilUse;
                        AAP.AbilQuickImages[AAP.currentAbilUse].GetComponent<GUITexture>().texture = AAP.YButton;
                        AAP.AbilQuickImages[AAP.currentAbilUse].SetVisible(true);
                    }
                }
                if(ButtonDown("SwitchAbilLeft")) {
                    if(BL_left) {
                        BL_left = false;
                        // Stepping left from slot 0 wraps to countActiveAbil.
                        AAP.currentAbilUse--;
                        if(AAP.currentAbilUse < 0)
                            AAP.currentAbilUse = countActiveAbil;
                        AAP.AbilButtons[AAP.currentAbilUse].Action = true;
                    }
                }else {
                    BL_left = true;
                }
                if(ButtonDown("SwitchAbilRight")) {
                    if(BL_right) {
                        BL_right = false;
                        AAP.currentAbilUse++;
                        if(AAP.currentAbilUse > countActiveAbil)
                            AAP.currentAbilUse = 0;
                        AAP.AbilButtons[AAP.currentAbilUse].Action = true;
                    }
                }else {
                    BL_right = true;
                }
                // Buttons are checked in the order X, B, Y, then Fire. InstrumentSlottemp is the
                // slot index plus one. Pressing a quick button with no binding ends this fixed
                // step early: the animation and movement below are skipped, and BL_ButtonDown
                // keeps its previous value.
                if (ButtonDown("QuickAbilX") || ButtonDown("QuickAbilB") || ButtonDown("QuickAbilY") || ButtonDown("Fire")) {
                    if (ButtonDown("QuickAbilX")) {
                        if(AAP.quickAbilX >= 0) {
                            AAP.BL_ButtonDown = true;
                            AAP.InstrumentSlottemp = AAP.quickAbilX + 1;
                        }else {
                            return;
                        }
                    }else if (ButtonDown("QuickAbilB")) {
                        if(AAP.quickAbilB >= 0) {
                            AAP.BL_ButtonDown = true;
                            AAP.InstrumentSlottemp = AAP.quickAbilB + 1;
                        }else {
                            return;
                        }
                    }else if (ButtonDown("QuickAbilY")) {
                        if(AAP.quickAbilY >= 0) {
                            AAP.BL_ButtonDown = true;
                            AAP.InstrumentSlottemp = AAP.quickAbilY + 1;
                        }else {
                            return;
                        }
                    }else if (ButtonDown("Fire")) {
                        AAP.BL_ButtonDown = true;
                        AAP.InstrumentSlottemp = AAP.currentAbilUse + 1;
                    }
                }else{
                    AAP.BL_ButtonDown = false;
                }
                // This idle swing of children 1 and 2 is overwritten below by the walking pose
                // while any direction is held.
                MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, -AWE.RADsin(A_PlayerAI.Timer * 70 * AWE.PI2) * 20 + 40);
                MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, AWE.RADsin(A_PlayerAI.Timer * 56 * AWE.PI2) * 20 - 40);

                // The move axis falls back to the switch axis only when it reads exactly zero.
                HS = InputManager.GetAxis("HorizontalMove", PlayerID.Two);
                if(HS == 0f) {
                    HS = InputManager.GetAxis("HorizontalSwitch2", PlayerID.Two);
                }
                VS = InputManager.GetAxis("VerticalMove", PlayerID.Two);
                if(VS == 0f) {
                    VS = InputManager.GetAxis("VerticalSwitch2", PlayerID.Two);
                }

                // Negative horizontal input moves toward +x and positive toward -x; vertical input
                // is mapped the same way onto z. Axes add together, so a diagonal moves about 1.27
                // per second against 0.9 on one axis. angleRot 120 speeds up the body wobble while
                // moving.
                if(HS < -0.5f) {
                    PlayControlPos += Vector3.right * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 + 145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 - 145);
                    angleRot = 120;
                }
                if(HS > 0.5f) {
                    PlayControlPos += Vector3.left * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 + 145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 - 145);
                    angleRot = 120;
                }
                if(VS < -0.5f) {
                    PlayControlPos += Vector3.forward * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 + 145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 - 145);
                    angleRot = 120;
                }
                if(VS > 0.5f) {
                    PlayControlPos += Vector3.back * speed * Time.deltaTime;
                    MyTransform.GetChild(1).localRotation = Quaternion.Euler(0, 0, AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 + 145);
                    MyTransform.GetChild(2).localRotation = Quaternion.Euler(0, 0, -AWE.RADcos(A_PlayerAI.Timer * 125 * AWE.PI2) * 20 - 145);
                    angleRot = 120;
                }
                // Clamps the position to ±1.42 in x and ±1.05 in z. The y is taken from the
                // transform, so input never changes height.
                if(PlayControlPos.x > 1.42f)
                    PlayControlPos.x = 1.42f;
                if(PlayControlPos.x < -1.42f)
                    PlayControlPos.x = -1.42f;
                if(PlayControlPos.z > 1.05f)
                    PlayControlPos.z = 1.05f;
                if(PlayControlPos.z < -1.05f)
                    PlayControlPos.z = -1.05f;

                MyTransform.position = new Vector3(PlayControlPos.x, MyTransform.position.y, PlayControlPos.z);

                // The body wobbles ±3 degrees at rate angleRot. It then returns to 60, so the
                // faster rate lasts only for steps with movement.
                MyTransform.localRotation = Quaternion.Euler(0, 0, -AWE.RADsin(A_PlayerAI.Timer * angleRot * AWE.PI2) * 3);
                angleRot = 60;
            }
        }
    }
}
