/*
 * Marks one point on a chained AI route. nextPoint links to the following waypoint, radius sizes
 * the drawn sphere, and speed is a share of top speed.
 */
using UnityEngine;

namespace RVP
{
    [DisallowMultipleComponent]
    [AddComponentMenu("RVP/AI/Vehicle Waypoint", 1)]
    public class VehicleWaypoint : MonoBehaviour
    {
        public VehicleWaypoint nextPoint;
        public float radius = 10f;
        [Tooltip("Percentage of a vehicle's max speed to drive at"), Range(0f, 1f)]
        public float speed = 1f;
        /// <summary>
        /// Draws the radius in yellow and a magenta line to nextPoint, so routes show in the
        /// editor.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, radius);

            if (nextPoint)
            {
                Gizmos.color = Color.magenta;
                Gizmos.DrawLine(transform.position, nextPoint.transform.position);
            }
        }
    }
}
