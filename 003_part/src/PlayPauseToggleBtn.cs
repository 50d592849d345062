using UnityEngine;

/// <summary>
/// Expects a UIStateToggleBtn on the parent object.
/// </summary>
public class PlayPauseToggleBtn : MonoBehaviour {
	
	 UIStateToggleBtn uiToggleBtn;
	
	// Use this for initialization
	public void Awake () {
		uiToggleBtn = transform.parent.GetComponent<UIStateToggleBtn>();
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void OnClick () {
		if (uiToggleBtn) { // Check if reference exists
			// The state names the button currently shows, so PLAY pauses and PAUSE plays.
			if (uiToggleBtn.StateName.Equals("PLAY")) {
				Managers.Game.OnActivatePauseGame();
			}
			if (uiToggleBtn.StateName.Equals("PAUSE")) {
				Managers.Game.OnActivatePlayGame();
			}
		}
	}
}
