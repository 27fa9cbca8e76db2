/*
 * Tints a UI Image with baseColor multiplied by a wavelength colour that drifts between 380 and
 * 740 at rate units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorShift : MonoBehaviour {
	Image img;

	public float rate = 4;
	public Color baseColor = Color.white;

	float len;
	float dir = 1;

	// Use this for initialization
	void Start () {
		img = GetComponent<Image> ();

		len = Random.Range (380f, 740f);
		img.color = baseColor * FrequencyChange.SampleColor (len);
	}
	
	// Update is called once per frame
	void Update () {
		len += Time.deltaTime * rate * dir;
		// Crossing either bound clamps the value and flips dir, so it ping-pongs; at rate 4 a full
		// sweep takes 90 s.
		if (len > 740) {
			len = 740;
			dir = -1;
		}
		else if(len < 380) {
			len = 380;
			dir = 1;
		}

		img.color = baseColor * FrequencyChange.SampleColor (len);
	}
}
