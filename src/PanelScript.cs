using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the sliding panels: opening slides the openOrder bars on, closing slides every bar off.
/// </summary>
public class PanelScript : MonoBehaviour
{
	public enum EState
	{
		Closed,
		Opening,
		Open,
		Closing,
	}

	public List<UIBarSliderScript> allBars = new List<UIBarSliderScript>();
	public List<UIBarSliderScript> openOrder = new List<UIBarSliderScript>();

	private EState state = EState.Closed;

	public virtual void Start()
	{
		foreach (UIBarSliderScript bar in allBars)
		{
			bar.SetState(UIBarSliderScript.EState.Offscreen);
		}
		state = EState.Closed;
	}

	public virtual void Update()
	{
		// Opening ends once every openOrder bar is on, closing once every bar is off.
		if (state == EState.Opening && AllBarsIn(openOrder, UIBarSliderScript.EState.Onscreen))
		{
			state = EState.Open;
		}
		else if (state == EState.Closing && AllBarsIn(allBars, UIBarSliderScript.EState.Offscreen))
		{
			state = EState.Closed;
		}
	}

	public virtual void Open()
	{
		state = EState.Opening;
		foreach (UIBarSliderScript bar in openOrder)
		{
			bar.SetState(UIBarSliderScript.EState.MovingOnscreen);
		}
	}

	public virtual void Close()
	{
		state = EState.Closing;
		foreach (UIBarSliderScript bar in allBars)
		{
			bar.SetState(UIBarSliderScript.EState.MovingOffscreen);
		}
	}

	public EState GetPanelState()
	{
		return state;
	}

	private bool AllBarsIn(List<UIBarSliderScript> bars, UIBarSliderScript.EState barState)
	{
		foreach (UIBarSliderScript bar in bars)
		{
			if (bar.GetState() != barState)
			{
				return false;
			}
		}
		return true;
	}
}
