/*
 * Click handler that hides the guide book and resumes play through the game manager.
 */
using UnityEngine;

public class CloseGuideBookBtn : MonoBehaviour {
	
	public Transform guideBookReference;

	public void OnClick()
	{
		guideBookReference.gameObject.SetActiveRecursively(false);
		Managers.Game.OnActivatePlayGame();
	}
}
