using UnityEngine;

public class BikeController2 : MonoBehaviour {

	private GameObject backWheel;
	private GameObject frontWheel;

	public float throttleModifier= 100f;
	public float turnModifier = 100f;

	// Use this for initialization
	void Start () {
	}


	void FixedUpdate() {
		float targetThrottle = Input.GetAxis("Vertical") * throttleModifier;
		float targetTurn = Input.GetAxis("Horizontal") * turnModifier;
		
		// Force is in the body's local space, so it always pushes along the current heading.
		// Negative input pushes backwards.
		if(targetThrottle != 0) {
			rigidbody.AddRelativeForce(Vector3.forward * targetThrottle);
		}


		if(targetTurn != 0) {

			float emz = 30.0f;
			
			float newy = transform.rotation.eulerAngles.y + targetTurn;

			float dir = 1.0f;
			if(targetTurn > 0) {
				emz *= -1;
				dir = -1.0f;
			}

			Quaternion wantedRotation = Quaternion.Euler(
				transform.rotation.eulerAngles.x,
				transform.rotation.eulerAngles.y,
				emz
				);

			print(transform.rotation.eulerAngles.z);

				// Rolls about a point 0.71 below the body's origin at 50 degrees per second while
				// any turn input is held, so tilt keeps growing as long as the key is down.
				transform.RotateAround(
				new Vector3(transform.position.x, transform.position.y - 0.71f, transform.position.z),	
				// for some reason you need a weird axis for it to work vvv
				Vector3.forward,
				Time.deltaTime * 50 * dir
			);

		} else {

		float dir = 1;	
		// Euler z is reported in 0 to 360, so a tilt under 180 leans one way and over 180 the
		// other. The band within 1 degree of level is left alone so the body doesn't jitter.
		if(transform.rotation.eulerAngles.z > 1) { 
				if(	transform.rotation.eulerAngles.z < 359) {
					if(transform.rotation.eulerAngles.z > 1) {
					if(	transform.rotation.eulerAngles.z < 180) {
						dir = -1;
					}
					}
					transform.RotateAround(
						new Vector3(transform.position.x, transform.position.y - 0.71f, transform.position.z),	
						Vector3.forward,
						Time.deltaTime * 50 * dir
					);
				}
			}

}

		ApplyRudder();
	}



	
	
	// Rudder mimics the usage of wings, as per flight physics. If you have
	// never heard of that before, ignore it.
	private void ApplyRudder () {

		Vector3 wantedPosition = rigidbody.velocity;
		float speed = wantedPosition.magnitude;

		//find relative speed when the cap is not active

		var liftSpeed = -Mathf.Deg2Rad * Vector3.Dot(rigidbody.velocity, transform.right);
		// Opposes sideways drift. With 2 units of sideways velocity at speed 10: -0.01745 * 2 * 10
		// * 50 gives about -17.5, capped at ±500.
		var clampedLift = Mathf.Clamp(liftSpeed * speed * 50, -500, 500);

		transform.rigidbody.AddForce(transform.right * clampedLift);
	}
}
