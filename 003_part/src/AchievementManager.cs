/*
 * Tracks achievements, announces each newly fulfilled one through a single notification panel, and
 * records completed names in a static list. Awake gathers the achievements and re-marks those
 * already recorded. Update checks one achievement per frame in rotation and queues any new ones.
 * The queue is drained one notification at a time, and a delayed callback reopens the gate after
 * each panel has shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {
	
	public GameObject achievementNotificationReference;
	public AudioClip achievementNotificationSound;
	
	public List<AAchievement> achievementsList = new List<AAchievement>();
	public Queue<AAchievement> achievementQueue = new Queue<AAchievement>();
	/// <summary>
	/// Set when a notification starts and cleared only by DisableAchievementShortcut 7.5 s later,
	/// so queued achievements are shown one after another.
	/// </summary>
	bool isPlayingNotiification;
	
	/// <summary>
	/// Index of the achievement checked this frame. It cycles through 0 to Count-1, so with 4
	/// achievements each one is checked every fourth frame.
	/// </summary>
	int counter;
	
	// Static list of achievements completed, which should persist between plays
	public static List<string> achievementsCompleted = new List<string>();
	
	void Awake () {
		achievementsList.AddRange(Generic.GetAllObjectsByType<AAchievement>());
		// Setting both flags stops Update from announcing again an achievement completed earlier.
		// Names that match no achievement are skipped.
		foreach (string achievementName in achievementsCompleted) {
			AAchievement achievement = GetAchievement(achievementName);
			if (achievement) {
				achievement.isFullfilled = true;
				achievement.hasNotifiedPlayer = true;
			}
		}
	}
	
	void Update () {
		if (achievementsList.Count > 0 && achievementsList[counter].IsFullfilled() && !achievementsList[counter].hasNotifiedPlayer) {
			achievementsList[counter].hasNotifiedPlayer = true;
			if (!achievementNotificationReference) {
				Debug.LogError("No reference attached");
				return;
			}
			achievementsCompleted.Add(achievementsList[counter].GetAchievementName());
			achievementQueue.Enqueue(achievementsList[counter]);
		}
		counter++;
		if (counter >= achievementsList.Count) {
			counter = 0;
		}
		
		// Check queue
		if (achievementQueue.Count > 0 && !isPlayingNotiification) {
			// Only have one achievement play a notification at a time so that it doesnt overlap
			isPlayingNotiification = true;
			PlayAchievementNotification(achievementQueue.Dequeue());
		}
	}
	
	public void DisableAchievementShortcut () {
		achievementNotificationReference.transform.FindChild("collider").gameObject.SetActiveRecursively(false);
		isPlayingNotiification = false;
	}
	
	/// <summary>
	/// The name match ignores case, and the first matching achievement decides. An unknown name
	/// returns false.
	/// </summary>
	public bool IsFullfilled (string achievementName) {
		foreach (AAchievement achievement in achievementsList) {
			if (achievement.GetAchievementName().ToLower().Equals(achievementName.ToLower())) {
				return achievement.IsFullfilled();
			}
		}
		return false;
	}
	
	/// <summary>
	/// Uses the same case-insensitive search and returns null when no name matches, which the check
	/// in Awake relies on.
	/// </summary>
	public AAchievement GetAchievement (string achievementName) {
		foreach (AAchievement achievement in achievementsList) {
			if (achievement.GetAchievementName().ToLower().Equals(achievementName.ToLower())) {
				return achievement;
			}
		}
		return null;
	}
	
	void PlayAchievementNotification (AAchievement achievement) {
		// Fade in panel
		iTween.FadeTo(achievementNotificationReference, iTween.Hash(
			"delay", 0.1f,
			"alpha", 1f,
			"time", 0.7f)
		);
		// Fade out panel
		iTween.FadeTo(achievementNotificationReference, iTween.Hash(
			"delay", 6f,
			"alpha", 0f,
			"time", 0.7f)
		);
		
		// Generate Particles
		if (achievementNotificationReference.GetComponentInChildren<ParticleEmitter>()) {
			achievementNotificationReference.GetComponentInChildren<ParticleEmitter>().Emit();
		}
		achievementNotificationReference.transform.FindChild("Description").GetComponentInChildren<SpriteText>().Text = achievement.GetAchievementDescription();
		achievementNotificationReference.transform.FindChild("Title").GetComponentInChildren<SpriteText>().Text = achievement.GetAchievementName();
		
		achievementNotificationReference.transform.FindChild("collider").gameObject.SetActiveRecursively(true);
		// The fade-out ends at 6.7 s, so this 7.5 s callback disables the collider and frees the
		// queue after the panel is gone.
		Invoke("DisableAchievementShortcut", 7.5f);
		Managers.Audio.Play(achievementNotificationSound, false);
	}
}
