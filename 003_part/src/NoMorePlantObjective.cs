/*
 * Fulfilled once no APlant objects remain, as found by Generic.GetAllObjectsByType.
 */
using UnityEngine;

public class NoMorePlantObjective : AObjective
{
	public override bool isFullfilled()
	{
		APlant [] plantAgents = Generic.GetAllObjectsByType<APlant>();
		if(plantAgents.Length <= 0)
		{
			Debug.Log("test");
			return true;
		}
		else
		{
			return false;
		}
	}
}
