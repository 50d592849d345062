/*
 * Achievement that counts puddles appearing far from every puddle already known. Awake snapshots
 * the puddles present at start. Each IsFullfilled call drops destroyed entries, finds puddles not
 * yet listed, counts those far enough from all listed ones, then adds them so later calls treat
 * them as known.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DigXWellsFarFromWaterAchievement : AAchievement
{
	public int numberToFulfill = 3;
	
	List<WaterPuddle> listOfWaterPuddleSinceLastUpdate = new List<WaterPuddle>();
	
	int currentNumberFulfilled = 0;
	
	public DigXWellsFarFromWaterAchievement ()
	{
	}
	
	#region implemented abstract members of Achievement
	
	void Awake()
	{
		listOfWaterPuddleSinceLastUpdate.AddRange(Generic.GetAllObjectsByType<WaterPuddle>());
	}
	
	public override bool IsFullfilled ()
	{
		if(isFullfilled)
		{
			return true;
		}
		CleanList();
		
		// A new puddle counts only if it is at least two thirds of the planter's
		// upperBoundDistance from each known puddle: with 15 that is 10 units, and squared values
		// are compared to avoid square roots.
		float upper = Generic.GetRandomObjectByType<PlanterAgent>().upperBoundDistance;
		
		WaterPuddle[] tempWater= Generic.GetAllObjectsByType<WaterPuddle>();
		if(tempWater.Length != listOfWaterPuddleSinceLastUpdate.Count)
		{	
			WaterPuddle[] newWaterPuddles = GetNewWaterPuddles(listOfWaterPuddleSinceLastUpdate.ToArray(), tempWater);
			for(int i = 0; i < newWaterPuddles.Length; i ++)
			{
				bool fulfilled = true;
				
				for(int j = 0; j < listOfWaterPuddleSinceLastUpdate.Count; j ++)
				{
					float distance = (newWaterPuddles[i].transform.position 
						- listOfWaterPuddleSinceLastUpdate[j].transform.position).sqrMagnitude;
					
					if(distance < Mathf.Pow(upper * 2 / 3, 2))
					{
						fulfilled = false;
						break;
					}
				}
				if(fulfilled)
				{
					currentNumberFulfilled++;
				}
			}
			listOfWaterPuddleSinceLastUpdate.AddRange(newWaterPuddles);
		}
		if(currentNumberFulfilled >= numberToFulfill)
		{
			isFullfilled = true;	
		}
		return isFullfilled;
	}
	
	public WaterPuddle[] GetNewWaterPuddles(WaterPuddle[] oldArray, WaterPuddle[] newArray)
	{
		// Except yields the puddles in newArray that are absent from oldArray, without duplicates.
		return newArray.Except(oldArray).ToArray();
	}

	public override string GetAchievementName()
	{
		return "You’ve Gardenother Thing Comin’";
	}
	
	public override string GetAchievementDescription()
	{
		return "Dig 3 wells far from other wells";
	}
	#endregion

	void CleanList()
	{
		// Unity reports destroyed objects as null; stepping i back rechecks the slot that shifted
		// into place.
		for(int i = 0; i < listOfWaterPuddleSinceLastUpdate.Count; i++)
		{
			if(listOfWaterPuddleSinceLastUpdate[i] == null)
			{
				listOfWaterPuddleSinceLastUpdate.RemoveAt(i);
				i--;
			}
		}
	}
}
