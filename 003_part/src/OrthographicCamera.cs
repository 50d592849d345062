/*
 * Moves and zooms an orthographic camera from the scroll wheel, axis keys, mouse drag or
 * screen-edge hover, keeping it inside the area covered by terrain colliders. Awake measures that
 * area once from objects tagged terrain. Update sums this frame's movement and drops any axis that
 * would leave the area. Drag and edge scrolling exclude each other, and ZoomCamera lets buttons
 * zoom by one frame's step.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class OrthographicCamera : MonoBehaviour {
	
	private bool isDragScrollActive;
	private float initialCameraSize;
	
	public bool isEdgeScrollingOn = true;
	public float minZoom = 5;
	public float maxZoom = 20;
	
	/// <summary>
	/// The bounds start inverted so the first terrain collider replaces them. With no terrain
	/// colliders they stay infinite and every x and z move is blocked.
	/// </summary>
	private float xAxisLowerBound = float.PositiveInfinity; 
	private float xAxisUpperBound = float.NegativeInfinity; 
	
	private float zAxisLowerBound = float.PositiveInfinity; 
	private float zAxisUpperBound = float.NegativeInfinity; 
	
	public int cornerScrollingDetectionWidth = 5;
	public int scrollSpeed = 25;
	public int dragSpeed = 46;
	public int zoomSpeed = 15;

	void Awake () {
		initialCameraSize = camera.orthographicSize;
		GameObject[] terrainTiles = GameObject.FindGameObjectsWithTag("terrain");
		foreach(GameObject terrain in terrainTiles) {
			if (terrain.collider) {
				if (terrain.collider.bounds.min.x < xAxisLowerBound) {
					xAxisLowerBound = terrain.collider.bounds.min.x;
				}
				if (terrain.collider.bounds.max.x > xAxisUpperBound) {
					xAxisUpperBound = terrain.collider.bounds.max.x;
				}
				
				if (terrain.collider.bounds.min.z < zAxisLowerBound) {
					zAxisLowerBound = terrain.collider.bounds.min.z;
				}
				if (terrain.collider.bounds.max.z > zAxisUpperBound) {
					zAxisUpperBound = terrain.collider.bounds.max.z;
				}
			}
		}
		// Shifts the z range by the camera height. For example, terrain spanning z 0 to 50 with
		// the camera at height 10 allows z -10 to 40.
		zAxisLowerBound -= transform.position.y;
		zAxisUpperBound -= transform.position.y;
	}
	
	void Update () {
		Vector3 accumulatedTranslation = Vector3.zero;
		
		// Negated so that scrolling forward shrinks orthographicSize. zoomSpeed is applied again
		// on the next line: a wheel value of 0.1 with zoomSpeed 15 and a deltaTime of 0.02 changes
		// the size by -0.45.
		float accumulatedScrollWheelInput = -Input.GetAxis("Mouse ScrollWheel") * zoomSpeed * Time.deltaTime; 
		if (accumulatedScrollWheelInput != 0) {
			float distance = camera.orthographicSize + zoomSpeed * accumulatedScrollWheelInput;
			// The limits are strict. A step that would reach minZoom or maxZoom is discarded
			// rather than clamped, so the size can stop just short of a limit.
			if (distance > minZoom && distance < maxZoom) {
				camera.orthographicSize = distance;
			}
		}
		
		accumulatedTranslation += new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		
		if (isDragScrollActive) {
			// Subtracted so the view follows the drag, and scaled by the current size over the
			// initial size, so at twice the initial size each mouse movement moves the view twice
			// as far.
			accumulatedTranslation -= new Vector3(Input.GetAxis("Mouse X") * dragSpeed * Time.deltaTime * camera.orthographicSize / initialCameraSize,
													0,
													Input.GetAxis("Mouse Y") * dragSpeed * Time.deltaTime * camera.orthographicSize / initialCameraSize);
		} else if (isEdgeScrollingOn) {
			// A mouse within cornerScrollingDetectionWidth pixels of a screen side scrolls toward
			// that side at scrollSpeed units per second. In a corner it moves on both axes.
			if (Input.mousePosition.x < cornerScrollingDetectionWidth) {
				accumulatedTranslation += Vector3.right * -scrollSpeed	* Time.deltaTime;
			} 
			if (Input.mousePosition.x >= Screen.width - cornerScrollingDetectionWidth) {
				accumulatedTranslation += Vector3.right * scrollSpeed	* Time.deltaTime;
			}
			if (Input.mousePosition.y < cornerScrollingDetectionWidth) {
				accumulatedTranslation += Vector3.forward * -scrollSpeed * Time.deltaTime;
			}
			if (Input.mousePosition.y > Screen.height - cornerScrollingDetectionWidth) {
				accumulatedTranslation += Vector3.forward * scrollSpeed * Time.deltaTime;
			}
		}
		
		Vector3 possibleNewPosition = camera.transform.position + accumulatedTranslation;
		// Tests the proposed position. An axis that would cross a bound is zeroed for the frame
		// instead of clamped, so the camera can stop short of the edge.
		if (possibleNewPosition.x > xAxisUpperBound || possibleNewPosition.x < xAxisLowerBound) {
			accumulatedTranslation.x = 0;
		}
		if (possibleNewPosition.z > zAxisUpperBound || possibleNewPosition.z < zAxisLowerBound) {
			accumulatedTranslation.z = 0;
		}
		
		// Translate the position
		camera.transform.position += accumulatedTranslation;
	}
	
	public void EnableDragScroll () {
		isDragScrollActive = true;
	}
	
	public void DisableDragScroll () {
		isDragScrollActive = false;
	}
	
	/// <summary>
	/// True grows the size (zoom out) and false shrinks it, by zoomSpeed times this frame's
	/// deltaTime, using the same strict range check as the wheel.
	/// </summary>
	public void ZoomCamera (bool zeroInOneOut) {
		if (zeroInOneOut) {
			float distance = camera.orthographicSize + zoomSpeed * Time.deltaTime;
			if (distance > minZoom && distance < maxZoom) {
				camera.orthographicSize = distance;
			}
		} else {
			float distance = camera.orthographicSize - zoomSpeed * Time.deltaTime;
			if (distance > minZoom && distance < maxZoom) {
				camera.orthographicSize = distance;
			}
		}
	}
}
