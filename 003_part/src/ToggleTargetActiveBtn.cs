/*
 * On click, flips target's active state with its children if target is set, then deactivates every
 * object in disableOtherTargets.
 */
using UnityEngine;

public class ToggleTargetActiveBtn : MonoBehaviour {
	
	public Transform target;
	public Transform[] disableOtherTargets;
	
	public void OnClick () {
		if (target) {
			target.gameObject.SetActiveRecursively(!target.gameObject.active);
		}
		for (int i = 0; i < disableOtherTargets.Length; i++) {
			disableOtherTargets[i].gameObject.SetActiveRecursively(false);
		}
	}

}
