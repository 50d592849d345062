using UnityEngine;

public class HaveXRedPlant : AAchievement
{
	
	/// <summary>
	/// A plant counts when its water fraction is within colourRangeSensitivity of 0 or of 1. With
	/// 0.05 that is at most 0.05 or at least 0.95.
	/// </summary>
	public int numberToFulfill = 5;
	
	public float colourRangeSensitivity = 0.05f;
	
	public HaveXRedPlant ()
	{
		
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		//If achievement is already fulfilled it can't go back to unfullfilled. return;
		if(isFullfilled)
		{
			return true;
		}
		
		//Get the list of plants in the game that the player has made, store it in an array.
		LightPlant[] grid = Generic.GetAllObjectsByType<LightPlant>();
		// Every plant must pass and there must be at least numberToFulfill of them; one plant out
		// of range blocks the achievement.
		if( grid.Length < numberToFulfill)
		{
			//Achievement still not fulfilled.
			return false;
		}
		
		//Looks through the plants to find if all of them are fulfilled.
		bool tempFulfilled = true;
		for(int i = 0; i < grid.Length && tempFulfilled; i++)
		{
			if(grid[i].waterLevel.current / grid[i].waterLevel.maximum >= 1 - colourRangeSensitivity ||
				grid[i].waterLevel.current / grid[i].waterLevel.maximum <= colourRangeSensitivity)
			{
				continue;
			}
			else
			{
				tempFulfilled = false;
			}
		}
		
		if(tempFulfilled)
		{
			isFullfilled = true;
		}
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "99 Red B’looms";
	}
	
	public override string GetAchievementDescription()
	{
		return "Have an all-red garden of at least 5 plants";
	}
	#endregion
}
