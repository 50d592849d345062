/*
 * On click, moves objectToTransform to the world position positionTo.
 */
using UnityEngine;

public class TransformObject : MonoBehaviour {
	
	public Transform objectToTransform;
	public Vector3 positionTo;

	void OnClick () {
		objectToTransform.position = positionTo;
	}
}
