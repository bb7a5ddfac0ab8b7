/*
 * Plays one-shot sound effects loaded from a Resources path, and keeps named looping sounds on one
 * manager object that is created on first use. Play and Loop return at once unless
 * AudioOnOffScript.audioStatus is 1, while StopLoop runs whatever that value is. Loop gives each
 * path its own child AudioSource set to loop and caches it in audioMap under that path. StopLoop
 * stops that source, removes it from the map and destroys its object. GetManager finds or creates
 * the "AudioManager" object and its component, and marks it to survive scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 *AudioManager. Example Usage
 * AudioManager.Play("tone");
 * AudioManager.Play("tone",0.1f);
 * AudioManager.Play("return",0.1f);
 * AudioManager.Play("step",0.1f);
 * AudioManager.Play("explosion");
 * AudioManager.Play("explosion",0.5f);
 * AudioManager.Play("target");
 * AudioManager.Play("target",0.1f);
 * AudioManager.Play("stomp");
 * AudioManager.Play("wood");
 * AudioManager.Play("piano");
 * AudioManager.Loop("laser",0.1f);
 * AudioManager.Loop("fall",0.1f);
 * AudioManager.StopLoop("laser");
 * AudioManager.StopLoop("fall");
 */
public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Maps each clip path to its looping source. CreateAudioSource adds entries and
    /// DestroyAudioSource removes them. It is built in Awake, which Unity runs during AddComponent
    /// on an active object, so it exists before Loop reads it.
    /// </summary>
    private Dictionary<string, AudioSource> audioMap;

    private static AudioManager GetManager()
    {
        // The lookup runs only while there is no live instance, so later calls reuse the cached
        // component.
        if (_instance == null)
        {
            GameObject gameObject = GameObject.Find("AudioManager");

            if (gameObject == null)
            {
                gameObject = new GameObject("AudioManager");
            }

            _instance = gameObject.GetComponent<AudioManager>();

            if (_instance == null)
            {
                _instance = gameObject.AddComponent<AudioManager>();
            }

            // This keeps the manager and its parented loop sources alive across scene loads, so
            // the entries in audioMap stay valid.
            DontDestroyOnLoad(_instance.gameObject);
        }
        return _instance;
    }

    private void Awake()
    {
        audioMap = new Dictionary<string, AudioSource>();
    }

    public static void Play (string audioClipPath, float volume=1)
    {
		// Muted state: any value other than 1 drops the request without a sound.
		if (AudioOnOffScript.audioStatus != 1)
		{
			return;
		}

        AudioClip audioClip = null;

        // A null or empty path skips loading. A clip that is not found leaves audioClip null, and
        // the check below skips playback.
        if (!string.IsNullOrEmpty(audioClipPath))
        {
            audioClip = Resources.Load<AudioClip>(audioClipPath);
        }

        if (audioClip)
        {
            Play(audioClip, volume);
        }
    }

    public static void Play (AudioClip audioClip, float volume=1)
    {
		if (AudioOnOffScript.audioStatus != 1)
		{
			return;
		}

        // PlayClipAtPoint plays the clip once from a temporary source at the world origin.
        AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, volume);
    }

    public static void Loop (string audioClipPath, float volume=1)
    {
		if (AudioOnOffScript.audioStatus != 1)
		{
			return;
		}

        if (GetManager() == null)
        {
            return;
        }

        AudioSource audioSource = null;

        // The first Loop call for a path creates its source. Later calls reuse the cached one.
        if (GetManager().audioMap.ContainsKey(audioClipPath) == false)
        {
            audioSource = GetManager().CreateAudioSource(audioClipPath);
        }
        else
        {
            audioSource = GetManager().audioMap[audioClipPath];
        }

        // A loop that is already playing keeps its first volume. For example, Loop("laser",0.1f)
        // followed by Loop("laser",0.5f) stays at 0.1. The source is null when the clip failed to
        // load.
        if (audioSource != null && audioSource.isPlaying == false)
        {
            audioSource.volume = volume;
            audioSource.Play();
        }
    }

    public static void StopLoop (string audioClipPath)
    {
        if (GetManager() == null)
        {
            return;
        }
        
        if (GetManager().audioMap.ContainsKey(audioClipPath) == false)
        {
            return;
        }

        AudioSource audioSource = GetManager().audioMap[audioClipPath];

        if (audioSource != null)
        {
            audioSource.Stop();
        }

        // The entry is removed after stopping, so the next Loop for this path loads the clip again
        // and makes a new source.
        GetManager().DestroyAudioSource(audioClipPath);
    }

    private AudioSource CreateAudioSource (string audioClipPath)
    {
        AudioClip audioClip = null;

        if (!string.IsNullOrEmpty(audioClipPath))
        {
            audioClip = Resources.Load<AudioClip>(audioClipPath);
        }

        // A missing clip returns null and adds no map entry, so each later Loop call tries to load
        // it again.
        if (!audioClip) { return null; }

        GameObject audioObject = new GameObject(audioClipPath);
        AudioSource audioSource = audioObject.AddComponent<AudioSource>();
        // Parenting under the manager brings this source under the manager's DontDestroyOnLoad.
        audioSource.transform.parent = this.transform;
        audioSource.clip = audioClip;
        audioSource.loop = true;

        audioMap.Add(audioClipPath, audioSource);

        return audioSource;
    }

    private void DestroyAudioSource (string audioClipPath)
    {
        // Callers check that the key exists first, because the indexer throws for a missing key.
        AudioSource audioSource = audioMap[audioClipPath];
        if (audioSource != null)
        {
            audioMap.Remove(audioClipPath);
            Destroy(audioSource.gameObject);
        }
    }

    private static AudioManager _instance;
}
