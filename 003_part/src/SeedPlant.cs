using UnityEngine;

/// <summary>
/// Same staging as Plant, but driven by the APlant water level, with the energy methods as
/// overrides.
/// </summary>
public class SeedPlant : APlant
{
	[System.Serializable]
	public class PlantStage
	{
		public float growthAmountRequired;
	}

	// Serialised fields
	public PlantStage[] plantStages;

	private int currentGrowthStage;
	private PackedSprite packedSprite;

	public void Awake ()
	{
		packedSprite = GetComponent<PackedSprite>();
		ProcessAnyStageChange();
	}

	public override void Update ()
	{
		// For selection of entity
		if(isPaused) return;
		base.Update();

		if(witherPlantWhenAwake)
		{
			// check to see if we waited long enough
			timeSinceLastWatered += Time.deltaTime;
			// Each elapsed interval first turns a healthy plant wilting; later intervals drain one
			// stage's worth of water.
			if(timeSinceLastWatered > timeBeforePlantWitherFromNotWatering)
			{
				// if this is called when the plant is healthy, we need to change it to wilt at first
				if(curPlantState == PlantState.HEALTHY)
				{
					curPlantState = PlantState.WILTING;
					ProcessAnyStageChange();
				}

				// check if we have lower stages, we dont want to decline past them
				else if(currentGrowthStage - 1 < 0)
				{
					// With thresholds {10, 20, 30}, stage 2 drains 10, and stage 0 drains the
					// first threshold.
					DecreaseEnergy(plantStages[currentGrowthStage].growthAmountRequired);
				}
				else
				{
					// Above the last threshold, the top stage reaches up to the maximum.
					DecreaseEnergy(
						((currentGrowthStage < plantStages.Length ? plantStages[currentGrowthStage].growthAmountRequired : waterLevel.maximum) - plantStages[currentGrowthStage - 1].growthAmountRequired));	
				}

				// reset the timer
				timeSinceLastWatered = 0;
			}
		}
	}

	public override void IncreaseEnergy(float amount)
	{
		// increase energy
		if(curPlantState == PlantState.HEALTHY)
		{
			waterLevel.current += amount;
		}
		// cap it at max
		if(waterLevel.current >= waterLevel.maximum)
		{
			waterLevel.current = waterLevel.maximum;
		}
		// this gnome should be healthy after being given some energy
		curPlantState = PlantState.HEALTHY;
		timeSinceLastWatered = 0;

		// check if need to update its stage
		ProcessAnyStageChange();

		// lets make sure it starts to wither when its awake
		if(!witherPlantWhenAwake)
		{
			witherPlantWhenAwake = true;
		}
	}

	public override void DecreaseEnergy(float amount)
	{
		waterLevel.current -= amount;
		// this gnome isnt healthy anymore
		curPlantState = PlantState.WILTING;
		// check if need to update its stage
		ProcessAnyStageChange();
		// if this gnome's health is 0 despite being fed, it is wilted/died
		if(currentGrowthStage <= 0)
		{ 
			ProcessDeathSequence();
		}
	}

	/// <summary>
	/// Processes whether or not there is a stage change for this plant.
	/// Changes the animation and checks for lower stage, etc.
	/// </summary>
	private void ProcessAnyStageChange()
	{
		// we need to know what state we are in
		int theStage = 0;
		// Counts the leading thresholds the water strictly exceeds; thresholds must ascend.
		while((theStage < plantStages.Length) &&
		      (waterLevel.current > plantStages[theStage].growthAmountRequired))
		{
			theStage++;
		}
		currentGrowthStage = theStage;
		// make sure the current animation exists
		if(packedSprite.GetAnim(curPlantState.ToString().ToLower() + currentGrowthStage) == null)
		{
			return;
		}
		packedSprite.PlayAnim(curPlantState.ToString().ToLower() + currentGrowthStage);
	}
}
