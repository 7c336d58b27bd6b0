/*
 * Attaches single components to bare GameObjects and steps the engine to check each one on its
 * own. The components are the scene and quit buttons, the Facebook touch object, the fps readout,
 * the language list, NGUI button helpers, the board and bike controllers and the flag mesh. Input
 * is set through the Input setters, and state is read back after a counted number of Steps, so
 * several assertions depend on how many frames are taken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Chartboost;
using Facebook;
using UnityEngine;
using Xunit;

public class PartsTests : Fresh {
	/// <summary>
	/// Records the press and click messages that a button receives, in order, so the key binding
	/// can be checked message by message.
	/// </summary>
	class Recorder : MonoBehaviour {
		public List<string> calls = new List<string>();

		void OnPress(bool isPressed) {
			calls.Add("OnPress " + isPressed);
		}

		void OnClick() {
			calls.Add("OnClick");
		}
	}

	[Fact]
	public void SceneButtonWaitsOutAnAdAndQuitButtonAsksToQuit() {
		LoadScene load = new GameObject("Play").AddComponent<LoadScene>();
		load.sceneName = "Menu";
		// While an ad impression is showing, the click loads nothing.
		CBBinding.impressionVisible = true;
		load.gameObject.SendMessage("OnClick");
		Assert.Null(Application.loadedLevelName);
		CBBinding.impressionVisible = false;
		load.gameObject.SendMessage("OnClick");
		Assert.Equal("Menu", Application.loadedLevelName);

		new GameObject("Quit").AddComponent<QuitGame>().gameObject.SendMessage("OnClick");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void FacebookInviteGoesThroughTheLoadedIOSFacebookWhenItsObjectIsTouched() {
		// A tagged main camera is needed so that screen positions can be mapped into the scene,
		// toward the box at z 10.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject invite = new GameObject("Invite");
		invite.AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 10);
		new GameObject("Like").AddComponent<FacebookLike>().touchedObject = invite;
		new GameObject("FacebookLoader").AddComponent<IOSFacebookLoader>();
		// Output is captured from Console, where the request is printed, and it is restored in
		// finally so that a failed assertion leaves the console as it was.
		StringWriter console = new StringWriter();
		TextWriter standardOutput = Console.Out;
		Console.SetOut(console);
		try {
			// A click at (10, 10) misses the box, so nothing is printed yet.
			Input.mousePosition = new Vector3(10, 10, 0);
			Input.SetMouseButton(0, true);
			Steps(1);
			Assert.Equal(string.Empty, console.ToString());
			Input.SetMouseButton(0, false);
			Steps(1);
			// A click at (400, 240) hits the box and prints the first request.
			Input.mousePosition = new Vector3(400, 240, 0);
			Input.SetMouseButton(0, true);
			Steps(1);
			Input.SetMouseButton(0, false);
			Touch finger = new Touch();
			finger.position = new Vector2(400, 240);
			Input.touches = new Touch[] { finger };
			Steps(1);
			// The finger's first frame uses the default phase, and three more frames held
			// Stationary send nothing further.
			finger.phase = TouchPhase.Stationary;
			Input.touches = new Touch[] { finger };
			Steps(3);
		} finally {
			Console.SetOut(standardOutput);
		}
		Assert.StartsWith("IOSFacebook app request", console.ToString());
		// One request for the click and one for the touch, however long the finger stays.
		Assert.Equal(2, console.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
	}

	[Fact]
	public void FpsReadoutShowsTheRateOrTurnsOffWithoutText() {
		GUIText text = new GameObject("Fps").AddComponent<GUIText>();
		text.gameObject.AddComponent<HUDFPS>();
		HUDFPS alone = new GameObject("NoText").AddComponent<HUDFPS>();
		// After 30 frames the readout shows the rate with two decimals, and the object without a
		// GUIText has disabled its HUDFPS.
		Steps(30);
		Assert.Equal("50.00 fps", text.text);
		Assert.Equal(Color.white, text.material.color);
		Assert.False(alone.enabled);
	}

	[Fact]
	public void LanguagePickListsTheLanguagesAndSwitches() {
		Localization localization = new GameObject("Localization").AddComponent<Localization>();
		TextAsset english = new TextAsset(), german = new TextAsset();
		english.name = "English";
		german.name = "Deutsch";
		// The null entry is skipped and the stale "Old" item is replaced, leaving only the two
		// named languages.
		localization.languages = new TextAsset[] { english, null, german };
		localization.currentLanguage = "English";
		UIPopupList list = new GameObject("Languages").AddComponent<LanguageSelection>().GetComponent<UIPopupList>();
		list.items.Add("Old");
		Steps(1);
		Assert.Equal(new string[] { "English", "Deutsch" }, list.items.ToArray());
		Assert.Equal("English", list.selection);
		// Setting the selection switches the Localization language.
		list.selection = "Deutsch";
		Assert.Equal("Deutsch", localization.currentLanguage);
	}

	[Fact]
	public void ButtonGreysWhenDisabledAndKeyBindingPressesThenClicks() {
		UISlicedSprite background = new GameObject("Background").AddComponent<UISlicedSprite>();
		GameObject target = new GameObject("Target");
		GameObject buttonObject = new GameObject("Button");
		buttonObject.AddComponent<BoxCollider>();
		UIButton button = buttonObject.AddComponent<UIButton>();
		button.tweenTarget = background.gameObject;
		UIButtonActivate activate = buttonObject.AddComponent<UIButtonActivate>();
		activate.target = target;
		activate.state = false;
		buttonObject.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
		Recorder recorder = buttonObject.AddComponent<Recorder>();

		// When disabled, the tween target turns grey, and when enabled again it turns white; each
		// change is given ten frames.
		button.isEnabled = false;
		Steps(10);
		Assert.Equal(Color.grey, background.color);
		button.isEnabled = true;
		Steps(10);
		Assert.Equal(Color.white, background.color);

		// While an input field has focus, the bound Return key is ignored.
		UICamera.inputHasFocus = true;
		Input.SetKey(KeyCode.Return, true);
		Steps(1);
		Input.SetKey(KeyCode.Return, false);
		Steps(1);
		Assert.Empty(recorder.calls);
		UICamera.inputHasFocus = false;
		// Without focus, pressing and releasing Return sends a press, a release and then a click,
		// and the click deactivates the target because state is false.
		Input.SetKey(KeyCode.Return, true);
		Steps(1);
		Input.SetKey(KeyCode.Return, false);
		Steps(1);
		Assert.Equal(new string[] { "OnPress True", "OnPress False", "OnClick" }, recorder.calls.ToArray());
		Assert.False(target.activeSelf);
	}

	[Fact]
	public void SnowboardRidesTheGroundLeansIntoTurnsAndSetsTheCameraDamping() {
		// The ground box's top face lies at y 0, so the rider starting at 0.5 lands on it.
		BoxCollider ground = new GameObject("Ground").AddComponent<BoxCollider>();
		ground.size = new Vector3(1000, 2, 1000);
		ground.transform.position = new Vector3(0, -1, 0);
		SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
		GameObject rider = new GameObject("Rider");
		rider.AddComponent<Rigidbody>();
		rider.AddComponent<BoxCollider>();
		rider.transform.position = new Vector3(0, 0.5f, 0);
		GameObject board = new GameObject("Board");
		board.transform.parent = rider.transform;
		TrailRenderer trail = board.AddComponent<TrailRenderer>();
		BoardController controller = rider.AddComponent<BoardController>();
		Input.SetAxis("Vertical", 1);
		// Fifty frames of forward input keep the rider on the ground with the trail on and move it
		// between 2 and 5 along z, and on the ground the camera's rotation damping is 2.
		Steps(50);
		Assert.True(controller.onGround);
		Assert.True(trail.enabled);
		Assert.InRange(rider.transform.position.z, 2f, 5f);
		Assert.Equal(2f, follow.rotationDamping);

		// Steering right leans the board to about 330 degrees, which is a roll of about -30
		// degrees.
		Input.SetAxis("Horizontal", 1);
		Steps(15);
		Assert.InRange(board.transform.eulerAngles.z, 325f, 335f);

		// Lifting the rider clear of the ground turns off the trail and sets the damping to 0.
		rider.transform.position = new Vector3(0, 50, 0);
		Steps(1);
		Assert.False(controller.onGround);
		Assert.False(trail.enabled);
		Assert.Equal(0f, follow.rotationDamping);
	}

	[Fact]
	public void BikeThrottlesAndLeansIntoTurnsThenRights() {
		GameObject bike = new GameObject("Bike");
		Rigidbody body = bike.AddComponent<Rigidbody>();
		// Gravity is off, so only the throttle moves the body.
		body.useGravity = false;
		bike.AddComponent<BikeController2>();
		Input.SetAxis("Vertical", 1);
		Steps(10);
		Assert.True(body.velocity.z > 1);
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 1);
		Steps(10);
		// Ten frames of right input lean the bike to 350 degrees, about -10, and five frames
		// without input ease it halfway back to 355.
		Assert.InRange(bike.transform.eulerAngles.z, 349.9f, 350.1f);
		Input.SetAxis("Horizontal", 0);
		Steps(5);
		Assert.InRange(bike.transform.eulerAngles.z, 354.9f, 355.1f);
	}

	[Fact]
	public void WindFlapMovesTheRowsPastTheStaticOnes() {
		Mesh mesh = new Mesh();
		// The mesh is an 11-wide, 12-row grid: vertex i sits at column i % 11 and row i / 11, all
		// at height 0.
		Vector3[] grid = new Vector3[11 * 12];
		for (int i = 0; i < grid.Length; i++) {
			grid[i] = new Vector3(i % 11, 0, i / 11);
		}
		mesh.vertices = grid;
		GameObject flag = new GameObject("Flag");
		flag.AddComponent<MeshFilter>().mesh = mesh;
		flag.AddComponent<WindFlap>();
		Steps(1);
		Vector3[] moved = mesh.vertices;
		for (int i = 0; i < moved.Length; i++) {
			// The first nine rows, 99 vertices, stay flat, and every later vertex has moved off 0.
			Assert.Equal(i < 9 * 11, moved[i].y == 0);
		}
		// The next pass moves the shape one vertex along.
		Steps(2);
		Vector3[] shifted = mesh.vertices;
		// The loop starts at 100 to skip vertex 99, the first moving one, whose predecessor is
		// still static.
		for (int i = 9 * 11 + 1; i < shifted.Length; i++) {
			Assert.Equal(moved[i - 1], shifted[i]);
		}
	}
}
