using UnityEngine;
using UnityEngine.UI;

public class CopyColor : MonoBehaviour {
	Graphic graphic;
	public Graphic target;

	// Use this for initialization
	void Start () {
		graphic = GetComponent<Graphic> ();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// LateUpdate runs after the target's own Update, so this frame's color is copied.
		graphic.color = target.color;
	}
}
