using UnityEngine;

/// <summary>
/// Frame 1 is the resting look and frame 0 the hover look of the current animation.
/// </summary>
public class PlayPauseToggleBtnMouseOver : MonoBehaviour {
	UIStateToggleBtn toggleBtn;
	
	void Awake () {
		toggleBtn = GetComponent<UIStateToggleBtn>();
	}
	
	// Use this for initialization
	void Start () {
		// Repeated Calls to ensure that proper sprite will be showing
		// First Call changes sprite to stop animation and next call ensures specific frame is shown
		toggleBtn.PlayAnim(toggleBtn.CurAnimIndex, 1);
		// Pausing right after PlayAnim freezes the sprite on the chosen frame.
		toggleBtn.PauseAnim();
	}
	
	void OnMouseOver () {
		toggleBtn.PlayAnim(toggleBtn.CurAnimIndex, 0);
		toggleBtn.PauseAnim();
	}
	
	void OnMouseExit () {
		toggleBtn.PlayAnim(toggleBtn.CurAnimIndex, 1);
		toggleBtn.PauseAnim();
	}

}
