/*
 * Holds the player's wavelength, energy and score. Update reads the A and D keys to change the
 * wavelength and drains energy. It then drives the trail, light, audio and sphere from them and
 * ends play when energy hits zero. The static SampleColor maps a wavelength to a colour through a
 * sorted table. CollisionWithObstacle grades how close an obstacle's wavelength is and adjusts
 * energy and score.
 */
using UnityEngine;
using UnityEngine.Events;

public class FrequencyChange : MonoBehaviour {
	/// <summary>
	/// Bounds that currentLength is clamped to each frame.
	/// </summary>
	const float MinVisualWaveLength = 380.0f;
	const float MaxVisualWaveLength = 740.0f;

	[System.Serializable]
	class LengthColorPair {
		public float waveLength = MinVisualWaveLength;
		public Color color = new Color(0.5f, 0.0f, 1.0f);

		public LengthColorPair(float len, Color col){
			waveLength = len;
			color = col;
		}
	};

	float currentLength = 500.0f;
	[SerializeField]
	float lengthChangeRate = 50.0f;
	float currentEnergy = 1.0f;
	[SerializeField]
	float energyDrainRate = 0.05f;

	[SerializeField] 
	Renderer sphereRenderer;
	[SerializeField] 
	TrailRenderer trailRenderer;
	[SerializeField]
	Light pointLight;

	Material rendererMaterial;
	Material trailMaterial;

	int score = 0;

	public AudioSource flyLoop;

	[SerializeField]
	UnityEvent onScoreAdded;
	public UnityEvent onPerfect;
	public UnityEvent onGood;
	public UnityEvent onAcceptable;
	public UnityEvent onMeh;
	public UnityEvent onEnd;
	public UnityEvent onBoo;

	/// <summary>
	/// The entries must stay in ascending wavelength order for SampleColor's scan. The black ends
	/// at 0 and 1000 fade colours outside the visible range toward black.
	/// </summary>
	static LengthColorPair[] lengthTable = new LengthColorPair[]{ 
		new LengthColorPair(0.0f, Color.black),
		new LengthColorPair(MinVisualWaveLength, new Color(0.5f, 0, 1)), 
		new LengthColorPair(450, new Color(0, 0, 1)),
		new LengthColorPair(500, new Color(0, 1, 1)),
		new LengthColorPair(565, new Color(0, 1, 0)),
		new LengthColorPair(590, new Color(1, 1, 0)),
		new LengthColorPair(620, new Color(1, 0.5f, 0)),
		new LengthColorPair(MaxVisualWaveLength, new Color(1, 0, 0)),
		new LengthColorPair(1000, Color.black)
	};

	public float CurrentLength{
		get{ return currentLength; }
	}

	public float CurrentEnergy{
		get{ return currentEnergy; }
	}

	public int Score{
		get{ return score; }
	}

	public UnityEvent OnScoreAdded{
		get{ return onScoreAdded; }
	}

	// Use this for initialization
	void Start () {
		rendererMaterial = sphereRenderer.material;
		trailMaterial = trailRenderer.material;

		if (onScoreAdded == null) {
			onScoreAdded = new UnityEvent ();
		}
		if (onBoo == null) {
			onBoo = new UnityEvent ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Wavelength chage controls
		if (Input.GetKey (KeyCode.A)) {
			currentLength -= lengthChangeRate * Time.deltaTime;
		} else if (Input.GetKey (KeyCode.D)) {
			currentLength += lengthChangeRate * Time.deltaTime;
		}

		// Above 1, energy decays in proportion to itself, and at or below 1 it drains linearly.
		// With rate 0.05 and a 0.02 s frame, 1.5 loses 0.0015 and 0.5 loses 0.001.
		if (currentEnergy > 1.0f) {
			currentEnergy -= Time.deltaTime * energyDrainRate * currentEnergy;
		}else{
			currentEnergy -= Time.deltaTime * energyDrainRate;
		}
		// Clamping after the key input keeps the wavelength inside 380–740 however long a key is
		// held.
		currentLength = Mathf.Clamp (currentLength, MinVisualWaveLength, MaxVisualWaveLength);

		Color targetColor = SampleColor (currentLength);

		// Alpha follows energy, so the trail and light fade as energy runs down.
		targetColor.a = currentEnergy;
		trailMaterial.color = targetColor;

		// Maps 380 to 2 and 740 to 1, so 560 gives 2 − 180/360 = 1.5.
		trailMaterial.SetFloat ("_WaveLength", 2 - (currentLength - MinVisualWaveLength) / 360);

		// Longer wavelengths leave a longer trail: 0.38 s at 380, 0.74 s at 740.
		trailRenderer.time = currentLength * 0.001f; 

		pointLight.color = targetColor;
		pointLight.intensity = currentEnergy;

		// Mathf.Lerp clamps its factor to 0–1, so energy above 1 sounds the same as 1.
		flyLoop.pitch = Mathf.Lerp (0, 1, currentEnergy);
		flyLoop.volume = Mathf.Lerp (0.25f, 0.5f, currentEnergy);

		rendererMaterial.color = new Color (1.0f, 1.0f, 1.0f, Mathf.Lerp (0, 1, currentEnergy));

		// Disabling the component stops Update, so onEnd is invoked only once.
		if (currentEnergy <= 0) {
			onEnd.Invoke ();
			enabled = false;
		}
	}

	///<summary>
	///Lerps between color samples chosen based on the current wavelength of the object. 
	///</summary>
	public static Color SampleColor(float len){
		// Scans adjacent pairs for the half-open range [len1, len2) holding len and blends their
		// colours. For 532.5, between 500 (cyan) and 565 (green), v = 0.5 gives (0, 1, 0.5). Below
		// 0 or at 1000 and above, no range matches and white is returned.
		for(int i = 0; i < lengthTable.Length - 1; ++i){
			float len1 = lengthTable [i].waveLength;
			float len2 = lengthTable [i + 1].waveLength;
			
			if (len >= len1 && len < len2) {
				float delta = len2 - len1;
				float v = (len - len1) / delta; 
				
				return Color.Lerp (lengthTable [i].color, lengthTable [i + 1].color, v);
			}
		}

		return Color.white;
	}

	/// <summary>
	/// Colour of a uniformly random visible wavelength.
	/// </summary>
	public static Color SampleColor(){
		return SampleColor (Random.Range (MinVisualWaveLength, MaxVisualWaveLength));
	}

	/// <summary>
	/// Bands are by distance from currentLength with strict inequalities. At 500, an obstacle at
	/// 530 is 30 away and counts as Good, and one exactly 25 away also falls to Good.
	/// </summary>
	public void CollisionWithObstacle(float obsLength){
		float perfectnessSmallThreshhold = 25;
		float perfectnessMediumThreshhold = 38;
		float perfectnessLargeThreshhold = 50;
		float perfectnessHugeThreshhold = 75;

		if (obsLength > currentLength - perfectnessSmallThreshhold && obsLength < currentLength + perfectnessSmallThreshhold) {
			Debug.Log ("Perfect!");
			currentEnergy += 0.50f;
			AddScore (100);
			onPerfect.Invoke ();
		}
		else if (obsLength > currentLength - perfectnessMediumThreshhold && obsLength < currentLength + perfectnessMediumThreshhold) {
			Debug.Log ("Good!");
			currentEnergy += 0.25f;
			AddScore (50);
			onGood.Invoke ();
		}
		else if (obsLength > currentLength - perfectnessLargeThreshhold && obsLength < currentLength + perfectnessLargeThreshhold) {
			Debug.Log ("Acceptable!");
			currentEnergy += 0.1f;
			AddScore (10);
			onAcceptable.Invoke ();
		}
		else if (obsLength > currentLength - perfectnessHugeThreshhold && obsLength < currentLength + perfectnessHugeThreshhold) {
			Debug.Log ("Meh!");
			currentEnergy += 0.05f;
			AddScore (5);
			onMeh.Invoke ();
		}else{
			Debug.Log ("Boo!");
			// A miss first caps energy at 1, so afterwards it is at most 0.75.
			if (currentEnergy > 1.0f) {
				currentEnergy = 1.0f;
			}
			currentEnergy -= 0.25f;
			onBoo.Invoke ();
		}
	}

	/// <summary>
	/// Listeners are invoked after score changes, so they read the new total through Score.
	/// </summary>
	private void AddScore(int amount){
		score += amount;
		onScoreAdded.Invoke ();
	}
}
