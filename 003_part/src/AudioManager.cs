/*
 * Plays clips by adding AudioSource components at run time, and keeps one randomly chosen looping
 * background track. Every Play overload passes defaults on to one of two full versions. The
 * Transform version adds a source to the given object, and the Vector3 version creates a new
 * GameObject at that point. Non-looping sources are destroyed after the clip's length, so they
 * remove themselves. The pause, resume and stop methods act on the one background source stored in
 * Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioClip[] backgroundMusic;
	private AudioSource backgroundMusicAudioSource;
	public float backgroundMusicVolume = 0.3f;

	// Use this for initialization
	public void Awake () {
		// Integer Random.Range excludes the maximum, so with three clips the index is 0, 1 or 2;
		// the array needs at least one entry or the indexing below throws.
		int bgMusicIndex = Random.Range(0, backgroundMusic.Length);

		// A null slot leaves no background source, and the pause, resume and stop methods then do
		// nothing.
		if(backgroundMusic[bgMusicIndex]) {
			backgroundMusicAudioSource = 
				Play(backgroundMusic[bgMusicIndex], Camera.main.transform, 
					 backgroundMusicVolume, true);
		}
	}
	
	public void StopBackgroundMusic() {
		if(backgroundMusicAudioSource) {
			FadeAndDestroyAudioSource(backgroundMusicAudioSource, 2);
		}
	}
	
	public void PauseBackgroundMusic() {
		if(backgroundMusicAudioSource && backgroundMusicAudioSource.isPlaying) {
			backgroundMusicAudioSource.Pause();
		}
	}
	
	public void ResumeBackgroundMusic() {
		if(backgroundMusicAudioSource && !backgroundMusicAudioSource.isPlaying) {
			backgroundMusicAudioSource.Play();
		}
	}
	
	public bool DestroyAudioSourceAfterCompletion(AudioSource audioSource) {
		if(audioSource != null) {
			audioSource.loop = false;
			Destroy(audioSource, audioSource.clip.length);
			return true;
		}
		
		return false;
	}
	
	public bool FadeAndDestroyAudioSource(AudioSource audioSource, float time) {
		if(audioSource != null) {
			audioSource.loop = false;
			// Destruction is timed by the clip's full length, not by the fade time, so a faded
			// source stays silent until the clip would have ended.
			Destroy(audioSource, audioSource.clip.length);
			iTween.AudioTo(audioSource.gameObject, 0.0f, 1.0f, time);
			return true;
		}

		return false;
	}
	
	public AudioSource Play(AudioClip clip, bool loop) {
		return Play (clip, Camera.main.transform, 1.0f, 1.0f, loop);
	}

	public AudioSource Play(AudioClip clip, float volume, bool loop) {
		return Play (clip, Camera.main.transform,  
						 volume, 1.0f, loop);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, bool loop) {
		return Play(clip, emitter, 1.0f, 1.0f, loop);
	}

	public AudioSource Play(AudioClip clip, Transform emitter, float volume, bool loop) {
		return Play (clip, emitter, volume, 1.0f, loop);
	}
	
	public AudioSource Play(AudioClip clip, Vector3 point, bool loop) {
		return Play(clip, point, 1.0f, 1.0f, loop);
	}
	
	public AudioSource Play(AudioClip clip, Vector3 point, float volume, bool loop) {
		return Play (clip, point, volume, 1.0f, loop);
	}
	
	//Generic function to play any clip, from any object, with any volume and pitch, with or without looping
	public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch, bool loop){
        if (clip == null)
            return null;
        AudioSource source = emitter.gameObject.AddComponent<AudioSource>() as AudioSource;
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
		source.Play ();
		// loop is set after Play has started; for a non-looping clip only the component is
		// destroyed, and the emitter object stays.
		source.loop = loop;
		if(!loop)
			Destroy(source, clip.length);
        return source;
    }
	public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch, bool loop){
        if (clip == null)
            return null;
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = point;
        AudioSource source = go.AddComponent<AudioSource>() as AudioSource;
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
		source.Play ();
		source.loop = loop;
		if(!loop)
			Destroy(go, clip.length);
        return source;
    }
}
