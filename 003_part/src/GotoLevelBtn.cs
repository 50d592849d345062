/*
 * Click handler that loads a named scene, fading to black first when the main camera has a
 * CameraFade.
 */
using UnityEngine;

public class GotoLevelBtn : MonoBehaviour {

	public string levelName;

	public void OnClick()
	{
		CameraFade temp = Camera.main.GetComponent<CameraFade>();
		
		if(temp)
		{
			temp.StartFade(Color.black, 1);
			// The load waits one second, the same length as the fade.
			Invoke ("InvokeFunction", 1);
		}
		else
		{
			Application.LoadLevel(levelName);
		}
	}
	
	void InvokeFunction()
	{
		Application.LoadLevel(levelName);
	}
}
