/*
 * Shows whether the named achievement is fulfilled by pausing the sprite's first animation on
 * frame 1 (fulfilled) or 0 each time it is enabled.
 */
using UnityEngine;

public class AchievementCheckBox : MonoBehaviour 
{
	public string achievementName;

	PackedSprite packedSprite;

	void Awake()
	{
		packedSprite = GetComponent<PackedSprite>();
	}

	void OnEnable () 
	{
		if(!Managers.Achievement) return;

		if(Managers.Achievement.IsFullfilled(achievementName))
		{
			packedSprite.PlayAnim(0, 1);
			packedSprite.PauseAnim();
		}
		else
		{
			packedSprite.PlayAnim(0, 0);
			packedSprite.PauseAnim();
		}
	}
}
