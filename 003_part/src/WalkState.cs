using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class controls the behaviour of how an agent wanders around a scene
/// </summary>
public class WalkState : State
{
	/// <summary>
	/// Consumed from the front, and AvoidObstacle may insert a detour point at index 0.
	/// </summary>
	private List<Vector3> targetPositions; // The list of positions targets to visit
	private float offset; // The offset that should be from the destination
	private Vector3 startPosition; // The position, at activation, from where the agent is walking
	private float distanceToTravel; // Distance the agent should travel between the start position and target position
	private AudioSource movementSoundSource; // The audio source that the movement sound comes from
	/// <summary>
	/// Reset at each activation, so every leg gets its own time budget.
	/// </summary>
	private float timeInMoveState = 0f; // The length of time the agent has been in the move state

	/// <summary>
	/// The constructor for having multiple positions to move to
	/// </summary>
	/// <param name="parentAgent">The agent using this state</param>
	/// <param name="targetPositions">The positions to move to in order</param>
	/// <param name="offset">The offset the agent should be from the position</param>
	public WalkState(Agent parentAgent, List<Vector3> targetPositions, float offset) : base (parentAgent)
	{
		this.targetPositions = targetPositions;
		this.offset = offset;

		movementSoundSource = null;
	}

	/// <summary>
	/// The constructor for having one position to move towards
	/// </summary>
	/// <param name="parentAgent">The parent agent</param>
	/// <param name="targetPosition">The single target position to move to</param>
	/// <param name="offset">The offset the agent should be from the position</param>
	public WalkState(Agent parentAgent, Vector3 targetPosition, float offset) : base(parentAgent)
	{
		targetPositions = new List<Vector3>();
		targetPositions.Add(targetPosition);
		this.offset = offset;

		movementSoundSource = null;
	}

	/// <summary>
	/// Called when the WanderState is activated
	/// </summary>
	override public void OnActivate() 
	{
		if (this.targetPositions != null && this.targetPositions.Count > 0) {
			// Store the agent's start position
			startPosition = ParentAgent.transform.position;
			timeInMoveState = 0f;

			// Calculate the a way around an obsticle if in the way
			AvoidObstacle();

			// Calculate the distance the agent should travel
			Vector3 targetPosition = this.targetPositions[0];
			// Only the first leg is measured: for example, a target 10 away with offset 2 gives 8
			// units from startPosition.
			distanceToTravel = Vector3.Distance (startPosition, targetPosition) - offset;
			// Clamped at 0 so a target already within the offset counts as arrived on the first
			// update.
			distanceToTravel = distanceToTravel > 0 ? distanceToTravel : 0;

			// Start the agent moving at a velocity. We will use a rigidbody for simple collision control.
			ParentAgent.rigidbody.velocity = GetVelocityVector (startPosition, targetPosition);
			
			// Set the animation to walking
			ParentAgent.PlayAnimation ("WALK");

			// Flip the agent sprite so the agent is walking in the direction of their velocity
			if (ParentAgent.rigidbody.velocity.x > 0) {
				// The sprite's facing comes from the x sign alone, and y and z scale are forced to
				// 1.
				ParentAgent.transform.localScale = new Vector3 (1f,1f,1f);
			}
			
			if (ParentAgent.rigidbody.velocity.x < 0) {
				ParentAgent.transform.localScale = new Vector3 (-1f,1f,1f);
			}

			// If the movement sound does not exist, then create it
			if (movementSoundSource == null && ParentAgent.MovementSound != null) {
				// Looping and attached to the agent's transform; it is stopped only by the fade in
				// OnDeactivate.
				movementSoundSource = Managers.Audio.Play (ParentAgent.MovementSound, 
				                                                  ParentAgent.transform, 
				                                                  1.0f, 
				                                                  1.0f,
				                                                  true);
			}
		}
	}

	/// <summary>
	/// Called every frame when the WalkState is active
	/// </summary>
	override public void OnUpdate() 
	{
		// Check if the agent has been walking for a length of time to account for them perhaps hitting the target offset
		timeInMoveState += Time.deltaTime;
		// A time limit of twice the ideal travel time: 8 units at speed 4 gives 4 seconds before
		// the walk is abandoned.
		if(timeInMoveState > 2.0f * (distanceToTravel / ParentAgent.MovementSpeed)) {
			ParentAgent.agentStateStack.PopState(); // An error has occurred - pop the state
			return;
		}

		// Else track the agent's movement to see if they have met their destination offset
		// Or if they are stuck. In which case the agent will stop the current state
		if (Vector3.Distance(ParentAgent.transform.position, startPosition) >= distanceToTravel) {
			
			// If the list of targets consists of only one more target then pop the state
			if( this.targetPositions == null || this.targetPositions.Count <= 1 ) {
				ParentAgent.AgentStateStack.PopState();
			} 
			// Else remove the current target and activate a new walk state with the new target
			else {
				// Drops the reached point, then OnActivate starts the next leg from the current
				// position without popping the state.
				this.targetPositions.Remove(this.targetPositions[0]); // Remove the target destination
				OnActivate();
				return;
			}
		}
		// If the agent's velocity magnitude is less than half the movement speed, it is stuck, so pop out the state and re-evaluate
		else if( ParentAgent.rigidbody.velocity.magnitude < ParentAgent.MovementSpeed / 2 ) {
			// A hit body slows below half speed, so blocked walks end instead of pushing against a
			// wall.
			ParentAgent.AgentStateStack.PopState();
			return;
		}
	}

	/// <summary>
	/// Called when the WalkState is deactivated
	/// </summary>
	override public void OnDeactivate() 
	{
		ParentAgent.rigidbody.velocity = Vector3.zero; // Stop the agent's movement
		// Called on each deactivation, including one caused by a push on top, while the walk state
		// stays on the stack.
		Managers.Audio.FadeAndDestroyAudioSource(movementSoundSource, 0.3f); // Stop the movement sound
	}

	/// <summary>
	/// Gets the velocity vector based on two points
	/// </summary>
	/// <param name="a">Point A</param>
	/// <param name="b">Point B</param>
	/// <returns></returns>
	private Vector3 GetVelocityVector(Vector3 a, Vector3 b)
	{
		Vector3 velocityVector = (b - a); // Get the difference vector
		// Movement stays on the ground plane; any height difference is ignored.
		velocityVector.y = 0; // Zero out the Y axis
		velocityVector.Normalize(); // Normalise the new velocity vector
		velocityVector *= ParentAgent.MovementSpeed; // Multiple the vector by the agent's speed
		return velocityVector; // Return the new vector
	}

	/// <summary>
	/// Changes the state before it has finished its course
	/// </summary>
	/// <param name="targetPositions">New positions to go to</param>
	/// <param name="offset">The offset to stop between the two points</param>
	public void ModifyState(List<Vector3> targetPositions, float offset ) 
	{
		// Reset the agent's velocity to zero
		ParentAgent.rigidbody.velocity = Vector3.zero;

		// Change the offset and target position
		this.offset = offset;
		// The caller's list is stored rather than copied, and later legs and detours modify it.
		this.targetPositions = targetPositions;

		// Reactivate the state / method
		OnActivate();
	}

	/// <summary>
	/// Changes the state before it has finished its course
	/// </summary>
	/// <param name="targetPosition">The new single target position to move to</param>
	/// <param name="offset">The offset to stop between the two points</param>
	public void ModifyState(Vector3 targetPosition, float offset )
	{
		List<Vector3> targetPositions = new List<Vector3>();
		targetPositions.Add( targetPosition );
		ModifyState (targetPositions, offset);
	}

	/// <summary>
	/// Checks to see if an agent is walking into an obstacle via a raycast. If they are, it finds a way
	/// around the obstacle by making the agent walk around a conceptual circle using the obstacles bounds
	/// </summary>
	private void AvoidObstacle()
	{
		Vector3 a = startPosition;
		// Read before OnActivate gets the first target, so the inserted detour becomes that first
		// target.
		Vector3 b = targetPositions[0];
		
		// Check for an obstacle the agent will walk into with a raycast
		RaycastHit[] hits = Physics.RaycastAll(a, 
		                                       b - a,
		                                       Vector3.Distance(a, b) - offset);

		// Loop all the hits
		foreach (RaycastHit hit in hits) {
			// Check the collider is a water puddle. We might adjust this to avoid various objects later on
			WaterPuddle waterPuddle = hit.transform.root.gameObject.GetComponent<WaterPuddle>();
			// Only water puddles trigger a detour; other hits are ignored.
			if (waterPuddle) {

				// Calculate a route around the water puddle using two lines
				Vector3 wPuddlePos = hit.collider.gameObject.transform.position;
				
				// Find out the slopes of the lines to the tangent from the circle's circumference
				float slope1 = (b.z - a.z) / (b.x - a.x);
				// A path along x gives an infinite perpendicular slope; that case is handled below.
				float slope2 = -1 / slope1;
				
				// Create the perpendicular line through the water puddle's centre
				float yO2 = wPuddlePos.z - (slope2 * wPuddlePos.x);
				
				// The depth of the water puddle's centre on the perpendicular line
				float yI = wPuddlePos.z;
				
				// Find the centre of the circle, we'll use a Vector3, but consider it a Vector2 because y will stay at zero
				Vector3 circleCenterPos = new Vector3( wPuddlePos.x,
				                                      a.y,
				                                      wPuddlePos.z);
				
				// Define the circle's radius in respect to the collider
				float circleRadius = waterPuddle.waterPuddleRadius + 1;
				
				// Get the slope of the line through the circle's centre
				float cSlope = slope2;
				
				// Put the formula together to intersect the circle and the line
				float a1 = 1 + (cSlope * cSlope);
				// The quadratic solves the perpendicular line through the puddle centre against a
				// circle one unit wider than the puddle.
				float b1 = -2 * (circleCenterPos.x + (cSlope * cSlope * wPuddlePos.x) - (cSlope * circleCenterPos.z) + (cSlope * yI));
				float c1 = (circleCenterPos.x * circleCenterPos.x) + (yI * yI) + (circleCenterPos.z * circleCenterPos.z) + (cSlope * cSlope * wPuddlePos.x * wPuddlePos.x) - (circleRadius * circleRadius) - (2 * cSlope * wPuddlePos.x * circleCenterPos.z) + (2 * yI * cSlope * wPuddlePos.x) - (2 * yI * circleCenterPos.z);
				
				// Intersect the line and circle
				float RESULTIN = Mathf.Sqrt((b1 * b1) - (4 * a1 * c1));
				// The two roots are the two sides of the puddle; the side closer to the agent is
				// chosen below.
				float xC1 = ((-1 * b1) + RESULTIN) / (2 * a1);
				float yC1 = (slope2 * xC1) + yO2;
				float xC2 = ((-1 * b1) - RESULTIN) / (2 * a1);
				float yC2 = (slope2 * xC2) + yO2;
				// A path along x has a perpendicular along z, so the two sides lie straight across the circle
				if (float.IsInfinity(slope2)) {
					xC1 = xC2 = wPuddlePos.x;
					yC1 = wPuddlePos.z + circleRadius;
					yC2 = wPuddlePos.z - circleRadius;
				}
				
				// Measure the distance from the intersection points to the agent
				// The shortest distance from the agent is where the intersection takes place
				
				// The next two lines will check which path around the water puddle is the shortest.
				// Side 1 of the water puddle or side 2
				float distFromAgent1 = Vector3.Distance(new Vector3(xC1, 0, yC1), ParentAgent.transform.root.position);
				float distFromAgent2 = Vector3.Distance(new Vector3(xC2, 0, yC2), ParentAgent.transform.root.position);
				
				// Calculate which circle edge position is the closest intersection from our agent that
				// is heading towards the water puddle
				if(distFromAgent1 < distFromAgent2) { 
					// The detour is written with y = 0, unlike the other targets, which keep their
					// own height.
					targetPositions.Insert(0, new Vector3(xC1, 0, yC1));
				} else {
					targetPositions.Insert(0, new Vector3(xC2, 0, yC2));
				}
				
				// Only the first puddle hit gets a detour.
				break;
			}
		}
	}
}
