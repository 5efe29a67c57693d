/*
 * Switches this object's CreateInstance items on and off by distance to the car. Once the car is
 * found, PoolObjectsHandler runs every quarter second. Coming inside visibleRadius spawns the
 * items and then adjusts their physics; moving outside restores the physics and then despawns
 * them. visibleRadius is set once in Awake from objectType_, and transformHandled makes each
 * crossing act only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolPrefabHandler : MonoBehaviour
{
    GameObject car_;
    float distance;
    float visibleRadius;

    /// <summary>
    /// True while the items are spawned; it starts false, so the first check inside the radius
    /// spawns them.
    /// </summary>
    bool transformHandled;

    bool canCheckDistance;

    CreateInstance createInstance_;

    #region public variables

    public Objecttype objectType_;

    public bool iskinematic;
    public bool isFreezeConstraints;
    public enum Objecttype
    {
        RigidBody,
        NonRigidBodyFar,
        NonRigidBodyNear,
        NonRigidBodyBig
    }

    #endregion

    [HideInInspector]
    public int crackerCollisionCount_;
    private void Awake()
    {
        // Runs in Awake, so changing objectType_ later does not change the radius.
        switch (objectType_)
        {
            case Objecttype.RigidBody:
                visibleRadius = 100f;
                break;

            case Objecttype.NonRigidBodyFar:
                visibleRadius = 300f;
                break;

            case Objecttype.NonRigidBodyNear:
                visibleRadius = 200f;
                break;
            
            case Objecttype.NonRigidBodyBig:
                visibleRadius = 400f;
                break;

            default:
                visibleRadius = 300f;
                break;
         
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FindCar());
        createInstance_ = GetComponent<CreateInstance>();
    }

    void PoolObjectsHandler()
    {
        if (canCheckDistance)
        {


            CheckDistance();

            // At exactly visibleRadius neither branch runs, and the state stays as it is.
            if (distance > visibleRadius && transformHandled)
            {
                HandleTransform(false);
                transformHandled = false;
            }
            else if (distance < visibleRadius && !transformHandled)
            {
                HandleTransform(true);
                transformHandled = true;
            }
        }
       
    }

    /// <summary>
    /// Spawning must come before items_loaded is touched, and physics is reset before despawn, so
    /// pooled objects go back non-kinematic and, when isFreezeConstraints is set, unconstrained.
    /// </summary>
    void HandleTransform(bool value_)
    {
        if (value_)
        {
            createInstance_.InitItem();
            DisableRigidBody();
        }
        else
        {
            EnableRigidBody();
            createInstance_.Disable_();
        }
    }

    void DisableRigidBody()
    {
        // Items are matched by name from the ParkingData list and read from items_loaded at the
        // same index j, because CreateInstance adds them in list order.
        for (int i = 0; i < createInstance_.itemsList.Length; i++)
        {
            for (int j = 0; j < createInstance_.itemsList[i].itemList.Count; j++)
            {
                switch (createInstance_.itemsList[i].itemList[j].objectName)
                {
                    case "CRACKER":
                        // The BrickBreak on each CRACKER item receives this handler.
                        createInstance_.items_loaded[j].GetComponent<BrickBreak>().SetPoolhandlerRef_(this);
                        break;

                    case "Barrel":

                        if (iskinematic)
                        {
                            createInstance_.items_loaded[j].GetComponent<Rigidbody>().isKinematic = true;
                        }
                        
                        break;

                    case "Sphere":

                        if (isFreezeConstraints)
                        {
                            // The sphere can then move only along y and cannot rotate.
                            createInstance_.items_loaded[j].GetComponent<Rigidbody>().constraints =
                              RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                        }
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Barrels become non-kinematic whatever iskinematic is, spheres are unfrozen only when
    /// isFreezeConstraints is set, and crackers are left as they are.
    /// </summary>
    public void EnableRigidBody()
    {
        for (int i = 0; i < createInstance_.itemsList.Length; i++)
        {
            for (int j = 0; j < createInstance_.itemsList[i].itemList.Count; j++)
            {
                switch (createInstance_.itemsList[i].itemList[j].objectName)
                {
                    case "Barrel":
                        createInstance_.items_loaded[j].GetComponent<Rigidbody>().isKinematic = false;
                        break;

                    case "Sphere":

                        if (isFreezeConstraints)
                        {
                            createInstance_.items_loaded[j].GetComponent<Rigidbody>().constraints =
                          RigidbodyConstraints.None;
                        }
                       
                        break;
                }
                
            }
        }
    }

    void CheckDistance()
    {
        distance = Vector3.Distance(gameObject.transform.position, car_.transform.position);
    }

    IEnumerator FindCar()
    {
        yield return new WaitForEndOfFrame();
        // Polls for the tag once per frame until the car is found; canCheckDistance becomes true
        // after the first wait.
        while (car_ == null)
        {
            car_ = GameObject.FindGameObjectWithTag("Car");
            yield return new WaitForEndOfFrame();
            canCheckDistance = true;
        }

        // The repeat starts only after the car exists, so CheckDistance always has a car to
        // measure against.
        InvokeRepeating("PoolObjectsHandler", 0.25f, 0.25f);
    }
}
