/*
 * Lazily created singleton that survives scene loads. It switches the global listener volume
 * between 1 and 0, saves the choice under the "audio" PlayerPrefs key, and restores it in Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private static AudioManager instance;

	public static AudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("Audio Manager").AddComponent<AudioManager>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		// A second instance, such as one placed in a later scene, destroys itself so the first one
		// keeps owning the volume.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		AudioListener.volume = PlayerPrefs.GetFloat("audio", 1f);
	}

	public void ToggleAudio(bool enable)
	{
		PlayerPrefs.SetFloat("audio", AudioListener.volume = enable ? 1f : 0f);
		PlayerPrefs.Save();
	}

	public bool IsAudioOn()
	{
		return AudioListener.volume > 0.9f;
	}
}
