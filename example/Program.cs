// Starts the game and plays the engine's part: loads the menu scene, then reads one command a line.
//   frames N [KEYS]           runs N frames of 1/60 s with the keys KEYS (letters of W, A, S, D) held down
//   click TYPE.METHOD [ARG]   what a button does: calls that method of that component on an active object
//   type TEXT                 types TEXT into the active input field
//   look                      prints each active object: name, position, colours and texts
// It ends at the end of its input, or when the game quits.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register ();
SceneManager.LoadScene ("Menu");

string line;
while (!quit && (line = Console.ReadLine ()) != null) {
	string[] words = line.Trim ().Split (' ', 2);
	string rest = words.Length > 1 ? words [1] : "";
	var active = Engine.objects.Where (go => go.activeInHierarchy).ToList ();
	try {
		switch (words [0]) {
		case "frames":
			string[] parts = rest.Split (' ');
			Engine.keys.Clear ();
			Engine.keys.UnionWith (parts.Skip (1).SelectMany (keys => keys.ToUpperInvariant ()).Select (key => Enum.Parse<KeyCode> (key.ToString ())));
			for (int i = 0; i < int.Parse (parts [0]) && !quit; ++i) {
				Engine.Frame (1 / 60f);
			}
			break;
		case "click":
			string[] call = rest.Split (' ', 2);
			string[] name = call [0].Split ('.');
			Component target = active.SelectMany (go => go.GetComponents<Component> ()).FirstOrDefault (c => c.GetType ().Name == name [0]);
			MethodInfo method = target?.GetType ().GetMethod (name [1]);
			if (method == null) {
				Console.WriteLine ("nothing active has " + call [0]);
				break;
			}
			object[] values = method.GetParameters ().Select (p => Convert.ChangeType (call.Length > 1 ? call [1] : "", p.ParameterType)).ToArray ();
			object result = method.Invoke (target, values);
			if (method.ReturnType != typeof (void)) {
				Console.WriteLine (Describe (result));
			}
			break;
		case "type":
			active.Select (go => go.GetComponent<InputField> ()).First (field => field != null).text = rest;
			break;
		case "look":
			foreach (GameObject go in active) {
				Console.WriteLine (go.name + " " + go.transform.position + string.Concat (go.GetComponents<Component> ().Select (Show)));
			}
			break;
		default:
			Console.WriteLine ("commands: frames N [KEYS], click TYPE.METHOD [ARG], type TEXT, look");
			break;
		}
	} catch (Exception e) {
		Console.WriteLine ((e.InnerException ?? e).Message);
	}
}

static string Show (Component c) => c switch {
	Text text when text.enabled => " text \"" + text.text + "\" " + text.color,
	Graphic graphic when graphic.enabled => " colour " + graphic.color,
	Outline outline => " outline " + outline.effectColor,
	InputField field => " input \"" + field.text + "\"",
	SpriteRenderer sprite => " colour " + sprite.color,
	Renderer renderer => " colour " + renderer.sharedMaterial.color,
	Light light => " light " + light.color,
	ParticleSystem particle => " particle " + particle.startColor,
	_ => ""
};

static string Describe (object result) => result switch {
	null => "none",
	PlayerProfile profile => profile.Name + " " + profile.Path,
	IEnumerable list and not string => string.Join (Environment.NewLine, list.Cast<object> ().Select (Describe)),
	_ => result.ToString ()
};
