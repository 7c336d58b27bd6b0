/*
 * Each test flies a level through Fly, sets input through the Input setters and advances with
 * Steps. It then checks the glider, the object returned by Follow, GameInformation and the pop
 * texts gathered in pops.
 */
using UnityEngine;
using Xunit;

public class FlightTests : Fresh {
	[Fact]
	public void PauseButtonTogglesPause() {
		GlideController glide = Fly("Level4_1");
		// On the 800 by 480 screen, this point lies 40 pixels from the right edge and 48 from the
		// bottom.
		Input.mousePosition = new Vector3(760, 432, 0);
		Input.SetMouseButton(0, true);
		Steps(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameInformation.isPaused);
		Assert.True(Follow().isPaused);
		Vector3 at = glide.transform.position;
		// With timeScale at zero, the glider must stay where it is through five more steps.
		Steps(5);
		Assert.Equal(at, glide.transform.position);

		// Input reports a button as down only in the first frame after its held state changes, so
		// the button is released for one step before the second press.
		Input.SetMouseButton(0, false);
		Steps(1);
		Input.SetMouseButton(0, true);
		Steps(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameInformation.isPaused);
		Assert.NotEqual(at, glide.transform.position);
	}

	[Fact]
	public void SpaceDivesAndShiftLoops() {
		GlideController glide = Fly("Level4_1");
		BodyControl body = GameObject.Find("Character").GetComponent<BodyControl>();
		Input.SetKey(KeyCode.Space, true);
		Steps(1);
		Assert.True(glide.isDiving);
		Assert.False(Follow().followRotation);
		Assert.True(body.currentWingSpan > 0);

		Input.SetKey(KeyCode.LeftShift, true);
		Input.SetAxis("Vertical", 1);
		Steps(2);
		Assert.True(glide.isLooping);
		// While looping, the back is expected at 357 - 135 = 222 degrees. The third argument
		// compares to three decimal places.
		Assert.Equal(357 - 135, body.back.localEulerAngles.z, 3);
		Assert.Equal(270, body.neck.localEulerAngles.z, 3);

		Input.SetKey(KeyCode.Space, false);
		Steps(1);
		Assert.False(glide.isDiving);
		Assert.False(glide.isLooping);
		Assert.True(Follow().followRotation);
		Assert.Equal(357, body.back.localEulerAngles.z, 3);
	}

	[Fact]
	public void PitchAndRollFollowTheKeysOrTheTiltOnAndroid() {
		GlideController glide = Fly("Level4_1");
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", 1);
		Steps(1);
		Assert.True(glide.rigidbody.angularVelocity.x > 0);
		Assert.True(glide.rigidbody.angularVelocity.z < 0);
		// 90 / 5 is integer division, so the expected knee angle is 355 - 18 = 337 degrees.
		Assert.Equal(355 - 90 / 5, GameObject.Find("KneeRight").transform.localEulerAngles.z, 3);

		// On Android the tilt against the calibrated offsets replaces the keys: level tilt turns nothing.
		Engine.Clear();
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 0);
		glide = Fly("Level4_1");
		Application.platform = RuntimePlatform.Android;
		GameInformation.pitchOffset = 0.3f;
		GameInformation.rollOffset = 0.1f;
		// Each component equals its offset: x 0.1 against rollOffset 0.1, and z 0.3 against
		// pitchOffset 0.3.
		Input.acceleration = new Vector3(0.1f, 0, 0.3f);
		Steps(1);
		Assert.Equal(0f, glide.rigidbody.angularVelocity.magnitude);
		// Both components now lie 0.5 past their offsets (0.6 - 0.1 and 0.8 - 0.3).
		Input.acceleration = new Vector3(0.6f, 0, 0.8f);
		Steps(1);
		Assert.True(glide.rigidbody.angularVelocity.x < 0);
		Assert.True(glide.rigidbody.angularVelocity.z < 0);
	}

	[Fact]
	public void CloseCallScoresAndItsPopsFadeAndGo() {
		GlideController glide = Fly("Level4_FreeFly");
		RaycastHit ground;
		Physics.Raycast(new Ray(glide.transform.position, -Vector3.up), out ground);
		// The downward ray finds the ground under the glider, and the glider is put 3.5 units
		// above it.
		glide.transform.position = ground.point + Vector3.up * 3.5f;
		Steps(4);
		// pops lists each award's name and then its points, in the order shown.
		Assert.Equal(new string[] { "Close Call!", "+1,000!" }, pops.ToArray());
		Assert.True(GameInformation.baseScore >= GameInformation.closeCallBonus);
		Assert.Equal(1f, GameObject.Find("PopText1").guiText.color.a);

		// After 4 + 28 = 32 steps the first pop has begun to fade, and by step 72 both pops are
		// gone.
		Steps(28);
		Assert.True(GameObject.Find("PopText1").guiText.color.a < 1);
		Steps(40);
		Assert.Null(GameObject.Find("PopText1"));
		Assert.Null(GameObject.Find("PopText2"));
	}

	[Fact]
	public void ProximityBonusRisesThroughGoodToElite() {
		Fly("Level4_FreeFly");
		Steps(850);
		// The points double with each tier, from 5,000 to 40,000, and the multiplier ends at x8.
		Assert.Equal(new string[] { "Good!", "+5,000!", "Great!", "+10,000!", "Expert!", "+20,000!", "Elite!", "+40,000!" }, pops.ToArray());
		Assert.Equal("x8", GameObject.Find("TextProximityBonusMultiplier").guiText.text);
	}

	[Fact]
	public void TerminalVelocityScoresOncePerTimeout() {
		GlideController glide = Fly("Level4_FreeFly");
		glide.rigidbody.velocity = new Vector3(0, 0, 200);
		Steps(30);
		Assert.Equal(new string[] { "Terminal Velocity!", "+2,500!" }, pops.ToArray());
		Assert.True(glide.rigidbody.velocity.z < 200);
	}

	[Fact]
	public void BarrelRollScores() {
		GlideController glide = Fly("Level4_FreeFly");
		// The roll goes from 0 to 360 degrees in 30-degree increments, 13 steps in all, and ends
		// level again.
		for (int roll = 0; roll <= 360; roll += 30) {
			glide.transform.rotation = Quaternion.Euler(0, 0, roll);
			Steps(1);
		}
		Assert.Equal(new string[] { "Barrel Roll!", "+5,000!" }, pops.ToArray());
		// The base score equals rollBonus exactly, so nothing but the roll scored in this run.
		Assert.Equal(GameInformation.rollBonus, GameInformation.baseScore);
	}
}
