using UnityEngine;

public class CloseObjectivesHUDBtn : MonoBehaviour 
{
	public Transform targetToClose;

	public void OnClick()
	{
		// Make the objectives target inactive
		if(targetToClose)	targetToClose.gameObject.SetActiveRecursively(false);

		// Bring in water agent menu
		UIPanelManager pm = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
		pm.BringIn("Water Agent Training Panel");
	}
}
