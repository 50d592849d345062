/*
 * Counts healthy plants whose water is near maximum and is fulfilled when that count reaches
 * numberOfPlantsRequired.
 */
using UnityEngine;

public class MoreThanXPlantFullyGrownObjective : AObjective
{

	public int numberOfPlantsRequired;
	public float fullyGrownEnergyLevelDefinition = 0.9f;

	public override bool isFullfilled()
	{

		int numPlantsFulfilled = 0;

		APlant [] plantAgents = Generic.GetAllObjectsByType<APlant>();

		// With fewer plants than required the count can't be met, so counting is skipped and the
		// result is false.
		if(plantAgents.Length >= numberOfPlantsRequired)
		{
			foreach(APlant plant in plantAgents)
			{

				// With maximum 10 and the default 0.9, current must reach at least 9.
				bool isFullyGrown = plant.waterLevel.current / plant.waterLevel.maximum >= fullyGrownEnergyLevelDefinition;
				bool isAlive = plant.curPlantState == APlant.PlantState.HEALTHY;

				if(isFullyGrown && isAlive)
				{
					numPlantsFulfilled++;
				}
			}
		}

		if(numPlantsFulfilled >= numberOfPlantsRequired)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
