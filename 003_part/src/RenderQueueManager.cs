using UnityEngine;
using System;

public class RenderQueueManager : MonoBehaviour {
	
	// Sort materials by group so that we can assign a different render queue to each group
	[Serializable]
	public class QueueGroup
	{
		public int queue;
		public Material[] materials;
	}
	
	public QueueGroup[] queueGroups;

	void Awake()
	{
		// Writes to the shared material assets, so every renderer using one of them gets this
		// queue.
		for (int i = 0; i < queueGroups.Length; ++i)
		{
			QueueGroup queueGroup = queueGroups[i];
			for (int j = 0; j < queueGroup.materials.Length; ++j)
			{
				// Empty slots in the Inspector array are skipped.
				if (queueGroup.materials[j] != null)
				{
					queueGroup.materials[j].renderQueue = queueGroup.queue;
				}
			}
		}
	}
}
