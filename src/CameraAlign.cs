/*
 * Positions and rotates the camera every frame from three layers. The first is a decaying shake
 * driven by the static CamShk. The second is a small random hand sway while CamInHandMode is on.
 * The third, in render mode 3, is a base pose taken either from fixed values scaled by aspect
 * ratio or from the averaged ball position accumulated in A_Ball. Offsets and targets go through
 * AWE.Flow, and the sky dome's x follows the camera.
 */
using UnityEngine;

public class CameraAlign : MonoBehaviour {

   
    /// <summary>
    /// Camera pitch in degrees, passed through AWE.Flow toward a target each frame.
    /// </summary>
    private float AngleX = 40;

    /// <summary>
    /// Base position before the hand sway is added. It is static, so all instances share it.
    /// </summary>
    public static Vector3 CamCoord;
    /// <summary>
    /// Separate depth that drives AngleX. Unlike CamCoord.z, it excludes the ball pull-back.
    /// </summary>
    public static float CamCoordZ;
    public static bool CamInHandMode = true;
    public GameObject SkyDome;
    //CameraShaking
    public static float CamShk = 0;    
    private static float CamShkCnt = 0;    
    private static float randYkeep = 0;
    private static float randXkeep = 0;
    private static float randZkeep = 0;
    private static float YrotOfs = 0;
    private static float XrotOfs = 0;
    private static float ZrotOfs = 0;
    
    //CameraInHand    
    private static float InHandTimer;
    //targets
    private static float TARGrotOfsX;
    private static float TARGrotOfsY;
    private static float TARGrotOfsZ;
    private static float TARGposOfsX;
    private static float TARGposOfsY;
    private static float TARGposOfsZ;
    //crnt
    private static float rotOfsX;
    private static float rotOfsY;
    private static float rotOfsZ;
    private static float posOfsX;
    private static float posOfsY;
    private static float posOfsZ;

    // Use this for initialization
	void Start () {
        CamCoord = transform.position;
        CamCoordZ = CamCoord.z;
	}

    void Update() {

        if (CamShk > 0) {
            if (CamShk > 60)
                CamShk = 60;

            CamShk -= 50 * Time.deltaTime;
            CamShkCnt -= 8 * Time.deltaTime;

            if (CamShkCnt < 0) {
                // The counter falls by 8 per second and is re-rolled in 0 to 0.3, so a new impulse
                // comes at most every 0.0375 s. Impulse size scales with the current strength: at
                // 60, the X term reaches ±5 × 60 × 0.002 = ±0.6.
                CamShkCnt = Random.Range(0.0f, 0.3f);
                randYkeep = Random.Range(-5f, 5f) * CamShk * 0.0016f;
                randXkeep = Random.Range(-5f, 5f) * CamShk * 0.002f;
                randZkeep = Random.Range(-5f, 5f) * CamShk * 0.0018f;
            }

            // Impulses accumulate into the rotation offsets, which are then passed to AWE.Flow
            // with a target of 0.
            XrotOfs += randXkeep * Time.deltaTime;
            YrotOfs += randYkeep * Time.deltaTime;
            ZrotOfs += randZkeep * Time.deltaTime;

        }

        AWE.Flow(ref XrotOfs, 0, 4, 5);
        AWE.Flow(ref YrotOfs, 0, 4, 5);
        AWE.Flow(ref ZrotOfs, 0, 4, 5);

        //InHand...
        if (CamInHandMode){            
            InHandTimer -= Time.deltaTime;
            if (InHandTimer < 0){
                // Every 0.1 to 0.5 s a new small rotation and position target is drawn, and the
                // current offsets are passed through AWE.Flow toward it.
                InHandTimer = Random.Range(0.1f, 0.5f);
                //target
                TARGrotOfsX = Random.Range(-0.02f, 0.02f);
                TARGrotOfsY = Random.Range(-0.01f, 0.01f);
                TARGrotOfsZ = Random.Range(-0.02f, 0.02f);

                TARGposOfsX = Random.Range(-0.045f, 0.045f);
                TARGposOfsY = Random.Range(-0.045f, 0.045f);
                TARGposOfsZ = Random.Range(-0.045f, 0.045f);
            }            
            AWE.Flow(ref rotOfsX, TARGrotOfsX, 49, 50);
            AWE.Flow(ref rotOfsY, TARGrotOfsY, 49, 50);
            AWE.Flow(ref rotOfsZ, TARGrotOfsZ, 49, 50);
            
            AWE.Flow(ref posOfsX, TARGposOfsX, 69, 70);
            AWE.Flow(ref posOfsY, TARGposOfsY, 69, 70);
            AWE.Flow(ref posOfsZ, TARGposOfsZ, 69, 70);
        }

        //---------------------------3d positions

        if (AWE.RenderMode == 3){ //3D
            float targCoordX = 0; 
            float targCoordY = 0;
            float targCoordZ = 0;
            float targCoordZ2 = 0;
            
            if (AWE_trueGlobal.FixedCamera){
                // The scale is 1 at 4:3. A 16:9 screen gives 1 + (1.3333 - 1.7778) × 0.3 ≈ 0.867,
                // bringing Y to about 1.555.
                float aspectScale = 1 + (1.3333f - (float)Screen.width / Screen.height) * 0.3f;
                targCoordX = 0f;
                targCoordY = 1.7945f * aspectScale;
                targCoordZ2 = targCoordZ = 2.2019f * aspectScale;
                AWE.Flow(ref AngleX, 40, 9, 10);
            }else{
                if (A_Ball.AccBCount != 0){
                    // Dividing the summed ball coordinates by the count gives their mean. The
                    // fields are zeroed below so the next frame starts from nothing.
                    A_Ball.AccCoordX /= A_Ball.AccBCount;
                    A_Ball.AccCoordY /= A_Ball.AccBCount;

                    // More than one ball pulls the camera further back, 0.15 instead of 0.04. The
                    // pull-back is added to Y and Z but not to targCoordZ2.
                    float pullBack = 0.04f;
                    if (A_Ball.AccBCount > 1)
                        pullBack = 0.15f;
                    
                    // Game mode 3 shifts the framing by 0.5 in X.
                    if (AWE_trueGlobal.GameModeType == 3){
                        A_Ball.AccCoordX -= 0.5f;
                    }
                    
                    targCoordX = A_Ball.AccCoordX * 0.6f;
                    // One ball at mean Y 0 gives Y = 1.18 + 0.092 = 1.272 and Z = 1.39 + 0.108 =
                    // 1.498.
                    targCoordY = 1.18f - A_Ball.AccCoordY * 0.21f + pullBack * 2.3f;
                    targCoordZ = 1.39f + A_Ball.AccCoordY * 0.54f + pullBack * 2.7f;
                    targCoordZ2 = 1.39f + A_Ball.AccCoordY * 0.54f;
                    A_Ball.AccCoordX = 0;
                    A_Ball.AccCoordY = 0;
                    A_Ball.AccBCount = 0;                    
                                        
                    // Pitch depends on the eased depth: at CamCoordZ 1.822 the target is 55.6 -
                    // 1.022 × 28.61 ≈ 26.4 degrees.
                    AWE.Flow(ref AngleX, 55.6f - (CamCoordZ - 0.8f) * 28.61f, 9, 10);
                }else{
                    // With no balls counted, the camera uses a fixed pose.
                    targCoordX = 0f;
                    targCoordY = 1.012f;
                    targCoordZ = 1.822f;
                    targCoordZ2 = 1.822f;                
                    
                    AWE.Flow(ref AngleX, 55.6f - (CamCoordZ - 0.8f) * 28.61f, 9, 10);
                }            
            }
            
            //CameraRotation
            Quaternion targetRot = Quaternion.Euler(AngleX, 180, 0);
            // Shake and sway offsets are added straight onto the quaternion's x, y and z
            // components.
            targetRot.x += XrotOfs + rotOfsX;
            targetRot.y += YrotOfs + rotOfsY;
            targetRot.z += ZrotOfs + rotOfsZ;
            transform.rotation = targetRot;
            
            //Position
            AWE.Flow(ref CamCoord.x, targCoordX, 4, 5);
            AWE.Flow(ref CamCoord.y, targCoordY, 4, 5);
            AWE.Flow(ref CamCoord.z, targCoordZ, 4, 5);
            AWE.Flow(ref CamCoordZ, targCoordZ2, 4, 5);
        }
        //-------------------------------
        transform.position = CamCoord + new Vector3(posOfsX, posOfsY, posOfsZ);
        
        //позиция неба за камерой
         if (SkyDome != null) {
            // The sky dome's x tracks 80% of the camera's x; its y and z stay as they are.
            Vector3 SDpos = SkyDome.transform.position;
            SDpos.x = transform.position.x * 0.8f;
            SkyDome.transform.position = SDpos;
         }
        
    }
}
