using UnityEngine;

/// <summary>
/// Draggable icon that previews an action on a training grid and stays where it is dropped.
/// </summary>
public class ActionPoint : UIButton3D
{
	
	/// <summary>
	/// True while the icon tracks the mouse, false once it is placed on a grid.
	/// </summary>
	public bool isFollowingMouse = true;
	
	// Components
	TrainingActionButton referenceToTrainingActionButton;
	/// <summary>
	/// The last point this icon added, so picking it up again can remove it.
	/// </summary>
	Grid_Point gridPointAfterSetting;
	TrainingGridVisualiser trainingGridVisualiserHit;			// Current Grid visualiser the point hits
	TrainingGridVisualiser trainingGridVisualiserReference;		// Grid visualiser when the user started to drag
	
	Grid_Point prevGridPoint;		// Needed to delete point that has already been added when previewing
	
	// Sound FX
	public AudioClip mouseUpSound;
	public AudioClip mouseDownSound;
	public AudioClip destroyIconSound;
	
	/// <summary>
	/// Must run straight after instantiation; Update relies on the button reference set here.
	/// </summary>
	public void Initialise (TrainingActionButton referenceToTrainingActionButton) {
		this.referenceToTrainingActionButton = referenceToTrainingActionButton;
		
		// Choose sprite based on agent type and action
		PackedSprite sprite = GetComponentInChildren<PackedSprite>();
		// The animation is named after the agent type and its frame is the action type.
		sprite.PlayAnim(referenceToTrainingActionButton.agentType.ToString(), referenceToTrainingActionButton.actionType);
		sprite.PauseAnim();
		
		// Notify game manager that button clipped to prevent button confusion
		Managers.Interface.NotifyMouseClippedWithActionIcon();
	}
	
	public void OnMouseDown () {
		// Picking up a placed icon removes its grid point and detaches it from the grid.
		MakeActive();	// Needed to allow point to dragged off grid
		// Update Visualiser to show action icons clipping to grid
		if (trainingGridVisualiserHit && referenceToTrainingActionButton) {
			trainingGridVisualiserHit.UpdateVisualisationPlane(referenceToTrainingActionButton.agentType);
		}
		Managers.Audio.Play(mouseDownSound, false);
	}
	
	public void OnMouseUp () {
		// Releasing over the button that made the icon discards it.
		if (isFollowingMouse && IsParentButtonAtRay(Managers.Interface.HudCamera.ScreenPointToRay(Input.mousePosition))) {	// If the parent button is showing at the mouse position
			Destroy(gameObject);
			Managers.Audio.Play(destroyIconSound, false);
		}
	}

	// Update is called once per frame
	public void Update () {
		if (isFollowingMouse) {
			// Move icon to mouse position
			Vector3 mousePosition = Managers.Interface.HudCamera.ScreenToWorldPoint(Input.mousePosition);
			// Pushes the icon 5 units forward from the HUD camera's near point so it shows in
			// front of the grids.
			mousePosition += Vector3.forward * 5f;
			
			// Check if another action point of the same type is currently below mouse
			// If there is then move forwards
			ActionPoint prevActionPointAtMousePosition = GetActionPointAtRayThatHasSamePosition(Managers.Interface.HudCamera.ScreenPointToRay(Input.mousePosition), mousePosition);
			// When another icon sits at this spot, this one stays put and adds no preview point.
			if (!prevActionPointAtMousePosition) {
				transform.position = mousePosition;
			}
			
			// Get grid visualiser hit and add grid point
			Vector2 visualisationGridPosition = new Vector2();
			// Casts forward 20 units from the icon, not from the mouse, to find the grid beneath
			// it.
			trainingGridVisualiserHit = GetVisualisationGridAtRay(new Ray(transform.position, Vector3.forward * 20f), out visualisationGridPosition);
			
			// Check and change reference visualiser; Reference visualiser is the visualiser that isnt changed until player releases mouse
			if (!trainingGridVisualiserReference) {
				trainingGridVisualiserReference = trainingGridVisualiserHit;
			}
			
			// The preview point of the last frame is removed before a new one is added, so the
			// grid holds only one preview point at a time.
			if (prevGridPoint != null && !prevActionPointAtMousePosition) {
				// Remove grid point even though it wasnt dropped on the grid to show visual feedback
				// Check if the previous grid position has not been overwritten by another action icon (which becomes the prev grid point)
				Agent agent = Managers.GameEntity.GetAnyAgentOfType(referenceToTrainingActionButton.agentType);
				if (agent) {
					agent.GetTrainingGrid().RemovePoint(prevGridPoint);	// Remove prev
				}
			}
			// The preview point is added to the live training grid, not to a copy.
			if (trainingGridVisualiserHit && !prevActionPointAtMousePosition) {	// Add grid point if action creon was dropped on grid and there isnt another action icon at the position
				// Add grid point
				Grid_Point gridPointToPreview = new Grid_Point(visualisationGridPosition.x, visualisationGridPosition.y, referenceToTrainingActionButton.actionType);
				SetGridPointBasedOnAgentType(gridPointToPreview);
				prevGridPoint = gridPointToPreview;
			}
				
			// Show updated visualisation grid for previewing
			if (trainingGridVisualiserReference) {
				trainingGridVisualiserReference.UpdateVisualisationPlane(referenceToTrainingActionButton.agentType);
			}
			
			// Permanently set graph values and make icon be child of training visualiser
			if (Input.GetButtonUp("LeftClick")) {
				if (trainingGridVisualiserHit) {
					Grid_Point gridPoint = 
						new Grid_Point(visualisationGridPosition.x, visualisationGridPosition.y, referenceToTrainingActionButton.actionType);
					
					// Check if action was clipped
					bool isPointAdded = SetGridPointBasedOnAgentType(gridPoint);
					// With no agent of this type the icon keeps following the mouse and the clip
					// notice stays on.
					if (!isPointAdded) {
						return;	// Dont notify stop clip because point was not actually dropped
					}
					
					// Parenting the icon to the grid makes it move with that grid.
					transform.parent = trainingGridVisualiserHit.transform;
					isFollowingMouse = false;
					Managers.Interface.NotifyMouseUnclippedWithActionIcon();
					
					// Update visualisation plane to show final result if dropped on plane
					trainingGridVisualiserHit.UpdateVisualisationPlane(referenceToTrainingActionButton.agentType);
					
					Managers.Audio.Play(mouseUpSound, false);
				} else {
					// Regardless, tell game manager that the player has realeased mouse
					if (!IsParentButtonAtRay(Managers.Interface.HudCamera.ScreenPointToRay(Input.mousePosition))) {	// If the parent button is not showing at the mouse position
						// Destroy icon if not dropped at an active training visualiser
						Destroy(gameObject);
						
						if (destroyIconSound) {
							Managers.Audio.Play(destroyIconSound, false);
						}
					}
					// Sent even when the icon is dropped back on its button and left alive.
					Managers.Interface.NotifyMouseUnclippedWithActionIcon();
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the first visualiser hit and its texture UV in 0 to 1; textureCoord needs a
	/// MeshCollider to be valid.
	/// </summary>
	TrainingGridVisualiser GetVisualisationGridAtRay (Ray ray, out Vector2 visualisationGridPosition) {
		visualisationGridPosition = Vector3.zero;
		
		// Casts up to 100 units; RaycastAll gives hits in no set order.
		RaycastHit[] hitInfoArray = Physics.RaycastAll(ray, 100f, ~(1 << LayerMask.NameToLayer("HUD")));
		
		// Loop through all hits
		for (int i = 0; i < hitInfoArray.Length; i++) {
			// Prefer to get the Grid visualiser prefab
			TrainingGridVisualiser script = hitInfoArray[i].transform.GetComponent<TrainingGridVisualiser>();
			if (script) {
				visualisationGridPosition = hitInfoArray[i].textureCoord;
				return script;
			}
		}
		return null;
	}
	
	// Used to show grid point freely
	ActionPoint GetActionPointAtRayThatHasSamePosition (Ray ray, Vector3 positionToTest) {
		RaycastHit[] hitInfoArray = Physics.RaycastAll(ray, 100f, ~(1 << LayerMask.NameToLayer("HUD")));
		
		// Loop through all hits
		for (int i = 0; i < hitInfoArray.Length; i++) {
			// Prefer to get the action point
			ActionPoint script = hitInfoArray[i].transform.GetComponent<ActionPoint>();
			if (script && script != this) {
				// A squared distance under 0.02 counts as the same spot, about 0.14 units apart.
				if ((script.transform.position - positionToTest).sqrMagnitude < 0.02f) {
					print("samePositionTestPositive");
					return script;
				}
			}
		}
		
		return null;
	}
	
	// Checks if the button that created this icon is under the ray
	bool IsParentButtonAtRay (Ray ray) {
		RaycastHit[] hitInfoArray = Physics.RaycastAll(ray, 100f, ~(1 << LayerMask.NameToLayer("HUD")));
		
		// Loop through all hits
		for (int i = 0; i < hitInfoArray.Length; i++) {
			// Look for the training action button
			TrainingActionButton trainingActionBtn = hitInfoArray[i].transform.GetComponentInChildren<TrainingActionButton>();
			// Matches on the exact button that spawned this icon, not on any button of the same
			// type.
			if (trainingActionBtn == referenceToTrainingActionButton) {
				return true;
			}
		}
		return false;
	}

	// Returns true or false depending on if point was successfully added
	bool SetGridPointBasedOnAgentType (Grid_Point gridPoint) {
		Agent aAgent = Managers.GameEntity.GetAnyAgentOfType(referenceToTrainingActionButton.agentType);
		if (!aAgent) {	// return if Agent doesnt exist
			return false;
		}
		aAgent.GetTrainingGrid().AddGridPoint(gridPoint);	// Add point
		gridPointAfterSetting = gridPoint;	// Save point as reference
		return true;
	}
	
	/// <summary>
	/// Removes the last point this icon set, then hands the drag back to the mouse.
	/// </summary>
	void MakeActive () {
		Agent aAgent = Managers.GameEntity.GetAnyAgentOfType(referenceToTrainingActionButton.agentType);
		if (aAgent) {
			aAgent.GetTrainingGrid().RemovePoint(gridPointAfterSetting);
			isFollowingMouse = true;
			transform.parent = null;	// If made active irregardless of parent
			// Notify game manager to allow the buttons to be clickable again
			Managers.Interface.NotifyMouseClippedWithActionIcon();
		}
	}
}
