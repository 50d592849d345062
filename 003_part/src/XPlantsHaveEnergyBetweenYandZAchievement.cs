/*
 * Achievement met once numberToFulfill plants, five by default, have a water ratio between
 * energyLowerBound and energyUpperBound inclusive.
 */
using UnityEngine;

public class XPlantsHaveEnergyBetweenYandZAchievement : AAchievement
{
	public float energyLowerBound;
	
	public int numberToFulfill = 5;
	public float energyUpperBound = 1f;
	
	public XPlantsHaveEnergyBetweenYandZAchievement ()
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
		for(int x = 0 ; x < grid.Length; x ++)
		{
			// The ratio is current over maximum: with bounds 0.5 and 1, a plant at 6 of 10 counts,
			// and the loop stops as soon as the fifth match is found.
			if(grid[x].waterLevel.current / grid[x].waterLevel.maximum >= energyLowerBound &&
				grid[x].waterLevel.current / grid[x].waterLevel.maximum <= energyUpperBound)
			{
				count++;
				if(count >= numberToFulfill)
				{
					isFullfilled = true;
					return isFullfilled;
				}
			}
		}
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "XPlantsHaveEnergyBetweenYandZAchievement";
	}
	
	public override string GetAchievementDescription()
	{
		return "XPlantsHaveEnergyBetweenYandZAchievement";
	}
	#endregion
}
