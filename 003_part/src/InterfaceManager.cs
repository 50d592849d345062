/*
 * Turns left-mouse input into agent selection, move orders and agent placement, with MouseState
 * carrying the interaction across frames. Pressing on an agent records it and the screen position.
 * On release, the agent is sent to the terrain point under the cursor if the mouse moved at least
 * the threshold; otherwise it is selected. In ADD_NEW_AGENT state a release on terrain spawns an
 * agent through GameEntityManager, and with no button event, hovering shows thought bubbles.
 * Selection drives the training panel, the TrainingGridVisualiser displays and the destroy button.
 */
using UnityEngine;

public class InterfaceManager : MonoBehaviour {
	public enum MouseState {
		DEFAULT,
		MOUSE_DOWN_ON_AGENT,
		MOUSE_UP_WITH_ACTION_ICON,
		ADD_NEW_AGENT
	}
	
	public MouseState currentMouseState;
	private Agent mouseDownAgent;
	private Agent currentSelectedAgent;	// may be undefined if no agent selected
	
	private Vector3 mouseDownPositionOnScreen;
	/// <summary>
	/// Measured in screen pixels and compared as a squared distance.
	/// </summary>
	public float mousePosDiffSensitivityThreshhold = 5.0f;
	
	public GameObject moveToPositionIndicatorPrefab;
	private GameObject mousePointerInstance;
	
	public AudioClip agentClickedSound;
	public AudioClip agentSetToMoveSound;
	
	/// <summary>
	/// The agent whose hover bubble is shown; the selected agent's bubble is left on when the hover
	/// moves away.
	/// </summary>
	private Agent agentWithThoughtBubble;
	private GameEntityManager.AgentType agentTypeToAdd;
	
	public UIButton destroyAgentButtonReference;
	
	public Transform mainMenuReference;
	
	private OrthographicCamera orthoCam;

	// Getters n Setters
	public MouseState CurrentMouseState {
		get { return currentMouseState; }
	}
	
	private Camera hudCamera;
	public Camera HudCamera {
		get { return hudCamera; }
	}
	
	private 	UIPanelManager trainingPanelManager;
	
	public void Awake() {
		orthoCam = (Camera.main.gameObject.GetComponent(typeof(OrthographicCamera)))
					as OrthographicCamera;
		
		// hudCamera ends as the last non-main camera in the list, and an error is logged for each
		// such camera without "hud" in its name.
		foreach(Camera c in Camera.allCameras)
			if(c != Camera.main) {
				hudCamera = c;
				if(c.name.ToLower().IndexOf("hud") < 0)
					Debug.LogError("Cant find HUD Camera!");
			}
		
		GameObject trainingPanelV2Object = GameObject.Find("Training Panel Manager");
		if(!trainingPanelV2Object)
			Debug.LogError("There is no Training Panel Manager");
		else
			trainingPanelManager = trainingPanelV2Object.GetComponent<UIPanelManager>();
	}
	
	public void Update() {
		if(Input.GetKeyDown(KeyCode.F1))
			Managers.GameEntity.RemoveAgent(Generic.GetRandomObjectByType<WaterAgent>());
		if(Input.GetKeyDown(KeyCode.F2))
			Managers.GameEntity.RemoveAgent(Generic.GetRandomObjectByType<PlanterAgent>());
		if(Input.GetKeyDown(KeyCode.F3))
			Managers.GameEntity.RemoveAgent(Generic.GetRandomObjectByType<LightAgent>());
		if(Input.GetKey(KeyCode.F4)) {
			Managers.GameEntity.maxNumberOfPlanterAgents += 1;
			Managers.GameEntity.maxNumberOfWaterAgents += 1;
			Managers.GameEntity.maxNumberOfLightAgents += 1;
		}
		DrawMouseAttachments();
		
		if(Input.GetKeyDown(KeyCode.Escape) && mainMenuReference)
			mainMenuReference.gameObject.SetActiveRecursively
				(!mainMenuReference.gameObject.active);
		
		// Release is tested before press, so in a frame with both only the release is handled.
		if(Input.GetButtonUp("LeftClick")) {
			if(IsInvalidPosition()) {
				// Over the HUD or an obstacle a release cancels a drag but keeps adding mode, so
				// placement can be retried.
				if(currentMouseState != MouseState.ADD_NEW_AGENT)
					currentMouseState = MouseState.DEFAULT;
				if(orthoCam)
					orthoCam.DisableDragScroll();
				return;
			}
			
			if(currentMouseState == MouseState.MOUSE_DOWN_ON_AGENT) {
				if(IsMouseFarEnoughFromMouseDownPosition()) {
					// valid terrain position
					Vector3 terrainPosition = new Vector3();
					// A drag that ends off terrain gives no move order, and the state is still
					// reset below.
					if(GetTerrainPositionAtRay
							(Camera.main.ScreenPointToRay(Input.mousePosition),
							 		out terrainPosition)) {
						Managers.Audio.Play(agentSetToMoveSound, false);
						mouseDownAgent.MoveTowards(terrainPosition);
					}
				}
				else {
					// this is just a left click, so select the mouse down agent
					if(currentSelectedAgent != null
						&& currentSelectedAgent != mouseDownAgent)
						HandleAgentDeselected();

					// New Selected Agent
					currentSelectedAgent = mouseDownAgent;
					HandleAgentSelected();
				}
				
				// This reset runs after both a drag and a click, so every release leaves the drag
				// state.
				mouseDownAgent = null;
				currentMouseState = MouseState.DEFAULT;
			}
			else if(currentMouseState == MouseState.ADD_NEW_AGENT) {
				// Placement needs terrain to be the nearest hit, so releasing over an agent or
				// other object standing on terrain adds nothing.
				bool isFirstItemInRay = false;
				Vector3 terrainPosition = new Vector3();
				bool isTerrainAtRay =
					GetTerrainPositionAtRay(Camera.main.ScreenPointToRay
						(Input.mousePosition), out terrainPosition, 
							out isFirstItemInRay);
				// there is a terrain to add
				if(isTerrainAtRay && isFirstItemInRay) {
					// Add/Instantiate the agent
					Managers.GameEntity.InstantiateAgent(agentTypeToAdd, 
												terrainPosition);
					// if shift key is not help down, escape adding mode
					if(!Input.GetKey(KeyCode.LeftShift))
						currentMouseState = MouseState.DEFAULT;
				}
			}
			else if(!IsMouseFarEnoughFromMouseDownPosition()) {
				// Reached in DEFAULT or MOUSE_UP_WITH_ACTION_ICON; a short click on empty ground
				// deselects and dismisses the panel, while a drag such as a camera scroll keeps
				// the selection.
				HandleAgentDeselected();
				trainingPanelManager.Dismiss();
			}
			
			if(orthoCam)
				orthoCam.DisableDragScroll();
		}
		
		// Left Mouse Key Button Down
		else if(Input.GetButtonDown("LeftClick")) {
			// Presses are ignored over the HUD and in any state but DEFAULT, so adding mode and
			// the action icon state pick no agent.
			if(!IsHitHUDLayer() && currentMouseState == MouseState.DEFAULT) {
				
				// GETTING THE OBJECT TO BE PICKED (if any)
				Agent tempAgent
					= Managers.GameEntity.GetAgentAtRay
						(Camera.main.ScreenPointToRay(Input.mousePosition));
				
				// Stored for every press in DEFAULT, on an agent or not, as the reference for the
				// drag-or-click test on release.
				mouseDownPositionOnScreen = Input.mousePosition;
				
				// GIVING ACTION BASED ON TYPE OF PICKED OBJECT
				if(tempAgent) {
					Managers.Audio.Play(agentClickedSound, false);
					currentMouseState = MouseState.MOUSE_DOWN_ON_AGENT;
					mouseDownAgent = tempAgent;
				}
				else {
					// Pressing empty ground starts drag scrolling, which the release turns off
					// again.
					if(orthoCam)
						orthoCam.EnableDragScroll();
					currentMouseState = MouseState.DEFAULT;
				}
			}
		}
		
		// Nothing is clicked, just mouse pointing around for 
		// show and tell
		else {
			
			// COLLIDER AND RAYCAST VERSION
			if(IsHitHUDLayer())
				return;
			
			Agent pointingAndOverSelectableObject =
				Managers.GameEntity.GetAgentAtRay
					(Camera.main.ScreenPointToRay(Input.mousePosition));
				
			if(pointingAndOverSelectableObject) {
				// The selected agent already shows its bubble, so hovering it changes nothing;
				// moving to another agent hides the old bubble unless it belongs to the selected
				// agent.
				if(pointingAndOverSelectableObject != currentSelectedAgent) {
					if(agentWithThoughtBubble == null) {
						agentWithThoughtBubble = pointingAndOverSelectableObject;
						agentWithThoughtBubble.ActivateThoughtBubble();
					}
					else if(pointingAndOverSelectableObject != 
								agentWithThoughtBubble) {
						if(currentSelectedAgent != 
							agentWithThoughtBubble) {
							agentWithThoughtBubble.DeactivateThoughtBubble();
						}

						agentWithThoughtBubble = pointingAndOverSelectableObject;
						agentWithThoughtBubble.ActivateThoughtBubble();
					}
				}
			}
			else if(
				currentSelectedAgent != agentWithThoughtBubble
					&& agentWithThoughtBubble) {
				// With nothing under the cursor the hover bubble is cleared, but if it belongs to
				// the selected agent it stays on and agentWithThoughtBubble keeps pointing at it.
				agentWithThoughtBubble.DeactivateThoughtBubble();
				agentWithThoughtBubble = null;
			}
		}
	}

	private void HandleAgentSelected() {
		currentSelectedAgent.IsSelected = true;
		currentSelectedAgent.ActivateThoughtBubble();

		// The panel index is the enum value: 0 for water, 1 for planter, 2 for light.
		trainingPanelManager.BringIn(
			(int)Managers.GameEntity.GetAgentType(currentSelectedAgent));
		
		// displaying
		TrainingGridVisualiser[] trainingGridVisualisers =
			FindObjectsOfType(typeof(TrainingGridVisualiser))
					as TrainingGridVisualiser[];
		foreach(TrainingGridVisualiser t in trainingGridVisualisers) {
			if(t.agentType == Managers.GameEntity.GetAgentType(
										currentSelectedAgent)) {
				t.DisplayAgentValues(currentSelectedAgent);
			}
		}
		
		// The destroy button is shown only when more than one agent of this type exists, matching
		// RemoveAgent's refusal to remove the last one.
		if(Managers.GameEntity.GetNumOfAgentOfType
				(Managers.GameEntity.GetAgentType(currentSelectedAgent)) > 1) {
			destroyAgentButtonReference.gameObject
				.SetActiveRecursively(true);
		}
	}
	
	public void HandleAgentDeselected() {
		if(currentSelectedAgent == null)
			return;
		// deselect agent
		currentSelectedAgent.IsSelected = false;
		currentSelectedAgent.UnhighlightRelatedPlant();
		currentSelectedAgent.DeactivateThoughtBubble();
		TrainingGridVisualiser[] trainingGridVisualisers =
			FindObjectsOfType(typeof(TrainingGridVisualiser))
					as TrainingGridVisualiser[];
		foreach(TrainingGridVisualiser t in trainingGridVisualisers) {
			if(t.agentType 
					== Managers.GameEntity.GetAgentType(
											currentSelectedAgent)) {
				t.RemoveDisplayOfAgentValue();
			}
		}
		
		// deselect button related to it
		destroyAgentButtonReference.gameObject.SetActiveRecursively(false);
		
		// set this script state to store null
		currentSelectedAgent = null;
	}
	
	private void DrawMouseAttachments() {
		// The indicator exists once a drag from an agent passes the threshold, or for the whole of
		// adding mode; otherwise it is destroyed.
		if((currentMouseState == MouseState.MOUSE_DOWN_ON_AGENT
				&& IsMouseFarEnoughFromMouseDownPosition())
			|| currentMouseState == MouseState.ADD_NEW_AGENT) {
			if(mousePointerInstance == null && moveToPositionIndicatorPrefab)
				mousePointerInstance = Instantiate(moveToPositionIndicatorPrefab)
					as GameObject;
			
			PackedSprite ps =
				mousePointerInstance.GetComponentInChildren(typeof(PackedSprite))
					as PackedSprite;
			// NO_ACTION takes priority over the state's own animation whenever the cursor is over
			// the HUD or an obstacle.
			if(IsInvalidPosition()) {
				ps.PlayAnim("NO_ACTION");
			}
			else {
				// In adding mode the animation name is the enum name, such as WATER_AGENT.
				switch(currentMouseState) {
				case MouseState.MOUSE_DOWN_ON_AGENT:
					ps.PlayAnim("MOVE_TO_POSITION");
					break;
				case MouseState.ADD_NEW_AGENT:
					(mousePointerInstance.GetComponentInChildren
						(typeof(PackedSprite)) as PackedSprite)
								.PlayAnim(agentTypeToAdd.ToString());
					break;
				}
			}
			
			// The mouse position's z is 0, and the result is then moved one unit along world z.
			Vector3 pointerPosition
				= hudCamera.ScreenToWorldPoint(Input.mousePosition);
			mousePointerInstance.transform.position
				= pointerPosition + Vector3.forward;
		}
		else if(mousePointerInstance != null)
			Destroy(mousePointerInstance);
	}
	
	private bool IsMouseFarEnoughFromMouseDownPosition() {
		Vector3 distance = Input.mousePosition - mouseDownPositionOnScreen;
		float sqrDistance = distance.sqrMagnitude;
		// Squaring avoids a square root: with threshold 5 the limit is 25, so a move of (3, 4)
		// pixels gives 9 + 16 = 25 and counts as a drag, while (3, 3) gives 18 and counts as a
		// click.
		if(sqrDistance >= Mathf.Pow(mousePosDiffSensitivityThreshhold, 2))
			return true;
		else
			return false;
	}
	
	private bool GetTerrainPositionAtRay
						(Ray ray, out Vector3 terrainPosition, 
							out bool isFirstItemInRay) {
		RaycastHit[] allHitsOnRay = Physics.RaycastAll(ray, 100.0f);
		// RaycastAll gives hits in no set order, so they are taken nearest first.
		System.Array.Sort(allHitsOnRay, (a, b) => a.distance.CompareTo(b.distance));
		// Stays true only if no other hit comes before the first terrain hit.
		isFirstItemInRay = true;
		
		for(int i = 0; i < allHitsOnRay.Length; i++) {
			// terrain is in the hit classification
			if(allHitsOnRay[i].transform.root.tag.Equals("terrain")) {
				// The tag is read on the root object, so terrain children count as terrain; after
				// sorting, the nearest terrain hit gives the point.
				terrainPosition = allHitsOnRay[i].point;
				return true;
			}
			// hitting something else
			isFirstItemInRay = false;
		}
		// just to satisfy the compiler to give feedback if all else fails
		terrainPosition = Vector3.zero;
		return false;
	}
	
	private bool GetTerrainPositionAtRay(Ray ray, out Vector3 terrainPosition) {
		bool tempBool;
		return GetTerrainPositionAtRay(ray, out terrainPosition, out tempBool);
	}
	
	private bool GetTerrainPositionAtRay(Ray ray) {
		Vector3 tempVector = new Vector3();
		return GetTerrainPositionAtRay(ray, out tempVector);
	}
	
	public void NotifyMouseClippedWithActionIcon() {
		// While in this state presses are ignored and releases fall through to the plain-click
		// branch.
		currentMouseState = MouseState.MOUSE_UP_WITH_ACTION_ICON;
	}
	
	public void NotifyMouseUnclippedWithActionIcon() {
		// Only leaves the icon state, so an unclip during adding mode or a drag does not cancel
		// it.
		if(currentMouseState == MouseState.MOUSE_UP_WITH_ACTION_ICON)
			currentMouseState = MouseState.DEFAULT;
	}
	
	public void NotifyChangeToAddAgentState(GameEntityManager.AgentType agentType) {
		currentMouseState = MouseState.ADD_NEW_AGENT;
		agentTypeToAdd = agentType;
	}
	
	public void DeleteCurrentlySelectedAgent() {
		// RemoveAgent still keeps the last agent of a type; the panel is dismissed either way.
		if(currentSelectedAgent != null)
			Managers.GameEntity.RemoveAgent(currentSelectedAgent);
		else
			print ("why null");
		trainingPanelManager.Dismiss();
		currentMouseState = MouseState.DEFAULT;
	}
	
	private bool IsHitHUDLayer() {
		RaycastHit[] allHitHud = Physics.RaycastAll(
			hudCamera.ScreenPointToRay(Input.mousePosition), 100.0f,
			1 << LayerMask.NameToLayer("HUD"));
		if(allHitHud.Length > 0)
			return true;
		return false;
	}
	
	// To see if position is overlapped with something that is 
	// not desicable of being seen through
	private bool IsInvalidPosition() {
		// Overlapping with HUD
		RaycastHit[] allHitHud = Physics.RaycastAll(
			hudCamera.ScreenPointToRay(Input.mousePosition), 100.0f,
			1 << LayerMask.NameToLayer("HUD"));
		if(allHitHud.Length > 0)
			return true;
		
		// Overlapping with obstacles
		RaycastHit[] allHit = Physics.RaycastAll(
			Camera.main.ScreenPointToRay(Input.mousePosition), 100.0f);
		if(allHit.Length > 0) {
			foreach(RaycastHit r in allHit) {
				if(r.transform && r.transform.gameObject.tag == "obstacle")
					return true;
			}
		}
		return false;
	}
}
