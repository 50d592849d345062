/*
 * Scrolls the credits up by 100 units over timeToComplete seconds while fading them in over 5 s,
 * then snaps them back and repeats.
 */
using UnityEngine;

public class StartCreditsRoll : MonoBehaviour {

	public float timeToComplete = 60f;
	
	Vector3 originalPosition;
	
	// Use this for initialization
	void Start () {
		originalPosition = transform.position;
		Repeat();
	}
	
	void Repeat () {
		transform.position = originalPosition;
		iTween.FadeFrom (gameObject, 0f, 5f);
		iTween.MoveBy(gameObject, iTween.Hash("y", 100f, "time", timeToComplete, "easetype", iTween.EaseType.linear));
		// Uses the same length as the move, so each restart begins as the move ends.
		Invoke("Repeat", timeToComplete);
	}
}
