/*
 * Achievement met once the scene holds at least numberToFullfill plants, five by default; after
 * that, the stored flag answers every later check.
 */
using UnityEngine;

public class PlantXPlantsAnywhereAchievement : AAchievement
{
	public int numberToFullfill = 5;
	
	public PlantXPlantsAnywhereAchievement ()
	{
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		if(isFullfilled)
		{
			return isFullfilled;	
		}
		
		if(Generic.GetAllObjectsByType<LightPlant>().Length >= numberToFullfill)
		{
			isFullfilled = true;
		}
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "Don’t Stop Be-leafin’";
	}
	
	public override string GetAchievementDescription()
	{
		return "Plant 5 plants anywhere";
	}
	#endregion
}
