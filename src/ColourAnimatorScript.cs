/*
 * Animates a UI Text's colour through a sequence of stages, then restores the colour it had at
 * Awake. Play restarts at stage 0 from the current colour. Each stage blends from the colour at
 * its start to colours[stage] over durations[stage] seconds of scaled time, and after the last
 * stage Idle resets the text to the initial colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColourAnimatorScript : MonoBehaviour
{
	public float[] durations;
	public Color[] colours;

	enum EState
	{
		Idle,
		Play
	}

	Color initialColour;
	EState state = EState.Idle;	
	float time = 0f;
	int stage = 0;
	Color stageStartColour;
   	Text text;

	void Awake ()
	{
		text = GetComponent<Text>();
		initialColour = GetColour();
	}

	void Start ()
	{
	}
	
	void Update ()
	{
		UpdateState();
	}
	
    void SetState(EState newState)
    {

    	switch(newState)
    	{	
    		case EState.Idle:
    		{
    			SetColour(initialColour);
    		}
    		break;

    		case EState.Play:
    		{
    			time = 0f;
    			stage = 0;
    			stageStartColour = GetColour();
    		}
    		break;

    	}

    	state = newState;
    }

    void UpdateState()
    {
    	switch(state)
    	{
			case EState.Idle:
    		{
    		}
    		break;

    		case EState.Play:  
    		{
    			time += Time.deltaTime;
    			float progress = 1f;
    			// A zero or negative duration completes its stage in a single frame.
    			if (durations[stage] > 0f)
    			{
    				progress = Mathf.Clamp(time / durations[stage], 0f, 1f);
    			}

    			SetColour(Color.Lerp(stageStartColour, colours[stage], progress));

    			if (progress >= 1f)
    			{
    				stage++;
    				// The stage count comes from durations. After the last stage the text snaps
    				// back to initialColour instead of keeping the final colour.
    				if (stage < durations.Length)
    				{
    					stageStartColour = GetColour();
    					time = 0f;
    				}
    				else
    				{
    					SetState(EState.Idle);
    				}
    			}
    		}
    		break;

    	}
    }

    void SetColour(Color newColor)
    {
    	if (text)
    	{
    		text.color = newColor;
    	}
    }

    Color GetColour()
    {
    	if (text)
    	{
    		return text.color;
    	}
    	return Color.white;
    }

    public void Play()
    {
    	SetState(EState.Play);
    }

    public void Stop()
    {
    	SetState(EState.Idle);
    }
}
