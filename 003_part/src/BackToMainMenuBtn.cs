/*
 * Click handler that loads the scene named MainMenu.
 */
using UnityEngine;

public class BackToMainMenuBtn : MonoBehaviour 
{
	public void OnClick()
	{
		Application.LoadLevel("MainMenu");
	}
}
