using UnityEngine;

public class AchievementBox : MonoBehaviour 
{
	public UIPanelManager guideBookPanelManagerReference;
	public UIPanelBase panelToBringIn;

	void OnMouseDown()
	{
		// make the guidebook active first
		guideBookPanelManagerReference.gameObject.SetActiveRecursively(true);

		// BringInImmediate is deferred by 0.01 s so it runs after the guidebook is activated, not
		// in the same call.
		Invoke ("InvokeFunction", 0.01f);
	}

	void InvokeFunction()
	{
		// Ask the book to go to achievements tab
		guideBookPanelManagerReference.BringInImmediate(panelToBringIn);
	}
}
