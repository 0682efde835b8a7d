/*
 * Turns touch buttons, accelerometer tilt or keyboard axes into the car controller's steer, gas
 * and brake inputs each frame, and turns a brake press into a drift when the car is steering at
 * speed. Start sets controllType to Mobile, so the keyboard branch runs only if that field is
 * changed later; SwitchController chooses between tilt steering and left/right buttons. The UI
 * sets left and right and calls the Brake overloads, which share the gas, brake, inputDownBrake
 * and accelGain fields with Update. While no drift brake is held, Update eases highspeedsteerAngle
 * back down to 20.
 */
using UnityEngine;
/// <summary>
/// 输入系统
/// </summary>
public class InputSystem : MonoBehaviour
{
    public static InputSystem Instance;


    public InputType controllType;
    public RCC_CarControllerV3 carController;
    public Transform CameraTransform;

    [Header("Accelerometer")]
    public float accelSensibility = 5f;
    /// <summary>
    /// Multiplier on Input.acceleration.x in Update; the Brake overloads change it.
    /// </summary>
    private float accelGain = 1f;

    private float motorInput;
    private float steerInput;
    private int handBrake;

    private bool reversing;

    //操作方式
    public GameObject aControll, gControll;
    private Vector3 curAc;
    private float GetAxisH;
    private Quaternion target;
    public bool accelInput;
    public bool arrowInput;
    public AnimationCurve ani;
    [HideInInspector]
    public bool left;
    [HideInInspector]
    public bool right;
    private bool gas, brake, inputDownBrake;
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 切换操作方式
    /// </summary>
    /// <param name="i">0是手机重力感应方式， 1是按键方式</param>
    public void SwitchController(int i)
    {
        // Both flags are cleared first, so a value other than 0 or 1 leaves neither mode active,
        // and Update then changes no steer input on mobile.
        arrowInput = false;
        accelInput = false;
        //重力感应
        if (i == 0)
        {
            aControll.SetActive(false);
            gControll.SetActive(true);
            accelInput = true;
        }
        //按键
        if (i == 1)
        {

            aControll.SetActive(true);
            gControll.SetActive(false);
            arrowInput = true;
        }

    }
    void Start()
    {
        controllType = InputType.Mobile;
    }
    void Update()
    {
        // accelerometer
        if (controllType != InputType.Keyboard)
        {
            if (accelInput)
            {
                // accelGain is the tilt gain. It is 1 normally, and 2 or 2.5 once Brake has
                // started a drift. The result is not clamped here.
                carController.steerInput = Input.acceleration.x * accelGain;
            }
            else if (arrowInput)
            {
                if (left)
                {
                    // Steering moves at 2 units per second; at 60 fps that is about 0.033 per
                    // frame, so full lock from 0 takes half a second. The clamp to [-1, 0] also
                    // snaps any right steer straight to 0.
                    carController.steerInput -= Time.deltaTime * 2;
                    carController.steerInput = Mathf.Clamp(carController.steerInput, -1, 0f);
                }

                if (right)
                {
                    carController.steerInput += Time.deltaTime * 2;
                    carController.steerInput = Mathf.Clamp(carController.steerInput, 0, 1);
                }
                // With neither button held, steer eases toward 0 by Time.deltaTime*5 of the gap
                // each frame, about 8% at 60 fps.
                if (!left && !right)
                {
                    carController.steerInput = Mathf.Lerp(carController.steerInput, 0, Time.deltaTime * 5);
                }
            }
            if (gas)
            {
                // gas is set true only on a Brake release, so from then on gas ramps at 3 per
                // second until a low-speed brake clears it; the Clamp01 below caps it at 1.
                carController.gasInput += Time.deltaTime * 3;
            }
            // Below speed 30 in direction 1, braking ramps brakeInput and cuts gas; above 30 only
            // the brakeInput of 1 set in Brake applies.
            if (brake && carController.direction == 1 && (carController.CurrentSpeed < 30))
            {
                carController.brakeInput += Time.deltaTime * 5;
                gas = false;
                carController.gasInput = 0;
            }

            carController.gasInput = Mathf.Clamp01(carController.gasInput);
            carController.brakeInput = Mathf.Clamp01(carController.brakeInput);
        }
        //键盘操作
        else
        {
            carController.gasInput = Input.GetAxis("Vertical");
            carController.steerInput = Input.GetAxis("Horizontal");
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Brake(true);
            }
            if (Input.GetKeyUp(KeyCode.Space))
            {
                Brake(false);
            }
        }

        // After a drift release, highspeedsteerAngle falls from 50 at 15 per second and stops at
        // 20, so the return takes 2 seconds.
        if (!inputDownBrake)
        {
            carController.highspeedsteerAngle -= Time.deltaTime * 15;
            if (carController.highspeedsteerAngle < 20)
            {
                carController.highspeedsteerAngle = 20;
            }
        }
    }
    /// <summary>
    /// UI点击Brake的调教
    /// </summary>
    /// <param name="state"></param>
    public void Brake(bool state)
    {
        if (state)
        {
            // A press becomes a drift only when steer magnitude is at least 0.05 and speed exceeds
            // 40; for example steer 0.3 at speed 55 drifts, while steer 0.3 at speed 35 brakes
            // normally.
            if (Mathf.Abs(carController.steerInput) >= 0.05f && carController.CurrentSpeed > 40)
            {
                inputDownBrake = true;
                carController.highspeedsteerAngle = 50;
                carController.brakeTorque = 1000f;
                accelGain = 2;
                carController.SetDrift();
                RCC_Camera.Instance.targetMaxRotationDamping = 3f;
            }
            else
            {
                brake = true;
                carController.brakeInput = 1;
            }
        }
        else
        {

            if (carController.behaviorType == BehaviorType.Drift)
            {
                carController.SetRacing();
            }
            RCC_Camera.Instance.targetMaxRotationDamping = 8f;
            inputDownBrake = false;
            carController.brakeInput = 0;
            carController.SetRacing();

            brake = false;
            gas = true;
            // Restores brake torque from initialBrakeTorque, undoing the 1000 set when a drift
            // began.
            carController.brakeTorque = carController.initialBrakeTorque;
            accelGain = 1f;
        }
    }

    /// <summary>
    /// This overload leaves steer angle, brake torque and camera damping untouched. On release it
    /// sets accelGain to 2, not 1.
    /// </summary>
    public void Brake(bool state, bool guideCanDift)
    {
        if (state)
        {
            // brake is set in both cases, so Update's low-speed brake ramp can still run during a
            // guided drift.
            brake = true;
            if (guideCanDift)
            {
                carController.SetDrift();
                accelGain = 2.5f;
            }
            else carController.brakeInput = 1;
        }
        else
        {
            carController.brakeInput = 0;
            carController.SetRacing();
            brake = false;
            gas = true;
            carController.handbrakeInput = 0;
            accelGain = 2;
        }
    }
}
