/*
 * Scrolls this sprite left at the player's current speed. When it passes minimalPosition it moves
 * right by jump and takes a new random colour at 40% alpha.
 */
using UnityEngine;

public class MoveBack : MonoBehaviour {
	Transform objTransform;
	Movement movement;

	public float minimalPosition = -15;

	public float jump = 27;

	SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
		// Speed comes from the first Movement found in the scene.
		movement = FindObjectOfType<Movement> ();
		objTransform = GetComponent<Transform> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();

		Color c = FrequencyChange.SampleColor (Random.Range (380f, 740f));
		c.a = 0.4f;
		spriteRenderer.color = c;
	}
	
	// Update is called once per frame
	void Update () {
		objTransform.localPosition -= Vector3.right * movement.CurrentSpeed * Time.deltaTime;
		// With the defaults, a sprite reaching x = −15.1 reappears at 11.9.
		if (objTransform.localPosition.x <= minimalPosition) {
			objTransform.localPosition += Vector3.right * jump;

			Color c = FrequencyChange.SampleColor (Random.Range (380f, 740f));
			c.a = 0.4f;
			spriteRenderer.color = c;
		}
	}
}
