/*
 * Orbits the camera around target while panel is active. The scroll wheel changes distance, and a
 * mouse drag started after StartRotation changes yaw x and pitch y. The camera sits distance units
 * behind the target along its own forward axis. MoveToNextCar sets CamMoveSpeed to 0, so the
 * position blends from the old spot to the new target over half a second while the yaw turns by
 * xSpeed each frame.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
    //The target object for the camera
    public Transform target;
    //Distance to keep camera from target
    public float distance = 15.0f;
    //How fast the camera responds to mouse X movement
    public float xSpeed = 4.0f;
    //How fast the camera responds to mouse Y movement
    public float ySpeed = 1f;
    //Where the camera is initially set
    public float x = 0.0f;
    public float y = 2.0f;

    public GameObject panel;

    /// <summary>
    /// Serves both as the blend factor for moving between cars and as a flag: below 1, the camera
    /// is still moving to the new target.
    /// </summary>
    [HideInInspector] public float CamMoveSpeed;

    Vector3 initPos;

    bool isMouseDown;
    bool isRotationActive;

    public Vector3 currentPos;
    public Vector3 currentRot;

    void Start()
    {

        CamMoveSpeed = 1;
        isMouseDown = false;
        isRotationActive = false;

        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        //Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

        currentPos = gameObject.transform.position;
        currentRot = gameObject.transform.eulerAngles;
    }
    
    void LateUpdate()
    {
        if (panel.activeSelf)
        {
            distance += Input.GetAxis("Mouse ScrollWheel") * 5;
            float xDelta = 0;
            float yDelta = 0;
            // && binds tighter than ||, so this reads as (button held and rotation enabled) or
            // still moving between cars.
            if (Input.GetMouseButton(0) && isRotationActive || CamMoveSpeed < 1)
            {
                xDelta = Input.GetAxis("Mouse X") * xSpeed;
                yDelta = Input.GetAxis("Mouse Y") * ySpeed;

                // The first frame of a drag adds no movement.
                if (!isMouseDown)
                {
                    xDelta = 0;
                    yDelta = 0;
                }

                isMouseDown = true;

                if(CamMoveSpeed < 1)
                {
                    xDelta = xSpeed;
                }

                y -= yDelta;
                x += xDelta;

                // Pitch is held between 5 and 60 degrees, so ClampAngle leaves it unchanged.
                y = ClampAngle(Mathf.Clamp(y, 5f, 60f));
                x = ClampAngle(x);

                Quaternion rotation = Quaternion.Euler(y, x, 0);

                transform.rotation = rotation;
            }
            else
            {
                // Releasing the button ends the drag, and StartRotation must be called again
                // before the next drag rotates.
                isMouseDown = false;
                isRotationActive = false;
            }

            // While moving, initPos is the spot recorded by MoveToNextCar; once CamMoveSpeed
            // reaches 1 the blend returns the orbit position directly.
            transform.position = Vector3.Lerp(initPos, target.transform.position - (transform.forward * distance),CamMoveSpeed);
            CamMoveSpeed = CamMoveSpeed + Time.deltaTime * 2;
        }
    }

    public void ResetPos()
    {
        x = 208.0253f;
        y = 15.60002f;
    }

    /// <summary>
    /// Wraps by at most one turn: 370 becomes 10, but 800 becomes 440.
    /// </summary>
    static float ClampAngle(float angle)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;

        return angle;
    }

    public void StartRotation()
    {
        isRotationActive = true;
    }

    public void MoveToNextCar(Transform newtarget_)
    {

        CamMoveSpeed = 0;
        initPos = transform.position;
        target = newtarget_;
    }
}
