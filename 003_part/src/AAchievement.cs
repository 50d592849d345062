/*
 * Achievement base: subclasses report completion, name and description; flags record completion
 * and player notification.
 */
using UnityEngine;

public abstract class AAchievement : MonoBehaviour
{
	public bool isFullfilled = false;
	
	public bool hasNotifiedPlayer = false;
	public abstract bool IsFullfilled();
	public abstract string GetAchievementName();

	public abstract string GetAchievementDescription();
}
