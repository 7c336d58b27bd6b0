/*
 * Each LateUpdate, after the frame's updates, places the camera distance behind the target along
 * an eased yaw and at an eased height, can jitter it, aims it at the target and can copy the
 * target's roll. Nothing moves while the target is missing, shouldFollow is off or isPaused is
 * set.
 */
using UnityEngine;

/// <summary>
/// On the camera: trails the target, easing toward its heading and height.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	public float shakeMagnitude = 0;
	public bool shouldShake = false;
	public bool isPaused = false;
	public bool followRotation = true;
	public bool shouldDoMobileRotation = true;
	public bool shouldFollow = true;
	
	void LateUpdate () {
		if (!target || !shouldFollow || isPaused) {
			return;
		}
		
		float yaw = transform.eulerAngles.y;
		if (followRotation) {
			// Both eases close damping times deltaTime of the gap each frame, clamped to all of
			// it: with rotationDamping 3 and a deltaTime of 0.02, 6% of the yaw gap closes per
			// frame.
			yaw = Mathf.LerpAngle(yaw, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		}
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		
		// distance behind the target on that heading
		Vector3 position = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance;
		position.y = y;
		if (shouldShake) {
			// Each axis gets an offset between minus and plus shakeMagnitude.
			position += new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f) * 2 * shakeMagnitude;
		}
		transform.position = position;
		transform.LookAt(target);
		
		if (shouldDoMobileRotation) {
			transform.Rotate(Vector3.forward, target.eulerAngles.z);
		}
	}
}
