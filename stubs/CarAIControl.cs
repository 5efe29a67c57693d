// Stand-in for the standard assets' AI car controller (not the package): the car keeps its target
// and heads for it each frame at a steady speed.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarAIControl : MonoBehaviour
    {
        public float speed = 15;
        Transform target;

        public void SetTarget(Transform target) => this.target = target;

        void Update()
        {
            if (!target)
                return;
            Vector3 toTarget = target.position - transform.position;
            if (toTarget == Vector3.zero)
                return;
            transform.rotation = Quaternion.LookRotation(toTarget);
            transform.position += toTarget.normalized * Mathf.Clamp(speed * Time.deltaTime, 0, toTarget.magnitude);
        }
    }
}
