/*
 * Three seconds after a collision, adds a Rigidbody so physics takes over; each collision starts
 * its own wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayedMoveBox : MonoBehaviour
{
    void OnCollisionEnter(Collision col_)
    {
        StartCoroutine("Move_");
    }

    IEnumerator Move_()
    {
        yield return new WaitForSeconds(3);

        gameObject.AddComponent<Rigidbody>();
    }
}
