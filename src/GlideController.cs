/*
 * Flies a glider body from keyboard axes or Android tilt: each physics step turns the velocity
 * component along the body's down axis into lift, then applies roll, pitch, optional yaw and
 * speed-capping drag, and feeds wind audio, the HUD and body-pose updates. Start wires up HUD
 * texts, terrain, course markers and graphics settings that Update and FixedUpdate later rely on.
 * Update handles pause, the flight clock, game-over timing and dive/loop input. FixedUpdate does
 * the physics and then runs Proximity and Tricks, which add to the score kept in GameInformation.
 * A flying-close proximity bonus builds up here and is paid out when the bonus ends or at the
 * finish trigger; any collision freezes control and ends the game after gameOverPause seconds.
 */
using UnityEngine;

public class GlideController : MonoBehaviour {

	public float pitchDamping;
	public float rollDamping;
	public float lift;
	public float speed;
	public Vector3 speedVector;
	public float liftModifier = 1;
	
    public float rotationFollowDamping = 1.0f;
    public float defaultAOA = 30.0f;
	
	public bool enableRudder;
    public float rudderStrength = 10.0f;
    public float zCorrectDamping = 10.0f;
    public float xCorrectDamping = 10.0f;
    public bool autoCorrectHeading = true;
	
    public float defaultWindVolume = 0.2f;
    public float currentWindVolume = 0.2f;

	/// <summary>
	/// Tag of the nearest hit from the last raycast pass ("Terrain" or "Gate"), or empty when
	/// nothing qualifying was hit.
	/// </summary>
	public string proximityHitTag=string.Empty;
    /// <summary>
    /// Distance to the nearest terrain or gate from the last raycast pass; it is set to 10000 when
    /// none of the four rays hit one.
    /// </summary>
    public float proximity;
    public float angleOfAttack;
	public float proximityAudioWarnDistance = 10.0f;
    public float lightShakeDistance = 100.0f;
    public float hardShakeMagnitude = 0.002f;
    /// <summary>
    /// Whole number of 2-second periods spent in the proximity zone; it multiplies
    /// proximityBonusPoints at payout.
    /// </summary>
    public int proximityBonusMultiplier;
    public int proximityBonusPoints;
    /// <summary>
    /// Time the current proximity run began; 0 means no run is active.
    /// </summary>
    public float proximityBonusStartTime = 0;
	
	/// <summary>
	/// Tier reached in the current proximity run: 0 none, 1 Good, 2 Great, 3 Expert, 4 Elite.
	/// </summary>
	public int lastExpertBonusLevel = 0;
	
	/// <summary>
	/// Zero while flying; set once by the first collision, after which FixedUpdate stops steering.
	/// </summary>
	public float gameOverTime = 0;
	public float gameStartTime = 0;
	
	// scoring settings
	public float maxSpeed = 150f;
	public float proximityBonusFade = 2.0f;
    public float closeCallDistance = 5.0f;
    public float closeCallTimeOut = 3.0f;
	public float gateTimeout = 0.5f;
	public float gameOverPause = 2.0f;

	/// <summary>
	/// Raycasts run only on physics steps where frameIndex is a multiple of this value.
	/// </summary>
	public int proximityFrameDelay = 4;
	public int frameIndex = 0;

	// UI text
	GUIText proximityBonusLabelText;
	GUIText proximityBonusMultiplierText;
	GUIText proximityBonusScoreText;
	GUIText proximityText;
	GUIText scoreText;
	GUIText speedText;
	GUIText flightTimeText;
	GUIText gatesText;
	GameObject shadow;

	// characters
	GameObject character;
	GameObject player;
	
	// Terrain
	GameObject start;
	
	// Current Terrain
	GameObject currentTerrain;
	
	// Body position control
	BodyControl bodyControl;
	
	// Course gate vars
	public bool forceStopProximityBonus;
	float lastCloseCall = 0;
	float lastGate = 0;
	
	// audio
	AudioSource windSource;
	AudioSource liftSource;
	AudioSource proximityWarningSource;
	AudioSource bonusPointsSource;

	public float speedLimitModifier = 10f;

	public Camera camera;
	public Camera guiCamera;
	
	SmoothFollow smoothFollow;
	
	/// <summary>
	/// Roll quadrant from the last DidRoll call (1 = within 45 degrees of level); it starts level.
	/// </summary>
	public int rollPosition = 1;
	/// <summary>
	/// Running sum of quadrant-number changes; it returns to 0 when the body comes back to its
	/// starting quadrant.
	/// </summary>
	public int rollTotal = 0;
	public bool rollingRight = false;
	/// <summary>
	/// Net count of quadrant steps, +1 for each step one way and -1 for each step the other way; ±4
	/// marks a full roll.
	/// </summary>
	public int rollQuadCount = 0;
	
	public float terminalVelocityTimeout = 20.0f;
	/// <summary>
	/// Time of the last terminal-velocity award; starting at 0 means the first award needs
	/// terminalVelocityTimeout seconds of game time to pass.
	/// </summary>
	float lastTerminalVelocity;
	
	public int loopPosition = 0;
	public int loopTotal = 0;
	public bool loopingBack = false;
	public int loopQuadCount = 0;
	
	public GameObject pauseButton;
	
	public float diveLiftModifier = 0.5f;
	public float divePitchModifier = 2f;
	
	public bool isDiving;
	public bool isLooping;
	public float timeOfFlight = 0;
	
	public bool enableShadow;
	
	/// <summary>
	/// Scales the -1..1 input axes; at 180 the derived pitch spans -90 to 90.
	/// </summary>
	public int maxPitch = 180;
	public int maxRoll = 180;
	
	public GameObject suitInstance;
	
	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		// Suit
		SuitData suit;
		// The chosen suit sets both the body texture and the speed cap used by drag and trick
		// scoring.
		suit = GameInformation.GetSuit();
		suitInstance.renderer.material.mainTexture = (Texture) Resources.Load(suit.name);
		maxSpeed = suit.maxSpeed;
		
		// Sensitivity
		switch (GameInformation.GetControlSensitivity()) {
			case 1:
				pitchDamping = pitchDamping * 0.5f;
				rollDamping = rollDamping * 0.5f;
				break;
			case 3:
				pitchDamping = pitchDamping * 1.5f;
				rollDamping = rollDamping * 1.5f;
				break;
		}
		
		gameStartTime = Time.time;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		smoothFollow = camera.GetComponent<SmoothFollow>();
		
		// fix terminal speed camera shake
		if (maxSpeed < 120) {
			smoothFollow.heightDamping = 5.0f;
		}
		else if (maxSpeed > 120 && maxSpeed < 155) {
			smoothFollow.heightDamping = 5.5f;
		}
		else {
			smoothFollow.heightDamping = 6.0f;
		}
		
		// HUD references
		scoreText = GameObject.Find("TextScore").GetComponent<GUIText>();
		speedText = GameObject.Find("TextSpeed").GetComponent<GUIText>();
		flightTimeText = GameObject.Find("TextFlightTime").GetComponent<GUIText>();
		
		proximityText = GameObject.Find("TextProximity").GetComponent<GUIText>();
		
		proximityBonusLabelText = GameObject.Find("TextProximityBonusLabel").GetComponent<GUIText>();
		proximityBonusMultiplierText = GameObject.Find("TextProximityBonusMultiplier").GetComponent<GUIText>();
		proximityBonusScoreText = GameObject.Find("TextProximityBonusScore").GetComponent<GUIText>();
    	
		gatesText = GameObject.Find("TextGates").GetComponent<GUIText>();
		
		shadow = GameObject.Find("Shadow");
		
		// character
		character = GameObject.Find("Character");
		player = GameObject.Find("Player");
		
		// course data
		currentTerrain = (GameObject) Instantiate(Resources.Load("Terrain_"+GameInformation.currentLevelName));
		Terrain terrainComponent = currentTerrain.GetComponent<Terrain>();
		start = GameObject.Find("Terrain_"+GameInformation.currentLevelName+"_Start");
		
		GameObject[] courses = GameObject.FindGameObjectsWithTag("Course");
		SetGates();
		
		// hide all gates and markers
		foreach(GameObject course in courses)
		{
			foreach(Transform item in course.transform)
			{
				item.gameObject.SetActive(false);
			}
		}
		
		// show only gates and markers for the current course
		if (GameInformation.currentCourseName != "FreeFly") {
			// A course is shown when the last character of its name equals the course name; for
			// example an object named "Course2" is shown for course "2". FreeFly leaves every
			// marker hidden.
			foreach(GameObject course in courses)
			{
				if ( course.name.Substring(course.name.Length-1,1) == GameInformation.currentCourseName ) 
				{
					foreach(Transform item in course.transform)
					{
						item.gameObject.SetActive(true);
					}
				}
			}
		}
		
		// get body control
		bodyControl = (BodyControl) character.GetComponent(typeof(BodyControl));
		// get audio sources
		Component[] sources = transform.GetComponents(typeof(AudioSource));
		// The first AudioSource on this object is the wind/lift sound that FixedUpdate adjusts and
		// pause disables.
		liftSource = (AudioSource) sources[0];
		
		// The proximity bonus texts stay hidden until a run reaches a multiplier above 0.
		proximityBonusLabelText.enabled = false;
		proximityBonusScoreText.enabled = false;
		proximityBonusMultiplierText.enabled = false;
		
		// set position to starting point
		player.transform.rotation = start.transform.rotation;
		player.transform.position = start.transform.position;
		camera.transform.rotation = start.transform.rotation;
		camera.transform.position = start.transform.position;
		
		// add some random force
		rigidbody.AddForce(transform.forward * 2500);
		
		switch (GameInformation.GetGraphicsQuality()) {
			case 1: // LOW - No shadows, no trees/grass
				terrainComponent.detailObjectDistance = 0;
				terrainComponent.heightmapPixelError = 200;
				terrainComponent.treeDistance = 0;
				terrainComponent.castShadows = false;
				
				break;
			case 2: // MED - No shadows	
				terrainComponent.detailObjectDistance = 2000;
				terrainComponent.treeDistance = 2000;
				terrainComponent.castShadows = false;
				terrainComponent.heightmapPixelError = 140;
				break;
			case 3: // HIGH - Shadows
				terrainComponent.detailObjectDistance = 2000;
				terrainComponent.treeDistance = 2000;
				terrainComponent.castShadows = true;
				terrainComponent.heightmapPixelError = 60;
				break;
		}
	}
	
	void Update() 
	{
		// Toggle pause
		if (Input.GetMouseButtonDown(0)) {
			// With timeScale at 0, physics steps stop and Time.time stops advancing, so steering,
			// scoring and the flight clock all freeze while paused.
			if (pauseButton.guiTexture.GetScreenRect().Contains(Input.mousePosition)) {
				if (Time.timeScale == 0) {
					Time.timeScale = 1;
					liftSource.enabled = true;
					smoothFollow.isPaused = false;
					GameInformation.isPaused = false;
				}
				else {
					Time.timeScale = 0;
					liftSource.enabled = false;
					smoothFollow.isPaused = true;
					GameInformation.isPaused = true;
				}
			}
		}

		// Calculate and display flight time
		CalculateFlightTime();
		
		// handle end of game
		if (gameOverTime > 0f && gameOverPause < Time.time - gameOverTime) {
			GameInformation.EndGame(false);
		}
		
		// put shadow on ground
		if (enableShadow) {
			// The shadow sits one unit below the body and copies only its yaw.
			shadow.transform.position = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
			shadow.transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
		}
		
        // Passive dive pose from pitch: eulerAngles.x of 90 is nose straight down and gives 1, x
        // of 40 gives 1 - 50*0.012 = 0.4, and level or nose-up angles clamp to 0.
        var vcomp = Mathf.Clamp (1.0f - Mathf.Abs (transform.rotation.eulerAngles.x - 90.0f) * 0.012f, 0f, 1f);
		
        // Releases are checked first, so letting go of the main input leaves both dive and loop
        // even while the second input is still held; releasing only the second input ends just the
        // loop.
        if (Input.GetKeyUp(KeyCode.Space) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)) 
        {
			bodyControl.resetPosition(true);
			isDiving = false;
			isLooping = false;
			smoothFollow.followRotation = true;
			smoothFollow.shouldDoMobileRotation = true;
        }
        else if (isLooping && (Input.GetKeyUp(KeyCode.LeftShift) || (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Ended))) 
        { 
			bodyControl.resetPosition(false);
			smoothFollow.shouldDoMobileRotation = true;
			isLooping = false;
        }    
        else if (Input.GetKey(KeyCode.Space) || (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary))) 
        {
			bodyControl.goToDivePosition();
			isDiving = true;
			smoothFollow.followRotation = false;
			
			if (Input.GetKey(KeyCode.LeftShift) || (Input.touchCount > 1 && (Input.GetTouch(1).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Stationary))) 
			{
				smoothFollow.shouldDoMobileRotation = false;
				isLooping = true;
			}
        }
        else
        {
        	bodyControl.setDivePercentage(vcomp);
        	smoothFollow.shouldDoMobileRotation = true;
        }
        
        bodyControl.setLiftPercentage(lift);
    }
    
	void FixedUpdate () 
	{
		// stop when it's time to stop
		if (gameOverTime != 0) {
			// After a crash nothing steers or scores, and the body is left to the physics engine.
			return;
		}
		
		// Get values based on keyboard input
		float pitch = ((Input.GetAxis("Vertical") + 1) / 2) * maxPitch - 90; // -90 ~ 90
		float roll = - (((Input.GetAxis("Horizontal") + 1) / 2) * maxRoll - 90); // -90 ~ 90
		
		if (Application.platform == RuntimePlatform.Android) {
			// On Android, tilt replaces the keyboard axes, and the stored offsets act as the
			// neutral pose; for example z - offset = 0.25 gives pitch -45.
			pitch = -(Input.acceleration.z - GameInformation.pitchOffset) * 180;
			roll = -(Input.acceleration.x - GameInformation.rollOffset) * 180;
			
		}
		
		// Calculate speed and lift
		speedVector = rigidbody.velocity;
		speed = speedVector.magnitude;

		// Negative velocity component along the body's up axis, scaled by π/180; for example a
		// component of -10 gives 0.1745.
		angleOfAttack = -(Mathf.PI/180)*Vector3.Dot(rigidbody.velocity, transform.up);
		// Lift grows with angle and speed: 0.1745 * 60 speed * modifier 1 gives about 10.5. It is
		// clamped to -50..100, and after a crash liftModifier 0 makes it 0.
		lift = Mathf.Clamp(angleOfAttack * speed * liftModifier, -50, 100);
		
		// audio
		float windVol;
		// Volume is speed/130 capped at 0.6 plus |lift|/100 capped at 0.5; for example speed 65
		// with lift 10 gives 0.5 + 0.1 = 0.6.
		windVol = Mathf.Clamp(speed/130, 0, 0.6f) + Mathf.Clamp(Mathf.Abs(lift*0.01f), 0, 0.5f);
		
		float windPitch;
		// Pitch rises from 1 at speed 50 or less to 3 at speed 150 or more; speed 100 gives 2.
		windPitch = Mathf.Clamp(speed/50, 1, 3);
		
		// The audio is set only when it has drifted past a threshold (0.1 volume, 0.01 pitch), so
		// small changes do not rewrite it every step.
		if (Mathf.Abs(liftSource.volume - windVol) > 0.1) {
			liftSource.volume = windVol;
		}
		
		if (Mathf.Abs(liftSource.pitch - windPitch) > 0.01) {
			liftSource.pitch = windPitch;
		}
		
		// update speed indicator
		speedText.text = ((int) speed) + " mph";
		
		// follow rotate
		float horizAngle = Quaternion.LookRotation(rigidbody.velocity, transform.up).eulerAngles.x;
		
		// apply lift
		if (isDiving) {
			// A dive scales lift by diveLiftModifier, 0.5 by default, so the body drops faster.
			rigidbody.AddForce(transform.up * lift * diveLiftModifier);
		}
		else {
			rigidbody.AddForce(transform.up * lift);
		}
		
		// apply roll
		if (roll != 0) {
			// Torque uses half the damping value; the body pose follows the raw roll input.
			rigidbody.AddRelativeTorque(0, 0, roll * rollDamping/2);
			
			bodyControl.setRollPercentage(roll);
		}
		
		// apply pitch
		if (isDiving && isLooping) {
			// A dive loop multiplies pitch torque by divePitchModifier to tighten the turn.
			bodyControl.setLoopPercentage(pitch);
			rigidbody.AddRelativeTorque(pitch * pitchDamping/2*divePitchModifier, 0, 0);
		}
		else {
			rigidbody.AddRelativeTorque(pitch * pitchDamping/2, 0, 0);
		}
        
        // handle proximity indicator & Scoring
		currentWindVolume = defaultWindVolume;
		// Proximity runs every physics step, but it casts rays only every proximityFrameDelay
		// steps, so scoring between those steps uses the last measured distance.
		Proximity();
		
		// handle tricks
		Tricks();
		
        // Rudder
        if (enableRudder) {
        	ApplyRudder();
        }
		
		
        ApplyExtraDrag();
        
        // Incremented after Proximity, so the first step (frameIndex 0) always casts rays.
        frameIndex++;
	}
	
	public void CalculateFlightTime()
	{
		timeOfFlight = (Time.time - gameStartTime);
		// Uses scaled Time.time, so time spent paused does not count toward flight time.
		int minutes = Mathf.FloorToInt(timeOfFlight / 60F);
        int seconds = Mathf.FloorToInt(timeOfFlight - minutes * 60);
        // Hundredths of a second, not milliseconds; e.g. 75.37 s is shown as "1:15.37".
        int milliSeconds = Mathf.FloorToInt((timeOfFlight*100) % 100);
        
        flightTimeText.text = minutes + ":" + seconds.ToString("00") + "." + milliSeconds.ToString("00");
	}
	
	/// <summary>
	/// Reading this property has a side effect: a pending forced stop is consumed and reported as
	/// false once, which makes the next Proximity call pay out and reset the run.
	/// </summary>
	public bool InProximityBonus
	{
	    get  {
			if (forceStopProximityBonus) {
			    // override this, we need to reset back to a fresh state, 
			    // the forceStopProximityBonus will be used to force us to no longer
			    // be in the proximity bonus state
			    forceStopProximityBonus = false;
			    return false;
			}
	        // The zone threshold is half the speed, limited to 50..75; for example speed 120 means
	        // within 60 units.
	        return proximity < Mathf.Clamp(speed/2, 50f, 75f);
	    }
	}
	
	void ApplyExtraDrag()
	{
		// Dampen vertical speed
		if (rigidbody.velocity.y > 0) {
			// Only rising motion is damped, with a downward force of half the vertical speed; for
			// example climbing at 8 gives a force of 4.
			rigidbody.AddForce(-Vector3.up * (rigidbody.velocity.y/2));
		}
		
		// Apply extra drag when at maxSpeed
		if (speed > maxSpeed + 0.5) {
			// Above the cap, a backward force of maxSpeed/speed * speedLimitModifier is applied;
			// for example 150/160 * 10 gives 9.375.
			rigidbody.AddForce(-transform.forward * (maxSpeed / speed * speedLimitModifier));
		}
	}
	
	// detect tricks
	void Tricks()
	{
		// Check to see if terminal velocity has been reached. Additionally make sure timeOut has elapsed before this scores more points.
		if (speed > maxSpeed && Time.time - lastTerminalVelocity > terminalVelocityTimeout)
		{
			PopLeftAlertLabel("Terminal Velocity!");
			PopLeftAlertValue(GameInformation.terminalVelocityBonus);
			GameInformation.baseScore += GameInformation.terminalVelocityBonus;
			scoreText.text = GameInformation.GetScore().ToString("0,0");
			lastTerminalVelocity = Time.time;
		}
		
		// Check to see if we did a barrel roll
		if (DidRoll()) {
			PopLeftAlertLabel("Barrel Roll!");
			PopLeftAlertValue(GameInformation.rollBonus);
			// The roll award shows rollBonus, and the score credit is left to
			// GameInformation.DidTrick.
			GameInformation.DidTrick();
			scoreText.text = GameInformation.GetScore().ToString("0,0");
		}
	}
	
	bool DidLoop()
	{
		bool didLoop = false;
		float angle = transform.rotation.eulerAngles.x;
		int lastLoopPosition = loopPosition;
		int position = 0;
		
		print("Current rotation: " + angle);
		if (angle >= 135 && angle <= 225) {
			position = 3;
		}
		else if (angle >= 225 && angle <= 315) {
			position = 2;
		}
		else if (angle >= 45 && angle <= 135) {
			position = 4;
		} 
		else if (angle <= 45 || angle >= 315) {
			position = 1;
		}
		
		print ("Loop position: " + position);

		if (position != lastLoopPosition) {
			bool prevLoopingBack = loopingBack;
			if (!((position == 4 && lastLoopPosition == 1)) && ((position == 1 && lastLoopPosition == 4) || position > lastLoopPosition)) { 
				loopQuadCount = loopQuadCount+1;
				loopingBack = true;
				print ("Looping back!");
			}
			else
			{
				loopQuadCount = loopQuadCount-1;
				loopingBack = false;
			}
			
			int loopAmount = position - lastLoopPosition;
			
			loopTotal += loopAmount;
			
			// ensure we haven't reversed direction
			if (loopTotal == 0 && loopingBack == prevLoopingBack) {
				// check to see if a full loop has been completed
				if (loopQuadCount == 4 || loopQuadCount == -4) {
					didLoop = true;
					loopQuadCount = 0;
				}
				
			}
			
		}
	
		loopPosition = position;
		
		return didLoop;
	}
	
	bool DidRoll()
	{
		bool didRoll = false;
		
		// Quadrants by eulerAngles.z: 1 within 45 degrees of level, 4 from 45 to 135, 3 from 135
		// to 225, 2 from 225 to 315. At an exact boundary the first matching branch wins; for
		// example 135 gives 3.
		float roll = transform.rotation.eulerAngles.z;
		int lastRollPosition = rollPosition;
		int position = 0;
		
		if (roll >= 135 && roll <= 225) {
			position = 3;
		}
		else if (roll >= 225 && roll <= 315) {
			position = 2;	
		}
		else if (roll >= 45 && roll <= 135) {
			position = 4;
		} 
		else if (roll <= 45 || roll >= 315) {
			position = 1;
		}
		

		
		if (position != lastRollPosition) {
			bool prevRollingRight = rollingRight;
			
			// The wrap from 1 to 4 counts as a step down and the wrap from 4 to 1 as a step up;
			// otherwise a higher quadrant number counts as a step up.
			if (!((position == 4 && lastRollPosition == 1)) && ((position == 1 && lastRollPosition == 4) || position > lastRollPosition)) { 
				rollQuadCount = rollQuadCount+1;
				rollingRight = true;
			}
			else
			{
				rollQuadCount = rollQuadCount-1;
				rollingRight = false;
			}
			
			int rollAmount = position - lastRollPosition;
			
			// Example: 1→2→3→4→1 adds +1,+1,+1,-3 to the total, which comes back to 0, while the
			// quad count reaches 4 and the direction stays the same, so a roll is scored. The
			// reverse path 1→4→3→2→1 gives total 3-1-1-1 = 0 and quad count -4.
			rollTotal += rollAmount;
			
			// ensure we haven't reversed direction
			if (rollTotal == 0 && rollingRight == prevRollingRight) {
				// check to see if a full roll has been completed
				if (rollQuadCount == 4 || rollQuadCount == -4) {
					didRoll = true;
					rollQuadCount = 0;
				}
				
			}
			
		}
		
		rollPosition = position;
		
		return didRoll;
	}
	
	void Proximity()
	{
		// The score before this step is saved so the score text is rewritten only when the score
		// changes.
		int prevScore = GameInformation.GetScore();
		
		// Read before the raycasts, so zone membership uses the distance measured on an earlier
		// step.
		bool inProximityBonus = this.InProximityBonus;
		
		// only calculate proximity every few frames - this reduces CPU usage for mobile 
		// and also helps slow down animations of the HUD such as scores going up/down
		if (frameIndex % proximityFrameDelay == 0)
		{
			RaycastHit hit;
	    	hit = new RaycastHit();
			RaycastHit hit2;
	    	hit2 = new RaycastHit();
			RaycastHit hit3;
	    	hit3 = new RaycastHit();
			RaycastHit hit4;
	    	hit4 = new RaycastHit();
	    	
	    	proximityHitTag = string.Empty;
	    	
			Ray ray = new Ray(new Vector3(transform.position.x, transform.position.y, transform.position.z), -transform.up);
			Ray rightRay = new Ray(new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.right);
			Ray leftRay = new Ray(new Vector3(transform.position.x, transform.position.y, transform.position.z), -transform.right);
			Ray upRay = new Ray(new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.up);
			
			// get the closest object which is either TERRAIN or a GATE
			Physics.Raycast(upRay, out hit2);
			// Rays go up, down, left and right from the body, and the nearest "Terrain" or "Gate"
			// hit with a nonzero distance wins. On equal distances the earlier check (up, then
			// down, left, right) keeps the result.
			Physics.Raycast(ray, out hit);
			Physics.Raycast(leftRay, out hit3);
			Physics.Raycast(rightRay, out hit4);
			
			proximity = 10000;
	        if (hit2.transform != null && hit2.distance != 0 && hit2.distance < proximity) 
	        {
	        	if (hit2.transform.tag == "Terrain" || hit2.transform.tag == "Gate") {
					proximity = hit2.distance;
					proximityHitTag = hit2.transform.tag;
	        	}
			}
			
	        if (hit.transform != null && hit.distance != 0 && hit.distance < proximity) 
	        {
	        	if (hit.transform.tag == "Terrain" || hit.transform.tag == "Gate") {
					proximity = hit.distance;
					proximityHitTag = hit.transform.tag;
	        	}
			}
			
			if (hit3.transform != null && hit3.distance != 0 && hit3.distance < proximity) 
	        {
	        	if (hit3.transform.tag == "Terrain" || hit3.transform.tag == "Gate") {
					proximity = hit3.distance;
					proximityHitTag = hit3.transform.tag;
	        	}
			}
			
			if (hit4.transform != null && hit4.distance != 0 && hit4.distance < proximity) 
	        {
	        	if (hit4.transform.tag == "Terrain" || hit4.transform.tag == "Gate") {
					proximity = hit4.distance;
					proximityHitTag = hit4.transform.tag;
	        	}
			}
			
			// Near ground the modifier is 1 - proximity/lightShakeDistance; it is 0.75 at 25 units
			// with the default of 100.
			SetProximityIndicator(proximity, 1 - proximity / lightShakeDistance);
			
			if (proximity <= lightShakeDistance && proximityHitTag != "Gate") 
			{
				// At 25 units with the defaults, magVal is 0.75 and shake is 0.002 * 0.75 =
				// 0.0015. Gates never cause shake.
				float magVal = 1 - proximity / lightShakeDistance;
				smoothFollow.shakeMagnitude = hardShakeMagnitude * magVal;
				smoothFollow.shouldShake = true;
				float windPercentage = magVal;

				if (windPercentage > defaultWindVolume) {
					currentWindVolume = windPercentage;
				}
			}
			else if (smoothFollow.shouldShake)
			{
				smoothFollow.shouldShake = false;
			}
	        // Close calls must be nearer than closeCallDistance, are not counted for gates, and
	        // are limited to one per closeCallTimeOut seconds.
	        if (proximity < closeCallDistance && Time.time - lastCloseCall > closeCallTimeOut && proximityHitTag != "Gate") 
	        {
				PopLeftAlertLabel("Close Call!");
				PopLeftAlertValue(GameInformation.closeCallBonus);
	        	GameInformation.baseScore += GameInformation.closeCallBonus;
	            lastCloseCall = Time.time;
	        }
		}
		
		// update this regardless of whether we're actually calculating proximity, incase we're in the middle
		// of scoring bonus.
		GameInformation.CalculateScore(proximity, speed);
		
		if (inProximityBonus && proximityBonusStartTime == 0) 
		{
			// The first step in the zone only records the start time and adds no points.
			proximityBonusStartTime = Time.time;
		}
		else if (inProximityBonus) // we're in the zone
		{
			// get the elapsed time
			float elapsedTime;
			elapsedTime = Time.time - proximityBonusStartTime;
			
			
			// multiplier increases every 2 seconds
			proximityBonusMultiplier = Mathf.FloorToInt(elapsedTime/2);
			
			if (speed > 100) {
				// Points build up every physics step: above speed 100, each step adds
				// proximityBonus plus one point per 10 extra speed (speed 130 adds 3).
				proximityBonusPoints += GameInformation.proximityBonus + Mathf.RoundToInt((speed-100)/10);
			}
			
			proximityBonusPoints += Mathf.RoundToInt(Mathf.Abs(proximity-100) / GameInformation.proximityBonusExtraModifier);
			
			if (proximityBonusMultiplier > 0) 
			{
				proximityBonusLabelText.enabled = true;
				proximityBonusScoreText.enabled = true;
				proximityBonusMultiplierText.enabled = true;
				
				proximityBonusScoreText.text = proximityBonusPoints.ToString("0,0");
				proximityBonusMultiplierText.text = "x" + proximityBonusMultiplier.ToString();
				
				// This is a bit of nasty code that handles POP UPs for bonuses
				if (proximityBonusMultiplier % (GameInformation.eliteBonusCount + GameInformation.goodBonusCount) == 0 && lastExpertBonusLevel == 4) {
					// we already got elite bonuses/scores, lets give this proximity bonus back to 0.
					forceStopProximityBonus = true;

				} else if (proximityBonusMultiplier % GameInformation.eliteBonusCount == 0 && lastExpertBonusLevel == 3) {
					lastExpertBonusLevel = 4;
					GameInformation.baseScore += GameInformation.eliteBonusPoints;
					PopBonusLabel("Elite!");
					PopBonusPoints(GameInformation.eliteBonusPoints);

				} else if (proximityBonusMultiplier % GameInformation.expertBonusCount == 0 && lastExpertBonusLevel == 2) {
					lastExpertBonusLevel = 3;
					GameInformation.baseScore += GameInformation.expertBonusPoints;
					PopBonusLabel("Expert!");
					PopBonusPoints(GameInformation.expertBonusPoints);

				} else if (proximityBonusMultiplier % GameInformation.greatBonusCount == 0 && lastExpertBonusLevel == 1) {
					lastExpertBonusLevel = 2;
					GameInformation.baseScore += GameInformation.greatBonusPoints;
					PopBonusLabel("Great!");
					PopBonusPoints(GameInformation.greatBonusPoints);

				} else if (proximityBonusMultiplier % GameInformation.goodBonusCount == 0 && lastExpertBonusLevel == 0) {
					
					lastExpertBonusLevel = 1;
					GameInformation.baseScore += GameInformation.goodBonusPoints;
					PopBonusLabel("Good!");
					PopBonusPoints(GameInformation.goodBonusPoints);

				}
			}
		}
		else // once the proximity bonus ends, we need to do the following:
		{
			if (proximityBonusMultiplier > 0) {
				print("Lost proximity");
				print("Previous score: " + GameInformation.baseScore);
				// Payout is points times multiplier; for example 400 points at x3 adds 1200. The
				// tier resets for the next run.
				GameInformation.baseScore += proximityBonusPoints * proximityBonusMultiplier;
				print("New Score: " + GameInformation.baseScore);
				lastExpertBonusLevel = 0;
			}
			
			proximityBonusMultiplier = 0;
			proximityBonusStartTime = 0;
			proximityBonusPoints = 0;
		}
		
		// update proximity bonus score HUD
		if (proximityBonusMultiplier > 1) 
		{
			proximityBonusLabelText.color = FadeIn(proximityBonusLabelText.color, proximityBonusFade);
			proximityBonusScoreText.color = FadeIn(proximityBonusScoreText.color, proximityBonusFade);
			proximityBonusMultiplierText.color = FadeIn(proximityBonusMultiplierText.color, proximityBonusFade);
		}
		else
		{
			proximityBonusLabelText.color = FadeOut(proximityBonusLabelText.color, proximityBonusFade);
			proximityBonusScoreText.color = FadeOut(proximityBonusScoreText.color, proximityBonusFade);
			proximityBonusMultiplierText.color = FadeOut(proximityBonusMultiplierText.color, proximityBonusFade);
		}
		
		// Update score if it has changed
		if (prevScore != GameInformation.GetScore())
		{
			scoreText.text = GameInformation.GetScore().ToString("0,0");
		}
		
	}
	
	Color FadeOut(Color original, float modifier)
	{
		Color col;
		// The target alpha is -0.1, below zero, so the eased alpha actually drops to transparent
		// instead of only approaching it.
		col = Color.Lerp(original, 
						 new Color(original.r, original.g, original.b, -0.1f), 
						 Time.deltaTime * modifier);
		return col;
	}
	
	Color FadeIn(Color original, float modifier)
	{
		Color col;
		col = Color.Lerp(original, 
						 new Color(original.r, original.g, original.b, 1), 
						 Time.deltaTime * modifier);
		return col;
	}
	
	// modifier is a number between 0-1
	void SetProximityIndicator(float proximity, float modifier)
	{
		// as modifier goes from 0 to 1, "g" should decrease from 1 to 0, while
		// r should increase from 0 to 1.  b wil be zero
		
		float g = 1f;
		// Example: a modifier of 0.25 gives r 0.5 and g 1; 0.75 gives r 1 and g 0.5. It goes from
		// green through yellow to red as distance shrinks.
		float r = modifier * 2;
		
		if (modifier > 0.5) {
			r = 1f;
			g = 1 - (modifier-0.5f) * 2;
		}
		

		proximityText.color = new Color(r, g, 0f);
		proximityText.text = Mathf.RoundToInt(proximity) + "'";

	}
	
	void PopBonusLabel(string label)
	{
		TextPop.PopText(label, 
		            Color.yellow, 
		            TextAnchor.LowerLeft,
		            FontStyle.Normal,
		            new Vector2(0.1f, 0.2f),
		            0.7f,
		            0.3f,
		            8f,
		            0.01f,
		            0f,
		            2f);
	}
	
	void PopBonusPoints(int points)
	{
		TextPop.PopText("+" + points.ToString("0,0") + "!", 
		            new Color(1, 0.6f, 0), 
		            TextAnchor.UpperRight,
		            FontStyle.Normal,
		            new Vector2(0.15f, 0.3f),
		            0.88f,
		            0.3f,
		            8f,
		            0.01f,
		            0f,
		            2f);
	}
	
	/// <summary>
	/// Gate, precision, close-call and trick alerts use this pair of helpers, while proximity tier
	/// awards use PopBonusLabel and PopBonusPoints.
	/// </summary>
	void PopLeftAlertLabel(string label)
	{
		TextPop.PopText(label, 
		            Color.yellow, 
		            TextAnchor.LowerLeft,
		            FontStyle.Normal,
		            new Vector2(0.1f, 0.2f),
		            0.2f,
		            0.5f,
		            8f,
		            -0.01f,
		            0f,
		            0.5f);
	}
	
	void PopLeftAlertValue(int points)
	{
		TextPop.PopText("+" + points.ToString("0,0") + "!", 
		            new Color(1, 0.6f, 0), 
		            TextAnchor.UpperRight,
		            FontStyle.Normal,
		            new Vector2(0.15f, 0.3f),
		            0.38f,
		            0.5f,
		            8f,
		            -0.01f,
		            0f,
		            0.5f);
	}
	
    void ApplyRudder()
    {
        // Slip is the sideways velocity component scaled by π/180; for example 20 sideways gives
        // 0.349, and times rudderStrength 10 gives a yaw of about 3.5.
        float slip = (Mathf.PI / 180) * Vector3.Dot(rigidbody.velocity, transform.right);
        float yawTorque = Mathf.Clamp(slip * rudderStrength, -800, 800);

        // The Acceleration mode ignores mass, so the yaw response does not depend on the
        // rigidbody's mass.
        rigidbody.AddRelativeTorque(0, yawTorque, 0, ForceMode.Acceleration);
    }
    
    void SetGates() 
    {
    	// A course with no gates hides the counter; otherwise it shows, for example, "Gates: 3/8".
    	// It is refreshed at start and after each gate.
    	if (GameInformation.currentCourse.gateCount == 0) {
    		gatesText.text = string.Empty;
    	}
    	else {
    		gatesText.text = "Gates: " + GameInformation.gateBonusCount + "/" + GameInformation.currentCourse.gateCount;
    	}
    }
	
	void OnCollisionEnter(Collision collision)
	{
		// Only the first collision is recorded, so later bumps do not push back the game-over
		// delay.
		if (gameOverTime == 0) {
			gameOverTime = Time.time;
			smoothFollow.shouldFollow = false;
			liftModifier = 0f;
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		// Tags are compared in lower case. Passing a gate also sets lastGate, so a precision
		// marker passed within gateTimeout seconds of a gate or another precision marker is
		// ignored.
		if (collider.tag.ToLower() == "gate") {
			lastGate = Time.time;
			GameInformation.HitGate(collider);
			PopLeftAlertLabel("Gate Check!");
			PopLeftAlertValue(GameInformation.gateBonus);
			scoreText.text = GameInformation.GetScore().ToString("0,0");
			SetGates();
		}
		else if (collider.tag.ToLower() == "precision" && gateTimeout < Time.time - lastGate) {
			lastGate = Time.time;
			GameInformation.HitPrecision(collider);
			PopLeftAlertLabel("Precision!");
			PopLeftAlertValue(GameInformation.precisionBonus);
			scoreText.text = GameInformation.GetScore().ToString("0,0");
		}
		else if (collider.tag.ToLower() == "finish") {
			// An active proximity run is paid out before the game ends, because Proximity will not
			// run again to pay it.
			if (proximityBonusMultiplier > 0) {
				GameInformation.baseScore += proximityBonusPoints * proximityBonusMultiplier;
			}

			GameInformation.totalTimeOfFlight = timeOfFlight;
			GameInformation.EndGame(true);
		}
	}
}
