/*
 * Achievement met when at least five plants exist and every one lies within ten units of its
 * nearest puddle.
 */
using UnityEngine;

public class PlantXPlantsCloseToWaterAchievement : AAchievement
{
	public int count = 0;
	public int numberOfPlantsCloseToWaterToFulfill = 5;
	float closeToWaterUpperBound = 10;
	
	public PlantXPlantsCloseToWaterAchievement ()
	{
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		if(isFullfilled)
		{
			return true;
		}
		
		LightPlant[] lightPlants = Generic.GetAllObjectsByType<LightPlant>();
		
		if(lightPlants.Length < numberOfPlantsCloseToWaterToFulfill)
		{
			return false;	
		}
		
		// count is recomputed from zero on each call rather than accumulated.
		count = 0;
		
		for(int i = 0; i < lightPlants.Length; i++)
		{
			WaterPuddle wp = Generic.GetNearestObjectByType<WaterPuddle>(lightPlants[i].transform.position);
			
			if(wp)
			{
				if((wp.transform.position - lightPlants[i].transform.position).magnitude < closeToWaterUpperBound)
				{
					count++;	
				}
				
				// count equals the plant total only at the last plant and only if none was missed:
				// 6 plants all close pass at the sixth, while 5 close of 6 never do.
				if(count >= numberOfPlantsCloseToWaterToFulfill && count == lightPlants.Length)
				{
					isFullfilled = true;
					break;	
				}
			}
			
		}
		
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "Who Says You Plant Go Home";
	}
	
	public override string GetAchievementDescription()
	{
		return "Have 5 plants close to water (and none far away)";
	}
	#endregion
}
