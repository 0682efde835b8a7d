// Stand-in for the vehicle asset's car controller (Realistic Car Controller V3): a plain kinematic
// car, no physics. Speed is in km/h: gas adds engineTorque/100 km/h per second, brake and handbrake
// take brakeTorque/100 km/h per second and cut the gas as much as they are pressed (the brakes hold
// the engine), with the gas off it also loses 5 km/h per second; speed stays in 0..maxspeed.
// Steering turns the car by steerInput * highspeedsteerAngle * 3 degrees per second.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    [System.Serializable]
    public class RCC_WheelCollider
    {
        public bool isGrounded = true;
    }

    [System.NonSerialized]
    public Rigidbody rigid;
    public GameObject Flame1;
    public GameObject Flame2;
    public AudioSource NOSSound;
    public AudioSource engineSoundOn;
    public RCC_WheelCollider RearLeftWheelCollider = new RCC_WheelCollider();

    public BehaviorType behaviorType = BehaviorType.Racing;
    public bool AIController;
    public bool driftingNow;
    public int direction = 1;

    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;

    public float engineTorque = 1500f;
    public float brakeTorque = 2000f;
    public float maxspeed = 220f;
    public float maxEngineRPM = 7000f;
    public float highspeedsteerAngle = 20f;

    public float initialBrakeTorque;
    public float initialFuel;
    public float initialEngineTorque;
    public float initialMaxSpeed;
    public float initialMaxEngingeRPM;

    public float CurrentSpeed;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        if (rigid == null)
        {
            rigid = gameObject.AddComponent<Rigidbody>();
        }
    }

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        float brake = Mathf.Clamp01(brakeInput + handbrakeInput);
        float gas = Mathf.Clamp01(gasInput) * (1f - brake);
        CurrentSpeed += engineTorque / 100f * gas * dt;
        CurrentSpeed -= (brakeTorque / 100f * brake + 5f * (1f - gas)) * dt;
        CurrentSpeed = Mathf.Clamp(CurrentSpeed, 0f, maxspeed);

        float yaw = steerInput * highspeedsteerAngle * 3f * Mathf.Clamp01(CurrentSpeed / 20f) * dt;
        transform.Rotate(new Vector3(0f, yaw, 0f));
        transform.position += transform.forward * (CurrentSpeed / 3.6f * dt);

        driftingNow = behaviorType == BehaviorType.Drift && Mathf.Abs(steerInput) > 0.05f;
    }

    public void SetDrift()
    {
        behaviorType = BehaviorType.Drift;
    }

    public void SetRacing()
    {
        behaviorType = BehaviorType.Racing;
    }
}
