using UnityEngine;

/// <summary>
/// This class controls the agent's state when the agent is watering a plant
/// </summary>
public class WaterPlantState : State
{
	private APlant plant; // The plant that will be watered
	private bool hasWateredPlant; // Whether the plant has been watered or not
	private float offsetDistance; // The offset distance from the plant that the agent will water from
	private AudioSource waterPlantSoundSource; // The audio source the watering sound comes from

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	/// <param name="plant">The plant that will be watered</param>
	public WaterPlantState(Agent parentAgent, APlant plant) : base (parentAgent)
	{
		this.plant = plant;
		// Throws on a null plant, so the null check in OnActivate can only catch a plant destroyed
		// later.
		offsetDistance = plant.radius;
	}

	/// <summary>
	/// Called when the WaterPlantState is activated
	/// </summary>
	override public void OnActivate() 
	{
		ParentAgent.StopAnimation(); // Stop any animations the agent is currently performing

		// If the agent has watered the plant then return
		if (hasWateredPlant) {
			return;
		}
		
		ParentAgent.PlayAnimation("WATER_PLANT"); // Else play the water plant animation

		// If the plant trying to be watered does not exist then pop the state
		if (plant == null) {
			ParentAgent.AgentStateStack.PopState ();
		} 
		// Else if the agent is longer near the plant, then stop and walk towards it
		else if (Vector3.Distance (ParentAgent.transform.position, plant.transform.position) > offsetDistance) {
			ParentAgent.MoveTowards (plant.transform.position, offsetDistance);
		}
	}

	/// <summary>
	/// Called every frame when the WaterPlantState is active
	/// </summary>
	override public void OnUpdate() 
	{
		// If the plant trying to be watered does not exist or if the agent is too far away from the plant then pop the state
		if (plant == null || Vector3.Distance (ParentAgent.transform.position, plant.transform.position) > offsetDistance + 0.01f) {
			ParentAgent.AgentStateStack.PopState ();
		} 
		// Else if the agent has more than 0 water after removing the water from himself and the plant, then do nothing
		// Else if the agent has 0/empty water remaining after watering the plant, then pop the state and restart the path with the new found state
		else if (((WaterAgent) ParentAgent).waterLevel.current - ((WaterAgent) ParentAgent).waterLevel.AmountUsedForPlant <= 0) {
			ParentAgent.AgentStateStack.PopState();
			((WaterAgent)ParentAgent).RefillFromNearestSource();
		}
		else {
			// Else if the agent has not watered and the plant is valid then water the plant with water
			if (!hasWateredPlant) {
				// Check the grid still says to water this plant
				if(((WaterAgent) ParentAgent).GetActionFromGridBasedOnPlant(plant) != WaterAgent.Actions.WATER_PLANT) {
					// Proceeds only when the grid says WATER_PLANT for this plant; any other result
					// ends the state without watering.
					ParentAgent.AgentStateStack.PopState();
					return;
				}

				// If the watering sound source does not exist then set it
				if(waterPlantSoundSource == null) {
					waterPlantSoundSource = Managers.Audio.Play(((WaterAgent)ParentAgent).WateringPlantSound,
					                                            ParentAgent.transform.position,
					                                            1.0f,
					                                            1.0f,
					                                            false);
				}

				// Increase the plant's water level by the amount the agent is using and remove it from the agent
				int amountUsed = ((WaterAgent) ParentAgent).waterLevel.AmountUsedForPlant;
				// The plant's gain is capped at its maximum, but the agent still loses the full
				// amount.
				plant.IncreaseEnergy (amountUsed);
				((WaterAgent)ParentAgent).DecreaseWaterLevel (amountUsed);

				hasWateredPlant = true; // The agent has watered the plant
			}
			
			// If the agent has watered, then pop the state to stop the agent
			if (hasWateredPlant && waterPlantSoundSource == null && !ParentAgent.IsAnimating()) {
				ParentAgent.AgentStateStack.PopState ();
			}
		}
	}

	/// <summary>
	/// Called when the WaterPlantState is deactivated
	/// </summary>
	override public void OnDeactivate () { }
}
