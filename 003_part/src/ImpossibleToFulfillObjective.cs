/*
 * Objective that never reports fulfilled, so any list holding it never completes.
 */
using UnityEngine;

public class ImpossibleToFulfillObjective : AObjective
{

	public override bool isFullfilled()
	{
		return false;
	}
}
