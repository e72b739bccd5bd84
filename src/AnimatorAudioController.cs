/*
 * Forwards a clip to SFXControllerScript at this component's volume, and does nothing if the clip
 * is null or no controller exists.
 */
using UnityEngine;

public class AnimatorAudioController : MonoBehaviour
{
	public float volume = 1f;

	void Start ()
	{
		
	}
	
	void Update ()
	{
	
	}

	public void PlaySound(AudioClip audio)	
	{    
	    if (SFXControllerScript.instance != null && audio != null)
	    {
	        SFXControllerScript.instance.PlaySound(audio, volume);
	    }
	}
}
