/*
 * Click handler that restarts the game through the game manager.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {
	
	public void OnClick () {
		Managers.Game.OnActivateRestartGame();
	}
}
