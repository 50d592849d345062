using UnityEngine;

/// <summary>
/// Keeps the parent tab's visual state matched to the panel every frame.
/// </summary>
public class PanelTabBtn0Fix : MonoBehaviour {
	
	public UIPanelBase panel;	// The UI panel this button toggles
	
		
	// Referencing components
	UIPanelTab button;
	
	// Use this for initialization
	void Awake () {
		button = transform.parent.GetComponent<UIPanelTab>();
		// State 0 marks the panel as shown and state 1 as hidden.
		if (panel.gameObject.active) button.SetState(0);	// Set to state 0 if panel is turned on
	}
	
	// Update is called once per frame
	void Update () {
		if (panel.gameObject.active) {
			button.SetState(0);
		} else {
			button.SetState(1);
		}
	}
}
