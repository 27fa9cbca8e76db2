/*
 * Colours the renderer's material from a random visible wavelength. It then sweeps that wavelength
 * between 380 and 740 at two units per second, reversing at each end, and dims the colour to 80%.
 */
using UnityEngine;

public class ColorMove : MonoBehaviour {
	Material mat;

	float len = 380;
	float direction = 1;

	// Use this for initialization
	void Start () {
		mat = GetComponent<Renderer> ().material;
		len = Random.Range (380f, 740f);
		mat.color = FrequencyChange.SampleColor (len);
	}
	
	// Update is called once per frame
	void Update () {
		len += Time.deltaTime * 2 * direction;
		if (len > 740) {
			len = 740;
			direction = -1;
		}
		else if(len < 380) {
			len = 380;
			direction = 1;
		}

		mat.color = FrequencyChange.SampleColor (len) * 0.8f;
	}
}
