/*
 * Checks a set of small scene components and graph nodes under the test engine. Each test builds
 * bare GameObjects, sets their fields directly, then advances frames with Engine.Step or
 * Engine.RunSeconds and asserts on transforms, particle times, colours and captured logs.
 * NewCamera builds cameras that components find by tag, and Near compares vectors within a
 * hundredth of a unit. Several tests deactivate an object before adding a component and reactivate
 * it after filling its fields, so the component starts up already configured.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneHelpersTests
{
	public SceneHelpersTests()
	{
		// xUnit creates a new class instance for every Fact, so each test boots against its own
		// new folder.
		GameRun.Boot(GameRun.NewFolder());
	}

	/// <summary>
	/// The string is both the name and the tag; components under test look cameras up by these
	/// strings, so they must match CamFromTag, CamToTag or CamName exactly.
	/// </summary>
	static Camera NewCamera(string tag, Vector3 position, Vector3 euler)
	{
		var go = new GameObject(tag);
		go.tag = tag;
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(euler);
		return go.AddComponent<Camera>();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Equality within 0.01 on the length of the difference; on failure the message prints both
		// vectors.
		Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void ObjectsAreCarriedOntoTheGroundThroughTheCameras()
	{
		// The main camera is tilted 45° down from above and behind the origin, while the second
		// looks straight down from 20 up, so the two map one world point to different screen
		// spots.
		var main = NewCamera("MainCamera", new Vector3(0, 10, -10), new Vector3(45, 0, 0));
		var other = NewCamera("CamTo", new Vector3(5, 20, 0), new Vector3(90, 0, 0));
		var marker = new GameObject("Marker");
		var slider = new GameObject("Slider").AddComponent<ObjectSlider>();
		slider.transform.position = new Vector3(1, 3, 2);
		slider.GO = marker;
		var carrier = new GameObject("Carrier").AddComponent<ObjectSliderFromCameraToCamera>();
		carrier.transform.position = new Vector3(1, 3, 2);
		carrier.CamFromTag = "MainCamera";
		carrier.CamToTag = "CamTo";
		carrier.GO = new GameObject("Shadow");
		// A single frame is enough for both sliders to have placed their GO on the y = 0 plane.
		Engine.Step();

		Assert.Equal(0f, marker.transform.position.y, 3);
		// The marker must lie on the ray from the main camera through the slider: the slider is
		// projected along that camera's view onto the ground.
		Near((slider.transform.position - main.transform.position).normalized, (marker.transform.position - main.transform.position).normalized);
		Assert.Equal(0f, carrier.GO.transform.position.y, 3);
		// Only screen x and y are compared, because the z difference is added back to the right
		// side. The shadow must appear in the other camera exactly where the carrier appears in
		// the main one.
		Near(main.WorldToScreenPoint(carrier.transform.position), other.WorldToScreenPoint(carrier.GO.transform.position) + new Vector3(0, 0, main.WorldToScreenPoint(carrier.transform.position).z - other.WorldToScreenPoint(carrier.GO.transform.position).z));

		var ground = new GameObject("Ground");
		// The box's top face is at y = 0 (centre −0.5, half height 0.5), the same plane the
		// sliders project onto, so a physics hit lands where the carrier's shadow does.
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		ground.transform.position = new Vector3(0, -0.5f, 0);
		var placer = new GameObject("Placer");
		// Kept inactive while its fields are set, so the component is configured before the object
		// wakes.
		placer.SetActive(false);
		placer.transform.position = new Vector3(1, 3, 2);
		var ray = placer.AddComponent<RayCastFromCameraToCamera>();
		ray.CamFromTag = "MainCamera";
		ray.CamToTag = "CamTo";
		ray.PlaceObject = new GameObject("Crater");
		placer.SetActive(true);
		// Three frames pass, yet exactly one clone is expected, so placement must not repeat every
		// frame.
		Engine.Step(3);
		// Copies made by Instantiate carry the (Clone) suffix, so the Crater template itself is
		// filtered out.
		var placed = Array.FindAll(UnityEngine.Object.FindObjectsOfType<GameObject>(), o => o.name == "Crater(Clone)");
		Assert.Single(placed);
		Near(carrier.GO.transform.position, placed[0].transform.position);

		var lost = new GameObject("Lost").AddComponent<ObjectSliderFromCameraToCamera>();
		lost.CamFromTag = "MainCamera";
		// No camera in this test carries the Cam3D tag, so the component is expected to disable
		// itself.
		lost.CamToTag = "Cam3D";
		lost.GO = new GameObject("LostShadow");
		Engine.Step();
		Assert.False(lost.enabled);
	}

	[Fact]
	public void UiFollowsAndFacesItsTargets()
	{
		// The label position is divided by the main menu canvas's scaleFactor below, so the menu
		// must be open first.
		MainMenu.Open();
		var cam = NewCamera("Cam3D", new Vector3(0, 0, -10), Vector3.zero);
		var ship = new GameObject("HangarShip");
		ship.transform.position = new Vector3(2, 1, 0);
		var label = new GameObject("Label");
		label.SetActive(false);
		var pin = label.AddComponent<UI_UISlider>();
		pin.CamName = "Cam3D";
		pin.TargetName = "HangarShip";
		label.SetActive(true);
		Engine.Step();
		Vector3 screen = cam.WorldToScreenPoint(ship.transform.position);
		// The screen point is shifted so the screen centre becomes the origin, then divided by the
		// canvas scale. For example, on a 1080×1920 screen, (700, 1100) becomes (160, 140) before
		// scaling.
		Near(new Vector3(screen.x - Screen.width / 2, screen.y - Screen.height / 2, screen.z) / MainGUI.Instance.MainMenu.scaleFactor, label.transform.localPosition);

		var eye = new GameObject("Eye");
		eye.SetActive(false);
		eye.transform.position = new Vector3(0, 0, 5);
		var look = eye.AddComponent<UILookAtTarget>();
		look.target = ship.transform;
		eye.SetActive(true);
		// No frame is stepped; activation alone must turn the eye so forward points from the ship
		// toward the eye, away from its target.
		Near((eye.transform.position - ship.transform.position).normalized, eye.transform.forward);
	}

	[Fact]
	public void ShakersWobbleAndSettle()
	{
		var shaker = new GameObject("Antenna").AddComponent<ObjectShaker>();
		// Each axis may swing ±10, and the 18° bound below sits just above √(3·10²) ≈ 17.3 for all
		// three axes at once.
		shaker.MinAngle = new Vector3(-10, -10, -10);
		shaker.MaxAngle = new Vector3(10, 10, 10);
		shaker.Speed = 5;
		shaker.DeltaTime = 0.2f;
		var cameraCont = new GameObject("CameraCont");
		// ObjectShakerLine is given no target; the test expects it to move this tagged object.
		cameraCont.tag = "CameraCont";
		cameraCont.transform.position = new Vector3(0, 5, 0);
		var line = new GameObject("Blast").AddComponent<ObjectShakerLine>();
		line.MinPos = new Vector3(-1, 0, -1);
		line.MaxPos = new Vector3(1, 0, 1);
		line.Speed = 10;
		line.DeltaTime = 0.1f;
		// With a ShakeTime of 0.5 s, the container is still displaced at 0.3 s and must be back at
		// its start a second later.
		line.ShakeTime = 0.5f;
		var spinner = new GameObject("Asteroid").AddComponent<RandomRotation>();
		spinner.Angle = new Vector3(0, 90, 0);
		// With UseRandom off, the spin is fixed: 0.3 s at 90 per second gives about 27 on y, hence
		// the 20–35 range.
		spinner.UseRandom = false;

		Engine.RunSeconds(0.3f);
		Assert.NotEqual(Quaternion.identity, shaker.transform.rotation);
		Assert.True(Quaternion.Angle(Quaternion.identity, shaker.transform.rotation) < 18f);
		Assert.NotEqual(new Vector3(0, 5, 0), cameraCont.transform.position);
		Assert.InRange(spinner.transform.eulerAngles.y, 20f, 35f);
		Engine.RunSeconds(1f);
		Near(new Vector3(0, 5, 0), cameraCont.transform.position);
		// After the shake ends, a position set from outside must survive a frame, so the shaker no
		// longer writes it.
		cameraCont.transform.position = new Vector3(0, 5, 2);
		Engine.Step();
		Near(new Vector3(0, 5, 2), cameraCont.transform.position);
	}

	[Fact]
	public void ParticlesRunWhileTheGameIsPaused()
	{
		var fx = new GameObject("Fx");
		// The Sparks child is parented after both components exist, and it is the child's time
		// that is checked.
		fx.AddComponent<ParticleUnscaledTime>();
		fx.AddComponent<ParticleSystem>();
		var sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
		sparks.transform.SetParent(fx.transform);
		var ui = new GameObject("UiFx").AddComponent<ParticleSystem>();
		ui.gameObject.AddComponent<UIParticleUnscaledTime>();
		// At timeScale 0, scaled simulation stands still, yet both systems must reach about 0.5 s
		// of time.
		Time.timeScale = 0;
		Engine.RunSeconds(0.5f);
		Assert.InRange(sparks.time, 0.45f, 0.55f);
		Assert.InRange(ui.time, 0.45f, 0.55f);
	}

	[Fact]
	public void TextTypesOutAndImagesFade()
	{
		var text = new GameObject("Story").AddComponent<Text>();
		text.text = "GET READY";
		var printer = text.gameObject.AddComponent<UITextPrinting>();
		printer.text = text;
		// Nine characters per second over nine characters: at 0.5 s about four or five show (the
		// 2–7 range allows for frame timing), and by 1.1 s the text is complete.
		printer.CharSec = 9;
		var once = new GameObject("Flash").AddComponent<Image>();
		var fade = once.gameObject.AddComponent<UIImageColorLerp>();
		fade.Color1 = Color.red;
		fade.Color2 = Color.clear;
		// A one-shot fade from red to clear over 0.5 s; afterwards the component is expected to
		// remove itself.
		fade.time = 0.5f;
		var blink = new GameObject("Blink").AddComponent<Image>();
		var pingPong = blink.gameObject.AddComponent<UIImageColorLerp>();
		pingPong.Color1 = Color.white;
		pingPong.Color2 = Color.black;
		pingPong.time = 0.5f;
		// At 1.1 s the ping-pong is 0.1 s into a new white-to-black leg, so red is near 0.8.
		pingPong.PingPong = true;

		Engine.RunSeconds(0.5f);
		Assert.InRange(text.text.Length, 2, 7);
		// xUnit takes the expected start first, so this checks that the full text begins with what
		// is shown: the printed part is a prefix.
		Assert.StartsWith(text.text, "GET READY");
		Engine.RunSeconds(0.6f);
		Assert.Equal("GET READY", text.text);
		Assert.Equal(Color.clear, once.color);
		// Unity's == reports a destroyed component as null, which Assert.Null would not.
		Assert.True(once.GetComponent<UIImageColorLerp>() == null);
		Assert.True(blink.color.r > 0.5f);
	}

	[Fact]
	public void SceneControlCapsTheFrameRateAndClearsTheScene()
	{
		new GameObject("Boot").AddComponent<SetTargetFPS>();
		// Checked with no frame stepped, so the rate must be set while the component wakes.
		Assert.Equal(60, Application.targetFrameRate);
		new GameObject("Left over");
		new GameObject("Cleaner").AddComponent<DelScene>();
		// After two frames not even the Cleaner object remains.
		Engine.Step(2);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameObject>());
	}

	[Fact]
	public void NodesComputeTheirOutputs()
	{
		float f;
		// Each node writes its result to In's out parameters; no frames are needed.
		new veldaNo_AbsoluteFloat().In(-2.5f, out f); Assert.Equal(2.5f, f);
		new veldaNo_SignFloat().In(-3f, out f); Assert.Equal(-1f, f);
		// An unsigned angle is expected: right to down gives 90, not −90.
		new veldaNo_AngleVector2().In(Vector2.right, Vector2.down, out f); Assert.Equal(90f, f, 3);
		new veldaNo_AngleVector3().In(Vector3.forward, Vector3.back, out f); Assert.Equal(180f, f, 3);
		new veldaNo_GetPi().In(out f); Assert.Equal(Mathf.PI, f);
		new veldaNo_GetRad2Deg().In(out f); Assert.Equal(57.29578f, f, 4);
		Vector3 v, origin, direction;
		new veldaNo_MultiplyVector3AndFloat().In(new Vector3(1, 2, 3), 2f, out v); Assert.Equal(new Vector3(2, 4, 6), v);
		// Unity's Ray normalises its direction, so forward × 3 comes back as unit forward.
		new veldaNo_GetComponentsRay().In(new Ray(Vector3.up, Vector3.forward * 3), out origin, out direction);
		Assert.Equal(Vector3.up, origin); Assert.Equal(Vector3.forward, direction);
		int count;
		new veldaNo_GetListSizeString().In(new[] { "a", "b", "c" }, out count); Assert.Equal(3, count);
		GameObject made;
		new veldaNo_CreateEmptyGameObject().In("Waypoint", new Vector3(1, 0, 4), out made);
		Assert.Equal("Waypoint", made.name); Assert.Equal(new Vector3(1, 0, 4), made.transform.position);
		// The axis is fed through the engine and a frame is stepped, so Input reports it before
		// the node reads it.
		Engine.SetAxis("Horizontal", 0.5f);
		Engine.Step();
		float axis, raw;
		new veldaNo_InputGetAxis().In("Horizontal", out axis, out raw); Assert.Equal(0.5f, axis);
		var skin = new Texture2D { name = "Skin" };
		var mat = new Material();
		mat.SetTexture("_MainTex", skin);
		Texture2D tex;
		new veldaNo_MaterialGetTexture2D().In(mat, "_MainTex", out tex); Assert.Same(skin, tex);
		// Out is read without ever calling In.
		Assert.True(new veldaNo_Passthrough().Out);
	}

	[Fact]
	public void SetFloatReportsAnErrorAndKeepsTheMaterialsBefore()
	{
		var a = new Material();
		var c = new Material();
		// With a null in the middle, the material before it is updated and the one after is left
		// without the property. The node still reports Out and writes an error.
		var materials = new[] { a, null, c };
		var log = new StringWriter();
		TextWriter err = Console.Error;
		// Console.Error is redirected to capture the node's error text, and it is restored in
		// finally so a failing assert cannot leave the redirect behind.
		Console.SetError(log);
		try
		{
			var node = new veldaNo_SetFloatMaterial();
			node.In(ref materials, "_Glow", 2f);
			Assert.True(node.Out);
		}
		finally
		{
			Console.SetError(err);
		}
		Assert.Equal(2f, a.GetFloat("_Glow"));
		Assert.False(c.HasProperty("_Glow"));
		Assert.Contains("Set Float (Material) node Error output", log.ToString());
	}

	[Fact]
	public void NguiMessagesBecomeGraphEvents()
	{
		var button = new GameObject("Button");
		var node = button.AddComponent<NGUIuScript>();
		string seen = "";
		node.onClick += (s, e) => seen += "click;";
		node.onHover += (s, e) => seen += "hover " + ((NGUIuScript.BoolEventArgs)e).state + ";";
		node.onDrag += (s, e) => seen += "drag " + ((NGUIuScript.Vector2EventArgs)e).delta.x + ";";
		node.onDrop += (s, e) => seen += "drop " + ((NGUIuScript.GameObjectEventArgs)e).draggedObject.name + ";";
		// SendMessage calls the named method on the object's components; each handler casts e to
		// the args type carrying its payload.
		button.SendMessage("OnClick");
		button.SendMessage("OnHover", true);
		button.SendMessage("OnDrag", new Vector2(3, 0));
		button.SendMessage("OnDrop", new GameObject("Card"));
		// No handler is subscribed for OnPress, so nothing is appended after the drop.
		button.SendMessage("OnPress", true);
		Assert.Equal("click;hover True;drag 3;drop Card;", seen);
	}
}
