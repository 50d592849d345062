/*
 * Fulfilled once the scene holds no WaterAgent objects, as counted by Generic.GetAllObjectsByType.
 */
using UnityEngine;

public class NoMoreWaterAgentsInSceneObjective : AObjective
{
	public override bool isFullfilled()
	{

		WaterAgent [] allWaterAgents = Generic.GetAllObjectsByType<WaterAgent>();

		if(allWaterAgents.Length <= 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
