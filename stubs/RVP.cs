// Stand-in for the vehicle-physics package (namespace RVP; not the package, written from this game's
// calls): the car's root script, its debug helpers, the mobile input reader, the camera input, the
// global settings and the wheels. No driving physics: the car's speed is its Rigidbody's.
using UnityEngine;

namespace RVP
{
    public class VehicleParent : MonoBehaviour
    {
        [System.NonSerialized] public float accelInput, brakeInput, steerInput, ebrakeInput, rollInput;
        [System.NonSerialized] public bool boostButton;
        [System.NonSerialized] public float velMag;
        Rigidbody rb;

        void Start()
        {
            rb = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {
            velMag = rb.velocity.magnitude;
        }

        public void SetAccel(float f) => accelInput = f;
        public void SetBrake(float f) => brakeInput = f;
        public void SetSteer(float f) => steerInput = f;
        public void SetEbrake(float f) => ebrakeInput = f;
        public void SetBoost(bool b) => boostButton = b;
        public void SetRoll(float f) => rollInput = f;
    }

    public class VehicleDebug : MonoBehaviour
    {
        /// <summary>There is no damage here to mend; the repair is only reported.</summary>
        public void RepairCar()
        {
            Debug.Log("Car repaired");
        }

        /// <summary>Sets the car upright on its heading, a little higher, at rest.</summary>
        public void FlipVehicle()
        {
            Vector3 heading = transform.forward;
            heading.y = 0;
            transform.rotation = Quaternion.LookRotation(heading, GlobalControl.worldUpDir);
            transform.position += GlobalControl.worldUpDir;
            Rigidbody rb = GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Passes the MobileInput setter's values to this car's VehicleParent each frame; steering only
    /// with the accelerometer, as the steering buttons set the car's steering themselves. The setter
    /// is the game's own class, which this assembly can't name, so it is found by its type's name.
    /// </summary>
    public class MobileInputGet : MonoBehaviour
    {
        public bool useAccelerometer;
        VehicleParent vp;
        dynamic setter;

        void Start()
        {
            vp = GetComponent<VehicleParent>();
            setter = Host.FindObjectOfType(System.Type.GetType("RVP.MobileInput, Game"));
        }

        void Update()
        {
            if (setter == null)
                return;
            vp.SetAccel(setter.accel);
            vp.SetBrake(setter.brake);
            if (useAccelerometer)
                vp.SetSteer(setter.steer);
            vp.SetEbrake(setter.ebrake);
            vp.SetBoost(setter.boost);
        }
    }

    public class BasicCameraInput : MonoBehaviour
    {
        [System.NonSerialized] public float swing;

        public void CameraControl(float value)
        {
            swing = value;
            Debug.Log("Camera swing " + value);
        }
    }

    public class GlobalControl : MonoBehaviour
    {
        public static Vector3 worldUpDir = Vector3.up;
    }

    public class Wheel : MonoBehaviour
    {
        public bool getContact;
    }

    public class HoverWheel : MonoBehaviour
    {
        public bool getContact;
    }
}
