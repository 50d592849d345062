/*
 * Base for win or loss conditions that ObjectivesManager collects at Awake and polls each frame
 * through isFullfilled.
 */
using UnityEngine;

public abstract class AObjective : MonoBehaviour
{

	public bool isAloneEnoughToWinOrLoseGame = false;
	public string objectiveDescription;

	public enum ObjectiveType
	{
		WIN,
		LOSS
	}

	public ObjectiveType objectiveType;

	public abstract bool isFullfilled();
}
