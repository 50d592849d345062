/*
 * Exposes the scene's manager components as static properties, filled in Awake from components on
 * this same GameObject. RequireComponent makes Unity add four of them, but ObjectivesManager and
 * InterfaceManager must be added by hand or their properties stay null. Callers should read these
 * from Start or later, because another script's Awake may run before this one.
 */
using UnityEngine;

[RequireComponent (typeof (GameManager))]
[RequireComponent (typeof (AudioManager))]
[RequireComponent (typeof (GameEntityManager))]
[RequireComponent (typeof (AchievementManager))]
public class Managers : MonoBehaviour {
	/// <summary>
	/// If several Managers objects exist, the last one to wake overwrites these statics.
	/// </summary>
	private static GameManager gameManager;
	private static AudioManager audioManager;
	private static GameEntityManager gameEntityManager;
	private static ObjectivesManager objectivesManager;
	private static InterfaceManager interfaceManager;
	private static AchievementManager achievementManager;
	
	public static GameManager Game { get { return gameManager; } }
	public static AudioManager Audio { get { return audioManager; } }
	public static GameEntityManager GameEntity { get { return gameEntityManager; } }
	public static ObjectivesManager Objectives { get { return objectivesManager; } }
	public static InterfaceManager Interface { get { return interfaceManager; } }
	public static AchievementManager Achievement { get { return achievementManager; } }
	
	void Awake() {
		gameManager = GetComponent<GameManager>();
		audioManager = GetComponent<AudioManager>();
		gameEntityManager = GetComponent<GameEntityManager>();
		objectivesManager = GetComponent<ObjectivesManager>();
		interfaceManager = GetComponent<InterfaceManager>();
		achievementManager = GetComponent<AchievementManager>();
	}
}
