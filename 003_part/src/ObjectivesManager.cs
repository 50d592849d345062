/*
 * Gathers every AObjective in the scene at Awake into win and loss lists, then each frame checks
 * wins before losses and ends the game through Managers.Game. An objective flagged
 * isAloneEnoughToWinOrLoseGame ends the game alone once fulfilled; otherwise every objective in a
 * list must be fulfilled. After one outcome fires, isActive stays false so neither callback
 * repeats.
 */
using UnityEngine;
using System.Collections.Generic;

using System;

public class ObjectivesManager : MonoBehaviour
{

	public List<AObjective> winningObjectives = new List<AObjective>(); 
	public List<AObjective> losingObjectives = new List<AObjective>();

	/// <summary>
	/// Cleared once an outcome fires; nothing here sets it back.
	/// </summary>
	bool isActive = true;

	// Use this for initialization
	public void Awake ()
	{


		AObjective [] allObjectives = FindObjectsOfType(typeof(AObjective)) as AObjective[];

		foreach(AObjective objective in allObjectives)
		{

			if(objective.objectiveType == AObjective.ObjectiveType.WIN)
			{
				winningObjectives.Add(objective);
			}

			if(objective.objectiveType == AObjective.ObjectiveType.LOSS)
			{
				losingObjectives.Add(objective);
			}

		}

		if(winningObjectives.Count <= 0)
		{
			Debug.LogError("There was no winning objectivers set!");
		}

		if(losingObjectives.Count <= 0)
		{
			Debug.LogError("There was no losing objectivers set!");
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(!isActive)
		{
			return;
		}

		bool haveFulfilledAllWinObjectives = true;
		foreach(AObjective objective in winningObjectives)
		{

			// isFullfilled may run twice per objective per frame when this first test fails.
			if(objective.isAloneEnoughToWinOrLoseGame && objective.isFullfilled())
			{
				isActive = false;
				Managers.Game.OnWinGame();
				return;
			}
			else if(!objective.isFullfilled())
			{
				haveFulfilledAllWinObjectives = false;
			}

		}

		// With an empty win list this stays true, so the game is won on the first Update.
		if(haveFulfilledAllWinObjectives)
		{
			isActive = false;
			Managers.Game.OnWinGame();
			return;
		}

		// An empty losing list never loses.
		bool haveNotYetFulfilledALosingObjective = losingObjectives.Count > 0;
		foreach(AObjective objective in losingObjectives)
		{
			
			if(objective.isAloneEnoughToWinOrLoseGame && objective.isFullfilled())
			{
				isActive = false;
				Managers.Game.OnLoseGame();
				return;
			}
			else if(!objective.isFullfilled())
			{
				haveNotYetFulfilledALosingObjective = false;
			}
			
		}
		
		// True only when every losing objective is fulfilled.
		if(haveNotYetFulfilledALosingObjective)
		{
			isActive = false;
			Managers.Game.OnLoseGame();
		}

	}
}
