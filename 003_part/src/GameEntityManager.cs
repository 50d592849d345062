/*
 * Tracks how many water, planter and light agents exist, caps new spawns at per-type maximums and
 * refuses to remove the last agent of a type. Awake first clears training grids left from earlier
 * runs, then seeds the counters from the agents already in the scene. After that the counters
 * change only through InstantiateAgent and RemoveAgent, so agents created or destroyed any other
 * way are not counted. It also finds agents under a ray, maps agents to AgentType and sends pause
 * and resume to every AGameEntity.
 */
using UnityEngine;

public class GameEntityManager : MonoBehaviour {
	public enum AgentType {
		WATER_AGENT,
		PLANTER_AGENT,
		LIGHT_AGENT,
		NULL
	}

	public GameObject waterAgentPrefab;
	public GameObject planterAgentPrefab;
	public GameObject lightAgentPrefab;

	public int numOfWaterAgents;
	public int numOfPlanterAgents;
	public int numOfLightAgents;

	public int maxNumberOfWaterAgents;
	public int maxNumberOfPlanterAgents;
	public int maxNumberOfLightAgents;
	
	public void Awake() {
		CleanAllAgentsTrainingGrid();
		
		if(!waterAgentPrefab)
			Debug.LogError("Attach me with waterAgentPrefab");
		if(!planterAgentPrefab)
			Debug.LogError("Attach me with planterAgentPrefab");
		if(!lightAgentPrefab)
			Debug.LogError("Attach me with lightAgentPrefab");
		
		numOfWaterAgents = Generic.GetAllObjectsByType<WaterAgent>().Length;
		numOfPlanterAgents = Generic.GetAllObjectsByType<PlanterAgent>().Length;
		numOfLightAgents = Generic.GetAllObjectsByType<LightAgent>().Length;
	}
	
	public Agent GetAgentAtRay(Ray ray) {
		RaycastHit[] allHits = Physics.RaycastAll(ray, 100f);
		for(int i = 0; i < allHits.Length; i++) {
			// The agent is read from the hit's root object, so a hit on a child collider still
			// finds it; RaycastAll hits are not sorted by distance, so this returns the first
			// agent in the array, not necessarily the nearest.
			Agent currAgent = allHits[i].transform.root.gameObject.GetComponent<Agent>();
			if(currAgent) {
				return currAgent;
			}
		}
		
		return null;
	}
	
	public Agent GetAnyAgentOfType(AgentType agentType) {
		switch(agentType) {
		case AgentType.WATER_AGENT:
			return FindObjectOfType(typeof(WaterAgent)) as Agent;
		case AgentType.PLANTER_AGENT:
			return FindObjectOfType(typeof(PlanterAgent)) as Agent;
		case AgentType.LIGHT_AGENT:
			return FindObjectOfType(typeof(LightAgent)) as Agent;
		default:
			return null;
		}
	}
	
	public AgentType GetAgentType(Agent agent) {
		if(agent is WaterAgent)
			return AgentType.WATER_AGENT;
		if(agent is PlanterAgent)
			return AgentType.PLANTER_AGENT;
		if(agent is LightAgent)
			return AgentType.LIGHT_AGENT;
		
		// Anything that is none of the three subclasses, null included, maps to NULL.
		return AgentType.NULL;
	}
	
	public int GetNumOfAgentOfType(AgentType agentType) {
		switch(agentType) {
		case AgentType.WATER_AGENT:
			return numOfWaterAgents;
		case AgentType.PLANTER_AGENT:
			return numOfPlanterAgents;
		case AgentType.LIGHT_AGENT:
			return numOfLightAgents;
		default:
			return 0;
		}
	}
	
	// only needed in testing environment, so as to clean up previously 
	// modified agent training grid
	public void CleanAllAgentsTrainingGrid() {
		// There are 4 names including NULL; casting i back relies on the values 0 to 3 in
		// declaration order, and NULL yields no agent, so it is skipped. Only one agent per type
		// is looked up, so only that agent's grid is cleared.
		int totalNumOfAgentType = System.Enum.GetNames(typeof(AgentType)).Length;
		for(int i = 0; i < totalNumOfAgentType; i++) {
			Agent anyAgent = GetAnyAgentOfType((AgentType)i);
			if(anyAgent && anyAgent.GetTrainingGrid() != null)
				anyAgent.GetTrainingGrid().Clear();
		}
	}
	
	public void PauseAllGameEntity() {
		object[] pauseables = 
			FindObjectsOfType(typeof(AGameEntity)) as AGameEntity[];
		foreach(AGameEntity a in pauseables)
			a.OnPause();
	}
	
	public void ResumeAllGameEntity() {
		object[] resumables = FindObjectsOfType(typeof(AGameEntity)) as AGameEntity[];
		foreach(AGameEntity a in resumables)
			a.OnPlay();
	}
	
	public void RemoveAgent(Agent agent) {
		AgentType agentType = GetAgentType(agent);
		// A count of 1 or less returns before Destroy, so the last agent of a type survives; e.g.
		// with 2 water agents the count drops to 1 and the agent is destroyed, and a second call
		// does nothing. An agent of none of the three types matches no case and is destroyed with
		// no count change.
		switch(agentType) {
		case AgentType.WATER_AGENT:
			if(numOfWaterAgents > 1)
				numOfWaterAgents--;
			else
				return;
			break;
		case AgentType.PLANTER_AGENT:
			if(numOfPlanterAgents > 1)
				numOfPlanterAgents--;
			else
				return;
			break;
		case AgentType.LIGHT_AGENT:
			if(numOfLightAgents > 1)
				numOfLightAgents--;
			else
				return;
			break;
		}
		Destroy(agent.gameObject);
	}
	
	/// <summary>
	/// A request at or above the type's maximum, or for NULL, is ignored without notice; e.g. with
	/// a maximum of 3 and a count of 3 nothing spawns.
	/// </summary>
	public void InstantiateAgent(AgentType agentType, Vector3 position) {
		// Instantiate an agent based on agent type
		if(agentType == AgentType.WATER_AGENT
			&& numOfWaterAgents < maxNumberOfWaterAgents) {
			Instantiate(waterAgentPrefab, position, Quaternion.identity);
			numOfWaterAgents++;
		}
		else if(agentType == AgentType.PLANTER_AGENT
			&& numOfPlanterAgents < maxNumberOfPlanterAgents) {
			Instantiate(planterAgentPrefab, position, Quaternion.identity);
			numOfPlanterAgents++;
		}
		else if(agentType == AgentType.LIGHT_AGENT
			&& numOfLightAgents < maxNumberOfLightAgents) {
			Instantiate(lightAgentPrefab, position, Quaternion.identity);
			numOfLightAgents++;
		}
	}
}
