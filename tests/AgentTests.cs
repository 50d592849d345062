/*
 * Drives the Garden level through GameTest's helpers. Each test trains an agent by dropping action
 * icons on its grid, steps time in small waits, and then checks what the agent does to plants,
 * puddles and its own state stack. Loops poll in fixed steps up to a cap, so a behaviour that
 * never happens ends the loop and fails the assertion after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaterAgentTests : GameTest
{
    [Fact]
    public void TrainedToWaterItWalksToAPlantAndWatersIt()
    {
        StartGarden();
        LightPlant[] plants = All<LightPlant>();
        // Water levels and flower colours are snapshot before training, so the one plant that
        // changes can be picked out by index afterwards.
        float[] water = plants.Select(p => p.waterLevel.current).ToArray();
        Color[] flowers = plants.Select(p => p.transform.FindChild("FlowerSprite").GetComponent<PackedSprite>().color).ToArray();
        Train("Water", "WATER_PLANT", 0.5f, 0.5f);
        // Polls in 0.1 s steps, at most 100 of them (10 s), until any plant's water differs from
        // the snapshot. The flower colour is compared only after a further 0.8 s.
        for (int i = 0; i < 100 && plants.Select(p => p.waterLevel.current).SequenceEqual(water); i++) Run("wait 0.1");
        Run("wait 0.8");
        WaterAgent agent = Find<WaterAgent>("Water Agent");
        // Single throws unless exactly one plant gained water, so watering two plants, or none,
        // fails here.
        int watered = Enumerable.Range(0, plants.Length).Single(i => plants[i].waterLevel.current > water[i]);
        Assert.NotEqual(flowers[watered].ToString(), plants[watered].transform.FindChild("FlowerSprite").GetComponent<PackedSprite>().color.ToString());
        // The agent must have spent some of its own water.
        Assert.True(agent.waterLevel.current < agent.waterLevel.maximum);
    }

    [Fact]
    public void RunningDryItRefillsAtTheNearestPuddle()
    {
        StartGarden();
        Train("Water", "WATER_PLANT", 0.5f, 0.5f);
        WaterAgent agent = Find<WaterAgent>("Water Agent");
        bool ranDry = false;
        // Runs up to 300 steps of 0.1 s (30 s), and ends once the agent has been seen refilling
        // and is back at full water.
        for (int i = 0; i < 300 && !(ranDry && agent.waterLevel.current == agent.waterLevel.maximum); i++)
        {
            Run("wait 0.1");
            // The flag is or-ed in, so a RefillWaterState seen on any one step stays recorded
            // after it leaves the stack.
            ranDry |= agent.AgentStateStack.GetStateStack().Any(s => s is RefillWaterState);
        }
        Assert.True(ranDry);
        Assert.Equal(agent.waterLevel.maximum, agent.waterLevel.current);
        Assert.True(Vector3.Distance(agent.transform.position, Find<WaterPuddle>("Puddle").transform.position) < 4.5f);
        // Standing exactly at the refill radius.
        agent.transform.position = new Vector3(-5.5f, 0, 6);
        // Emptying the agent first makes the refill from this spot show as a return to maximum.
        agent.waterLevel.current = 0;
        agent.RefillFromNearestSource();
        Run("wait 0.1");
        Assert.Equal(agent.waterLevel.maximum, agent.waterLevel.current);
    }

    [Fact]
    public void SwitchingPlantWalksToItThenLeavesItForAnother()
    {
        StartGarden();
        LightPlant[] plants = All<LightPlant>();
        float[] water = plants.Select(p => p.waterLevel.current).ToArray();
        Train("Water", "SWITCH_PLANT", 0.5f, 0.5f);
        WaterAgent agent = Find<WaterAgent>("Water Agent");
        // Train's own waits are enough for the agent to have chosen a plant already.
        APlant first = agent.lastWateredPlant;
        Assert.NotNull(first);
        // Polls in 0.02 s steps for up to 10 s until the agent picks a different plant.
        for (int i = 0; i < 500 && agent.lastWateredPlant == first; i++) Run("wait 0.02");
        Assert.NotEqual(first, agent.lastWateredPlant);
        // The agent must have reached the first plant, standing within that plant's radius, before
        // leaving it.
        Assert.True(Vector3.Distance(agent.transform.position, first.transform.position) < first.radius);
        // Equal compares the arrays element by element, so switching must leave every plant's
        // water exactly as it was.
        Assert.Equal(water, plants.Select(p => p.waterLevel.current).ToArray());
    }
}

public class PlanterAgentTests : GameTest
{
    [Fact]
    public void TrainedToPlantItPlantsASeedThenRests()
    {
        StartGarden();
        Train("Planter", "PLANT", 0.5f, 0.5f);
        Run("wait 1.2");
        PlanterAgent planter = Find<PlanterAgent>("Planter Agent");
        // Four light plants after 1.2 s means the planter added one.
        Assert.Equal(4, All<LightPlant>().Length);
        Assert.True(planter.CooldownTime > 0);
        // The timer text is read now and again a second later. int.Parse throws if either is not a
        // whole number, and the later value must be smaller.
        string number = Find<SpriteText>("ThoughtBubbleTimerNumber").Text;
        Run("wait 1");
        Assert.True(int.Parse(Find<SpriteText>("ThoughtBubbleTimerNumber").Text) < int.Parse(number));
    }

    [Fact]
    public void TrainedToDigItDigsAPuddleWhereNothingIsInTheWay()
    {
        StartGarden();
        Train("Planter", "DIG", 0.5f, 0.5f);
        // Polls in 0.02 s steps for up to 10 s until a second puddle appears, then takes one more
        // step before counting.
        for (int i = 0; i < 500 && All<WaterPuddle>().Length < 2; i++) Run("wait 0.02");
        Run("wait 0.02");
        Assert.Equal(2, All<WaterPuddle>().Length);
        // The dug puddle is the one not named Puddle. Its sprite plays CREATE at first and IDLE
        // 0.6 s later.
        PackedSprite created = All<WaterPuddle>().Single(p => p.name != "Puddle").GetComponentInChildren<PackedSprite>();
        Assert.Equal("CREATE", created.GetCurAnim().name);
        Run("wait 0.6");
        Assert.Equal("IDLE", created.GetCurAnim().name);
    }

    [Fact]
    public void APlantInTheWayTurnsTheDigIntoAWander()
    {
        StartGarden();
        // Drags the planter to ground point (-4.5, 6), which Ground.Mouse turns into screen (310,
        // about 384.9), and gives it 4 s to walk there.
        Run("mouse Planter Agent", "press mouse", "wait 0.1", Ground.Mouse(-4.5f, 6), "wait 0.1", "release mouse", "wait 4");
        PlanterAgent planter = Find<PlanterAgent>("Planter Agent");
        Assert.True(Vector3.Distance(planter.transform.position, new Vector3(-4.5f, 0, 6)) < 0.5f);
        Train("Planter", "DIG", 0.5f, 0.5f);
        Run("wait 0.02");
        // With a plant in the way, no puddle is added and a WanderState is on the stack instead.
        Assert.Single(All<WaterPuddle>());
        Assert.Contains(planter.AgentStateStack.GetStateStack(), s => s is WanderState);
    }
}

public class LightAgentTests : GameTest
{
    [Fact]
    public void TrainedToLightThenSparkItSparksAChain()
    {
        StartGarden();
        // Places two icons: LIGHT_PLANT at grid (0.5, 0.2), which is screen (670, 66), and SPARK
        // at (0.5, 0.95), which is screen (670, 201).
        Train("Light", "LIGHT_PLANT", 0.5f, 0.2f, "SPARK", 0.5f, 0.95f);
        LightPlant[] plants = All<LightPlant>();
        bool lit = false;
        // Runs up to 200 steps of 0.1 s until at least two plants have no light energy, recording
        // whether any plant ever held more than 50.
        for (int i = 0; i < 200 && plants.Count(p => p.lightEnergy.current == 0) < 2; i++)
        {
            Run("wait 0.1");
            lit |= plants.Any(p => p.lightEnergy.current > 50);
        }
        Assert.True(lit);
        Assert.True(plants.Count(p => p.lightEnergy.current == 0) >= 2);
        // Generation 2: a plant sparked by another plant, not by the agent.
        Assert.True(Managers.Achievement.GetAchievement("More than a Seedling").IsFullfilled());
    }
}

public class MoveTests : GameTest
{
    [Fact]
    public void DraggingAnAgentWalksItAroundThePuddle()
    {
        StartGarden();
        WaterAgent agent = Find<WaterAgent>("Water Agent");
        Bounds puddle = Find<WaterPuddle>("Puddle").collider.bounds;
        // Steps 60 times by 0.1 s and fails if the agent's x and z are ever strictly inside the
        // puddle's bounds; a position on the edge of the bounds passes. At the end the agent must
        // be within 0.5 of the target.
        void WalksAroundThePuddleTo(Vector3 target)
        {
            for (int i = 0; i < 60; i++)
            {
                Run("wait 0.1");
                Vector3 p = agent.transform.position;
                Assert.False(p.x > puddle.min.x && p.x < puddle.max.x && p.z > puddle.min.z && p.z < puddle.max.z);
            }
            Assert.True(Vector3.Distance(agent.transform.position, target) < 0.5f);
        }
        // Ground.Mouse(-10, 10.5) gives screen (200, about 448.5).
        Run("mouse Water Agent", "press mouse", "wait 0.1", Ground.Mouse(-10, 10.5f), "wait 0.1", "release mouse");
        WalksAroundThePuddleTo(new Vector3(-10, 0, 10.5f));
        // Straight along x through the puddle.
        agent.transform.position = new Vector3(-16, 0, 6);
        // MoveTowards is called directly, without a drag, so the walk starts from the position set
        // just above.
        agent.MoveTowards(new Vector3(-4, 0, 6));
        WalksAroundThePuddleTo(new Vector3(-4, 0, 6));
    }

    [Fact]
    public void AWalkIntoAnObstacleStops()
    {
        StartGarden();
        WaterAgent agent = Find<WaterAgent>("Water Agent");
        // After a drag towards ground (14, -4) and 8 s, the agent must be short of x 8 and idle.
        Run("mouse Water Agent", "press mouse", "wait 0.1", Ground.Mouse(14, -4), "wait 0.1", "release mouse", "wait 8");
        Assert.True(agent.transform.position.x < 8);
        Assert.True(agent.AgentStateStack.GetCurrentState() is IdleState);
    }
}
