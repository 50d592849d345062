using UnityEngine;

/// <summary>
/// This class controls the agent's state when the agent is refilling from a water puddle
/// </summary>
public class RefillWaterState : State
{
	private WaterPuddle waterPuddle; // The water puddle the agent will refill from
	private bool hasRefilled; // Whether the agent has refilled or not
	private AudioSource refillSoundSource; // The audio source the refill sound comes from
	/// <summary>
	/// Larger than DigState's dig distance of 4, so a freshly dug puddle can be reached from where
	/// the agent stopped.
	/// </summary>
	private float waterPuddleRadius = 4.5f; // The expected radius of the water puddle to refill from

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	public RefillWaterState(Agent parentAgent) : base(parentAgent) { }

	/// <summary>
	/// Called when the RefillWaterState is activated
	/// </summary>
	override public void OnActivate()
	{
		ParentAgent.StopAnimation(); // Stop any animations the agent is currently performing

		// If the agent has already refilled then return
		if (hasRefilled) {
			// When resumed after refilling, the animation is not replayed and no new puddle is
			// searched for.
			return;
		}

		ParentAgent.PlayAnimation ("REFILL_WATER"); // Else perform the refill water animation

		// If the agent's tracked last watered plant exists, then unhighlight it and set to null
		if( ((WaterAgent) ParentAgent).lastWateredPlant != null ) {
			((LightPlant)((WaterAgent) ParentAgent).lastWateredPlant).UnhighlightPlant();
		}
		((WaterAgent) ParentAgent).lastWateredPlant = null;

		// Check for the nearest water puddle
		waterPuddle = Generic.GetNearestObjectByType<WaterPuddle> (ParentAgent.transform.position);

		// If the water puddle does not exist then pop the state
		if (waterPuddle == null) {
			// Pops straight away when no puddle exists anywhere.
			ParentAgent.AgentStateStack.PopState ();
		} 
		// Else if the agent has not found water, then move towards the puddle
		else if (Vector3.Distance (ParentAgent.transform.position, waterPuddle.transform.position) > waterPuddleRadius) {
			ParentAgent.MoveTowards (waterPuddle.transform.position, waterPuddleRadius);
		}
	}

	/// <summary>
	/// Called every frame when the RefillWaterState is active
	/// </summary>
	override public void OnUpdate()
	{
		// If the agent's chosen water puddle does not exist or if the agent is far from the water puddle then pop the state
		if (waterPuddle == null || Vector3.Distance (ParentAgent.transform.position, waterPuddle.transform.position) >= waterPuddleRadius+0.01f) {
			// The 0.01 slack matches how MoveTowards stops at the radius.
			ParentAgent.agentStateStack.PopState ();
		} else {
			// Else if the agent has not refilled and the puddle is near then refill it with water
			if (!hasRefilled && waterPuddle != null && Vector3.Distance(ParentAgent.transform.position, waterPuddle.transform.position) < waterPuddleRadius+0.01f) {
				// If the refill sound source does not exist then set it
				if(refillSoundSource == null) {
					refillSoundSource = Managers.Audio.Play(((WaterAgent)ParentAgent).RefillSound, 
					                                        ParentAgent.transform.position,
					                                        1.0f, 
					                                        1.0f, 
					                                        false);
				}

				// Increase the water level to the maximum
				((WaterAgent)ParentAgent).IncreaseWaterLevel (((WaterAgent)ParentAgent).waterLevel.maximum - ((WaterAgent)ParentAgent).waterLevel.current);
				hasRefilled = true; // The agent has refilled
			}
			
			// If the agent has refilled then pop the state to stop the agent
			if (hasRefilled && refillSoundSource == null && !ParentAgent.IsAnimating()) {
				ParentAgent.AgentStateStack.PopState ();
			}
		}
	}

	/// <summary>
	/// Called when the RefillWaterState is deactivated
	/// </summary>
	override public void OnDeactivate () { }
}
