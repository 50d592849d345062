/*
 * Achievement for a red plant activating a blue one; IsFullfilled only reports the inherited flag,
 * never set here.
 */
using UnityEngine;

public class MakeRedPlantSparkBluePlant : AAchievement
{
	public MakeRedPlantSparkBluePlant ()
	{
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "Twiggy Stardust";
	}
	
	public override string GetAchievementDescription()
	{
		return "Have a red plant activate a blue plant";
	}
	#endregion
}
