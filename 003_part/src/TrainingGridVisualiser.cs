/*
 * Paints a training grid onto a texture. Each pixel is mapped to grid coordinates, classified by
 * an agent's training grid, and coloured by the resulting action index. Awake creates the white
 * texture that UpdateVisualisationPlane later repaints. Update places an indicator at the current
 * normalised values of the agent set by DisplayAgentValues, and RemoveDisplayOfAgentValue clears
 * that agent.
 */
using UnityEngine;

public class TrainingGridVisualiser : UIButton3D
{
	/// <summary>
	/// Read only when Awake creates the texture, so later changes do not resize it.
	/// </summary>
	public int textureSizeX = 128;
	public int textureSizeY = 128;
	
	public GameEntityManager.AgentType agentType; 
	
	// Components
	Texture2D visualisationTexture;
	Agent agentToBePlotted;
	public GameObject agentCurrentValuesIndicator;
	
	/// <summary>
	/// base.Awake is not called.
	/// </summary>
	protected override void Awake () 
	{
		// Overiding parent awake
		visualisationTexture = new Texture2D(textureSizeX, textureSizeY, TextureFormat.ARGB32, false);
		visualisationTexture.anisoLevel = 0;
		// Point filtering keeps each classified cell hard-edged instead of blending neighbouring
		// colours.
		visualisationTexture.filterMode = FilterMode.Point;
		renderer.material.mainTexture = visualisationTexture;
		Color[] pixels = visualisationTexture.GetPixels();
		for (int i = 0; i < pixels.Length; i++) {
			pixels[i] = Color.white;
		}
		visualisationTexture.SetPixels(pixels);
		// Apply uploads the pixels, and the plane stays plain white until the first repaint.
		visualisationTexture.Apply();
	}
	
	public void Update () 
	{
		if (agentToBePlotted && agentCurrentValuesIndicator) {
			agentCurrentValuesIndicator.active = true;
			Vector2 agentCurrentValuesOnTrainingGridNormalised;
			bool isCurrentValuesValid = agentToBePlotted.GetCurrentValuesOnTrainingGridNormalised(out agentCurrentValuesOnTrainingGridNormalised);
			// When the values are invalid, the indicator stays active at its last position.
			if (isCurrentValuesValid) {
				// Values are kept within 0 to 1, so the marker stays on the grid.
				if (agentCurrentValuesOnTrainingGridNormalised.x >= 1) {
					agentCurrentValuesOnTrainingGridNormalised.x = 1;
				}
				if (agentCurrentValuesOnTrainingGridNormalised.y >= 1) {
					agentCurrentValuesOnTrainingGridNormalised.y = 1;
				}
				if (agentCurrentValuesOnTrainingGridNormalised.x <= 0) {
					agentCurrentValuesOnTrainingGridNormalised.x = 0;
				}
				if (agentCurrentValuesOnTrainingGridNormalised.y <= 0) {
					agentCurrentValuesOnTrainingGridNormalised.y = 0;
				}
				// Assigning a Vector2 sets local z to 0, and the next line moves the indicator to
				// a local z of -6.
				agentCurrentValuesIndicator.transform.localPosition = agentCurrentValuesOnTrainingGridNormalised;
				agentCurrentValuesIndicator.transform.localPosition -= Vector3.forward * 6f;
			}
		} else if (agentCurrentValuesIndicator) {
			// With no agent, the indicator is moved 1000 units along +z from the plane and then
			// deactivated.
			agentCurrentValuesIndicator.transform.position = transform.position + Vector3.forward * 1000f;
			agentCurrentValuesIndicator.active = false;
		}
	}
	
	public void DisplayAgentValues (Agent agent) {
		agentToBePlotted = agent;
	}
	
	public void RemoveDisplayOfAgentValue () {
		agentToBePlotted = null;
	}
	
	// Colours each pixel of the plane by the action the training grid classifies there
	public void UpdateVisualisationPlane (GameEntityManager.AgentType agentType) {
		// The agent is found by the passed type, while the colours follow this visualiser's own
		// agentType field. If no agent of that type exists, the texture is left as it is.
		Agent aAgent = Managers.GameEntity.GetAnyAgentOfType(agentType);
		if (!aAgent) {
			return;
		}
		Grid aTrainingGrid = aAgent.GetTrainingGrid();
		float smallestXCoord, largestXCoord, smallestZCoord, largestZCoord;
		aTrainingGrid.GetBoundaryValues(out smallestXCoord, out largestXCoord, out smallestZCoord, out largestZCoord);
		
		Color[] colors = visualisationTexture.GetPixels();
		
		Grid_Point tempGridPoint = new Grid_Point(0f,0f, -1);											// Holder for temporary grid point
		int indexOfIcon = -1;			// Makes sure initial index is invalid since no icon has been classified yet
		for (int i = 0; i < colors.Length; i++) {
			// Pixels run row by row. With a 128-pixel width, i = 300 is column 44 of row 2.
			int xIndexOfPlane = i % textureSizeX;
			int yIndexOfPlane = i / textureSizeX;
			
			// The plotted area begins at the smallest coordinate on each axis.
			float xGridPosition = smallestXCoord + (float) xIndexOfPlane / (float) textureSizeX * (largestXCoord - smallestXCoord);
			// Dividing by the texture size keeps the last column just below the largest value.
			// With x from 0 to 10 and 128 columns, column 127 maps to 9.92.
			float zGridPosition = smallestZCoord + (float) yIndexOfPlane / (float) textureSizeY * (largestZCoord - smallestZCoord);
			
			tempGridPoint.Set(xGridPosition, zGridPosition);
			// One point is reused for every pixel, and only its Coordinate is classified.
			indexOfIcon = aTrainingGrid.ClassifyPoint(tempGridPoint.Coordinate);
			
			colors[i] = GetColorForIndex(indexOfIcon);
		}
		
		visualisationTexture.SetPixels(colors);
		visualisationTexture.Apply();
	}
	
	public Grid GetTrainingGrid (GameEntityManager.AgentType agentType) {
		Agent aAgent = Managers.GameEntity.GetAnyAgentOfType(agentType);
		return aAgent.GetTrainingGrid();
	}
	
	/// <summary>
	/// Any index without a case, including -1, returns white, as does an agent type outside the
	/// three.
	/// </summary>
	Color GetColorForIndex (int index) {
		if (agentType == GameEntityManager.AgentType.WATER_AGENT) {
			switch (index) {
			case 0:
				return new Color (0.3216f, 0.6667f, 0.9608f);
			case 1:
				return new Color (0.3196f, 0.7098f, 0.1098f);
			}
		} else if (agentType == GameEntityManager.AgentType.PLANTER_AGENT) {
			switch (index) {
			case 2:
				return new Color (0.4706f, 0.8f, 0.9372f);
			case 1:
				return new Color (0.4275f, 0.7294f, 0.2471f);
			case 0:
				return new Color (0.7216f, 0.4667f, 0.1922f);
			}
		} else if (agentType == GameEntityManager.AgentType.LIGHT_AGENT) {
			switch (index) {
			case 0:
				return new Color (0.7902f, 0.8376f, 0.1902f);
			case 1:
				return new Color (0.8314f, 0.3333f, 0.3804f);
			case 2:
				return new Color (0.3196f, 0.7098f, 0.1098f);
			}
		}
		return Color.white;
	}	
}
