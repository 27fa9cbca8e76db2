// Stand-in for the Unity engine (not the engine): transforms. A child's position is its parent's plus its
// local position; rotation and scale are kept but do not pass to children.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get; internal set; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent (Transform p, bool worldPositionStays = true) {
			Vector3 world = position;
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
			if (worldPositionStays) {
				position = world;
			}
		}
	}

	public class RectTransform : Transform {
	}
}
