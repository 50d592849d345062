/*
 * Bottom state of every agent's stack: each frame it plays the idle animation, stops the
 * rigidbody, and asks the agent to push its next grid-chosen action.
 */
using UnityEngine;

public class IdleState : State
{
    public IdleState(Agent parentAgent)
        :
          base(parentAgent)
    {
    }

    public override void OnActivate()
    {
    }

    public override void OnUpdate()
    {
        ParentAgent.PlayAnimation("IDLE");
        ParentAgent.gameObject.rigidbody.velocity = Vector3.zero;
        ParentAgent.ExecuteNextActionFromGrid();
    }

    public override void OnDeactivate()
    {
    }
}
