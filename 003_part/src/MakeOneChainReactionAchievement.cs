/*
 * Achievement for one plant activating another; IsFullfilled only reports the inherited flag,
 * which this class never sets itself.
 */
using UnityEngine;

public class MakeOneChainReactionAchievement : AAchievement
{
	public MakeOneChainReactionAchievement ()
	{
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "More than a Seedling";
	}
	
	public override string GetAchievementDescription()
	{
		return "Have a plant activate another plant";
	}
	#endregion
}
