/*
 * Planter agent that chooses to wander, plant a seed, or dig a puddle by classifying its distances
 * to the nearest puddle and the nearest plant on a training grid shared by all planters. Update
 * counts a cooldown down before running the shared agent logic, and ThoughtBubble reads that
 * cooldown and calls GetActionFromGrid every frame to show the current choice. The action methods
 * push WanderState, PlantSeedState or DigState, and the instantiate helpers place new plant and
 * puddle prefabs at a given position. A static seed counter is reset whenever a level loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plants seeds and digs water puddles.
/// </summary>
public class PlanterAgent : Agent 
{
    public enum Actions
    {
        WANDER,
        PLANT,
        DIG
    }

    [Serializable]
    public class ActionAvailability
    {
        public Actions action;
        public bool isAvailable;
    }
    /// <summary>
    /// Filled in the inspector; GetAvailableActions lists the flagged entries in array order.
    /// </summary>
    public ActionAvailability[] actionsAvailable = new ActionAvailability[2];

    public AudioClip DiggingSound;
    public AudioClip PlantingSound;

    public GameObject plantPrefab;
    public GameObject waterPuddlePrefab;

    /// <summary>
    /// The distance that maps to the grid's full width or height; features divide by it, so it must
    /// be non-zero.
    /// </summary>
    public float upperBoundDistance;
    /// <summary>
    /// Full cooldown length; ThoughtBubble divides the remaining cooldown by it to choose the
    /// timer's frame.
    /// </summary>
    public float wanderingTimeAfterAction;

    /// <summary>
    /// Seconds left, set through CooldownTime and counted down in Update with a floor of zero.
    /// </summary>
    private float cooldownTime;
    public float CooldownTime
    {
        get { return cooldownTime; }
        set { cooldownTime = value; }
    }

    private static Grid trainingGrid;

    private PackedSprite packedSprite;
    /// <summary>
    /// Static, so one count covers all planters.
    /// </summary>
    private static int numberSeedsPlanted;

    /// <summary>
    /// Counts the cooldown down before base.Update, so it keeps falling even while paused; e.g. 0.4
    /// left and a 0.5 s frame gives -0.1, which clamps to 0.
    /// </summary>
    public void Update()
    {
        cooldownTime -= Time.deltaTime;
        if (cooldownTime < 0) cooldownTime = 0;

        base.Update();
    }

    //To keep track of how many seeds were planted
    //for certain goal scenarios.
    public static int NumberSeedsPlanted
    {
        get
        {
            return numberSeedsPlanted;
        }
        set
        {
            numberSeedsPlanted = value;
        }
    }

    public override void Awake()
    {
        packedSprite = GetComponentInChildren<PackedSprite>();
        base.Awake();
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

    public PlanterAgent.Actions GetActionFromGrid()
    {
        float xmin, xmax, ymin, ymax;
        trainingGrid.GetBoundaryValues(out xmin, out xmax, out ymin, out ymax);

        float puddleDistance;
        WaterPuddle puddle = Generic.GetNearestObjectByType<WaterPuddle>(this.transform.position) as WaterPuddle;
        // With no puddle the distance is set one unit past upperBoundDistance, so the feature goes
        // past the grid, e.g. 11/10 = 1.1 on the unit grid.
        if (puddle == null)
        {
            puddleDistance = upperBoundDistance + 1f;
        }
        else
        {
            // Measured to the puddle's edge, so it is negative when the agent stands inside the
            // puddle.
            puddleDistance = Vector3.Distance(this.transform.position, puddle.transform.position) - puddle.waterPuddleRadius;
        }
            
        float plantDistance;
        if (Generic.GetNearestObjectByType<APlant>(this.transform.position) == null)
        {
            plantDistance = upperBoundDistance + 1f;
        }
        else
        {
            // Here the plant distance runs from centre to centre.
            plantDistance = Vector3.Distance(this.transform.position, Generic.GetNearestObjectByType<APlant>(this.transform.position).transform.position);
        }

        // With upperBoundDistance 10, a puddle edge 2.5 away and a plant 5 away, the unit grid
        // gets (0.25, 0.5).
        Grid_Point agent_state = new Grid_Point(  puddleDistance/upperBoundDistance*(xmax-xmin),
                                                    (plantDistance/upperBoundDistance)*(ymax-ymin),
                                                    -1);

        PlanterAgent.Actions execute_action = (PlanterAgent.Actions)trainingGrid.ClassifyPoint( agent_state.Coordinate);

        return execute_action;
    }

    public override void ExecuteNextActionFromGrid()
    {
        if (trainingGrid != null && trainingGrid.GetListOfGridPoints().Count > 0)
        {

            PlanterAgent.Actions action = GetActionFromGrid();

            if (action == PlanterAgent.Actions.WANDER)
            {
                Wander();
            }
            else if (action == PlanterAgent.Actions.PLANT)
            {
                PlantSeed();
            }
            else if (action == PlanterAgent.Actions.DIG)
            {
                Dig();
            }

            // An index outside WANDER, PLANT and DIG pushes nothing but is still recorded.
            actionPerformed = (int)action;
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
                availableActions.Add(Generic.ReplaceUnderscoresBySpaces(action.action.ToString()));
            }
        }

        return availableActions.ToArray();
    }

    /// <summary>
    /// Returns values on the training grid currently linked to this agent at the time of calling.
    /// </summary>
    /// <param name="currentValue">A 2D vector containing the values from the training grid at the moment.</param>
    /// <returns>True if the values are valid; false if the values are invalid, e.g. a null object.</returns>
    public override bool GetCurrentValuesOnTrainingGridNormalised(out Vector2 currentValue)
    {
        // Always returns true: a missing puddle or plant gives +infinity on that axis, and unlike
        // GetActionFromGrid the plant distance subtracts the plant's radius and values are not
        // scaled by grid size.
        currentValue = Vector2.zero;
        WaterPuddle puddle = Generic.GetNearestObjectByType<WaterPuddle>(this.transform.position) as WaterPuddle;
        if (puddle != null)
        {
            currentValue.x = (Vector3.Distance(this.transform.position, puddle.transform.position) - puddle.waterPuddleRadius) / upperBoundDistance;
        }
        else
        {
            currentValue.x = float.PositiveInfinity;
        }

        APlant plant = Generic.GetNearestObjectByType<APlant>(this.transform.position);
        if (plant != null)
        {
            currentValue.y = (Vector3.Distance(this.transform.position, plant.transform.position) - plant.radius) / upperBoundDistance;
        }
        else
        {
            currentValue.y = float.PositiveInfinity;
        }

        return true;
    }

    public void Wander()
    {
        agentStateStack.PushState(
                                    new WanderState(this, UnityEngine.Random.value)
                                );
    }

    public void Dig()
    {
        agentStateStack.PushState(
                                    new DigState(this)
                                );
    }

    public void PlantSeed()
    {
        agentStateStack.PushState(
                                    new PlantSeedState(this)
                                );
    }

    public GameObject InstantiatePlantPrefab(Vector3 position)
    {
        GameObject plantObject = (GameObject)Instantiate(plantPrefab);
        plantObject.transform.position = position;
        return plantObject;
    }

    public GameObject InstantiateWaterPuddlePrefab(Vector3 position)
    {
        GameObject plantObject = (GameObject)Instantiate(waterPuddlePrefab);
        plantObject.transform.position = position;
        return plantObject;
    }

    /// <summary>
    /// Unity calls this on each level load; every planter zeroes the shared counter, which gives
    /// the same result however many there are.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        NumberSeedsPlanted = 0;
    }

    /// <summary>
    /// Other names are ignored, leaving the current animation running.
    /// </summary>
    public override void PlayAnimation(string animationName)
    {
        if (animationName == "IDLE" || animationName == "WALK" || animationName == "DIG" ||animationName == "PLANT_SEED")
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
    /// Planters have no linked plant, so both highlight hooks do nothing.
    /// </summary>
    public override void HighlightRelatedPlant()
    {

    }

    public override void UnhighlightRelatedPlant()
    {

    }
}
