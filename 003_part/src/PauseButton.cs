/*
 * Click handler that pauses the game through the game manager.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	public void OnClick () {
		Managers.Game.OnActivatePauseGame();
	}
}
