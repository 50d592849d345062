/*
 * Watering agent that decides, for its current plant, whether to water it or switch to another by
 * classifying the plant's water fraction and its distance to the nearest puddle on a training grid
 * shared by all water agents. It carries its own water supply: IncreaseWaterLevel and
 * DecreaseWaterLevel clamp it, push a refill state when it runs dry, and refresh a level sprite
 * whose frame tracks the fill fraction. Body animations play on front and back sprites together,
 * and each action is a state pushed onto the base stack when the idle state calls
 * ExecuteNextActionFromGrid.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WaterAgent : Agent
{
    [Serializable]
    public class ActionAvailability
    {
        /// <summary>
        /// Actions here resolves to WaterAgent.Actions, since the nested enum hides the inherited
        /// Agent.Actions.
        /// </summary>
        public Actions action;
        public bool isAvailable;
    }
    public ActionAvailability[] actionsAvailable = new ActionAvailability[2];

    [Serializable]
    public class WaterEnergy : AGameEntity.Energy
    {
        public int AmountUsedForPlant;
    }

    public enum Actions
    {
        WATER_PLANT, 
        SWITCH_PLANT
    }

    /// <summary>
    /// current over maximum picks the level sprite's frame, so maximum must be non-zero.
    /// </summary>
    public WaterEnergy waterLevel;

    /// <summary>
    /// Static, so all water agents share one grid; each Awake resets its bounds and keeps its
    /// points.
    /// </summary>
    private static Grid trainingGrid;

    //sprite components
    private PackedSprite backPackedSprite;
    private PackedSprite waterLevelPackedSprite;
    private PackedSprite frontPackedSprite;

    //LineRenderer related variables
    LineRenderer lineRenderer;

    public APlant lastWateredPlant;
    public float upperBoundDistance;

    public AudioClip WateringPlantSound;
    public AudioClip RefillSound;

    /// <summary>
    /// The sprite children are looked up by name under the first child.
    /// </summary>
    public override void Awake()
    {
        lineRenderer = transform.GetComponent<LineRenderer>();

        GameObject frontSprite = transform.GetChild(0).FindChild("Front").gameObject;
        GameObject backSprite = transform.GetChild(0).FindChild("Back").gameObject;
        GameObject waterLevelObject = transform.GetChild(0).FindChild("WaterLevel").gameObject;

        if (frontSprite == null || backSprite == null || waterLevel == null)
        {
            Debug.LogError("KTM : WaterAgent sprites not found");
            return;
        }

        frontPackedSprite = frontSprite.GetComponent<PackedSprite>();
        backPackedSprite = backSprite.GetComponent<PackedSprite>();
        waterLevelPackedSprite = waterLevelObject.GetComponent<PackedSprite>();
        // base.Awake builds the state stack; SetSprite then plays idle, since actionPerformed is
        // still -1, and shows the starting fill.
        base.Awake();
        SetSprite();
    }

    //generates an array of avaiable options for teh user to take
    public override string[] GetAvailableActions()
    {
        List<string> availableActions = new List<string>();

        foreach (ActionAvailability action in actionsAvailable)
        {
            if (action.isAvailable)
            {
                availableActions.Add(Generic.ReplaceUnderscoresBySpaces(action.action.ToString()));
            }
        }

        return availableActions.ToArray();
    }

    public override Grid GetTrainingGrid()
    {
        return trainingGrid;
    }

    public override void InitialiseTrainingGrid()
    {
        if (trainingGrid == null)
        {
            trainingGrid = new Grid();
        }
        trainingGrid.SetBoundaryValues(0f, 1f, 0f, 1f);
    }

    /// <summary>
    /// The puddle search starts from the plant, not the agent; with no puddle the distance is
    /// exactly upperBoundDistance, i.e. 1 on the unit grid. For example water 20 of 80 and a puddle
    /// edge 4 from the plant with upperBoundDistance 8 give (0.25, 0.5).
    /// </summary>
    public WaterAgent.Actions GetActionFromGridBasedOnPlant(APlant plant)
    {
        float xmin, xmax, ymin, ymax;
        trainingGrid.GetBoundaryValues(out xmin, out xmax, out ymin, out ymax);

        float puddleDistance;
        WaterPuddle puddle = Generic.GetNearestObjectByType<WaterPuddle>(plant.transform.position) as WaterPuddle;
        if (puddle == null)
        {
            puddleDistance = upperBoundDistance;
        }
        else
        {
            puddleDistance = Vector3.Distance(plant.transform.position, puddle.transform.position) - puddle.waterPuddleRadius;
        }

        Grid_Point agent_state = new Grid_Point(plant.waterLevel.current / plant.waterLevel.maximum * (xmax - xmin),
                                                    (puddleDistance / upperBoundDistance) * (ymax - ymin),
                                                    -1);

        WaterAgent.Actions execute_action = (WaterAgent.Actions)trainingGrid.ClassifyPoint(agent_state.Coordinate);

        return execute_action;
    }

    public override void ExecuteNextActionFromGrid()
    {
        // Until the grid holds at least one point no action is chosen.
        if (trainingGrid != null && trainingGrid.GetListOfGridPoints().Count > 0)
        {

            //if the lastWateredPlant is null (i.e. just initialised)
            if (lastWateredPlant == null)
            {
                lastWateredPlant = Generic.GetRandomObjectByType<APlant>();
            }

            // With no plants at all nothing is pushed.
            if (lastWateredPlant == null) return;

            //get features of agent's last watered plant
            WaterAgent.Actions action = GetActionFromGridBasedOnPlant(lastWateredPlant);

            // An index outside the two actions pushes nothing but is still recorded.
            if (action == WaterAgent.Actions.WATER_PLANT)
            {
                WaterPlant(lastWateredPlant);
            }
            else if (action == WaterAgent.Actions.SWITCH_PLANT)
            {
                SwitchPlant();
            }

            actionPerformed = (int)action;
        }
    }

    /// <summary>
    /// Returns values on the training grid currently linked to this agent at the time of calling.
    /// </summary>
    /// <param name="currentValue">A 2D vector containing the values from the training grid at the moment.</param>
    /// <returns>True if the values are valid; false if the values are invalid, e.g. a null object.</returns>
    public override bool GetCurrentValuesOnTrainingGridNormalised(out Vector2 currentValue)
    {
        // These are raw fractions; with no puddle y is 1, the same normalized value
        // GetActionFromGridBasedOnPlant uses.
        currentValue = Vector2.zero;
        if (lastWateredPlant != null)
        {
            currentValue.x = lastWateredPlant.waterLevel.current / lastWateredPlant.waterLevel.maximum;
            WaterPuddle puddle = Generic.GetNearestObjectByType<WaterPuddle>(lastWateredPlant.transform.position);
            if (puddle != null)
            {
                currentValue.y = (Vector3.Distance(puddle.transform.position, lastWateredPlant.transform.position) - puddle.waterPuddleRadius) / upperBoundDistance;
            }
            else
            {
                currentValue.y = 1;
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void ProcessDeathSequence()
    {
        // Clearing first leaves GetCurrentState null, so Agent.Update stops running any state.
        agentStateStack.ClearStack();
        base.ProcessDeathSequence();
    }

    public void WaterPlant(APlant plant)
    {
        agentStateStack.PushState(new WaterPlantState(this, plant));
    }

    public void RefillFromNearestSource()
    {
        agentStateStack.PushState( 
                                        new RefillWaterState(this)
                                    );
    }

    public void SwitchPlant()
    {
        agentStateStack.PushState(
                                     new SwitchPlantState(this)
                                 );
    }

    public void IncreaseWaterLevel(float amount)
    {
        // Clamped at the maximum, e.g. 70 + 50 with maximum 100 gives 100.
        waterLevel.current += amount;
        if (waterLevel.current >= waterLevel.maximum)
        {
            waterLevel.current = waterLevel.maximum;
        }
        SetSprite();
    }

    /// <summary>
    /// Reaching zero clamps the level and pushes a RefillWaterState on top of whatever is running,
    /// e.g. 5 - 8 gives 0 and starts a refill.
    /// </summary>
    public void DecreaseWaterLevel(int amount)
    {
        waterLevel.current -= amount;
        if (waterLevel.current <= 0)
        {
            waterLevel.current = 0;
            agentStateStack.PushState(
                                        new RefillWaterState(this)
                                        );
        }
        SetSprite();
    }

    private void SetSprite()
    {
        // Idle is forced only before any action has been chosen.
        if (actionPerformed < 0)
        {
            PlayAnimation("IDLE");
        }
        // The frame is the fill fraction times (frame count - 1), truncated, e.g. 50 of 100 with 5
        // frames gives frame 2; only a full supply reaches the last frame.
        waterLevelPackedSprite.DoAnim((int)((waterLevel.current / waterLevel.maximum) * (waterLevelPackedSprite.textureAnimations.Length - 1)));
    }

    public override void PlayAnimation(string animationName)
    {
        if (animationName == "IDLE" || animationName == "WALK" || animationName == "WATER_PLANT" || animationName == "REFILL_WATER")
        {
            backPackedSprite.DoAnim(animationName);
            frontPackedSprite.DoAnim(animationName);
        }
    }

    public override bool IsAnimating()
    {
        // True only while both halves animate; once either stops, the agent counts as not
        // animating.
        return backPackedSprite.IsAnimating() && frontPackedSprite.IsAnimating();
    }

    public override void StopAnimation()
    {
        backPackedSprite.StopAnim();
        frontPackedSprite.StopAnim();
    }

    public override void HighlightRelatedPlant()
    {
        if (lastWateredPlant != null)
        {
            ((LightPlant)lastWateredPlant).HighlightPlant();
            // Same per-frame line from the agent to its plant as in LightAgent, here to
            // lastWateredPlant.
            lineRenderer.enabled = true;
            lineRenderer.SetPosition(0, transform.position);
            lineRenderer.SetPosition(1, lastWateredPlant.transform.position);
        }
        else
        {
            lineRenderer.enabled = false;
        }
    }

    public override void UnhighlightRelatedPlant()
    {
        if (lastWateredPlant != null)
        {
            ((LightPlant)lastWateredPlant).UnhighlightPlant();
            lineRenderer.enabled = false;
        }
    }
}
