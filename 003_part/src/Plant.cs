using UnityEngine;

/// <summary>
/// Energy selects a stage from plantStages, and the stage plus the health state select the
/// animation.
/// </summary>
public class Plant : AGameEntity
{
	public Energy plantEnergyLevel;
	public PlantState curPlantState;

	[System.Serializable]
	public class PlantStage
	{
		public float growthAmountRequired;
	}
	public enum PlantState
	{
		HEALTHY,
		WILTING
	}

	// Serialised fields
	public bool startWithering = false;
	public float timeSinceLastWatered = 0.0f;
	public float timeBeforePlantWitherFromNotWatering = 10.0f;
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

		if(startWithering)
		{
			// check to see if we waited long enough
			timeSinceLastWatered += Time.deltaTime;
			// Each elapsed interval first turns a healthy plant wilting; later intervals drain one
			// stage's worth of energy each.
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
					// With thresholds {10, 20, 30}, stage 2 drains 20 - 10 = 10, and stage 0
					// drains 10.
					DecreaseEnergy(plantStages[currentGrowthStage].growthAmountRequired);
				}
				else
				{
					// Above the last threshold, the top stage reaches up to the maximum.
					DecreaseEnergy(
						((currentGrowthStage < plantStages.Length ? plantStages[currentGrowthStage].growthAmountRequired : plantEnergyLevel.maximum) - plantStages[currentGrowthStage - 1].growthAmountRequired));	
				}

				// reset the timer
				timeSinceLastWatered = 0;
			}
		}
	}

	public void IncreaseEnergy(float amount)
	{
		// increase energy
		if(curPlantState == PlantState.HEALTHY)
		{
			plantEnergyLevel.current += amount;
		}
		// cap it at max
		if(plantEnergyLevel.current >= plantEnergyLevel.maximum)
		{
			plantEnergyLevel.current = plantEnergyLevel.maximum;
		}
		// this gnome should be healthy after being given some energy
		curPlantState = PlantState.HEALTHY;
		timeSinceLastWatered = 0;

		// check if need to update its stage
		ProcessAnyStageChange();

		// lets make sure it starts to wither when its awake
		if(!startWithering)
		{
			startWithering = true;
		}
	}

	public void DecreaseEnergy(float amount)
	{
		plantEnergyLevel.current -= amount;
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
		// The stage is the number of leading thresholds the energy strictly exceeds, so thresholds
		// must ascend: with {10, 20, 30}, energy 20 gives stage 1 and 31 gives 3.
		while((theStage < plantStages.Length) &&
		      (plantEnergyLevel.current > plantStages[theStage].growthAmountRequired))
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
