/*
 * Moves this object back and forth along its local forward axis at speed. The timer restarts at 0
 * each leg: the object waits until minlimit seconds, moves until maxlimit, then reverses; for
 * example, minlimit 1 and maxlimit 3 give 2 seconds of motion after a 1 second pause.
 */
using UnityEngine;

public class WallsCollide : MonoBehaviour

{
    public float minlimit;
    public float maxlimit;
    public Vector3 direction;
    public float speed;
    private bool dooropen;
    private Vector3 startingposition;
    private Rigidbody rb;
    private float time;

    void Start()
    {
      
        dooropen = true;
        rb = transform.GetComponent<Rigidbody>();
        startingposition = transform.position;
    }

    void Update()
    {
      
        time += Time.deltaTime;
            if (time > minlimit && dooropen)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * speed);
            }
            else if(time > minlimit && !dooropen)
            {
                transform.Translate(Vector3.back * Time.deltaTime * speed);
            }
            if(time > maxlimit)
            {
                dooropen = !dooropen;
                time = 0;
            }
    }
}
