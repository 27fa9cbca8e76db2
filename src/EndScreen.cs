/*
 * Shows the final score, then shows either the name entry group, if the score beats the table's
 * lowest, or the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour {
	public GameObject endScreenGroup;
	public Text scoreSource;
	public Text scoreLabel;
	public GameObject recordGroup;
	public GameObject buttonsGroup;

	public InputField nameField;

	public void Show(){
		endScreenGroup.SetActive (true);
		// The score is taken by parsing scoreSource's text, so that text must hold a plain
		// integer.
		int score = int.Parse(scoreSource.text);
		scoreLabel.text = score.ToString();

		if (HighscoreHandler.Instance.MakesTheTable(score)) {
			recordGroup.SetActive (true);
		} 
		else {
			BackFromRecord ();
		}
	}

	public void SubmitScore(){
		if (nameField.text != string.Empty) {
			BackFromRecord ();
			// The score is read back from scoreLabel, which Show filled. An empty name leaves the
			// entry group open.
			HighscoreHandler.Instance.InsertName (nameField.text, int.Parse (scoreLabel.text));
		}
	}

	public void BackFromRecord(){
		recordGroup.SetActive (false);
		buttonsGroup.SetActive (true);
	}
}
