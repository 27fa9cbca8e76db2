using UnityEngine;
using UnityEngine.UI;

public class HighscoreAdapter : MonoBehaviour {
	public Text[] names;		//Text objects where the names of players who set the highscore are inserted
	public Text[] scores;		//Text objects where the values of highscores are inserted

	public void ShowScores(){
		HighscoreHandler.HighscoreEntry[] entries = HighscoreHandler.Instance.Entries;

		// Iterates over names, so names must not be longer than the table of ten, and scores must
		// be at least as long.
		for (int i = 0; i < names.Length; ++i) {
			names [i].text = entries [i].name;
			scores [i].text = entries [i].score.ToString ();
		}
	}

	void OnEnable(){
		ShowScores ();
	}
}
