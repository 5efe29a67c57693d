/*
 * Keeps a camera behind and above a target, easing its yaw and height toward the target's values
 * at each physics step and then looking at it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	[AddComponentMenu("Camera-Control/Smooth Follow")]
	void FixedUpdate()
	{
		// With no target it searches for the CameraPivot tag at every step and skips the step
		// until one is found.
		if (!target)
		{
			if (GameObject.FindGameObjectWithTag("CameraPivot"))
			{
				target = GameObject.FindGameObjectWithTag("CameraPivot").transform;
			}
			else
			{
				return;
			}
		}

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// With rotationDamping 3 and a 0.02 s step, each step closes 6% of the yaw gap.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// The camera is placed distance behind the target along the eased yaw, and then its height
		// is replaced by the eased height.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		transform.LookAt(target);
	}

	/// <summary>
	/// Sets the target's local yaw to value rather than adding to it.
	/// </summary>
	public void AddCameraYOffset(float value)
	{
		Vector3 targetLocalEuler = target.transform.localEulerAngles;
		targetLocalEuler.y = value;
		target.transform.localEulerAngles = targetLocalEuler;
	}
}
