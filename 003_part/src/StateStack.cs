using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// This class is a generic class that stores states. The peak of the stack is the current state to
/// perform
/// </summary>
[System.Serializable]
public class StateStack
{
	// The stack of states
	private Stack<State> stateStack;

	/// <summary>
	/// The default constructor. Used to create a stack of states
	/// </summary>
	public StateStack ()
	{
		stateStack = new Stack<State>();
	}

	/// <summary>
	/// Gets the current state in the stack to perform
	/// </summary>
	/// <returns>The current state that needs to be performed</returns>
	public State GetCurrentState()
	{
		// Returning null lets callers check for an empty stack instead of catching the exception
		// Peek would throw.
		if (stateStack.Count == 0) { // If there's nothing in the stack, return null
			return null;
		}
		return stateStack.Peek (); // Else return the state at the top of the stack
	}

	/// <summary>
	/// Pushes the given state onto the stack to perform
	/// </summary>
	/// <param name="newState">The new state to push onto the stack to perform</param>
	public void PushState(State newState)
	{
		if (GetCurrentState () != null) { // If the current state is not null, deactivat the state
			// While paused, new states are dropped without being activated, so work pushed during
			// a pause is lost rather than queued.
			if( GetCurrentState() is PausedState ) {
				return;
			}
			GetCurrentState ().OnDeactivate ();
		}

		stateStack.Push(newState); // Push the state onto the stack
		newState.OnActivate(); // Activate the state
	}

	/// <summary>
	/// Pops the state at the top of the stack
	/// </summary>
	/// <returns>The popped state</returns>
	public State PopState()
	{
		// Throws when the stack is empty, because GetCurrentState returns null; callers must only
		// pop while a state is present.
		GetCurrentState ().OnDeactivate (); // Deactivate the state
		State poppedState = stateStack.Pop (); // Remove the state

		// As the state was removed, the new peak of the stack is the new state to perform
		// So activate this state
		if (GetCurrentState () != null) {
			// The revealed state runs OnActivate again, so states guard against resuming with
			// flags such as hasRefilled.
			GetCurrentState ().OnActivate ();
		}
		return poppedState;
	}

	/// <summary>
	/// Gets the state stack as a stack
	/// </summary>
	/// <returns>The state stack</returns>
	public Stack<State> GetStateStack()
	{
		return stateStack;
	}

	public void ClearStack()
	{
		// Clears the stack without calling OnDeactivate on any state, so WalkState's velocity
		// reset and sound fade are skipped.
		stateStack.Clear ();
	}
}
