/*
 * Pushes a car along this object's local up axis on entry, on exit, or every physics step while in
 * contact, as forceType_ chooses. Trigger and solid colliders each get a matching set of
 * callbacks. Every callback applies the same two checks: the touching object's root must be tagged
 * "Car", and the event must match forceType_.
 */
using UnityEngine;

public class AddForce : MonoBehaviour
{
    public enum ForceType { onStay, onEnter, OnExit }
    public ForceType forceType_;
    /// <summary>
    /// Force applied along the zone's up axis: each physics step while a car stays inside, or once
    /// as it enters or leaves, as forceType_ picks.
    /// </summary>
    public float forceAmout;
    void OnTriggerEnter(Collider other)
    {
        // Tag and Rigidbody are read from the root of the hierarchy, so a hit on any child
        // collider, such as a wheel, counts as the car, and the root must carry the Rigidbody.
        if (!other.transform.root.gameObject.CompareTag("Car"))
            return;
        if (forceType_ != ForceType.onEnter)
            return;
        // With the default ForceMode.Force a single call acts for one physics step, so an enter or
        // exit push is much weaker than the same forceAmout applied every step in onStay.
        other.transform.root.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * forceAmout);
    }
    void OnTriggerStay(Collider other)
    {
        if (!other.transform.root.gameObject.CompareTag("Car"))
            return;
        if (forceType_ != ForceType.onStay)
            return;
        other.transform.root.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * forceAmout);
    }
    void OnTriggerExit(Collider other)
    {
        if (!other.transform.root.gameObject.CompareTag("Car"))
            return;
        if (forceType_ != ForceType.OnExit)
            return;
        other.transform.root.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * forceAmout);
    }
    void OnCollisionEnter(Collision collision)
    {
        if (!collision.transform.root.gameObject.CompareTag("Car"))
            return;
        if (forceType_ != ForceType.onEnter)
            return;
        collision.transform.root.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * forceAmout);
    }
    void OnCollisionStay(Collision collision)
    {
        if (!collision.transform.root.gameObject.CompareTag("Car"))
            return;
        if (forceType_ != ForceType.onStay)
            return;
        collision.transform.root.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * forceAmout);
    }
    void OnCollisionExit(Collision collision)
    {
        if (!collision.transform.root.gameObject.CompareTag("Car"))
            return;
        if (forceType_ != ForceType.OnExit)
            return;
        collision.transform.root.gameObject.GetComponent<Rigidbody>().AddForce(transform.up * forceAmout);
    }
}
