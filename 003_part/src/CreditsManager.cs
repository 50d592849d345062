using UnityEngine;

public class CreditsManager : MonoBehaviour {
	
	// 3 types of anims
	public PackedSprite[] waterAgent;
	public PackedSprite planterAgent;
	public PackedSprite lightAgent;
	
	void Start () {
		AnimateRandomly();
	}
	
	/// <summary>
	/// Every 1.8 to 3.5 seconds one of the three agent kinds plays a random extra animation.
	/// </summary>
	void AnimateRandomly () {
		int randAgentToAnim = Random.Range(0,3);
		if (randAgentToAnim == 0) {
			foreach(PackedSprite sprite in waterAgent) {
				// The upper bound is exclusive, so every animation after the first two can be picked.
				sprite.DoAnim(Random.Range(2,sprite.textureAnimations.Length));	// Random anims should exclude first 2 anims
			}
		} else if (randAgentToAnim == 1) {
			planterAgent.DoAnim(Random.Range(1,planterAgent.textureAnimations.Length));
		} else {
			lightAgent.DoAnim(Random.Range(1,lightAgent.textureAnimations.Length));
		}
		Invoke("AnimateRandomly", Random.Range (1.8f, 3.5f));
	}
	
	/// <summary>
	/// Any sprite that has stopped falls back to animation 0, its idle loop.
	/// </summary>
	void Update () {
		foreach(PackedSprite sprite in waterAgent) {
			if (!sprite.IsAnimating()) {
				sprite.DoAnim(0);
			}
		}
		if (!planterAgent.IsAnimating()) {
			planterAgent.DoAnim(0);
		}
		if (!lightAgent.IsAnimating()) {
			lightAgent.DoAnim(0);
		}
	}
}
