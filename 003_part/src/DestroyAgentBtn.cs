/*
 * Click handler that deletes the selected agent, then resets its button to state 0 and hides it.
 */
using UnityEngine;

public class DestroyAgentBtn : MonoBehaviour {

	public UIButton destroyButton;

	public void OnClick()
	{
		// delete stuffs
		Managers.Interface.DeleteCurrentlySelectedAgent();
		destroyButton.SetState(0);
		destroyButton.gameObject.SetActiveRecursively(false);
	}

}
