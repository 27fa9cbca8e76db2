/*
 * Drives the score and countdown text. Start and UpdateScore give the outlines colours from random
 * visible wavelengths. ShowCountdown sets the text and restarts a short grow-and-fade that Update
 * plays until the text hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {
	[SerializeField]
	Text scoreLabel;
	Outline scoreLabelOutline;
	[SerializeField]
	Text scoreValue;
	Outline scoreValueOutline;
	Animator scoreValueAnim;
	 
	[SerializeField]
	Text countDownText;	
	Outline countDownTextOutline;
	public AnimationCurve fadeCurve;

	float t = 0;

	// Use this for initialization
	void Start () {
		scoreLabelOutline = scoreLabel.GetComponent<Outline> ();
		scoreValueOutline = scoreValue.GetComponent<Outline> ();
		countDownTextOutline = countDownText.GetComponent<Outline> ();
		// The label's outline colour is picked once here at 75% alpha.
		Color c =  FrequencyChange.SampleColor (Random.Range(380f, 740f));
		c.a = 0.75f;
		scoreLabelOutline.effectColor = c;

		scoreValueAnim = scoreValue.GetComponent<Animator> ();
		// The value's outline gets a new random colour here and on every UpdateScore.
		scoreValueOutline.effectColor = FrequencyChange.SampleColor ();
	}
	
	// Update is called once per frame
	void Update () {
		// t rises at two per second, so the animation lasts 0.5 s. Scale grows from 1 to 1.25 and
		// alpha follows fadeCurve until t reaches 1 and the text is disabled.
		if (countDownText.enabled) {
			t += Time.deltaTime * 2;
			countDownText.rectTransform.localScale = Vector3.one * Mathf.Lerp (1, 1.25f, t);
			Color c = countDownText.color;
			c.a = fadeCurve.Evaluate (t);
			countDownText.color = c;

			if (t >= 1) {
				countDownText.enabled = false;
			}
		}
	}

	public void UpdateScore(FrequencyChange freq){
		scoreValue.text = freq.Score.ToString ();
		// Fires the value's Animator trigger named "Shake".
		scoreValueAnim.SetTrigger ("Shake");
		scoreValueOutline.effectColor = FrequencyChange.SampleColor ();
	}

	public void ShowCountdown(string content){
		// Resetting t lets a new call restart the animation even if the previous one is still
		// playing.
		t = 0;
		countDownText.text = content;
		countDownText.rectTransform.localScale = Vector3.one;
		Color c = FrequencyChange.SampleColor (Random.Range(380f, 740f));
		c.a = 0.75f;
		countDownTextOutline.effectColor = c;
		c = countDownText.color;
		// Alpha is set to the curve's start before enabling, so the first frame does not show the
		// old fade.
		c.a = fadeCurve.Evaluate (t);
		countDownText.color = c;
		countDownText.enabled = true;
	}
}
