using UnityEngine;
using System.IO;

public class HighscoreHandler : MonoBehaviour {
	///<summary>
	///Class that stores information about a single highscore entry - it stores a string (the name)
	///and an integer (the score) so that I can use references to it instead of modifying arrays without passing references.
	///</summary> 
	public class HighscoreEntry{
		public string name;
		public int    score;

		public HighscoreEntry(string n, int s){
			name = n;
			score = s;
		}
	};

	static HighscoreHandler instance;

	HighscoreEntry[] entries = new HighscoreEntry[10];
	int leastScore = int.MaxValue;

	public static HighscoreHandler Instance{
		get{ return instance;}
	}

	public HighscoreEntry[] Entries{
		get{ return entries; }
	}

	//Singleton construction
	void Awake(){
		// A second handler destroys its object but still loads the entries into its own table.
		if (instance != null && instance != this) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		LoadEntries ();
	}

	///<summary>
	///Reads highscores from a text file in persistent storage. If the file does not exist, 
	///generates and populates ten default entries.
	///</summary>
	void LoadEntries(){
		string path = Application.persistentDataPath;
		Debug.Log (path);
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}
		path = Path.Combine (path, "highscores");
		if (!File.Exists (path)) {
			MakeHighscoreFile (path);
		} 
			
		// The file must hold at least ten lines of name and integer separated by a comma; a name may hold
		// commas of its own, so the score is what follows the last one.
		StreamReader sr = new StreamReader (new FileStream(path, FileMode.Open));

		for (int i = 0; i < entries.Length; ++i) {
			string line = sr.ReadLine ();

			var parsed = line.Split (',');
			string name = line.Substring (0, line.LastIndexOf (','));
			// int.Parse tolerates the space after the comma in the default lines.
			int score = int.Parse (parsed [parsed.Length - 1]);
			entries [i] = new HighscoreEntry (name, score);

			// leastScore ends up as the lowest of the ten, the bar a new score must beat.
			if (leastScore > score) {
				leastScore = score;
			}
		}
		sr.Close ();
	}

	void MakeHighscoreFile(string path){
		StreamWriter sw = new StreamWriter (new FileStream (path, FileMode.Create));
		sw.WriteLine("Ash, 2500");
		sw.WriteLine("Birch, 2250");
		sw.WriteLine("Cedar, 2000");
		sw.WriteLine("Dune, 1750");
		sw.WriteLine("Ember, 1500");
		sw.WriteLine("Fern, 1250");
		sw.WriteLine("Gale, 1000");
		sw.WriteLine("Haze, 750");
		sw.WriteLine("Iris, 500");
		sw.WriteLine("Jade, 250");
		sw.Close ();
	}

	public bool MakesTheTable(int refScore){
		// The comparison is strict, so tying the lowest score does not make the table.
		return (refScore > leastScore);
	}

	public void InsertName(string name, int score){
		if (MakesTheTable (score)) {
			int idx = -1;
			for (int i = 0; i < entries.Length; ++i) {
				// The new score is placed above the first entry it beats, so it goes below any
				// equal scores.
				if (score > entries [i].score) {
					idx = i;
					break;
				}
			}

			//Ripple effect
			for (int i = entries.Length - 1; i > idx; i--) {
				entries [i].name = entries [i - 1].name;
				entries [i].score = entries [i - 1].score;
			}
			entries [idx].name = name;
			entries [idx].score = score;
			// After the shift the bottom entry is the new lowest score.
			leastScore = entries [entries.Length - 1].score;

			for(int i = 0; i < entries.Length; ++i){
				Debug.Log (entries [i].name + " " + entries [i].score);
			}

			WriteToFile ();
		}
	}

	public void WriteToFile(){
		string path = Application.persistentDataPath;
		path = Path.Combine (path, "highscores");
		// Truncate needs the file to exist already; loading creates it.
		StreamWriter sw = new StreamWriter (new FileStream (path, FileMode.Truncate));

		for (int i = 0; i < entries.Length; ++i) {
			sw.WriteLine (entries [i].name + "," + entries [i].score);
		}

		sw.Close ();
	}
}
