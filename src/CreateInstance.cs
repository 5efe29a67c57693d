/*
 * Spawns and tears down the items that belong to this object. InitItem creates child copies of the
 * Resources prefabs named in load_ByName and spawns the pooled objects listed in one ParkingData
 * entry through Pooly, tracking each kind in its own list. Disable_ despawns the pooled items and
 * destroys the created ones; it also runs from OnDisable. PoolPrefabHandler calls both methods as
 * the car comes near or moves away, and MoveItemsToFloor shifts the pooled items vertically by a
 * fixed step.
 */
using Ez.Pooly;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateInstance : MonoBehaviour
{
    /// <summary>
    /// Not serialized, so it starts at 0 on load and selects itemsList[0] unless other code sets
    /// it.
    /// </summary>
    [System.NonSerialized]
    public int itemNumner;
    public string[] load_ByName;

    public List<GameObject> items_loaded;
    public List<GameObject> items_Instantiated;
    public ParkingData[] itemsList;
    public bool setParent;

    float floorDifference = 6.5992f;

    public void InitItem()
    {
        if(load_ByName.Length > 0)
        {
            for(int i = 0; i < load_ByName.Length; i++)
            {
                // Each name must match a GameObject asset under a Resources folder.
                GameObject item = Instantiate(Resources.Load(load_ByName[i], typeof(GameObject)), transform.position, transform.rotation) as GameObject;
                item.transform.parent = this.transform;
                items_Instantiated.Add(item);
            }
        }

        if(itemsList != null)
        {

            // Only the entry at itemNumner is spawned, not the whole array.
            for (int j = 0; j < itemsList[itemNumner].itemList.Count; j++)
            {
                Transform target = Pooly.Spawn(itemsList[itemNumner].itemList[j].objectName, itemsList[itemNumner].itemList[j].pos, itemsList[itemNumner].itemList[j].rot, itemsList[itemNumner].itemList[j].scale_);

                if (setParent)
                {
                    Debug.Log("Object With Custom Parent : " + this.gameObject.name);
                    target.transform.parent = this.transform;
                }

                // items_loaded keeps the order of itemList, and PoolPrefabHandler relies on this
                // when it reads items_loaded at the same index j.
                items_loaded.Add(target.gameObject);

            }
        }

    }
    public void Disable_()
    {

        // Any exception during teardown, including a missing Pooly, is caught and logged, and the
        // rest of that call is skipped.
        try
        {
            if (items_loaded.Count > 0)
            {

                // Each item is removed from the front before it is despawned, so the list is empty
                // when the loop ends.
                while (items_loaded.Count > 0)
                {
                    GameObject item = items_loaded[0];
                    items_loaded.Remove(item);
                    Pooly.Despawn(item.transform);
                }

            }

            if (items_Instantiated.Count > 0)
            {

                // An inactive object starts no coroutine, so from OnDisable they are destroyed at once.
                if (!gameObject.activeInHierarchy)
                {
                    foreach (GameObject item in items_Instantiated)
                    {
                        Destroy(item);
                    }
                    items_Instantiated.Clear();
                }
                else
                {
                    StartCoroutine(DestroyInstanceOnTime(items_Instantiated));
                }
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Pooly Not Found");
        }

    }
    IEnumerator DestroyInstanceOnTime(List<GameObject> obj)
    {
        yield return new WaitForEndOfFrame();
        // After a removal, i is stepped back so the item that shifted into slot i is not skipped;
        // one object is destroyed per frame.
        for (int i = 0; i < items_Instantiated.Count; i++)
        {

            if (items_Instantiated[i] != null)
            {
                GameObject temp = items_Instantiated[i];
                items_Instantiated.Remove(temp);
                i--;
                Destroy(temp);
                yield return new WaitForEndOfFrame();
            }

        }
    }


    private void OnDisable()
    {

        Disable_();

    }


    public void MoveItemsToFloor(float dir)
    {
        for(int i = 0; i < items_loaded.Count; i++)
        {
            if(items_loaded[i] != null)
            {
                // Moves each live item by floorDifference times dir along y; for example, dir = -1
                // lowers every item by 6.5992.
                items_loaded[i].transform.position = new Vector3(items_loaded[i].transform.position.x, items_loaded[i].transform.position.y + (floorDifference * dir), items_loaded[i].transform.position.z);
            }
        }
    }

}
