/*
 * Action state that brings a light agent within reach of a plant, feeds it light energy once, and
 * then pops itself after the lighting sound and animation finish. OnActivate pushes a walk when
 * the plant is out of reach; OnUpdate pops as soon as the agent is farther than the plant's radius
 * plus 0.01, which also ends the state when a walk was cut short.
 */
using UnityEngine;

public class LightPlantState : State
{
    private APlant plant;
    private bool hasLitPlant;
    private float offsetDistance;
    private AudioSource lightPlantSoundSource;

    public LightPlantState(Agent parentAgent, APlant plant)
        :
          base(parentAgent)
    {
        this.plant = plant;
        // The plant's radius is read here, so the constructor needs a non-null plant; the later
        // null checks cover a plant destroyed after that.
        this.offsetDistance = plant.radius;
    }

    public override void OnActivate()
    {
        ParentAgent.StopAnimation();
        // Once the plant is lit, reactivation only stops the animation, so coming back from a
        // pushed state doesn't restart lighting.
        if (hasLitPlant) return;

        ParentAgent.PlayAnimation("LIGHT_PLANT");

        if (plant == null)
        {
            ParentAgent.AgentStateStack.PopState();
        }
        else if (Vector3.Distance(ParentAgent.transform.position, plant.transform.position) > offsetDistance)
        {
            ParentAgent.MoveTowards(plant.transform.position, offsetDistance);
        }
    }

    public override void OnUpdate()
    {
        if (plant == null ||
            Vector3.Distance(ParentAgent.transform.position, plant.transform.position) > offsetDistance + 0.01f)
        {
            ParentAgent.agentStateStack.PopState();
            return;
        }

        // Energy is given at most once per state instance, guarded by hasLitPlant.
        if (!hasLitPlant && plant != null &&
            Vector3.Distance(ParentAgent.transform.position, plant.transform.position) < offsetDistance + 0.01f)
        {
            //play light plant sound for the first time only
            if (lightPlantSoundSource == null && (ParentAgent as LightAgent).lightingPlantSound != null)
            {
                lightPlantSoundSource = Managers.Audio.Play((ParentAgent as LightAgent).lightingPlantSound, ParentAgent.transform.position, 1.0f, 1.0f, false);
            }
            ((LightPlant)plant).IncreaseLightEnergy((ParentAgent as LightAgent).energyUsedForPlant);
            // A plant whose light is exactly full clears lastLitPlant, so the next decision adopts
            // a random plant.
            if (((LightPlant)plant).lightEnergy.current == ((LightPlant)plant).lightEnergy.maximum)
                (ParentAgent as LightAgent).lastLitPlant = null;
            hasLitPlant = true;
        }

        // lightPlantSoundSource compares null when no clip was set or once the returned source is
        // gone, so the state waits for both the sound and the animation before popping.
        if (hasLitPlant && lightPlantSoundSource == null && !ParentAgent.IsAnimating())
        {
            ParentAgent.AgentStateStack.PopState();
        }

    }

    public override void OnDeactivate()
    {
    }
}
