using UnityEngine;
using UnityEngine.UI;

public class CustomOutline : MonoBehaviour {
	public Color outlineColor;

	Graphic graphic;

	Graphic[] outlineObjects;

	// Use this for initialization
	void Start () {
		// The null check keeps a second Start call from building another set of copies.
		if (outlineObjects == null) {
			outlineObjects = new Graphic[4];
			graphic = GetComponent<Graphic> ();
			for (int i = 0; i < 4; ++i) {
				// Each copy comes from the same source graphic, so it also carries this component; that one is
				// turned off, as it would make copies of its own.
				outlineObjects [i] = Instantiate (graphic);
				outlineObjects [i].GetComponent<CustomOutline> ().enabled = false;
				outlineObjects [i].color = outlineColor;
				outlineObjects [i].rectTransform.SetParent (graphic.rectTransform, false);
			}

			// The four copies sit two units right, left, up and down behind the original to form
			// the outline.
			outlineObjects [0].rectTransform.localPosition = new Vector2 (2, 0);
			outlineObjects [1].rectTransform.localPosition = new Vector2 (-2, 0);
			outlineObjects [2].rectTransform.localPosition = new Vector2 (0, 2);
			outlineObjects [3].rectTransform.localPosition = new Vector2 (0, -2);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
