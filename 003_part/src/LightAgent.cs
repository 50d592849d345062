/*
 * Light-giving agent that chooses between lighting, sparking, or switching plants by classifying
 * its current plant's water and light fractions on a training grid shared by all LightAgents. Each
 * choice is a state pushed onto the base stack; the idle state at the bottom calls
 * ExecuteNextActionFromGrid whenever nothing sits above it, so one action is chosen per return to
 * idle. lastLitPlant ties these together: it is chosen at random when empty, read for the grid
 * features, cleared by LightPlantState once the plant's light is full, and joined to the agent by
 * a line while the agent is selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The robot that lights up plants to give them live points. 
/// </summary>
public class LightAgent : Agent 
{
    //==============DECLARATIONS=======================
    #region Declarations
    public enum Actions
    {
        LIGHT_PLANT,
        SPARK,
        SWITCH_PLANT
    }

    [Serializable]
    public class ActionAvailability
    {
        public Actions action;
        public bool isAvailable;
    }

    /// <summary>
    /// Filled in the inspector; GetAvailableActions lists only the entries whose flag is set, in
    /// array order.
    /// </summary>
    public ActionAvailability[] actionsAvailable = new ActionAvailability[3];

    /// <summary>
    /// Static, so every LightAgent reads and trains the same grid; each Awake resets its bounds but
    /// keeps the grid object and its points.
    /// </summary>
    private static Grid trainingGrid;

    private PackedSprite packedSprite;
    public APlant lastLitPlant;

    public AudioClip lightingPlantSound;
    public AudioClip agentSparkSound;

    public float energyUsedForPlant;

    //LineRenderer related variables
    LineRenderer lineRenderer;
    #endregion

    //==============MONOBEHAVIOR CONTROLS======================
    #region MonoBehavior
    public override void Awake()
    {
        // Components are fetched before base.Awake, which builds the state stack.
        lineRenderer = transform.GetComponent<LineRenderer>();
        packedSprite = GetComponentInChildren<PackedSprite>();
        base.Awake();
    }

    #endregion

    //=============FUNCTIONS======================
    #region Functions

    //Will stop whatever its in the middle of doing and push its
    //ultimate goal to the forefront.
    public void LightPlant(APlant plant)
    {
        agentStateStack.PushState(
                                    new LightPlantState(this, plant)
                                );
    }

    public void SparkPlant(APlant plant)
    {
        agentStateStack.PushState(
                                    new SparkPlantState(this, plant)
                                );
    }

    /// <summary>
    /// Passes a fresh UnityEngine.Random.value, which lies in 0..1, to the new WanderState.
    /// </summary>
    public void Wander()
    {
        agentStateStack.PushState(
                                    new WanderState(this, UnityEngine.Random.value)
                                );
    }

    public void SwitchPlant()
    {
        agentStateStack.PushState(
                                    new SwitchPlantState(this)
                                );
    }
    public override Grid GetTrainingGrid()
    {
        return trainingGrid;
    }

    public override void InitialiseTrainingGrid()
    {
        // The grid is created only by the first instance; later calls just reset the bounds to the
        // unit square.
        if (trainingGrid == null)
        {
            trainingGrid = new Grid();
        }
        trainingGrid.SetBoundaryValues(0f, 1f, 0f, 1f);
    }

    public override void ExecuteNextActionFromGrid()
    {
        // Until the grid holds at least one point no action is chosen, and the agent stays idle.
        if (trainingGrid != null && trainingGrid.GetListOfGridPoints().Count > 0)
        {
            float xmin, xmax, ymin, ymax;
            trainingGrid.GetBoundaryValues(out xmin, out xmax, out ymin, out ymax);

            // With no remembered plant a random plant is adopted; if there is none, nothing is
            // pushed this frame.
            if (lastLitPlant == null)
            {
                lastLitPlant = Generic.GetRandomObjectByType<APlant>();
            }

            if (lastLitPlant == null) return;

            //get features of agent's last lit plant
            Grid_Point agent_state = new Grid_Point(  ((float)(lastLitPlant.waterLevel.current/lastLitPlant.waterLevel.maximum))*(xmax-xmin),
                                                        (float)(((LightPlant)lastLitPlant).lightEnergy.current/((LightPlant)lastLitPlant).lightEnergy.maximum)*(ymax-ymin),
                                                        -1);

            // The point's x is the plant's water fraction times the grid width and y its light
            // fraction times the grid height, e.g. water 30 of 60 and light 10 of 40 on the unit
            // grid give (0.5, 0.25); lastLitPlant must be a LightPlant for the casts, and
            // ClassifyPoint's integer is cast to this class's Actions.
            LightAgent.Actions execute_action = (LightAgent.Actions)trainingGrid.ClassifyPoint( agent_state.Coordinate);

            if (execute_action == LightAgent.Actions.LIGHT_PLANT)
            {
                LightPlant(lastLitPlant);
            }
            else if (execute_action == LightAgent.Actions.SPARK)
            {
                SparkPlant(lastLitPlant);
            }
            else if (execute_action == LightAgent.Actions.SWITCH_PLANT)
            {
                SwitchPlant();
            }
            else
            {
                // Any class index outside the three actions falls back to switching plants.
                SwitchPlant();
            }

            // Recorded after the state is pushed; ThoughtBubble reads this index to pick its icon.
            actionPerformed = (int)execute_action;
        }
    }

    //generates an array of avaiable options for teh user to take
    public override string[] GetAvailableActions()
    {
        List<string> availableActions = new List<string>();

        foreach (ActionAvailability action in actionsAvailable)
        {
            if (action.isAvailable)
            {
                // The label is the enum name passed through Generic.ReplaceUnderscoresBySpaces.
                availableActions.Add(Generic.ReplaceUnderscoresBySpaces(action.action.ToString()));
            }
        }

        return availableActions.ToArray();
    }

    public override void PlayAnimation(string animationName)
    {
        // Any other name is ignored, leaving the current animation running.
        if (
            animationName == "IDLE" || 
            animationName == "LIGHT_PLANT" || 
            animationName == "WALK" || 
            animationName == "SPARK_PLANT")
        {
            packedSprite.DoAnim(animationName);
        }
    }

    public override bool IsAnimating()
    {   
        return packedSprite.IsAnimating();
    }

    public override void StopAnimation()
    {
        packedSprite.StopAnim();
    }

    /// <summary>
    /// Returns values on the training grid currently linked to this agent at the time of calling.
    /// </summary>
    /// <param name="currentValue">A 2D vector containing the values from the training grid at the moment.</param>
    /// <returns>True if the values are valid; false if the values are invalid, e.g. a null object.</returns>
    public override bool GetCurrentValuesOnTrainingGridNormalised(out Vector2 currentValue)
    {
        // Unlike ExecuteNextActionFromGrid these are raw fractions, not scaled by the grid's size;
        // with no plant remembered it returns false and leaves (0, 0).
        currentValue = Vector2.zero;
        if (lastLitPlant != null)
        {
            currentValue.x = lastLitPlant.waterLevel.current / lastLitPlant.waterLevel.maximum;
            currentValue.y = ((LightPlant)lastLitPlant).lightEnergy.current / ((LightPlant)lastLitPlant).lightEnergy.maximum;
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void HighlightRelatedPlant()
    {
        // The line's endpoints are set on every call, so the per-frame call from Agent.Update
        // keeps the line attached while both objects move.
        if (lastLitPlant != null)
        {
            ((LightPlant)lastLitPlant).HighlightPlant();
            lineRenderer.enabled = true;
            lineRenderer.SetPosition(0, transform.position);
            lineRenderer.SetPosition(1, lastLitPlant.transform.position);
        }
        else
        {
            lineRenderer.enabled = false;
        }
    }

    public override void UnhighlightRelatedPlant()
    {
        if (lastLitPlant != null)
        {
            ((LightPlant)lastLitPlant).UnhighlightPlant();
            lineRenderer.enabled = false;
        }
    }
    #endregion
}
