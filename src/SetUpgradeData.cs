/*
 * Copies the local position and rotation of each child under four parent objects into the matching
 * part arrays of a CarUpgradeData. GeTUpgradeData pulls that data from an UpgradeLoader on the
 * same GameObject, and it or an inspector assignment must come before SetUpgradesPartsPosition,
 * which writes through upgradeData.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUpgradeData : MonoBehaviour
{

    public CarUpgradeData upgradeData;

    /// <summary>
    /// Each parent's children mark placements for one part type, and their child order sets the
    /// array index.
    /// </summary>
    public GameObject leftPanelsparent, rightPanelsparent, frontBumpersparent, rearBumpersparent;




    void Start()
    {
       
    }

    void Update()
    {

    }

   

    public void GeTUpgradeData()
    {

        // GetComponent gives null when no UpgradeLoader is on this GameObject, so the member
        // access then throws.
        upgradeData =GetComponent<UpgradeLoader>().upgradeData;
      

    }

    public void SetUpgradesPartsPosition()
    {

        // Existing arrays are replaced on every call, each with one entry per child. The left and
        // right panel parents fill leftBumpers and rightBumpers.
        upgradeData.leftBumpers = new CarUpgradeData.CustomizablePart[leftPanelsparent.transform.childCount];
        upgradeData.rightBumpers = new CarUpgradeData.CustomizablePart[rightPanelsparent.transform.childCount];
        upgradeData.frontBumpers = new CarUpgradeData.CustomizablePart[frontBumpersparent.transform.childCount];
        upgradeData.rearBumbers = new CarUpgradeData.CustomizablePart[rearBumpersparent.transform.childCount];

        // leftbump  

        for (int i = 0; i < leftPanelsparent.transform.childCount; i++) {


            // Both logs run once per left child, printing the array length and the current index.
            Debug.Log ("Left bumber Array length : " + upgradeData.leftBumpers.Length);

            Debug.Log ("Value of i : " + i);
           

            // Local values are kept, so each placement is relative to its parent; a child at local
            // (0.5, 0, 1) stores (0.5, 0, 1) wherever the car sits in the world.
            upgradeData.leftBumpers [i].position = leftPanelsparent.transform.GetChild (i).transform.localPosition;
            upgradeData.leftBumpers [i].rotation = leftPanelsparent.transform.GetChild (i).transform.localRotation;

        }
          
        // RightBumper 

        for (int i = 0; i < rightPanelsparent.transform.childCount; i++) {



                upgradeData.rightBumpers [i].position = rightPanelsparent.transform.GetChild (i).transform.localPosition;
                upgradeData.rightBumpers [i].rotation = rightPanelsparent.transform.GetChild (i).transform.localRotation;

        }

        // FrontBumper

        for (int i = 0; i < frontBumpersparent.transform.childCount; i++) {


            
            upgradeData.frontBumpers [i].position = frontBumpersparent.transform.GetChild (i).transform.localPosition;
            upgradeData.frontBumpers [i].rotation = frontBumpersparent.transform.GetChild (i).transform.localRotation;

        }

        // RearBumper

        for (int i = 0; i < rearBumpersparent.transform.childCount; i++) {


           
            upgradeData.rearBumbers [i].position = rearBumpersparent.transform.GetChild (i).transform.localPosition;
            upgradeData.rearBumbers [i].rotation = rearBumpersparent.transform.GetChild (i).transform.localRotation;

        }
    }

    
}
