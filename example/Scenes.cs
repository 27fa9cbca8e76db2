// The engine's part in building the game's two scenes: their objects are made from the classes in src/,
// the fields a scene sets are set as the engine's serializer sets them (private ones by reflection), and
// their events are wired. Art is blank: renderers and texts with a colour and no picture.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Layer of the obstacle prefab; Movement's collisionMask gets it as one bit, 1 &lt;&lt; 8 =
	/// 256, so a layer-mask test such as the stub's OverlapSphereNonAlloc matches obstacles and
	/// nothing on layer 0.
	/// </summary>
	const int ObstacleLayer = 8;

	/// <summary>
	/// Must run before the first LoadScene, which looks up the builder in Engine.scenes by name and
	/// throws KeyNotFoundException for a name not registered here.
	/// </summary>
	public static void Register () {
		Engine.scenes ["Menu"] = Menu;
		Engine.scenes ["Game"] = Game;
	}

	static void Menu () {
		// These are made on every menu load; LoadScene keeps the objects marked with
		// DontDestroyOnLoad, so on a second load UIFunctions' Awake destroys the new copy and the
		// first one stays.
		new GameObject ("UIFunctions").AddComponent<UIFunctions> ();
		new GameObject ("HighscoreHandler").AddComponent<HighscoreHandler> ();
		new GameObject ("ProfileManager").AddComponent<ProfileManager> ();
		new GameObject ("UIFuncWrapper").AddComponent<UIFuncWrapper> ();

		Image title = UI<Image> ("Title", null, 0, 250);
		title.gameObject.AddComponent<ColorShift> ();
		// CopyColor gets the title Image as its target, the Image on which ColorShift runs.
		Label ("TitleText", title.transform, 0, 0, "Wavelength").gameObject.AddComponent<CopyColor> ().target = title;
		// The outline's copies would take the title's colour from a CopyColor of their own, so it has a line of its own.
		Label ("Subtitle", title.transform, 0, -60, "Highscores").gameObject.AddComponent<CustomOutline> ().outlineColor = Color.black;

		HighscoreAdapter table = UI<HighscoreAdapter> ("HighscoreTable", null, 0, 100);
		table.names = new Text[10];
		table.scores = new Text[10];
		// Ten rows 30 apart under the table, names at x = -100 and scores at x = 100; row 9 sits
		// at y = -270 from the table.
		for (int i = 0; i < 10; ++i) {
			table.names [i] = Label ("Name" + i, table.transform, -100, -30 * i, "");
			table.scores [i] = Label ("Score" + i, table.transform, 100, -30 * i, "");
		}
	}

	static void Game () {
		GameObject orb = new GameObject ("Orb");
		// Components are added and their fields set here, before any Awake: LoadScene wakes the
		// scene only after the builder returns.
		orb.transform.position = new Vector3 (0, 0.75f, 0);
		GameObject visual = new GameObject ("OrbVisual");
		visual.transform.SetParent (orb.transform, false);
		FrequencyChange freq = Add<FrequencyChange> (orb, "sphereRenderer", visual.AddComponent<Renderer> (), "trailRenderer", orb.AddComponent<TrailRenderer> (),
			"pointLight", orb.AddComponent<Light> (), "flyLoop", orb.AddComponent<AudioSource> ());
		Movement movement = Add<Movement> (orb, "collisionMask", new LayerMask { value = 1 << ObstacleLayer });
		orb.AddComponent<SphereCollider> ();
		// Waving sits on the child, so it can move the visual relative to the orb without moving
		// the orb itself.
		Add<Waving> (visual, "freqChange", freq);

		GameObject camera = new GameObject ("Camera");
		Add<CameraFollow> (camera, "target", orb.transform, "offset", new Vector3 (-6, 8, 0));
		GameObject shaker = new GameObject ("CameraShake");
		shaker.transform.SetParent (camera.transform, false);
		CameraShake shake = shaker.AddComponent<CameraShake> ();
		for (int i = 0; i < 3; ++i) {
			GameObject tile = new GameObject ("Tile");
			tile.transform.SetParent (camera.transform, false);
			// Three tiles under the camera at local x = -6, 3 and 12, so they travel with it.
			tile.transform.localPosition = new Vector3 (-6 + 9 * i, -9, 0);
			tile.AddComponent<SpriteRenderer> ();
			tile.AddComponent<MoveBack> ();
		}
		foreach (float z in new[] { -4.5f, 4.5f }) {
			GameObject wall = new GameObject ("Wall");
			wall.transform.SetParent (camera.transform, false);
			wall.transform.localPosition = new Vector3 (6, -8, z);
			wall.AddComponent<Renderer> ();
			wall.AddComponent<ColorMove> ();
		}

		GameObject obstacle = new GameObject ("Obstacle") { layer = ObstacleLayer };
		// Removed from Engine.objects at once, so it is never woken or updated and serves only as
		// a prefab for Instantiate; the layer set in the initializer passes to every copy. The
		// particle and the status text below are kept the same way.
		Engine.Remove (obstacle);
		obstacle.AddComponent<Renderer> ();
		obstacle.AddComponent<SphereCollider> ();
		ObstacleGeneration generation = Add<ObstacleGeneration> (new GameObject ("ObstacleGeneration"), "playerTransform", orb.transform,
			"obstacleTypes", new[] { obstacle.AddComponent<Obstacle> () });
		GameObject particle = new GameObject ("CollisionParticle");
		Engine.Remove (particle);
		Add<ParticleSpawner> (new GameObject ("ParticleSpawner"), "collisionParticle", particle.AddComponent<ParticleSystem> ());

		Text scoreLabel = Label ("ScoreLabel", null, -300, 200, "Score");
		scoreLabel.gameObject.AddComponent<Outline> ();
		Text scoreValue = Label ("ScoreValue", null, -200, 200, "0");
		scoreValue.gameObject.AddComponent<Outline> ();
		scoreValue.gameObject.AddComponent<Animator> ();
		Text countDownText = Label ("CountDownText", null, 0, 0, "");
		countDownText.gameObject.AddComponent<Outline> ();
		countDownText.enabled = false;
		// Goes from 1 at time 0 to 0 at time 1; HUD and the StatusText prefab share it.
		AnimationCurve fade = new AnimationCurve (new Keyframe (0, 1), new Keyframe (1, 0));
		HUD hud = Add<HUD> (new GameObject ("HUD"), "scoreLabel", scoreLabel, "scoreValue", scoreValue, "countDownText", countDownText, "fadeCurve", fade);

		CountDown countDown = new GameObject ("CountDown").AddComponent<CountDown> ();
		countDown.onThree.AddListener (() => hud.ShowCountdown ("3"));
		countDown.onTwo.AddListener (() => hud.ShowCountdown ("2"));
		countDown.onOne.AddListener (() => hud.ShowCountdown ("1"));
		countDown.onGo.AddListener (() => hud.ShowCountdown ("Go!"));
		countDown.onGo.AddListener (() => freq.enabled = movement.enabled = generation.enabled = true);
		// Switched off after the listeners are added, so the frame loop skips their Update until
		// the Go listener above turns them back on.
		freq.enabled = movement.enabled = generation.enabled = false;

		Text word = Label ("StatusText", null, 0, 0, "");
		Engine.Remove (word.gameObject);
		word.gameObject.AddComponent<Outline> ();
		GameObject words = new GameObject ("StatusTexts");
		// Spawned status texts are parented here, 100 above the centre.
		words.AddComponent<RectTransform> ().localPosition = new Vector3 (0, 100, 0);
		StatusTextSpawner spawner = Add<StatusTextSpawner> (new GameObject ("StatusTextSpawner"), "prefab", Add<StatusText> (word.gameObject, "curve", fade),
			"parent", words.transform);

		GameObject group = UI<Image> ("EndScreenGroup", null, 0, 0).gameObject;
		GameObject record = UI<Image> ("RecordGroup", group.transform, 0, -50).gameObject;
		Label ("RecordPrompt", record.transform, 0, 30, "New record! Your name:");
		GameObject buttons = UI<Image> ("ButtonsGroup", group.transform, 0, -150).gameObject;
		Label ("MenuButton", buttons.transform, 0, 0, "Menu");
		EndScreen end = Add<EndScreen> (new GameObject ("EndScreen"), "endScreenGroup", group, "scoreSource", scoreValue,
			"scoreLabel", Label ("EndScore", group.transform, 0, 50, ""), "recordGroup", record, "buttonsGroup", buttons,
			"nameField", UI<InputField> ("NameField", record.transform, 0, 0));
		// Switched off only after EndScreen has its fields; record and buttons are switched off on
		// their own too, so turning the group on later shows neither until that one is switched on
		// as well.
		group.SetActive (false);
		record.SetActive (false);
		buttons.SetActive (false);
		// LoadScene drops the menu's UIFuncWrapper, so the game scene needs its own for its
		// buttons.
		new GameObject ("UIFuncWrapper").AddComponent<UIFuncWrapper> ();

		// The lambda passes freq, which the event itself does not give.
		freq.OnScoreAdded.AddListener (() => hud.UpdateScore (freq));
		freq.onPerfect.AddListener (spawner.SpawnPerfect);
		freq.onGood.AddListener (spawner.SpawnGood);
		freq.onAcceptable.AddListener (spawner.SpawnAcceptable);
		freq.onMeh.AddListener (spawner.SpawnMeh);
		freq.onBoo.AddListener (spawner.SpawnBoo);
		freq.onEnd.AddListener (end.Show);
		movement.OnCollision.AddListener (shake.Shake);
	}

	/// <summary>
	/// Adds a component and sets its serialized fields, given as name and value pairs.
	/// </summary>
	static T Add<T> (GameObject go, params object[] fields) where T : Component {
		T component = go.AddComponent<T> ();
		// Takes the arguments in pairs; an odd count throws IndexOutOfRangeException on the last
		// name. A misspelt name makes GetField return null and SetValue then throws
		// NullReferenceException, and a private field declared in a base class of T is not found
		// through typeof(T).
		for (int i = 0; i < fields.Length; i += 2) {
			typeof (T).GetField ((string)fields [i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (component, fields [i + 1]);
		}
		return component;
	}

	static T UI<T> (string name, Transform parent, float x, float y) where T : Component {
		GameObject go = new GameObject (name);
		// The RectTransform replaces the object's Transform; with worldPositionStays false the
		// position set next is relative to the parent, or to the world when parent is null.
		go.AddComponent<RectTransform> ().SetParent (parent, false);
		// Subtitle at (0, -60) under the title at (0, 250) ends up at world y = 190.
		go.transform.localPosition = new Vector2 (x, y);
		return go.AddComponent<T> ();
	}

	static Text Label (string name, Transform parent, float x, float y, string content) {
		Text text = UI<Text> (name, parent, x, y);
		text.text = content;
		return text;
	}
}
