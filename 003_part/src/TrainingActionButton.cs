/*
 * On click, spawns an action point icon at this button and passes in this button, which gives the
 * icon its agent and action type.
 */
using UnityEngine;

public class TrainingActionButton : MonoBehaviour 
{
	public int actionType;
	public GameEntityManager.AgentType agentType;
	public ActionPoint actionPointIconPrefab;
	
	public void OnClick () 
	{
		if (actionPointIconPrefab) {
			ActionPoint actionPointIcon = Instantiate(actionPointIconPrefab, transform.position,
														Quaternion.identity) as ActionPoint;
			actionPointIcon.Initialise(this);
		} else {
			Debug.LogError("ActionPoint not attached");
		}
	}
}
