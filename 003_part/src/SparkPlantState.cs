using UnityEngine;

/// <summary>
/// This class controls the light agent's state when it travels to a plant to spark the plant
/// </summary>
public class SparkPlantState : State
{
	/// <summary>
	/// Read as non-null in OnActivate and OnUpdate; once it becomes null, the next update pops this
	/// state.
	/// </summary>
	private APlant plant; // The plant that the agent will spark
	private bool hasSparked; // Whether the agent has sparked the plant or not
	private AudioSource agentSparkSoundSource; // The audio source that the spark sound plays from
	/// <summary>
	/// The agent stops this far from the plant, and the update treats a distance of up to 0.01
	/// beyond it as still close enough.
	/// </summary>
	private float offsetDistance = 3; // The offset distance that the agent will plant from the target

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	/// <param name="plant">The plant that the agent will spark</param>
	public SparkPlantState (Agent parentAgent, APlant plant) : base (parentAgent)
	{
		this.plant = plant; 
	}

	/// <summary>
	/// Called when the SparkPlantState is activated
	/// </summary>
	override public void OnActivate ()
	{
		ParentAgent.StopAnimation (); // Stop any animations the agent is currently performing
		((LightAgent)ParentAgent).lastLitPlant = null;
		ParentAgent.PlayAnimation ("SPARK_PLANT"); // Play the spark plant animation

		// If the plant trying to be sparked does not exist then pop itself
		if (plant == null) {
			// Pops at once, which reactivates the state underneath it from inside this OnActivate.
			ParentAgent.AgentStateStack.PopState ();
		} 
		// Else move towards the plant to spark
		else if (Vector3.Distance (ParentAgent.transform.position, plant.transform.position) > offsetDistance) {
			ParentAgent.MoveTowards (plant.transform.position, offsetDistance);
		}
	}

	/// <summary>
	/// Called every frame when the SparkPlantState is active
	/// </summary>
	override public void OnUpdate ()
	{
		// If the plant trying to be sparked does not exist or if the agent is too far away from the plant then pop itself
		if ((plant == null) || ((Vector3.Distance (ParentAgent.transform.position, plant.transform.position) >= offsetDistance + 0.01f))) {
			// The 0.01 slack absorbs a small overshoot after MoveTowards stops at the offset; a
			// larger gap means the agent was moved away, so the state gives up.
			ParentAgent.AgentStateStack.PopState ();
		} else {
			// Else if the agent has not sparked and the plant is near then spark
			if (!hasSparked && plant != null && Vector3.Distance(ParentAgent.transform.position, plant.transform.position) < offsetDistance) {
				// If the agent spark sound source does not exist then set it
				if(agentSparkSoundSource == null) {
					// The sound source is played without looping, and the finish check below waits
					// until this field reads null again before applying the spark.
					agentSparkSoundSource = Managers.Audio.Play(((LightAgent)ParentAgent).agentSparkSound, ParentAgent.transform.position, 1.0f, 1.0f, false);
				}
				
				// Set even when the sound is already running, so the spark is only ever queued
				// once per activation.
				hasSparked = true; // The agent has sparked the plant
			}
			
			// If the agent has sparked then spark the plant and pop the state
			if(hasSparked && agentSparkSoundSource == null && !ParentAgent.IsAnimating()) {
				((LightPlant)plant).Spark(1);
				// The spark goes to the plant exactly once, after both the sound and the animation
				// have ended.
				ParentAgent.AgentStateStack.PopState();
			}
		}
	}

	/// <summary>
	/// Called when the SparkPlantState is deactivated
	/// </summary>
	override public void OnDeactivate() { }
}
