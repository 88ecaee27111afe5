/*
 * Keeps a Toggle in step with the global audio state and passes the user's changes on to
 * AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour
{
	private Toggle audioToggleButton;

	private void Awake()
	{
		audioToggleButton = GetComponent<Toggle>();
	}

	private void Start()
	{
		audioToggleButton.isOn = AudioListener.volume > 0.9f;
	}

	public void ToggleAudio(bool enable)
	{
		AudioManager.Instance.ToggleAudio(enable);
	}
}
