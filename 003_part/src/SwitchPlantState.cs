using UnityEngine;

/// <summary>
/// This class controls the agent's state when he is at a plant and wants to move away from it
/// </summary>
public class SwitchPlantState : State
{
	private APlant currentPlant; // The plant that the agent is near
	private float offsetDistance; // The distance from the plant that the agent has to walk away from

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	public SwitchPlantState(Agent parentAgent) : base(parentAgent)
	{
		// Get the last plant that an agent has visited
		if (ParentAgent is LightAgent) {
			// The plant is captured at construction; later changes to the agent's field do not
			// affect it.
			currentPlant = ((LightAgent)ParentAgent).lastLitPlant;
		} else if(ParentAgent is WaterAgent) {
			currentPlant = ((WaterAgent)ParentAgent).lastWateredPlant;
		}

		if (currentPlant != null) {
			// Set the offset distance from the last visited plant stored
			offsetDistance = currentPlant.radius;
		}
	}

	/// <summary>
	/// Called when the SwitchPlantState is activated
	/// </summary>
	override public void OnActivate()
	{
		// Move away from the plant
		if (currentPlant != null && Vector3.Distance (ParentAgent.transform.position, currentPlant.transform.position) > offsetDistance) {
			// MoveTowards is given the plant position with an offset, so the agent stops when it
			// is the plant's radius away.
			ParentAgent.MoveTowards (currentPlant.transform.position, offsetDistance);
		}
	}

	/// <summary>
	/// Called every frame when the SwitchPlantState is active
	/// </summary>
	override public void OnUpdate() 
	{
		// Check if the have moved away from the plant
		if (currentPlant == null || Vector3.Distance (ParentAgent.transform.position, currentPlant.transform.position) > offsetDistance + 0.01f) {
			// Done once the agent is clearly outside the radius; the 0.01 margin avoids ending the
			// state exactly at the boundary.
			ParentAgent.AgentStateStack.PopState ();
		} 
		// If the agent has not moved away from the plant then move away from the plant until he has done so
		else if (Vector3.Distance (ParentAgent.transform.position, currentPlant.transform.position) < offsetDistance) {
			if(ParentAgent is LightAgent) {
				// Assumes the tracked plant is a LightPlant even for a water agent; any other
				// plant type throws here.
				if(ParentAgent.IsSelected)
					((LightPlant)((LightAgent)ParentAgent).lastLitPlant).UnhighlightPlant();
				((LightAgent)ParentAgent).lastLitPlant = null;
			} 
			else if(ParentAgent is WaterAgent) {
				if(ParentAgent.IsSelected)
					((LightPlant)((WaterAgent)ParentAgent).lastWateredPlant).UnhighlightPlant();
				((WaterAgent)ParentAgent).lastWateredPlant = null;
			}

			// Here the tracked plant is cleared so the agent will not resume this plant; in the
			// branch above it is left set.
			ParentAgent.AgentStateStack.PopState ();
		}
	}

	/// <summary>
	/// Called when the SwitchPlantState is deactivated
	/// </summary>
	override public void OnDeactivate () { }
}
