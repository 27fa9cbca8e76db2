/*
 * Gives each obstacle a random length between 380 and 740, tints its child renderer's material
 * from that length via FrequencyChange.SampleColor, and sets a random "_Phase" shader value;
 * callers can change the length later, switch the object on or off, and read or reset a collision
 * flag.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {

	private Material material;
	private float length;
	private Transform objTransform;
	private bool haveCollided;

	public float Length {
		get {
			return length;
		}
		set {
			length = value;
		}
	}

	public Transform ObjTransform {
		get {
			return objTransform;
		}
	}

	public bool HaveCollided {
		get {
			return haveCollided;
		}
		set {
			haveCollided = value;
		}
	}

	private void Awake() {
		objTransform = GetComponent <Transform>();
		Renderer renderer = GetComponentInChildren<Renderer>();
		material = renderer.material;
		length = Random.Range(380f,740f);
		material.color =  FrequencyChange.SampleColor(length);
		material.SetFloat("_Phase", Random.Range(0.0f, Mathf.PI));
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Relies on material cached in Awake, so call it only after Awake; it recolors from the new
	/// length and draws a new phase.
	/// </summary>
	public void SetObstacleLength(float len) {
		length = len;
		material.color = FrequencyChange.SampleColor(length);
		material.SetFloat("_Phase", Random.Range(0.0f, Mathf.PI));
	}

	public void SetInactive() {
		gameObject.SetActive(false);
		// Reset on deactivation so a reactivated obstacle starts with no collision recorded.
		haveCollided = false;
	}

	public void SetActive() {
		gameObject.SetActive(true);
	}
}
