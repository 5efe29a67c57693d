using UnityEngine;

public class RotateCamera : MonoBehaviour {
    public float speed;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Scaled by deltaTime so speed is degrees per second whatever the frame rate.
        transform.Rotate(Vector3.up * Time.deltaTime * speed);

    }
}
