/*
 * Click handler that starts play through the game manager.
 */
using UnityEngine;

public class CloseTrainingMenuBtn : MonoBehaviour 
{
	public void OnClick () 
	{
		Managers.Game.OnActivatePlayGame();
	}
}
