using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
	[Fact]
	public void StartShowsTheDefaultTableThenTheSavedOne () {
		Play.Start ();
		HighscoreAdapter table = Play.Find<HighscoreAdapter> ();
		// Rows 0 and 9 of the ten-row table that Scenes.Menu builds: the default table runs from
		// Ash at 2500 down to Jade at 250.
		Assert.Equal ("Ash 2500", table.names [0].text + " " + table.scores [0].text);
		Assert.Equal ("Jade 250", table.names [9].text + " " + table.scores [9].text);

		string file = Path.Combine (Application.persistentDataPath, "highscores");
		// Renaming Ash in the saved file and starting again shows whether the table is read back
		// from disk rather than rebuilt from the defaults.
		File.WriteAllText (file, File.ReadAllText (file).Replace ("Ash", "Zed"));
		Play.Start (Application.persistentDataPath);
		Assert.Equal ("Zed", Play.Find<HighscoreAdapter> ().names [0].text);
	}

	[Fact]
	public void PlayToMenuAndExit () {
		Play.Start ();
		Play.Find<UIFuncWrapper> ().Play ();
		Assert.NotNull (Play.Find<FrequencyChange> ());
		Assert.Null (Play.Find<HighscoreAdapter> ());

		Play.Find<UIFuncWrapper> ().ToMenu ();
		Assert.NotNull (Play.Find<HighscoreAdapter> ());
		Assert.Null (Play.Find<FrequencyChange> ());
		// Coming back to the menu adds another UIFunctions object, and its Awake destroys it
		// because one is already kept, so exactly one remains.
		Assert.Single (Engine.objects, go => go.GetComponent<UIFunctions> () != null);

		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Play.Find<UIFuncWrapper> ().Exit ();
		Application.quitting -= onQuit;
		Assert.True (quit);
	}

	[Fact]
	public void CountdownShowsThreeTwoOneGoAndThenTheOrbMoves () {
		Play.Start ();
		Play.Find<UIFuncWrapper> ().Play ();
		Text text = (Text)Play.Field (Play.Find<HUD> (), "countDownText");
		Transform orb = Play.Find<Movement> ().transform;
		List<string> shown = new List<string> ();
		for (int frame = 1; frame <= 310; ++frame) {
			Play.Frames (1);
			if (text.enabled && !shown.Any (s => s.StartsWith (text.text + "@"))) {
				// Each text is recorded once, at the first frame it shows, with the frame turned
				// into whole seconds: frame 120 is 120 / 60 = 2, giving "3@2".
				shown.Add (text.text + "@" + Math.Round (frame / 60f));
			}
			if (frame < 300) {
				// The orb must not move before frame 300; Scenes keeps Movement disabled until the
				// countdown's Go event.
				Assert.Equal (0, orb.position.x);
			}
		}
		Assert.Equal (new[] { "3@2", "2@3", "1@4", "Go!@5" }, shown);
		Assert.True (orb.position.x > 0);
	}

	[Fact]
	public void OrbFliesSteersWithinTheLaneAndTheCameraFollows () {
		FrequencyChange freq = Play.ToGo ();
		Transform orb = freq.transform;
		Transform visual = Play.Find<Waving> ().transform;
		Play.Frames (150, KeyCode.W);
		// Steering is expected to stop at 3.5 to either side of the centre, inside the walls that
		// Scenes places at z = ±4.5.
		Assert.Equal (3.5f, orb.position.z);
		Assert.NotEqual (0, visual.localPosition.z);
		Play.Frames (300, KeyCode.S);
		Assert.Equal (-3.5f, orb.position.z);
		Assert.Equal (10 * freq.CurrentEnergy, Play.Find<Movement> ().CurrentSpeed, 0.01);
		// The camera trails the orb by 6 along x, the x of the offset (-6, 8, 0) that Scenes gives
		// CameraFollow.
		Assert.Equal (orb.position.x - 6, Play.Find<CameraFollow> ().transform.position.x, 0.001);
	}

	[Fact]
	public void KeysTuneTheWavelengthWithinTheSpectrumAndEnergyDrains () {
		FrequencyChange freq = Play.ToGo ();
		Play.Frames (60, KeyCode.D);
		Assert.Equal (550, freq.CurrentLength, 0.1);
		Play.Frames (300, KeyCode.D);
		// Holding D long enough stops at 740 and holding A stops at 380, the two ends of the
		// spectrum.
		Assert.Equal (740, freq.CurrentLength);
		Play.Frames (480, KeyCode.A);
		Assert.Equal (380, freq.CurrentLength);
		// The expected energy reads as a drain of 0.05 a second over 842 frames of 1/60 s: 1 -
		// 0.05 * 842 / 60 ≈ 0.298, within 0.01.
		Assert.Equal (1 - 0.05 * 842 / 60, freq.CurrentEnergy, 0.01);
		Color sample = FrequencyChange.SampleColor (380);
		Assert.Equal (new Color (sample.r, sample.g, sample.b, freq.CurrentEnergy), freq.GetComponent<Light> ().color);
	}

	[Fact]
	public void ObstaclesSpawnAheadAndAreReusedOnceLeftBehind () {
		Transform orb = Play.ToGo (true).transform;
		Play.Until (() => Play.Find<Obstacle> () != null);
		Obstacle first = Play.Find<Obstacle> ();
		// The first obstacle is expected about 20 units ahead of the orb, within 0.5.
		Assert.Equal (orb.position.x + 20, first.transform.position.x, 0.5);

		orb.position += Vector3.right * 50;
		Play.Frames (1);
		Assert.False (first.gameObject.activeSelf);
		Play.Until (() => Play.Find<Obstacle> () != null);
		Assert.Same (first, Play.Find<Obstacle> ());
		// Only one Obstacle is in the scene: the prefab is kept out of Engine.objects, and the
		// obstacle left behind is switched off and then reused, not copied again.
		Assert.Single (Engine.objects, go => go.GetComponent<Obstacle> () != null);
	}

	[Fact]
	public void HittingAnObstacleOfTheOrbsWavelengthIsPerfect () {
		FrequencyChange freq = Play.ToGo ();
		// Instantiate copies the prefab into the scene and wakes it; setting its length to the
		// orb's own gives a difference of 0, the Perfect band.
		Obstacle obstacle = UnityEngine.Object.Instantiate (((Obstacle[])Play.Field (Play.Find<ObstacleGeneration> (), "obstacleTypes")) [0]);
		obstacle.ObjTransform.position = freq.transform.position + Vector3.right * 3;
		obstacle.SetObstacleLength (freq.CurrentLength);
		float energy = freq.CurrentEnergy;
		Play.Until (() => freq.Score > 0, 60);

		Assert.Equal ("100", ((Text)Play.Field (Play.Find<HUD> (), "scoreValue")).text);
		Assert.Equal (energy + 0.5f, freq.CurrentEnergy, 0.05);
		Assert.Equal ("Perfect!", Play.Find<StatusText> ().TextComponent.text);
		Assert.Equal (FrequencyChange.SampleColor (freq.CurrentLength), Play.Find<ParticleSystem> ().startColor);
		Assert.NotEqual (Vector3.zero, Play.Find<CameraShake> ().transform.localPosition);
		Play.Frames (70);
		Assert.Equal (100, freq.Score);
		// The particle is destroyed with a delay of its startLifetime, 1 s or 60 frames in the
		// stub, so after 70 more frames it is gone; the score staying at 100 shows the hit counted
		// once.
		Assert.Null (Play.Find<ParticleSystem> ());
	}

	[Fact]
	public void EndScreenShowsTheScoreAndARecordPromptOnlyForARecord () {
		FrequencyChange freq = Play.ToGo ();
		EndScreen end = Play.Find<EndScreen> ();
		Play.Until (() => end.endScreenGroup.activeSelf, 1300);
		// With a score of 0, below the table's lowest entry of 250, the end screen shows the menu
		// buttons and no name prompt.
		Assert.Equal ("0", end.scoreLabel.text);
		Assert.False (end.recordGroup.activeSelf);
		Assert.True (end.buttonsGroup.activeSelf);

		freq = Play.ToGo ();
		end = Play.Find<EndScreen> ();
		for (int i = 0; i < 3; ++i) {
			freq.CollisionWithObstacle (freq.CurrentLength);
		}
		Play.Until (() => end.endScreenGroup.activeSelf, 5000);
		// Three Perfect hits of 100 give 300, which beats 250 and brings up the name prompt in
		// place of the buttons.
		Assert.Equal ("300", end.scoreLabel.text);
		Assert.True (end.recordGroup.activeSelf);
		Assert.False (end.buttonsGroup.activeSelf);
	}

	[Fact]
	public void RecordNameIsRequiredThenPlacedSavedAndShownOnTheMenu () {
		FrequencyChange freq = Play.ToGo ();
		for (int i = 0; i < 11; ++i) {
			freq.CollisionWithObstacle (freq.CurrentLength);
		}
		EndScreen end = Play.Find<EndScreen> ();
		end.Show ();
		end.SubmitScore ();
		// Submitting with an empty name leaves the prompt open.
		Assert.True (end.recordGroup.activeSelf);

		end.nameField.text = "Kim, Lee";
		end.SubmitScore ();
		Assert.False (end.recordGroup.activeSelf);
		string[] lines = File.ReadAllLines (Path.Combine (Application.persistentDataPath, "highscores"));
		// Eleven Perfect hits give 1100, which goes between Fern at 1250 and Gale at 1000, pushing
		// later rows down; Iris moves to the last row and Jade at 250 drops off, leaving 10 lines.
		Assert.Equal (new[] { "Fern,1250", "Kim, Lee,1100", "Gale,1000" }, lines [5..8]);
		Assert.Equal ("Iris,500", lines [9]);
		Assert.Equal (10, lines.Length);

		Play.Find<UIFuncWrapper> ().ToMenu ();
		Assert.Equal ("Kim, Lee", Play.Find<HighscoreAdapter> ().names [6].text);
		Play.Start (Application.persistentDataPath);
		// After a fresh start the name with a comma must still read back with its score of 1100.
		Assert.Equal (1100, HighscoreHandler.Instance.Entries [6].score);
	}

	[Fact]
	public void ProfilesAreCreatedLoadedDeletedAndMadeActive () {
		Play.Start ();
		ProfileManager profiles = Play.Find<ProfileManager> ();
		string dir = Path.Combine (Application.persistentDataPath, "Profiles");
		// The codes the test expects: 1 for an empty name, 4 for 33 letters, 0 for a new name, 2
		// for a name taken again, and 3 for Ann once her file is deleted but she is still listed.
		Assert.Equal (1, profiles.CreateProfile (""));
		Assert.Equal (4, profiles.CreateProfile (new string ('a', 33)));
		Assert.Equal (0, profiles.CreateProfile ("Ann"));
		Assert.Equal (2, profiles.CreateProfile ("Ann"));
		File.Delete (Path.Combine (dir, "Ann.profile.xml"));
		Assert.Equal (3, profiles.CreateProfile ("Ann"));
		Assert.Equal (0, profiles.CreateProfile ("Bob"));

		profiles.LoadProfiles ();
		// LoadProfiles rebuilds the list from the files, so only Bob, whose file still exists, is
		// loaded.
		Assert.Equal ("Bob", Assert.Single (profiles.GetProfiles ()).Name);
		profiles.SetActiveProfile (0);
		Assert.Same (profiles.GetProfile (0), profiles.GetActiveProfile ());
		profiles.DeleteProfile (0);
		Assert.Equal (0, profiles.ProfileCount);
		Assert.Empty (Directory.GetFiles (dir));
	}

	[Fact]
	public void LookOfTilesWallsTitleAndRatingWords () {
		Play.Start ();
		Play.Frames (2);
		Assert.Equal (Play.Find<ColorShift> ().GetComponent<Image> ().color, Play.Find<CopyColor> ().GetComponent<Text> ().color);
		CustomOutline outline = Play.Find<CustomOutline> ();
		Text[] copies = Engine.objects.Where (go => go.transform.parent == outline.transform).Select (go => go.GetComponent<Text> ()).ToArray ();
		Assert.Equal (4, copies.Length);
		// Four copies plus the Subtitle object itself give five names starting with "Subtitle".
		Assert.Equal (5, Engine.objects.Count (go => go.name.StartsWith (outline.gameObject.name)));
		Assert.All (copies, copy => Assert.Equal (outline.outlineColor, copy.color));

		Play.ToGo ();
		MoveBack tile = Play.Find<MoveBack> ();
		SpriteRenderer sprite = tile.GetComponent<SpriteRenderer> ();
		Color before = sprite.color;
		tile.transform.localPosition = new Vector3 (-14.99f, 0, 0);
		Play.Frames (1);
		// The three tiles are 9 apart, 27 in all, so a tile pushed just past -15 is expected to
		// move on to about 27 - 15 = 12.
		Assert.Equal (27 - 15, tile.transform.localPosition.x, 0.5);
		Assert.NotEqual (before, sprite.color);

		ColorMove wall = Play.Find<ColorMove> ();
		wall.GetType ().GetField ("len", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue (wall, 739.99f);
		Play.Frames (60);
		// Starting just below 740, 60 frames later the wall's wavelength is expected to have
		// turned back down, not gone past 740.
		Assert.InRange ((float)Play.Field (wall, "len"), 737f, 739.9f);

		Play.Find<StatusTextSpawner> ().SpawnGood ();
		StatusText word = Play.Find<StatusText> ();
		Assert.Equal (Color.white, word.TextComponent.color);
		Assert.NotEqual (Color.white, word.GetComponent<Outline> ().effectColor);
	}

	[Fact]
	public void SampleColorInterpolatesWithinTheSpectrumAndIsWhiteOutside () {
		Assert.Equal (new Color (0, 0.5f, 1), FrequencyChange.SampleColor (475));
		Assert.Equal (new Color (0.5f, 0, 1), FrequencyChange.SampleColor (380));
		Assert.Equal (new Color (1, 0, 0), FrequencyChange.SampleColor (740));
		// Wavelengths outside 380 to 740, such as 1000 or -1, give white.
		Assert.Equal (Color.white, FrequencyChange.SampleColor (1000));
		Assert.Equal (Color.white, FrequencyChange.SampleColor (-1));
	}

	[Fact]
	public void CollisionBandsScoreAndGiveEnergyAndAMissTakesIt () {
		FrequencyChange freq = Play.ToGo ();
		// Each tuple is a difference from the orb's wavelength and the score and energy it should
		// add; -38 shows that a difference below the orb counts like one above it.
		foreach (var (difference, score, energy) in new[] { (0f, 100, 0.5f), (25f, 50, 0.25f), (-38f, 10, 0.1f), (50f, 5, 0.05f) }) {
			int scoreBefore = freq.Score;
			float energyBefore = freq.CurrentEnergy;
			freq.CollisionWithObstacle (freq.CurrentLength + difference);
			Assert.Equal (scoreBefore + score, freq.Score);
			Assert.Equal (energyBefore + energy, freq.CurrentEnergy, 0.0001);
		}
		freq.CollisionWithObstacle (freq.CurrentLength + 75);
		// A difference of 75 adds no score, so the total stays 100 + 50 + 10 + 5 = 165, and energy
		// is expected to end at exactly 0.75.
		Assert.Equal (165, freq.Score);
		Assert.Equal (0.75f, freq.CurrentEnergy);
	}

	[Fact]
	public void HighscoreTableIsMadeOnlyAboveTheLowestAndTiesGoBelow () {
		Play.Start ();
		HighscoreHandler handler = HighscoreHandler.Instance;
		// A score must be above the lowest entry of 250 to make the table; a tie with it does not.
		Assert.False (handler.MakesTheTable (250));
		Assert.True (handler.MakesTheTable (251));
		handler.InsertName ("Tie", 1000);
		// A tied score of 1000 goes below the existing Gale at 1000.
		Assert.Equal (new[] { "Gale", "Tie" }, handler.Entries.Skip (6).Take (2).Select (e => e.name));
	}
}
