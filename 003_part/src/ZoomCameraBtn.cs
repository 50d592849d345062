/*
 * On click, zooms the main camera's OrthographicCamera one step in or out, caching the camera
 * lookup.
 */
using UnityEngine;

public class ZoomCameraBtn : MonoBehaviour {
	public enum Zoom {IN, OUT};
	
	public Zoom zoomDirection;
	
	OrthographicCamera orthoCam;
	
	public void OnClick () {
		if (!orthoCam) {
			orthoCam = Camera.main.GetComponent<OrthographicCamera>();
		}
		
		if (zoomDirection == Zoom.IN) {
			// ZoomCamera takes false for zooming in.
			orthoCam.ZoomCamera(false);
		} else if (zoomDirection == Zoom.OUT) {
			orthoCam.ZoomCamera(true);
		}
	}
}
