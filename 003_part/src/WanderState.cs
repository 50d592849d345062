using UnityEngine;

/// <summary>
/// This class controls the behaviour of how an agent wanders around a scene
/// </summary>
public class WanderState : State
{
	private float wanderingTime; // The length of time between choosing new destinations
	/// <summary>
	/// A value of 0 means the state has never been deactivated, so the first activation adds no
	/// paused time.
	/// </summary>
	private float moveTime; // The time an agent last moved, to account for cooldowns
	private float totalTimeElapsed; // The total length of time the agent has been wandering

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	/// <param name="wanderingTime">The length time between each new direction to head in</param>
	public WanderState( Agent parentAgent, float wanderingTime) : base(parentAgent)
	{
		this.wanderingTime = wanderingTime;
	}

	/// <summary>
	/// Called when the WanderState is activated
	/// </summary>
	override public void OnActivate()
	{
		// Accounts for cooldowns. -Sets the total time to account for the time spent on cooldown
		if (moveTime != 0f) {
			// Time spent buried under other states counts toward the wander limit, e.g. 3 seconds
			// away uses up 3 seconds of wandering.
			totalTimeElapsed += Time.timeSinceLevelLoad - moveTime;
		}
	}

	/// <summary>
	/// Called every frame when the WanderState is active
	/// </summary>
	override public void OnUpdate() 
	{
		totalTimeElapsed += Time.deltaTime;

		// If the agent has been wandering for a certain length of time then stop
		if (totalTimeElapsed >= wanderingTime) {
			ParentAgent.AgentStateStack.PopState();
		} 
		// Else calculate a random move direction and move
		else {
			// Pick a random move distance
			float randomScale = Random.value;
			// A new random step is chosen every frame, so the agent jitters rather than following
			// one path.
			float moveDistance = ParentAgent.MovementSpeed * randomScale;

			// Calculate a random direction vector and multiple it by the move distance
			Vector3 direction = new Vector3 (Random.Range (-1.0f, 1.0f), 0, Random.Range (-1.0f, 1.0f));
			Vector3 targetPosition = ParentAgent.transform.position + direction * moveDistance;

			// Avoid obstacles
			Ray targetRay = new Ray(ParentAgent.transform.position, targetPosition - ParentAgent.transform.position);
			RaycastHit[] SphereHits = Physics.SphereCastAll (targetRay, 
			                                                 0.1f, 
			                                                 Vector3.Distance (ParentAgent.transform.position, targetPosition));
			if (SphereHits != null) {
				foreach (RaycastHit hit in SphereHits) {
					if (hit.transform.gameObject.tag == "obstacle") {
						// A blocked step is simply skipped for this frame, and the next frame
						// tries another direction.
						return;
					}
				}
			}

			ParentAgent.MoveTowards (targetPosition);
		}
	}

	/// <summary>
	/// Called when the WanderState is deactivated
	/// </summary>
	override public void OnDeactivate()
	{
		moveTime = Time.timeSinceLevelLoad; // To account for cooldown
	}
}
