// Stand-in for the Unity engine (not the engine): rendering, sound, animation, physics and UI components,
// with only the members that the game's scripts call. Nothing is drawn or played; the values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Material {
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public Material () {
		}

		public Material (Material source) {
			color = source.color;
			floats = new Dictionary<string, float> (source.floats);
		}

		public void SetFloat (string name, float value) {
			floats [name] = value;
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial = new Material ();
		Renderer instancedFor;

		/// <summary>A copy of its own the first time it is read, also on an instantiated copy.</summary>
		public Material material {
			get {
				if (instancedFor != this) {
					sharedMaterial = new Material (sharedMaterial);
					instancedFor = this;
				}
				return sharedMaterial;
			}
		}
	}

	public class TrailRenderer : Renderer {
		public float time;
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class AudioSource : Behaviour {
		public float pitch = 1, volume = 1;
	}

	public class Animator : Behaviour {
		/// <summary>The stand-in has no animations to play.</summary>
		public void SetTrigger (string name) {
		}
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe (float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve {
		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) {
			this.keys = keys;
		}

		/// <summary>Straight lines between the keys, held at the first and last.</summary>
		public float Evaluate (float time) {
			for (int i = 0; i < keys.Length; ++i) {
				if (time <= keys [i].time) {
					return i == 0 ? keys [0].value : Mathf.Lerp (keys [i - 1].value, keys [i].value, (time - keys [i - 1].time) / (keys [i].time - keys [i - 1].time));
				}
			}
			return keys [keys.Length - 1].value;
		}
	}

	public class ParticleSystem : Component {
		public Color startColor = Color.white;
		public float startLifetime = 1;
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask mask) => mask.value;
	}

	public static class Physics {
		/// <summary>
		/// Fills results with the active sphere colliders on the mask's layers that overlap the sphere, each
		/// radius scaled by its object's largest scale, and returns their count.
		/// </summary>
		public static int OverlapSphereNonAlloc (Vector3 position, float radius, Collider[] results, int layerMask) {
			int count = 0;
			foreach (GameObject go in Engine.objects) {
				SphereCollider sphere = go.GetComponent<SphereCollider> ();
				if (count < results.Length && sphere != null && go.activeInHierarchy && (layerMask & 1 << go.layer) != 0) {
					Vector3 scale = go.transform.localScale;
					if ((go.transform.position - position).magnitude < radius + sphere.radius * Math.Max (scale.x, Math.Max (scale.y, scale.z))) {
						results [count++] = sphere;
					}
				}
			}
			return count;
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;

		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic {
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class InputField : MonoBehaviour {
		public string text = "";
	}

	public class Outline : MonoBehaviour {
		public Color effectColor = new Color (0, 0, 0, 0.5f);
	}
}
