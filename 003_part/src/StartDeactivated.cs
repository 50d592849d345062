/*
 * Hides its object at Awake, either by deactivating it and its children or by fading it to zero
 * alpha instantly.
 */
using UnityEngine;

public class StartDeactivated : MonoBehaviour {


	public enum MODE
	{
		DEACTIVATE,
		SET_INVISIBLE
	};

	public MODE mode;

	// Use this for initialization
	void Awake () {

		if(mode == MODE.DEACTIVATE)
		{

			// Only acts within half a second of level load.
			if(Time.timeSinceLevelLoad < 0.5f)
			{
				gameObject.SetActiveRecursively(false);
			}

		}
		else if(mode == MODE.SET_INVISIBLE)
		{
			iTween.FadeTo(gameObject, 0.0f,0.0f);
		}
	}
}
