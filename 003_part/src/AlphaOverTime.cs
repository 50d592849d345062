/*
 * Loops a fade of this object's alpha down to 0.3 and back to full, restarting itself after twice
 * the duration plus hangtime.
 */
using UnityEngine;

public class AlphaOverTime : MonoBehaviour {

	public float duration;
	public float hangtime;

	// Use this for initialization
	void Start () {
		InvokeFunction();
	}
	
	void InvokeFunction () {


		iTween.FadeTo( gameObject, iTween.Hash("alpha", 0.3f , "time", duration / 2f, "easetype", iTween.EaseType.easeInCubic) );
		// Delayed by the first half-fade; with duration 2 it runs from 1s to 3s, before the
		// restart at 4s plus hangtime.
		iTween.FadeTo( gameObject, iTween.Hash("delay", duration / 2f, "alpha", 1.0f , "time", duration, "easetype", iTween.EaseType.easeInCubic) );
		


		Invoke("InvokeFunction", duration * 2f + hangtime);
	}
}
