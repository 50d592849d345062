/*
 * Puddle entity that plays its CREATE animation on its first update, then switches to IDLE
 * whenever no animation is playing.
 */
using UnityEngine;

public class WaterPuddle : AGameEntity 
{
	public float waterPuddleRadius;
	private PackedSprite packedSprite;
	private bool runOnce = false;
	
	public float lifeTimeInSeconds;

	public void Awake()
	{
		packedSprite = transform.GetComponentInChildren<PackedSprite>();
	}

	public void Update ()
	{
		if(!runOnce)
		{
			runOnce = true;
			packedSprite.PlayAnim("CREATE");
		}

		base.Update();

		if(!packedSprite.IsAnimating())
		{
			packedSprite.DoAnim("IDLE");
		}
	}
}
