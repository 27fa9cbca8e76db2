/*
 * Shake fills four random offsets in the x–z plane and restarts the sequence, and Update then
 * steps the local position through them and back to zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	Transform objTransform;

	Vector3[] offsets = new Vector3[4];
	int shakeIndex = 1;

	float t;

	bool shaking;

	// Use this for initialization
	void Start () {
		objTransform = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (shaking) {
			// t gains ten per second, so each segment lasts 0.1 s: offsets 0→1, 1→2, 2→3, then
			// 3→zero, and index 4 stops the shake.
			t += Time.deltaTime * 10;
			if (t >= 1) {
				t--;
				shakeIndex++;
			}

			if (shakeIndex == 3) {
				objTransform.localPosition = Vector3.Lerp (offsets [shakeIndex], Vector3.zero, t);
			} 
			else if (shakeIndex == 4) {
				shaking = false;
				objTransform.localPosition = Vector3.zero;
			}
			else {
				objTransform.localPosition = Vector3.Lerp (offsets [shakeIndex], offsets [shakeIndex + 1], t);
			}
		}
	}

	public void Shake(){
		for (int i = 0; i < 4; i++) {
			offsets [i] = new Vector3 (Random.Range (-0.5f, 0.5f), 0, Random.Range (-0.5f, 0.5f));
		}
		t = 0;
		shakeIndex = 0;
		shaking = true;		
	}
}
