using UnityEngine;

/// <summary>
/// Plays the sound effects through its AudioSource while sound is on.
/// </summary>
public class SFXControllerScript : MonoBehaviour
{
	public bool debugOutput = false;
	public bool sfxEnabled = true;

	/// <summary>
	/// One clip for each ESound, in its order.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[(int)ESound.Noof];

	private AudioSource audioSource;

	public static SFXControllerScript instance { get; private set; }

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound(ESound sound)
	{
		PlaySound(sounds[(int)sound], 1.0f);
	}

	public void PlaySound(AudioClip clip, float volume)
	{
		if (!SFXEnabled())
		{
			return;
		}
		if (Debug.isDebugBuild && debugOutput == true)
		{
			Debug.Log("SFXControllerScript: Playing " + clip.name);
		}
		audioSource.PlayOneShot(clip, volume);
	}

	public bool SFXEnabled()
	{
		return sfxEnabled;
	}
}
