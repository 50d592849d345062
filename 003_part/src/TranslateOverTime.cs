/*
 * Moves the object by moveBy and back in a loop, pausing one second at the far end.
 */
using UnityEngine;

public class TranslateOverTime : MonoBehaviour {

	public Vector3 moveBy;
	public float duration;

	// Use this for initialization
	void Start () {
		InvokeFunction();
	}
	
	void InvokeFunction () {
		
		
		iTween.MoveBy( gameObject, iTween.Hash("x", moveBy.x, "y", moveBy.y, "z", moveBy.z, "time", duration,"easetype", iTween.EaseType.linear) );
		// Return starts at duration+1 and ends at 2*duration+1, when the next cycle is invoked;
		// duration 2 gives 3s to 5s.
		iTween.MoveBy( gameObject, iTween.Hash("delay", duration + 1f, "x", -moveBy.x, "y", -moveBy.y, "z", -moveBy.z, "time", duration,"easetype", iTween.EaseType.linear) );
		
		Invoke("InvokeFunction", duration * 2f + 1.0f);
	}
}
