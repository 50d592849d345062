using UnityEngine;

/// <summary>
/// This class controls the planter agent's state when it digs a puddle
/// </summary>
public class DigState : State
{
	/// <summary>
	/// The dig happens entirely in OnActivate; this flag only tells OnUpdate to wait for the sound
	/// and animation before leaving.
	/// </summary>
	private bool hasDugPuddle; // Whether the agent has dug a puddle
	private AudioSource digPuddleSoundSource; // The audio source the digging sound comes from
	private Vector3 debugStartPoint; // Only used for debugging
	private Vector3 debugEndPoint; // Only used for debugging
	/// <summary>
	/// Used as the sideways distance to the puddle spot and as the clearance radius checked around
	/// the path to it.
	/// </summary>
	private float waterPuddleRadius = 4f; // The expected radius to be taken up by the instantiated puddle

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	public DigState (Agent parentAgent) : base (parentAgent)
	{
		// Never set anywhere else, so the debug ray drawn in OnUpdate always has zero length.
		debugStartPoint = debugEndPoint = Vector3.zero;
	}

	/// <summary>
	/// Called when the DigState is activated
	/// </summary>
	override public void OnActivate ()
	{
		ParentAgent.StopAnimation (); // Stop any animations the agent is currently performing

		// Create two vectors. The initial position and the position to the where the puddle will be instantiated
		Vector3 DigVector = new Vector3 (ParentAgent.transform.position.x + ParentAgent.transform.localScale.x * waterPuddleRadius,
			                 ParentAgent.transform.position.y,
			                 ParentAgent.transform.position.z);
		Ray DigRay = new Ray (ParentAgent.transform.position, DigVector - ParentAgent.transform.position);

		RaycastHit[] DigRayHits = Physics.RaycastAll (DigRay, (DigVector - ParentAgent.transform.position).magnitude);
		// The sweep runs one extra radius past the dig point, so it covers the far edge of the
		// puddle as well as the path.
		RaycastHit[] SphereHits = Physics.SphereCastAll (DigRay, waterPuddleRadius, (DigVector - ParentAgent.transform.position).magnitude + waterPuddleRadius);

		// Check the ray for objects we should avoid planting the puddle on
		foreach (RaycastHit hit in DigRayHits) {
			if (hit.transform) {
				if (hit.transform.gameObject.GetComponent<APlant> () || hit.transform.gameObject.GetComponent<Agent> () || hit.transform.gameObject.tag == "obstacle") {
					// Swaps this state for a short wander instead of digging; returning right away
					// skips the puddle, the sound and the flag.
					ParentAgent.agentStateStack.PopState ();
					ParentAgent.agentStateStack.PushState (new WanderState (ParentAgent, 1.0f));
					return;
				}
			}
		}

		// Check the sphere area for objects we should avoid planting the puddle on
		foreach (RaycastHit hit in SphereHits) {
			if (hit.transform) {
				if (hit.transform.gameObject.GetComponent<APlant> () || hit.transform.gameObject.GetComponent<Agent> () || hit.transform.gameObject.tag == "obstacle") {
					ParentAgent.agentStateStack.PopState ();
					ParentAgent.agentStateStack.PushState (new WanderState (ParentAgent, 1.0f));
					return;
				}
			}
		}

		// If we are clear of obstacles then animate and dig a puddle
		((PlanterAgent)ParentAgent).InstantiateWaterPuddlePrefab (DigVector);
		ParentAgent.PlayAnimation ("DIG"); // Perform the digging animation

		// If the digging sound source does not exist then create it
		if (digPuddleSoundSource == null) {
			digPuddleSoundSource = Managers.Audio.Play (((PlanterAgent)ParentAgent).DiggingSound, 
			                                                   ParentAgent.transform.position, 
			                                                   1.0f, 
			                                                   1.0f, 
			                                                   false);
		}

		hasDugPuddle = true; // The planter has dug a puddle
	}

	/// <summary>
	/// Called every frame when the DigState is active
	/// </summary>
	override public void OnUpdate ()
	{
		Debug.DrawRay (debugStartPoint, debugEndPoint - debugStartPoint, Color.red);

		// If the agent has dug a puddle and everything is done we can pop the state and walk away.
		if (hasDugPuddle && digPuddleSoundSource == null && !ParentAgent.IsAnimating()) {
			// Pops first, then pushes the wander, so the wander sits where this state was and not
			// on top of it.
			ParentAgent.AgentStateStack.PopState ();
			
			((PlanterAgent)ParentAgent).CooldownTime = ((PlanterAgent)ParentAgent).wanderingTimeAfterAction;
			ParentAgent.AgentStateStack.PushState (new WanderState (ParentAgent, ((PlanterAgent)ParentAgent).wanderingTimeAfterAction));
		}
	}

	/// <summary>
	/// Called when the DigState is deactivated
	/// </summary>
	override public void OnDeactivate () { }
}
