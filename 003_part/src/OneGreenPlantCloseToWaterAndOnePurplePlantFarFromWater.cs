/*
 * Achievement reached when at least three plants in the green water band sit near a puddle and at
 * least three in the purple band sit far from every puddle; once reached, it stays true.
 */
using UnityEngine;

public class OneGreenPlantCloseToWaterAndOnePurplePlantFarFromWater : AAchievement
{
	
	public float closeUpperBound = 8;
	
	public float farLowerBound = 20;
	
	public float colourRangeSensitivity = 0.05f;
	
	public OneGreenPlantCloseToWaterAndOnePurplePlantFarFromWater ()
	{
		
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		if(isFullfilled)
		{
			return true;
		}
		
		LightPlant[] grid = Generic.GetAllObjectsByType<LightPlant>();
		int count = 0;
		// Green is a water ratio of 0.3333 plus or minus colourRangeSensitivity, 0.2833 to 0.3833
		// by default; close means the nearest puddle is under closeUpperBound, 8 units.
		foreach(LightPlant plant in grid)
		{
			//Green = close; 
			if(plant.waterLevel.current / plant.waterLevel.maximum <= 0.3333f + colourRangeSensitivity &&
				plant.waterLevel.current / plant.waterLevel.maximum >= 0.3333f - colourRangeSensitivity)
			{
				WaterPuddle w = Generic.GetNearestObjectByType<WaterPuddle>(plant.transform.position);
				if(w && Vector3.Distance(w.transform.position, plant.transform.position) < closeUpperBound)
				{
					count++;
				}
			}
		}
		// Fewer than three close green plants ends the check before the purple pass.
		if(count < 3)	
		{
			return false;
		}
		
		int count2 = 0;
		// Purple is a ratio from 0.675 to 0.775 by default, and far means the nearest puddle lies
		// beyond farLowerBound, 20 units; with no puddles at all, no purple plant counts.
		foreach(LightPlant plant in grid)
		{
			//Purple = far; 
			if(plant.waterLevel.current / plant.waterLevel.maximum <= 0.725f + colourRangeSensitivity &&
				plant.waterLevel.current / plant.waterLevel.maximum >= 0.725f - colourRangeSensitivity)
			{
				WaterPuddle[] arr = Generic.GetAllObjectsByType<WaterPuddle>();
				if(arr.Length > 0)
				{
					if(Vector3.Distance(Generic.GetNearestObjectByType<WaterPuddle>(plant.transform.position)
						.transform.position, plant.transform.position) > farLowerBound)
					{
						count2++;	
					}
				}
			}
		}
		if(count >= 3 && count2 >= 3)
		{
			this.isFullfilled = true;
		}
		return this.isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "Sweet Dreams (Are Made of Trees)";
	}
	
	public override string GetAchievementDescription()
	{
		return "Have 3 green plants close to water and 3 purple plants far from water";
	}
	#endregion
}
