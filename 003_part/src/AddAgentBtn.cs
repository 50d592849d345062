/*
 * Click handler that puts the interface into add-agent mode for one agent type.
 */
using UnityEngine;

public class AddAgentBtn : MonoBehaviour {


	public GameEntityManager.AgentType agentTypeToAdd;

	public void OnClick()
	{
		Managers.Interface.NotifyChangeToAddAgentState(agentTypeToAdd);
	}

}
