using UnityEngine;

/// <summary>
/// This class controls the behaviour of agent's paused state
/// </summary>
public class PausedState : State
{
	/// <summary>
	/// The constructor
	/// </summary>
	/// <param name="parentAgent">The parent agent that is using this state</param>
	public PausedState( Agent parentAgent) : base(parentAgent) { }
	/// <summary>
	/// Called when the PausedState is activated
	/// </summary>
	override public void OnActivate() { }
	/// <summary>
	/// Called every frame when the PausedState is active
	/// </summary>
	override public void OnUpdate() { }
	/// <summary>
	/// Called when the PausedState is deactivated
	/// </summary>
	override public void OnDeactivate() { }
}
