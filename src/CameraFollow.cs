/*
 * Each frame, after all Update calls, places this object at the target's position with z forced to
 * zero, plus a fixed offset.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	Transform objTransform;

	[SerializeField] 
	Transform target;
	[SerializeField]
	Vector3 offset;

	void Start () {
		objTransform = GetComponent<Transform> ();
	}

	void LateUpdate(){
		Vector3 newPosition = target.position;
		newPosition.z = 0;
		objTransform.position = newPosition + offset;
	}
}
