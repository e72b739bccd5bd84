/*
 * Each frame, keeps the attached AudioSource enabled exactly when SFXControllerScript reports
 * sound effects on, and writes the flag only when it differs.
 */
using UnityEngine;

public class AudioSourceController : MonoBehaviour
{
	AudioSource audioSource;

	void Awake () 
	{
		audioSource = GetComponent<AudioSource>();
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if (SFXControllerScript.instance != null && audioSource.enabled != SFXControllerScript.instance.SFXEnabled())
        {
            audioSource.enabled = SFXControllerScript.instance.SFXEnabled();
        }
	}
}
