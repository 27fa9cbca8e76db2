using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does and drives it with frames, keys and the buttons' calls.
/// </summary>
static class Play {
	/// <summary>
	/// A new start of the program: no objects or singletons left from before, and a fresh data folder unless one is given.
	/// </summary>
	public static void Start (string dataPath = null) {
		Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory ().FullName;
		foreach (GameObject go in Engine.objects.ToList ()) {
			Engine.Remove (go);
		}
		foreach (FieldInfo field in typeof (UIFunctions).Assembly.GetTypes ().SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.NonPublic))) {
			if (typeof (UnityEngine.Object).IsAssignableFrom (field.FieldType)) {
				field.SetValue (null, null);
			}
		}
		Scenes.Register ();
		SceneManager.LoadScene ("Menu");
	}

	/// <summary>
	/// Starts, presses Play and runs the countdown up to Go; the obstacle generator is stopped unless asked for.
	/// </summary>
	public static FrequencyChange ToGo (bool obstacles = false) {
		Start ();
		Find<UIFuncWrapper> ().Play ();
		Frames (302);
		Find<ObstacleGeneration> ().enabled = obstacles;
		return Find<FrequencyChange> ();
	}

	public static void Frames (int count, params KeyCode[] keys) {
		Engine.keys.UnionWith (keys);
		for (int i = 0; i < count; ++i) {
			Engine.Frame (1 / 60f);
		}
		Engine.keys.Clear ();
	}

	/// <summary>Runs frames until the condition holds, at most the given number.</summary>
	public static void Until (Func<bool> condition, int most = 600) {
		for (int i = 0; i < most && !condition (); ++i) {
			Frames (1);
		}
		Assert.True (condition ());
	}

	public static T Find<T> () where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T> ();

	public static object Field (object target, string name) => target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (target);
}
