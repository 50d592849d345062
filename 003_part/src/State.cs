using UnityEngine;

/// <summary>
/// This abstract class acts as a base for all the different kinds of behaviours an agent can have
/// </summary>
[System.Serializable]
public abstract class State
{
	/// <summary>
	/// Fixed at construction; every subclass casts ParentAgent to the concrete agent type it
	/// expects, so a mismatched agent throws.
	/// </summary>
	Agent parentAgent; // The parent agent that is using this state

	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	public State(Agent parentAgent)
	{
		this.parentAgent = parentAgent;
	}

	/// <summary>
	/// Called when the state is activated
	/// </summary>
	public abstract void OnActivate();

	/// <summary>
	/// Called every frame when the state is active
	/// </summary>
	public abstract void OnUpdate();

	/// <summary>
	/// Called when the state is deactivated
	/// </summary>
	public abstract void OnDeactivate();

	/// <summary>
	/// The parent agent that is using this state
	/// </summary>
	protected Agent ParentAgent { get { return parentAgent; } }
}
