/*
 * Achievement for a four-plant activation chain; IsFullfilled only reports the inherited flag,
 * which this class never sets itself.
 */
using UnityEngine;

public class MakeFourChainReactionAchievement : AAchievement
{
	public MakeFourChainReactionAchievement ()
	{
	}
	
	#region implemented abstract members of Achievement
	
	public override bool IsFullfilled ()
	{
		return isFullfilled;
	}
	
	public override string GetAchievementName()
	{
		return "Shine On, You Daisy Diamond";
	}
	
	public override string GetAchievementDescription()
	{
		return "Make an activation chain of 4 plants";
	}
	#endregion
}
