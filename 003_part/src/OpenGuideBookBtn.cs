/*
 * Click handler that shows the guide book and pauses the game through the game manager.
 */
using UnityEngine;

public class OpenGuideBookBtn : MonoBehaviour {
	
	public Transform guideBookReference;

	public void OnClick()
	{
		guideBookReference.gameObject.SetActiveRecursively(true);
		Managers.Game.OnActivatePauseGame();
	}
}
