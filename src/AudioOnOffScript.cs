/*
 * Stores a global sound on/off flag in PlayerPrefs and applies it to the AudioListener, the "Main
 * Menu Music" source and an off-indicator sprite. Other scripts read the static audioStatus (1 on,
 * 0 off) before they play sounds.
 */
using UnityEngine;

public class AudioOnOffScript : MonoBehaviour
{
	public static int audioStatus = 1;
	public GameObject audioOffSprite;

	private void Awake ()
	{
		// Audio stays silent from Awake until Start has loaded the saved status.
		AudioListener.volume = 0f;
	}

	private void Start ()
	{
		audioStatus = PlayerPrefs.GetInt("Audio Status", audioStatus);
		_musicObject = GameObject.Find("Main Menu Music").GetComponent<AudioSource>();
		SetAudio();
	}

	private void SetAudio ()
	{
		if (audioStatus == 1)
		{
			if (audioOffSprite)
			{
				audioOffSprite.SetActive(false);
			}
			AudioListener.volume = 1f;
			_musicObject.volume = 1f;
		}
		else if (audioStatus == 0)
		{
			if (audioOffSprite)
			{
				audioOffSprite.SetActive(true);
			}
			AudioListener.volume = 0f;
			_musicObject.volume = 0f;
		}
	}

	public void OnAudioButtonClicked ()
	{
		// This toggle turns any value other than 1 into 1.
		if (audioStatus == 1)
		{
			audioStatus = 0;
		}
		else
		{
			audioStatus = 1;
		}

		PlayerPrefs.SetInt("Audio Status", audioStatus);
		SetAudio();
	}

	private AudioSource _musicObject;
}
