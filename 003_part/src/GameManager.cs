/*
 * Switches the game between running and paused, pausing or resuming every game entity through
 * Managers and showing a pause overlay in front of this object. Winning or losing also pauses all
 * entities, shows its own prefab with a fade-in, plays a sound and fades out the background music.
 * Restart reloads the current level, which resets all of this state.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public enum GameStates {
		RUNNING,
		PAUSED,
	}
	
	/// <summary>
	/// Starts as RUNNING, the enum's first value, so a RUNNING initial state makes
	/// OnActivatePlayGame return at once in Start, while PAUSED goes through the full pause path.
	/// </summary>
	private GameStates currentGameState;
	
	public GameStates initialGameState = GameStates.PAUSED;
	
	public GameObject winGamePrefab;
	public AudioClip winGameAudioClip;
	public GameObject loseGamePrefab;
	public AudioClip loseGameAudioClip;
	
	public GameObject pauseGamePrefab;
	private GameObject pauseGameGameObject;
	
	public void Start() {
		if(initialGameState == GameStates.PAUSED)
			OnActivatePauseGame();
		if(initialGameState == GameStates.RUNNING)
			OnActivatePlayGame();
	}
	
	public void OnActivatePauseGame() {
		// The guard stops a second overlay being created while already paused.
		if(currentGameState == GameStates.PAUSED)
			return;
		
		currentGameState = GameStates.PAUSED;
		Managers.GameEntity.PauseAllGameEntity();
		pauseGameGameObject = Instantiate(pauseGamePrefab) as GameObject;
		pauseGameGameObject.transform.parent = transform;
		pauseGameGameObject.transform.position = transform.position;
		// Translate moves along this object's own forward axis, placing the overlay 3 units out,
		// closer than the 8 used for the win and lose screens.
		pauseGameGameObject.transform.Translate(Vector3.forward * 3.0f);
		iTween.FadeFrom(pauseGameGameObject, 0.0f, 0.3f);
	}
	
	public void OnActivatePlayGame() {
		if(currentGameState == GameStates.RUNNING)
			return;
		
		currentGameState = GameStates.RUNNING;
		Managers.GameEntity.ResumeAllGameEntity();
		Managers.Audio.ResumeBackgroundMusic();
		
		// Fades the overlay out over 0.3 s and destroys it after the same 0.3 s so it disappears
		// when the fade ends; after a win or a loss there is no overlay.
		if(pauseGameGameObject) {
			iTween.FadeTo(pauseGameGameObject, 0.0f, 0.3f);
			Destroy(pauseGameGameObject.gameObject, 0.3f);
		}
	}
	
	public void OnActivateRestartGame() {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public GameStates GetCurrentGameState() {
		return currentGameState;
	}
	
	public void OnWinGame() {
		// The state is set directly and no pause overlay is made, so a later OnActivatePauseGame
		// returns early.
		currentGameState = GameStates.PAUSED;
		Managers.GameEntity.PauseAllGameEntity();
		GameObject g = Instantiate(winGamePrefab) as GameObject;
		g.transform.parent = transform;
		g.transform.position = transform.position;
		g.transform.Translate(Vector3.forward * 8.0f);
		iTween.FadeFrom(g, 0f, 1.0f);
		Managers.Audio.Play(winGameAudioClip, false);
		Managers.Audio.StopBackgroundMusic();
	}
	
	public void OnLoseGame() {
		currentGameState = GameStates.PAUSED;
		Managers.GameEntity.PauseAllGameEntity();
		GameObject g = Instantiate(loseGamePrefab) as GameObject;
		g.transform.parent = transform;
		g.transform.position = transform.position;
		g.transform.Translate(Vector3.forward * 8.0f);
		iTween.FadeFrom(g, 0f, 1.0f);
		Managers.Audio.Play(loseGameAudioClip, false);
		Managers.Audio.StopBackgroundMusic();
	}
}
