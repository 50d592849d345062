/*
 * Shows one agent type's current and maximum population as count/max text, reading both figures
 * from the game entity manager each frame. The text is rewritten only when either figure differs
 * from the cached count or that type's cached maximum.
 */
using UnityEngine;

public class PopulationCount : MonoBehaviour 
{
	public GameEntityManager.AgentType agentTypeToCount;
	
	// Max numbers
	int maxWater;
	int maxPlanter;
	int maxLight;
	
	// Components
	SpriteText text;
	
	// Counter to determine when to update; it starts at -1 so the first Update writes the text
	int numOfAgents = -1;
	
	void Awake () 
	{
		text = GetComponent<SpriteText>();
		if (!text) {
			Debug.LogError("SpriteText not attached");
		}
	}
	
	void Start () 
	{
		// The maximums are cached here, so a maximum already set by Start does not force a rewrite
		// by itself.
		maxWater = Managers.GameEntity.maxNumberOfWaterAgents;
		maxPlanter = Managers.GameEntity.maxNumberOfPlanterAgents;
		maxLight = Managers.GameEntity.maxNumberOfLightAgents;
	}
	
	void Update () 
	{
		// Only the branch for agentTypeToCount runs. Any other enum value leaves the text
		// unchanged.
		if (agentTypeToCount == GameEntityManager.AgentType.WATER_AGENT) {
			if (numOfAgents != Managers.GameEntity.numOfWaterAgents || maxWater != Managers.GameEntity.maxNumberOfWaterAgents) {
				// For example, 3 of 10 water agents writes 3/10.
				text.Text = string.Empty + Managers.GameEntity.numOfWaterAgents + "/" + Managers.GameEntity.maxNumberOfWaterAgents;
				numOfAgents = Managers.GameEntity.numOfWaterAgents;
				maxWater = Managers.GameEntity.maxNumberOfWaterAgents;
			}
		} else if (agentTypeToCount == GameEntityManager.AgentType.PLANTER_AGENT) {
			if (numOfAgents != Managers.GameEntity.numOfPlanterAgents || maxPlanter != Managers.GameEntity.maxNumberOfPlanterAgents) {
				text.Text = string.Empty + Managers.GameEntity.numOfPlanterAgents + "/" + Managers.GameEntity.maxNumberOfPlanterAgents;
				numOfAgents = Managers.GameEntity.numOfPlanterAgents;
				maxPlanter = Managers.GameEntity.maxNumberOfPlanterAgents;
			}
		} else if (agentTypeToCount == GameEntityManager.AgentType.LIGHT_AGENT) {
			if (numOfAgents != Managers.GameEntity.numOfLightAgents || maxLight != Managers.GameEntity.maxNumberOfLightAgents) {
				text.Text = string.Empty + Managers.GameEntity.numOfLightAgents + "/" + Managers.GameEntity.maxNumberOfLightAgents;
				numOfAgents = Managers.GameEntity.numOfLightAgents;
				maxLight = Managers.GameEntity.maxNumberOfLightAgents;
			}
		}
	}
}
