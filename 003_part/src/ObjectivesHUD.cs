/*
 * Fills a sprite text with the winning and then the losing objective descriptions, one per line
 * prefixed by "> ", each group under its own heading.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class ObjectivesHUD : MonoBehaviour {

	private SpriteText spriteText;

	public void Awake()
	{
		spriteText = GetComponent<SpriteText>();
	}

	public IEnumerator Start () 
	{
		// Reading is put off to the end of the first frame, after other objects' Start calls for
		// that frame have run.
		yield return new WaitForEndOfFrame();

		// Iterate through every winning objectives
		spriteText.Text = "Winning Conditions:\n";
		foreach(AObjective objective in Managers.Objectives.winningObjectives)
		{
			spriteText.Text += "> " + objective.objectiveDescription;
			spriteText.Text += '\n';
		}

		// Iterate through every losing objectives
		spriteText.Text += "\nLosing Conditions:\n";
		foreach(AObjective objective in Managers.Objectives.losingObjectives)
		{
			spriteText.Text += "> " + objective.objectiveDescription;
			spriteText.Text += '\n';
		}
	}

}
