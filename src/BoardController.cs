/*
 * Pushes a rigidbody board from the Vertical and Horizontal input axes each physics step, and uses
 * a downward raycast to decide whether it is grounded. It also keeps a child named Board placed
 * and rolled beneath it. The grounded flag gates throttle, the trail, the rudder and the camera's
 * rotation damping. FixedUpdate refreshes speed first, and ApplyRudder reads that value.
 */
using UnityEngine;

public class BoardController : MonoBehaviour {


	public float originalY;
	public bool onGround;
	public float speed;
	public Vector3 speedVector;

	private float targetThrottle;
	private float targetTurn;

	public float throttleModifier= 7f;
	public float turnModifier = 1f;
	public float rotationSpeed = 100f;
	public float rudderStrength = 10f;
	public float boardHeightOffset = 8f;
	public float groundDetectionDistance = 2f;

	private GameObject board;
	private GameObject camera;
	private GUIText scoreText;
	private TrailRenderer trail;

	// Use this for initialization
	void Start () {
		originalY = transform.position.y;
		board = transform.FindChild("Board").gameObject;
		camera = GameObject.Find("Main Camera");

		trail = board.GetComponent<TrailRenderer>();
	}

	void FixedUpdate () { 

		speedVector = rigidbody.velocity;
		speed = speedVector.magnitude;

		targetThrottle = Input.GetAxis("Vertical") * throttleModifier;
		targetTurn = Input.GetAxis("Horizontal") * turnModifier;
		
		// Throttle uses onGround from the previous physics step, because the raycast below updates
		// it only afterwards.
		if(targetThrottle != 0 && onGround) {
			rigidbody.AddRelativeForce(Vector3.forward * targetThrottle);
		}


		Ray ray = new Ray(new Vector3(transform.position.x, transform.position.y,transform.position.z), -transform.up);
		Debug.DrawRay(new Vector3(transform.position.x, transform.position.y,transform.position.z), -transform.up * groundDetectionDistance);
		if(Physics.Raycast(ray, groundDetectionDistance)) {
			onGround = true;

		} else {
			onGround = false;
		}

		if(onGround) {
			trail.enabled = true;		
		} else {
			trail.enabled = false;
		}



		// The board sits boardHeightOffset below the body and rises by the absolute turn over 3.5,
		// so a full turn input of 1 with turnModifier 1 lifts it by about 0.29.
		board.transform.position = new Vector3(
			transform.position.x,
			transform.position.y - boardHeightOffset + Mathf.Abs(((targetTurn) / 3.5f)),
			transform.position.z
			);



		if(targetTurn != 0) {

			float emz = 30.0f;
			
			float newy = transform.rotation.eulerAngles.y + targetTurn / 100;

			// A right turn (positive input) rolls the board to -30 degrees and a left turn to +30.
			if(targetTurn > 0) {
				emz *= -1;
			}

			// On the ground, yaw torque scales with speed, so a board at rest cannot turn; in the
			// air, the fixed rotationSpeed is used instead.
			if(onGround) {
				rigidbody.AddRelativeTorque(0, targetTurn * speed, 0, ForceMode.VelocityChange);
			} else {
				rigidbody.AddRelativeTorque(0, targetTurn * rotationSpeed, 0, ForceMode.VelocityChange);
			}

			Quaternion wantedRotation1 = Quaternion.Euler(
				transform.rotation.eulerAngles.x,
				transform.rotation.eulerAngles.y,
				emz
				);


			board.transform.rotation = Quaternion.Slerp(board.transform.rotation, wantedRotation1, Time.deltaTime * 10);

		} else {
			Quaternion wantedRotation2 = Quaternion.Euler(
				transform.rotation.eulerAngles.x,
				transform.rotation.eulerAngles.y,
				0
				);


			board.transform.rotation = Quaternion.Slerp(board.transform.rotation, wantedRotation2, Time.deltaTime * 5);
			// The body also levels its roll, more slowly than the board.
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation2, Time.deltaTime);
		}

			if(onGround) {
				ApplyRudder();
				((SmoothFollow)camera.GetComponent(typeof(SmoothFollow))).rotationDamping = 2;
			} else {
					((SmoothFollow)camera.GetComponent(typeof(SmoothFollow))).rotationDamping = 0;
			}

	}






	// Rudder mimics the usage of wings, as per flight physics. If you have
	// never heard of that before, ignore it.
	private void ApplyRudder () {

		//find relative speed when the cap is not active
		var liftSpeed = -Mathf.Deg2Rad * Vector3.Dot(rigidbody.velocity, transform.right);
		// A lateral velocity of 5 with speed 10 and strength 10 gives -0.0175*5*10*10, about -8.7,
		// a push against the sideways slide that is capped at ±500.
		var clampedLift = Mathf.Clamp(liftSpeed * speed * rudderStrength, -500, 500);

		transform.rigidbody.AddForce(transform.right * clampedLift);
	}

}
