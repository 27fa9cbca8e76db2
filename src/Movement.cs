/*
 * Moves the player right at a speed set by energy and up or down along z with W and S. Before
 * moving it tests a sphere at the destination for obstacles. On a first hit with an Obstacle it
 * spawns particles, fires onCollision and passes the obstacle's wavelength to FrequencyChange for
 * grading. Finally it keeps z within ±3.5.
 */
using UnityEngine;
using UnityEngine.Events;

public class Movement : MonoBehaviour {
	Transform objTransform;

	float currentSpeed;
	
	[SerializeField]
	float maxSpeed = 10.0f;
	[SerializeField]
	float minSpeed = 6.0f;
	[SerializeField]
	float verticalSpeed = 3.0f;

	SphereCollider collider;
	FrequencyChange freqChange;

	[SerializeField]
	LayerMask collisionMask;
	[SerializeField]
	UnityEvent onCollision;

	public float CurrentSpeed{
		get{ return currentSpeed; }
	}

	public UnityEvent OnCollision{
		get{ return onCollision; }
	}
	
	Collider[] overlappedColliders = new Collider[4];

	// Use this for initialization
	void Start () {
		objTransform = GetComponent<Transform> ();
		collider = GetComponent<SphereCollider> ();
		freqChange = GetComponent<FrequencyChange> ();

		if (onCollision == null) {
			onCollision = new UnityEvent ();
		}

	}
	
	// Update is called once per frame
	void Update () {
		float horizontalDistance = 0;
		float verticalDistance = 0;

		if (Input.GetKey (KeyCode.W)) {
			// Vertical speed also scales with energy, so at zero energy the player cannot steer.
			verticalDistance = Mathf.Lerp(0, verticalSpeed, freqChange.CurrentEnergy) * Time.deltaTime;
		}else if (Input.GetKey (KeyCode.S)) {
			verticalDistance = -Mathf.Lerp(0, verticalSpeed, freqChange.CurrentEnergy) * Time.deltaTime;
		}

		// Forward speed is energy times maxSpeed, clamped by Lerp. With maxSpeed 10, energy 0.5
		// gives 5 units per second and energy above 1 still gives 10.
		currentSpeed = Mathf.Lerp (0, maxSpeed, freqChange.CurrentEnergy);
		horizontalDistance = currentSpeed * Time.deltaTime;
		Vector3 newPosition = Vector3.forward * verticalDistance + Vector3.right * horizontalDistance;

		// The test uses the position after this frame's step. Only the first collider returned is
		// examined.
		if(Physics.OverlapSphereNonAlloc(objTransform.position + newPosition, collider.radius, overlappedColliders, collisionMask) > 0){
			Obstacle obs = overlappedColliders [0].GetComponent<Obstacle> ();
			// HaveCollided makes an obstacle count once, even while the sphere overlaps it over
			// several frames.
			if(obs != null && !obs.HaveCollided){
				ParticleSpawner.Instance.SpawnCollisionParticle (objTransform.position + newPosition, FrequencyChange.SampleColor (obs.Length));
				onCollision.Invoke ();
				freqChange.CollisionWithObstacle (obs.Length);
				obs.HaveCollided = true;
			}
		}

		// The step is applied after the collision check, whatever it found.
		objTransform.position += newPosition;

		// Clamping after the move keeps the player on the ±3.5 strip that obstacles also spawn in.
		if (Mathf.Abs (objTransform.position.z) > 3.5f) {
			Vector3 newTransformPos = objTransform.position;
			newTransformPos.z = Mathf.Clamp (newTransformPos.z, -3.5f, 3.5f);
			objTransform.position = newTransformPos;
			verticalDistance = 0;
		}
	}
}
