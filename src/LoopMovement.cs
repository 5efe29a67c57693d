using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class will handle the linear movement of the moving platforms according to the sin amount
/// and movement type. This class consists of  time variables to control the movement part.
/// </summary>
public class LoopMovement : MonoBehaviour
{
    public enum MovementType
    {

        horizontalMovement,
        verticalMovement,
        backForth

    }

    public float delta = 1.5f;
    public float speed = 2.0f;
    public float delay = 1.0f;
    public bool isInverse;
    public MovementType movement_Type;

    private bool canRotate;
    private Vector3 startPos;

    void Start()
    {
        //set starting position to calculate the position according to the time in the game
        startPos = transform.position;

        StartCoroutine(StartMovement());
    }


    /// <summary>
    /// DELAY COROUTINE FOR THE MOVEMENT
    /// </summary>
    /// <returns></returns>
    IEnumerator StartMovement()
    {
        // Until this delay ends, LateUpdate leaves the platform where it is.
        yield return new WaitForSeconds(delay);
        canRotate = true;
    }

    /// <summary>
    /// after each start setting the position according to the time and delta for 
    /// speed multiplication factor for instant movements
    /// </summary>
    private void LateUpdate()
    {
        if (!canRotate)
        {
            return;
        }

        // Each frame starts from the first position, so the offset never builds up and stays
        // within plus or minus delta.
        Vector3 pos = startPos;

        switch(movement_Type)
        {
            case MovementType.horizontalMovement:
                if (!isInverse)
                {
                    // Uses absolute time rather than the time since the delay ended, so the
                    // platform can jump on its first move after the delay.
                    pos.x += delta * Mathf.Sin(Time.time * speed);
                }
                else
                {
                    // The inverse direction only applies to horizontal movement; vertical and
                    // back-and-forth movement ignore isInverse.
                    pos.x -= delta * Mathf.Sin(Time.time * speed);
                }
                break;
            case MovementType.verticalMovement:
                pos.y += delta * Mathf.Sin(Time.time * speed);
                break;
            case MovementType.backForth:
                // The offset is in world Z, not along the object's own forward axis.
                pos.z += delta * Mathf.Sin(Time.time * speed);
                break;
            default:
                Debug.LogError("Movement Type Not Supported");
                break;
        }

        transform.position = pos;
    }
}
