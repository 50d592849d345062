/*
 * Fades its own object to transparent once, starting after delay seconds, over duration seconds,
 * using easeType.
 */
using UnityEngine;

public class SplashScreenFading : MonoBehaviour {
	public iTween.EaseType easeType;
	public float delay = 2.5f;
	public float duration = 1f;

	void Awake () {
		iTween.FadeTo (gameObject, iTween.Hash(
			"delay", delay,
			"time", duration,
			"alpha", 0f,
			"easetype", easeType)
		);	
	}
}
