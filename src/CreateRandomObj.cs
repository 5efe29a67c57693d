/*
 * After a 1 second wait and then every delay_ seconds, spawns an active copy of Obj_ at a random
 * point in the box spanned by pos_[0] and pos_[1], using this object's rotation.
 */
using UnityEngine;

public class CreateRandomObj : MonoBehaviour
{
    public Vector3[] pos_;
    public GameObject Obj_;
    public float delay_;

    private void Start()
    {
        InvokeRepeating("InstantiateObj", 1f, delay_);
    }

    void InstantiateObj()
    {
        // pos_ needs at least two entries, and each axis is picked on its own.
        Vector3 pos = new Vector3(Random.Range(pos_[0].x, pos_[1].x), Random.Range(pos_[0].y, pos_[1].y), Random.Range(pos_[0].z, pos_[1].z));

        GameObject itm = Instantiate(Obj_, pos, transform.rotation);
        itm.SetActive(true);
    }
}
