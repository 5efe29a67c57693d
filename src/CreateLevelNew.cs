/*
 * Builds level data from scene objects. SetChildsTransform records each direct child of parentObj
 * as a ScriptableItem (world position, Euler rotation, lossy scale and name) in the shared
 * ParkingData asset, the list CreateInstance spawns from by name. FindItems gathers mesh objects
 * into new holder objects by name prefix, and Renametems renames the objects that match item.
 */
using UnityEngine;

public class CreateLevelNew : MonoBehaviour
{
    public ParkingData item_list;
    public GameObject parentObj;
    public string[] itemName;
    public string item;
    public string newName;

    public void SetChildsTransform()
    {
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {

            // This local item hides the string field of the same name inside the loop.
            ScriptableItem item = new ScriptableItem();
            item.pos = parentObj.transform.GetChild(i).transform.position;
            item.rot = parentObj.transform.GetChild(i).transform.eulerAngles;
            item.scale_ = parentObj.transform.GetChild(i).transform.lossyScale;
            item.objectName = parentObj.transform.GetChild(i).gameObject.name;
            Debug.Log(item.objectName);
            item_list.itemList.Add(item);
        }
    }

    public void FindItems()
    {
        for(int i = 0; i < itemName.Length; i++)
        {
            // Each holder gets its own copy of this component, with parentObj pointing at the
            // holder and item set to the prefix, so that group can be recorded or renamed on its
            // own.
            GameObject obj_ = new GameObject();
            obj_.name = itemName[i];
            obj_.AddComponent<CreateLevelNew>();
            obj_.GetComponent<CreateLevelNew>().item_list = item_list;
            obj_.GetComponent<CreateLevelNew>().parentObj = obj_;
            obj_.GetComponent<CreateLevelNew>().item = itemName[i];
            Transform[] ts = parentObj.GetComponentsInChildren<Transform>();
            foreach (Transform t in ts)
            {
                // StartsWith matches prefixes, so "Barrel" also catches "Barrel2"; objects without
                // a MeshRenderer stay where they are.
                if (t.gameObject.name.StartsWith(itemName[i]) && t.GetComponent<MeshRenderer>())
                {
                    t.gameObject.transform.parent = obj_.transform;
                }
            }
        }
    }

    public void Renametems()
    {
        Transform[] ts = parentObj.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts)
        {
            // An empty newName renames nothing.
            if (t.gameObject.name.StartsWith(item) && t.GetComponent<MeshRenderer>() && newName.Length > 0)
            {
                t.gameObject.name = newName;

            }
        }
    }

}
