using System;
using System.Collections.Generic;
using UnityEngine;

public class WaterXPlantsAchievement : AAchievement
{
	//This is the number of Unique plants that the player has to water for the acheivement to be fulfilled
	public int numToFulfill = 5;
	
	//This list will contain a list of all unique lightPlants that has been watered and has had their energy level detected
	//to make sure that we do not count them again.
	List<LightPlant> listOfLightPlantsThatHaveDectectedChangeInEnergyLevel = new List<LightPlant>();
	
	public WaterXPlantsAchievement ()
	{

	}
	
	#region implemented abstract members of Achievement
	
	/// <summary>
	/// A plant counts only if it is the last one watered while its agent is in WaterPlantState
	/// during a call, so waterings between calls can be missed.
	/// </summary>
	public override bool IsFullfilled ()
	{
		//If this has been fulfilled terminate.
		if(isFullfilled)
		{
			return true;	
		}
		
		//Get all the WaterAgents 
		WaterAgent[] arr = Generic.GetAllObjectsByType<WaterAgent>();
		
		for(int i = 0; i < arr.Length; i++)
		{
			//Checks if the Agent is currently in a WaterPlantState
			if(arr[i].AgentStateStack.GetCurrentState() != null 
				&& arr[i].AgentStateStack.GetCurrentState() is WaterPlantState
				 && arr[i].lastWateredPlant is LightPlant)
			{
				LightPlant lp = arr[i].lastWateredPlant as LightPlant;
				//Checks if this lightPlant has not been counted yet.
				if(listOfLightPlantsThatHaveDectectedChangeInEnergyLevel.IndexOf(lp) < 0)
				{
					listOfLightPlantsThatHaveDectectedChangeInEnergyLevel.Add(lp);	
						
					if(listOfLightPlantsThatHaveDectectedChangeInEnergyLevel.Count >= numToFulfill)
					{
						isFullfilled = true;	
						return isFullfilled;
					}
				}
			}
		}
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "Freepollen";
	}
	
	public override string GetAchievementDescription()
	{
		return "Water 5 plants";
	}
	#endregion
}
