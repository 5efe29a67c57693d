/*
 * Stores child positions of this object in the level manager's ringPosition array and can rebuild
 * cube markers from it. Other helpers strip child rigidbodies and add or remove one spawned object
 * under each child.
 */
using UnityEngine;





public class CreateLevel_ : MonoBehaviour {

    public LevelManager levelmanager_;

    public GameObject box_;

    public GameObject obj_;
	// Use this for initialization
	void Start () {
		
	}

    public void CreateOldPoints (){

        for (int i = 0; i < levelmanager_.ringPosition.Length; i++) {

          GameObject g = GameObject.CreatePrimitive (PrimitiveType.Cube);

            g.transform.position = levelmanager_.ringPosition [i];
            g.transform.parent = this.transform;

        

        }



    }
	
    public void SetCheckPoints (){

        // The array is rebuilt at the current child count, so hidden children and cubes added by
        // CreateOldPoints are counted again on a later call.
        levelmanager_.ringPosition = new Vector3[this.transform.childCount];
        for (int i = 0; i < this.transform.childCount; i++) {

            levelmanager_.ringPosition [i] = this.transform.GetChild (i).transform.position;

            this.transform.GetChild (i).gameObject.SetActive (false);
        }
    }

    public void RemoveRigidbody (){

        Rigidbody [] rigi =  this.transform.GetComponentsInChildren<Rigidbody> ();

        for (int i = 0; i < rigi.Length; i++) {

            DestroyImmediate (rigi [i]);

        }
    }

    public void InitRandomObjs (){

        for (int i = 0; i < this.transform.childCount; i++) {

            GameObject g = Instantiate (obj_);
            g.transform.parent = this.transform.GetChild (i);
            g.transform.localPosition = new Vector3 (0, 0, 0);


        }
    }

    public void DestroyrandomObj (){

        for (int i = 0; i < this.transform.childCount; i++) {

            // Removes only the first grandchild of each child, pairing with InitRandomObjs adding
            // one; a child with no children makes GetChild(0) throw.
            DestroyImmediate (this.transform.GetChild (i).transform.GetChild (0).gameObject);


        }
    }

}
