/*
 * Abstract base for the game's self-driven agents, each run by a stack of states whose top state
 * gets OnUpdate every frame while the agent is grounded and not paused. Awake prepares the
 * subclass's training grid, then builds a fresh stack with an IdleState at the bottom; subclasses
 * decide actions from that grid and push action states above it. MoveTowards retargets a walk that
 * is already on top instead of stacking another, and hitting an obstacle pops an active walk.
 * Pausing pushes a PausedState that OnPlay pops again, and the thought bubble is created on demand
 * under the agent's first child and destroyed on deactivation.
 */
using UnityEngine;

/// <summary>
/// Agent class:
/// Autonomous agent class definition.
/// </summary>
public abstract class Agent : AGameEntity 
{
    //==============PUBLIC DECLARATIONS=========================
    #region Public
    //==========================================================
    /// <summary>
    /// Agent action enums
    /// </summary>
    public enum Actions
    {
        DO_NOTHING = 0
    }
    
    public float MovementSpeed = 10.0f;
    public AudioClip MovementSound;
    public AudioClip thoughtBubbleSound;
    public GameObject thoughtBubblePrefab;
    #endregion

    //==============PROTECTED DECLARATIONS=========================
    #region Protected
    //=============================================================
    protected int actionPerformed = -1;
    /// <summary>
    /// Non-null exactly while a bubble object exists; ActivateThoughtBubble and
    /// DeactivateThoughtBubble keep this field in step with the instantiated object.
    /// </summary>
    protected ThoughtBubble thoughtBubbleInstance;
    #endregion

    //==============PRIVATE DECLARATIONS=========================
    #region Private
    //============================================================

    private bool isSelected = false;

    /// <summary>
    /// Public field holding the same object the AgentStateStack property returns; it is replaced
    /// with a new stack on every Awake.
    /// </summary>
    public StateStack agentStateStack;
    #endregion

    //=============PROPERTIES======================================
    #region PROPERTIES

    public bool IsSelected
    {
        get { return isSelected; }
        set { isSelected = value; }
    }
    public StateStack AgentStateStack
    {
        get { return agentStateStack; }
    }

    #endregion

    //=============FUNCTIONS=======================================
    #region FUNCTIONS
    public virtual void Awake()
    {
        thoughtBubbleInstance = null;
        InitialiseTrainingGrid();
        agentStateStack = new StateStack();
        // The idle state stays at the bottom, so when an action state pops itself control falls
        // back to IdleState, which asks the agent for its next action.
        agentStateStack.PushState(new IdleState(this));
    }

    /// <summary>
    /// Index of the last action a subclass chose from its grid, cast from that subclass's own
    /// Actions enum; it stays -1 until a first action is chosen, which ThoughtBubble and
    /// WaterAgent.SetSprite test for.
    /// </summary>
    public int ActionPerformed
    {
        get { return actionPerformed; }
    }

    public void MoveTowards(Vector3 target)
    {
        MoveTowards(target, 0.0f);
    }
    /// <summary>
    /// Repeated calls during a walk only move the target of the WalkState on top, so walk states
    /// don't pile up; otherwise a new WalkState is pushed above the calling state.
    /// </summary>
    public void MoveTowards(Vector3 target, float offset)
    {
        if (agentStateStack.GetStateStack().Peek() is WalkState)
        {
            (agentStateStack.GetStateStack().Peek() as WalkState).ModifyState(target, offset);
        }
        else
        {
            agentStateStack.PushState(new WalkState(this, target, offset));
        }
    }

    public abstract Grid GetTrainingGrid();
    public abstract void InitialiseTrainingGrid();
    public abstract void ExecuteNextActionFromGrid();
    public abstract string[] GetAvailableActions();
    public abstract void PlayAnimation(string animationName);
    public abstract bool IsAnimating();
    public abstract void StopAnimation();
    public abstract void HighlightRelatedPlant();
    public abstract void UnhighlightRelatedPlant();

    /// <summary>
    /// Returns values on the training grid currently linked to this agent at the time of calling.
    /// </summary>
    /// <param name="currentValue">A 2D vector containing the values from the training grid at the moment.</param>
    /// <returns>True if the values are valid; false if the values are invalid, e.g. a null object.</returns>
    public abstract bool GetCurrentValuesOnTrainingGridNormalised(out Vector2 currentValue);
    
    public void OnCollisionEnter(Collision collision)
    {
        // Only a walk in progress is cancelled by an obstacle; other states ignore collisions, and
        // the tag must match exactly.
        if ( 
            collision.gameObject.tag == "obstacle" &&
            agentStateStack.GetCurrentState() is WalkState)
        {
            agentStateStack.PopState();
        }
    }

	public override void Update () 
    {
        // base.Update runs first even while paused; everything below it is skipped while isPaused
        // is set.
        base.Update();

        if (isPaused == true) return;

        //if below the world
        if (transform.position.y < -0.1f)
        {
            // An agent that fell below y = -0.1 is put back above the ground at the same x and z
            // with a small sideways velocity, so it drops back in instead of being lost.
            transform.position = new Vector3(transform.position.x, 3.5f, transform.position.z);
            rigidbody.velocity = new Vector3(0.3f, 0, 0.3f);
        }
            
        //if above the ground, processing should stop here
        if (transform.position.y > 0) return;

        // States only run while grounded (y at most 0), so a dropped agent does nothing until it
        // lands; an empty stack also stops processing here.
        if (agentStateStack.GetCurrentState() == null) return;

        //update the agent's state
        agentStateStack.GetCurrentState().OnUpdate();

        // The highlight is reapplied every grounded frame while selected; nothing in this method
        // unhighlights when the selection ends.
        if (IsSelected)
        {
            HighlightRelatedPlant();
        }
       
	}

    public override void OnPause()
    {
        base.OnPause();

        // Each pause pushes a PausedState on top of whatever state was current.
        agentStateStack.PushState(new PausedState(this));
    }

    public override void OnPlay()
    {
        base.OnPlay();

        // Pops only if the PausedState is still on top; if another state was pushed during the
        // pause, the PausedState stays in the stack.
        if ((agentStateStack.GetCurrentState()) is PausedState)
        {
            agentStateStack.PopState();
        }
    }

    public void ActivateThoughtBubble()
    {
        // Keeps at most one bubble per agent.
        if (thoughtBubbleInstance != null) return;

        GameObject thoughtBubbleObject = Instantiate(thoughtBubblePrefab, this.transform.position, this.transform.GetChild(0).transform.rotation) as GameObject;

        thoughtBubbleInstance = thoughtBubbleObject.GetComponent<ThoughtBubble>();

        // Parented to the first child and given that child's rotation, so the bubble follows the
        // agent's visual.
        thoughtBubbleInstance.transform.parent = this.transform.GetChild(0).transform;

        // The sign of the agent's x scale picks which side the bubble sits on, mirroring it with a
        // negative x scale; ThoughtBubble.Update redoes this placement every frame.
        if (this.transform.localScale.x > 0)
        {
            thoughtBubbleInstance.transform.localScale = new Vector3(2, 2, 2);
            thoughtBubbleInstance.transform.localPosition = new Vector3(2, 2, 0.0f);
        }
        else
        {
            thoughtBubbleInstance.transform.localScale = new Vector3(-2, 2, 2);
            thoughtBubbleInstance.transform.localPosition = new Vector3(-2, 2, 0.0f);
        }

        Managers.Audio.Play(thoughtBubbleSound, thoughtBubbleInstance.transform.position, false);
    }

    public void DeactivateThoughtBubble()
    {
        if (thoughtBubbleInstance != null)
        {
            // Destroy takes effect at the end of the frame; clearing the field right away lets
            // ActivateThoughtBubble make a new bubble straight after.
            Destroy(thoughtBubbleInstance.gameObject);
        }
        thoughtBubbleInstance = null;
    }

    public bool IsThoughtBubbleActivated()
    {
        return thoughtBubbleInstance != null;
    }
    #endregion
}
