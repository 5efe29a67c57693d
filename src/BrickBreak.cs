using System;
using UnityEngine;

/// <summary>
/// this class is use to initiate the bricks break and then tranfers the referece to poolprefabhandler
/// script that is user to save references and could be used by other classe via pooling
/// </summary>
public class BrickBreak : MonoBehaviour
{
    public Rigidbody[] breakableRB;

    public GameObject parentObj;
    public Rigidbody[] parentRB;
    public MeshCollider[] parentMeshCol;
    public bool isParentRB;
    public bool isParentMeshCol;

    private PoolPrefabHandler poolPrefabhandler_;
    private int countCollision;

    [System.Serializable]
    public struct childTransform
    {
        public Vector3 position_;
        public Quaternion rotation_;
    }

    public childTransform[] childsTransforms_;

    //cashing the instance for reference
    BrickBreak parentBrick_;
    bool isTriggerEnable = true;    // controller bool variable to track trigger enter and avoid multiple instances

    private void DisableIsKinematic()
    {

        if (isParentMeshCol)
        {
            for(int i = 0; i < parentMeshCol.Length; i++)
            {
                parentMeshCol[i].isTrigger = false;
            }
        }

        if (isParentRB)
        {
            for(int i = 0; i < parentRB.Length; i++)
            {
                parentRB[i].isKinematic = false;
            }
        }


        for (int i = 0; i < breakableRB.Length; i++)
        {
            breakableRB[i].isKinematic = false;
            // Each breakable piece needs a BoxCollider; turning off the trigger lets the pieces
            // collide as solid bodies once they are free.
            breakableRB[i].transform.GetComponent<BoxCollider>().isTrigger = false;
        }
    }


    public void SetPoolhandlerRef_(PoolPrefabHandler handler)
    {
        poolPrefabhandler_ = handler;
        // The collision count starts again from zero each time a pool handler is assigned.
        poolPrefabhandler_.crackerCollisionCount_ = 0;
    }


    /// <summary>
    /// CASHING THE REFERENCES AND THERIT END POSITIONS RESPECTIVE TO THE LOCAL FOR REVERSING CHANGED POSITONS
    /// WHILE GETTING INTO ANOTHER MODE LIKE BREAKING THE HOUSE MODE LIKE IN NOSTALGIA LEVEL 
    /// </summary>
    void InitChilds()
    {
        if (breakableRB.Length > 0)
        {
            childsTransforms_ = new childTransform[breakableRB.Length];

            for (int i = 0; i < breakableRB.Length; i++)
            {
                BrickBreak b = breakableRB[i].GetComponent<BrickBreak>();
                // Each child points back to this parent, so a hit on any brick frees the whole
                // wall through the parent.
                b.parentBrick_ = this;
                // Local poses are saved once at Start so that OnEnable can rebuild the wall when
                // the pool reuses it.
                childsTransforms_[i].position_ = breakableRB[i].transform.localPosition;
                childsTransforms_[i].rotation_ = breakableRB[i].transform.localRotation;
            }
        }
    }
    
    private void Start()
    {
        InitChilds();
    }
    
    void OnEnable()
    {
        
        isTriggerEnable = true;
        // Assumes childsTransforms_ is not null; on the first enable, this runs before Start has
        // filled it.
        if (childsTransforms_.Length > 0)
        {
            for (int i = 0; i < childsTransforms_.Length;i++)
            {
                breakableRB[i].transform.localPosition = childsTransforms_[i].position_;
                breakableRB[i].transform.localRotation = childsTransforms_[i].rotation_;
                breakableRB[i].isKinematic = true;
                breakableRB[i].gameObject.GetComponent<BoxCollider>().isTrigger = true;
            }
        }

    }

    // the trigger to call the deactivation of the collider enables the box child only
    private void OnTriggerEnter(Collider col_)
    {
        // Only the car's root counts, and the flag lets each brick count a single hit until it is
        // enabled again.
        if (col_.transform.root.tag == "Car" && isTriggerEnable == true)
        {
            // Uses the parent's handler, so this only works after InitChilds has set parentBrick_.
            if (parentBrick_.poolPrefabhandler_)
            {
                parentBrick_.poolPrefabhandler_.crackerCollisionCount_ += 1;        // counter to check if current area is already used by other objects    
                isTriggerEnable = false;                                            // for being used by this class only
                // The handler's EnableRigidBody runs from the fourth counted hit onward.
                if (parentBrick_.poolPrefabhandler_.crackerCollisionCount_ > 3)     // if the pool is very tight then destroy the object 
                {
                    parentBrick_.poolPrefabhandler_.EnableRigidBody();              // and save the reference position in pooling and create new one on the end of the pool
                }
            }

            parentBrick_.DisableIsKinematic();                              // this will enable the children to move in place of its parent. and gets them
        }                                                                   // moving in their respective positions
    }

    void OnCollisionEnter(Collision col_)
    {
        if(col_.transform.root.tag == "Car")
        {
            parentBrick_.DisableIsKinematic();
        }
    }

}
