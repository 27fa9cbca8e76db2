/*
 * Counts up from the first frame and fires onThree, onTwo, onOne and onGo at 3, 2, 1 and 0 seconds
 * before preparationTime, each once.
 */
using UnityEngine;
using UnityEngine.Events;

public class CountDown : MonoBehaviour {
	public UnityEvent onThree;
	public UnityEvent onTwo;
	public UnityEvent onOne;
	public UnityEvent onGo;

	float currentTime = 0;

	public float preparationTime = 5.0f;

	bool goFired = false;
	bool oneFired = false;
	bool twoFired = false;
	bool threeFired = false;

	// Use this for initialization
	void Start () {
		if (onThree == null) {
			onThree = new UnityEvent ();
		}
		if (onTwo == null) {
			onTwo = new UnityEvent ();
		}
		if (onOne == null) {
			onOne = new UnityEvent ();
		}
		if (onGo == null) {
			onGo = new UnityEvent ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;

		// The checks run from the latest threshold down, and at most one event fires per frame.
		// With preparationTime 5, three fires at 2 s, two at 3 s, one at 4 s and go at 5 s.
		if (currentTime >= preparationTime && !goFired) {
			onGo.Invoke ();
			goFired = true;
		} else if (currentTime >= preparationTime - 1f && !oneFired) {
			onOne.Invoke ();
			oneFired = true;
		} else if (currentTime >= preparationTime - 2f && !twoFired) {
			onTwo.Invoke ();
			twoFired = true;
		} else if (currentTime >= preparationTime - 3f && !threeFired) {
			onThree.Invoke ();
			threeFired = true;
		}
	}
}
