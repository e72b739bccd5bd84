/*
 * Shows a number and, when it changes, slides in a badge with the signed difference and an
 * optional note, which stays up for changeDisplayTime before sliding away. SetValue changes the
 * number without showing the badge.
 */
using UnityEngine;

public class ValueAndChangeDisplayScript : MonoBehaviour 
{
	public GameObject valueObject;
	public UILabel valueLabel;
	
	public UIBarSliderScript changeObject;
	public UILabel changeLabel;
	public UILabel changeInfoLabel;
	public float changeDisplayTime = 1.0f;

	private int value = 0;
	private float timer = 0.0f;
	
	void Start()
	{
		changeObject.SetState(UIBarSliderScript.EState.Offscreen);
	}
	
	void Update()
	{
		// The timer counts down only once the badge has settled onscreen, so slide-in time is not
		// part of the display time.
		if (changeObject.GetState() == UIBarSliderScript.EState.Onscreen)
		{
			timer -= Time.deltaTime;
			if (timer <= 0.0f)
			{
				changeObject.SetState(UIBarSliderScript.EState.MovingOffscreen);
			}
		}
	}
	
	public void SetValue(int valueIn)
	{
		value = valueIn;
		valueLabel.text = value.ToString();
	}
	
	public void UpdateValue(int valueIn, string awardText = "", bool instantChangeDisplay = false)
	{
		// Setting the same value again shows nothing.
		if (value != valueIn)
		{
			int valueChange = valueIn - value;
			
			value = valueIn;
			valueLabel.text = value.ToString();
			
			// Any change that isn't positive gets a minus sign, e.g. going from 50 to 30 shows
			// -20.
			changeLabel.text = (valueChange > 0 ? "+" : "-")+Mathf.Abs(valueChange);
			changeInfoLabel.text = awardText;
			timer = changeDisplayTime;
			
			if (instantChangeDisplay)
			{
				changeObject.SetState(UIBarSliderScript.EState.Onscreen);
			}
			else
			{
				changeObject.SetState(UIBarSliderScript.EState.MovingOnscreen);
			}
		}
	}
}
