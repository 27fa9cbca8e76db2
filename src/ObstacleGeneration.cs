using UnityEngine;
using System.Collections.Generic;

public class ObstacleGeneration : MonoBehaviour {
	[SerializeField]
	Obstacle[] obstacleTypes;

	List<Obstacle> activeObstacles;
	List<Obstacle> inactiveObstacles;

	[SerializeField]
	Transform playerTransform;

	[SerializeField]
	float baseSpawnTimeout = 1.0f;
	[SerializeField]
	float spawnTimeoutNoise = 0.5f;
	float currentTimeout = 0;

	// Use this for initialization
	void Start () {
		activeObstacles = new List<Obstacle> ();
		inactiveObstacles = new List<Obstacle> ();
		currentTimeout = Random.Range (0.1f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		currentTimeout -= Time.deltaTime;

		if (currentTimeout <= 0) {
			// Adding to the leftover keeps the average interval at the base timeout even when
			// frames overshoot.
			currentTimeout += baseSpawnTimeout + Random.Range (-spawnTimeoutNoise, spawnTimeoutNoise);

			Obstacle spawned;

			if (inactiveObstacles.Count > 0) {
				// Pooled obstacles are reused before new ones are created.
				spawned = inactiveObstacles [0];
				inactiveObstacles.RemoveAt (0);
				spawned.SetActive ();
			} else {
				spawned = Instantiate (obstacleTypes [Random.Range (0, obstacleTypes.Length)]);
			}

			Vector3 spawnPos;
			Vector3 pos = playerTransform.position;
			spawnPos = new Vector3 (pos.x + 20, 0.75f, Random.Range (-3.5f, 3.5f));
			Quaternion rotation = Quaternion.AngleAxis (Random.Range (-180f, 180f), Vector3.up);
			Vector3 scale = Vector3.one * Random.Range (2f, 5f);

			// The upper bound goes past 740, so some obstacles are beyond the orb's reach of 740
			// and can only give partial credit.
			float len = Random.Range (380f, 780f);
			

			spawned.ObjTransform.position = spawnPos;
			spawned.ObjTransform.rotation = rotation;
			spawned.ObjTransform.localScale = scale;
			// The length is set after placement, and the orb matches against this value.
			spawned.SetObstacleLength (len);

			activeObstacles.Add (spawned);
		}

		CheckForInactiveObstacles ();
	}

	///<summary>
	///Slides the player character back with all the obstacles by 100 units when player
	///exceeds 75% of x-distance that they can travel in editor. Used to prevent the scene to move too far from the origin
	///and loosing color depth. Now not used and probaly unnecessary since player is moves at somewhat dcent pace and can't travel to far.
	///</summary>
	void MoveBack(){
		if (playerTransform.position.x > 100) {
			Vector3 delta = Vector3.right * 100;
			playerTransform.position -= delta;

			for (int i = 0; i < activeObstacles.Count; ++i) {
				activeObstacles [i].ObjTransform.position -= delta;
			}
		}
	}

	///<summary>
	///A method to check if an obstacle has been left behind the player and move it into the inactive obstacles' list.
	///</summary>
	void CheckForInactiveObstacles(){
		// Removals are collected first because removing inside the loop would skip entries.
		List<Obstacle> recentlyInactive = new List<Obstacle> ();

		for (int i = 0; i < activeObstacles.Count; ++i) {
			Vector3 pos = activeObstacles [i].ObjTransform.position;

			// Obstacles more than 20 units behind the player are returned to the pool.
			if (pos.x - playerTransform.position.x < -20) {
				activeObstacles [i].SetInactive ();
				recentlyInactive.Add (activeObstacles [i]);
			}
		}

		for (int i = 0; i < recentlyInactive.Count; ++i) {
			inactiveObstacles.Add (recentlyInactive [i]);
			activeObstacles.Remove (recentlyInactive [i]);
		}
	}
}
