using UnityEngine;
using System;

namespace RVP
{
	[Serializable]
	public class WheelCheckGroup
	{				// This class handles procesing the ground check for all the wheels
		public Wheel[] wheels;		// A list of (wheel-centric) Wheel instances
		public HoverWheel[] hoverWheels;		// A list of (hover wheel-centric) Wheel instances
		
		/// <summary>
		/// Sets getContact on every wheel of both kinds. Both arrays must be assigned, though
		/// either may be empty.
		/// </summary>
		public void Activate()
		{
			foreach(Wheel wheel in wheels)
			{
				wheel.getContact = true;
			}
			foreach(HoverWheel hoverWheel in hoverWheels)
			{
				hoverWheel.getContact = true;
			}
		}
		
		/// <summary>
		/// Clears the same flag on every wheel, mirroring Activate.
		/// </summary>
		public void Deactivate()
		{
			foreach(Wheel wheel in wheels)
			{
				wheel.getContact = false;
			}
			foreach(HoverWheel hoverWheel in hoverWheels)
			{
				hoverWheel.getContact = false;
			}
		}
	}
}
