/*
 * Plant play tests that start the garden scene through GameTest and advance game time with
 * Run("wait n") or Engine.Wait. They check flower colours, animation names, aura scale and the
 * removal of dead plants. Staged builds a plant with growth thresholds at 10, 20, 30 and 40 and
 * five healthy and five wilting animations. GrowsAndShrinks adds energy to climb those stages,
 * then lets the plant wilt down and disappear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlantTests : GameTest
{
    /// <summary>
    /// Finds the flower sprite child by name, so the plant object must keep a child called
    /// FlowerSprite.
    /// </summary>
    static PackedSprite Flower(LightPlant plant)
    {
        return plant.transform.FindChild("FlowerSprite").GetComponent<PackedSprite>();
    }

    [Fact]
    public void AFlowerShowsItsWaterAndAnUnwateredPlantWiltsThenDies()
    {
        StartGarden();
        LightPlant plant = Find<LightPlant>("Plant 1");
        Run("wait 1");
        // Colours are compared as strings, so the rounding in Color.ToString absorbs small float
        // differences.
        Assert.Equal(new Color(0.1f, 0.9f, 0, 1).ToString(), Flower(plant).color.ToString());
        plant.IncreaseEnergy(10);
        Run("wait 1");
        Assert.Equal(new Color(0, 0.8f, 0.2f, 1).ToString(), Flower(plant).color.ToString());
        plant.IncreaseEnergy(70);
        Run("wait 1");
        Assert.Equal(plant.waterLevel.maximum, plant.waterLevel.current);
        Assert.Equal(Color.red.ToString(), Flower(plant).color.ToString());
        // After 30 seconds without water, the plant wilts and the flower turns black. 9.5 seconds
        // later it plays DIE, and 2.1 more remove it, leaving two plants.
        Run("wait 30");
        Assert.Equal(APlant.PlantState.WILTING, plant.curPlantState);
        Assert.Equal(Color.black.ToString(), Flower(plant).color.ToString());
        Run("wait 9.5");
        Assert.Equal("DIE", Flower(plant).GetCurAnim().name);
        Run("wait 2.1");
        Assert.Null(GameObject.Find("Plant 1"));
        Assert.Equal(2, All<LightPlant>().Length);
    }

    [Fact]
    public void TheAuraPulsesToTheLightsRadius()
    {
        StartGarden();
        Transform aura = GameObject.Find("Plant 1").transform.FindChild("LightEnergyAuraSprite");
        // The aura is small 5.1 seconds in and has grown to a scale near 5 by 2.5 seconds later.
        Run("wait 5.1");
        Assert.True(aura.localScale.x < 0.5f);
        Run("wait 2.5");
        Assert.InRange(aura.localScale.x, 4.5f, 5.5f);
    }

    static T Staged<T>(System.Func<T, AGameEntity.Energy> energy, System.Action<T, float> stages) where T : AGameEntity
    {
        GameObject g = new GameObject("Staged " + typeof(T).Name);
        // The object stays inactive until stages and energy are set, so the component is
        // configured before it is activated.
        g.active = false;
        g.AddComponent<PackedSprite>().textureAnimations = Enumerable.Range(0, 5)
            .SelectMany(i => new[] { new TextureAnim("healthy" + i, 1, true), new TextureAnim("wilting" + i, 1, true) }).ToArray();
        T plant = g.AddComponent<T>();
        // A step of 10 gives thresholds of 10, 20, 30 and 40, and energy starts at 5 of 50.
        stages(plant, 10);
        energy(plant).current = 5;
        energy(plant).maximum = 50;
        g.active = true;
        return plant;
    }

    static void GrowsAndShrinks<T>(T plant, System.Action<float> increase) where T : AGameEntity
    {
        PackedSprite sprite = plant.GetComponent<PackedSprite>();
        // Energy 5 is below the first threshold, so healthy0 plays. +10 reaches 15, past the first
        // threshold, and +30 reaches 45, past all four.
        Assert.Equal("healthy0", sprite.GetCurAnim().name);
        increase(10);
        Assert.Equal("healthy1", sprite.GetCurAnim().name);
        increase(30);
        Assert.Equal("healthy4", sprite.GetCurAnim().name);
        // The wither time is one second, so without energy the plant wilts at its top stage, and
        // another 1.1 seconds moves it down one stage.
        Engine.Wait(1.1f);
        Assert.Equal("wilting4", sprite.GetCurAnim().name);
        Engine.Wait(1.1f);
        Assert.Equal("wilting3", sprite.GetCurAnim().name);
        Engine.Wait(3.3f);
        // Unity's overloaded == reports a destroyed component as null, so this checks that the
        // plant was removed.
        Assert.True(plant == null);
    }

    [Fact]
    public void SeedPlantAndPlantGrowAndShrinkThroughTheirStages()
    {
        StartGarden();
        Plant plant = Staged<Plant>(p => p.plantEnergyLevel, (p, step) =>
        {
            p.plantEnergyLevel = new AGameEntity.Energy();
            p.plantStages = Enumerable.Range(1, 4).Select(i => new Plant.PlantStage { growthAmountRequired = i * step }).ToArray();
            p.timeBeforePlantWitherFromNotWatering = 1;
        });
        // Plant grows through plantEnergyLevel and SeedPlant through waterLevel, and both go
        // through the same checks.
        GrowsAndShrinks(plant, plant.IncreaseEnergy);
        SeedPlant seed = Staged<SeedPlant>(p => p.waterLevel, (p, step) =>
        {
            p.waterLevel = new AGameEntity.Energy();
            p.plantStages = Enumerable.Range(1, 4).Select(i => new SeedPlant.PlantStage { growthAmountRequired = i * step }).ToArray();
            p.timeBeforePlantWitherFromNotWatering = 1;
        });
        GrowsAndShrinks(seed, seed.IncreaseEnergy);
    }
}
