/*
 * On click, resumes play through the game manager, then dismisses the scene's UIPanelManager.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {
	
	public void OnClick () {
		Managers.Game.OnActivatePlayGame();
		UIPanelManager myPanelManager = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
		myPanelManager.Dismiss();
	}
}
