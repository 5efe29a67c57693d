/*
 * Holds the data of one contact in public fields and has no behaviour of its own.
 */
using UnityEngine;

namespace RVP
{
	/// <summary>
	/// Plain contact record.
	/// </summary>
	public class HoverContact
	{
		public bool grounded;
		public Collider col;
		public Vector3 point;
		public Vector3 normal;
		public Vector3 relativeVelocity;
		public float distance;
	}
}
