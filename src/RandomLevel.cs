/*
 * At start, goes through every collider under this object: its GameObject is removed when
 * Random.Range(1,10) returns 5, and otherwise it gets a DelayedMoveBox.
 */
using UnityEngine;

public class RandomLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Collider[] myChildren = transform.GetComponentsInChildren<Collider>();
        for(int i = 0; i < myChildren.Length; i++)
        {
            // Integer Range excludes 10, so values run from 1 to 9 and each collider has a 1 in 9
            // chance of removal.
            if(Random.Range(1,10) == 5)
            {
                Destroy(myChildren[i].gameObject);
            }
            else
            {
                myChildren[i].gameObject.AddComponent<DelayedMoveBox>();
            }
        }
    }
}
