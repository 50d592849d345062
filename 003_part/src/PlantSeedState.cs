using UnityEngine;

/// <summary>
/// This class controls the planter agent's state when it plants a tree
/// </summary>
public class PlantSeedState : State
{
	/// <summary>
	/// Set at the end of OnActivate; the plant itself only appears later, in OnUpdate.
	/// </summary>
	private bool hasPlanted; // Whether the plant has been planted
	private AudioSource plantSeedSoundSource; // The audio source the planting sound comes from
	private Vector3 plantPosition; // The position where the plant will be instantiated
	/// <summary>
	/// Half of DigState's distance, so a seed lands 2 units ahead in the facing direction.
	/// </summary>
	private float offsetDistance = 2; // The offset distance from the plants parent agent to plant

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	public PlantSeedState(Agent parentAgent) : base (parentAgent) { }

	/// <summary>
	/// Called when the PlantSeedState is activated
	/// </summary>
	override public void OnActivate () 
	{
		ParentAgent.StopAnimation(); // Stop any animations the agent is currently performing
		ParentAgent.PlayAnimation("PLANT_SEED"); // Play the plant seed animation

		// If the plant seed sound source does not exist then set it
		if(plantSeedSoundSource == null) {
			plantSeedSoundSource = Managers.Audio.Play(((PlanterAgent)ParentAgent).PlantingSound,
			                                           ParentAgent.transform.position,
			                                           1.0f,
			                                           1.0f,
			                                           false);
		}

		// Check for any objects the tree will get planted on
		plantPosition = new Vector3 (ParentAgent.transform.position.x + ParentAgent.transform.localScale.x * offsetDistance,
		                            ParentAgent.transform.position.y,
		                            ParentAgent.transform.position.z);

		RaycastHit[] hitList = Physics.RaycastAll(ParentAgent.transform.position,
		                                       plantPosition - ParentAgent.transform.position,
		                                       Vector3.Distance(ParentAgent.transform.position, plantPosition));
		// If there is an objects blocking then flip the agen the other way
		if ( hitList != null) {
			foreach( RaycastHit hit in hitList) {
				if( hit.transform.gameObject.tag == "obstacle" ) {
					// Flips the facing to the other side and resets y and z scale to 1; the seed
					// position is then recomputed on that side without checking it again.
					ParentAgent.transform.localScale = new Vector3( -1f * ParentAgent.transform.localScale.x, 1f, 1f );
					plantPosition = new Vector3( ParentAgent.transform.position.x + ParentAgent.transform.localScale.x * offsetDistance,
					                            ParentAgent.transform.position.y,
					                            ParentAgent.transform.position.z );
					break;
				}
			}
		}

		// Counted when the state activates, before the plant prefab exists.
		PlanterAgent.NumberSeedsPlanted++; // Add to the count of number of seeds planted

		hasPlanted = true; // The agent has planted a seed
	}

	/// <summary>
	/// Called every frame when the PlantSeedState is active
	/// </summary>
	override public void OnUpdate () {
		// If the agent has planted a seed then pop the state and start wandering
		if (hasPlanted && plantSeedSoundSource == null && !ParentAgent.IsAnimating()) {
			// Cooldown timer for the rest period and start wandering
			ParentAgent.AgentStateStack.PopState();

			((PlanterAgent)ParentAgent).CooldownTime = ((PlanterAgent)ParentAgent).wanderingTimeAfterAction;
			// The plant is created after the wander has been pushed and activated, still inside
			// this same update.
			ParentAgent.AgentStateStack.PushState(new WanderState(ParentAgent, ((PlanterAgent)ParentAgent).wanderingTimeAfterAction));

			((PlanterAgent)ParentAgent).InstantiatePlantPrefab(plantPosition); // Instantiate the plant
		}
	}
	
	/// <summary>
	/// Called when the PlantSeedState is deactivated
	/// </summary>
	override public void OnDeactivate () { }

	/// <summary>
	/// Not called within these states; if it were called as well, a second plant would appear at
	/// the same position.
	/// </summary>
	public void PlantTree()
	{
		((PlanterAgent)ParentAgent).InstantiatePlantPrefab(plantPosition); // Instantiate the plant
	}
}
