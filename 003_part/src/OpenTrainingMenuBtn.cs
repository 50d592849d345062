/*
 * Button that hides its parent when no agent of its type exists at start, and deselects the
 * current agent on click.
 */
using UnityEngine;

public class OpenTrainingMenuBtn : MonoBehaviour 
{
	public GameEntityManager.AgentType buttonIsMeantForWhichAgentType;

	protected void Start()
	{
		if(!Managers.GameEntity.GetAnyAgentOfType(buttonIsMeantForWhichAgentType))
			transform.parent.gameObject.active = false;
	}

	public void OnClick()
	{
		Managers.Interface.HandleAgentDeselected();
	}
}
