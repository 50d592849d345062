/*
 * Loads the named scene a set number of seconds after the object wakes.
 */
using UnityEngine;

public class GoToSceneTimer : MonoBehaviour 
{
	public string levelName;
	public float delay = 5.0f;

	void Awake()
	{
		Invoke ("InvokeFunction", delay);
	}

	void InvokeFunction()
	{
		Application.LoadLevel(levelName);
	}
}
