/*
 * Slides or fades a UI element between an onscreen and an offscreen pose. The onscreen position is
 * the local position the object starts with; the offscreen one is that position pushed one
 * parent-widget width or height off the chosen side, and it is recalculated whenever the parent
 * widget's size changes. SetState jumps straight to a settled state or starts a tween whose finish
 * callback settles it, and each frame the settled state's position or alpha is applied again.
 */
using UnityEngine;

public class UIBarSliderScript : MonoBehaviour 
{
	public enum EState
	{
		Invalid,
		Offscreen,
		MovingOnscreen,
		MovingOffscreen,
		Onscreen,
	}
	
	public enum ESide
	{
		Left,
		Right,
		Top,
		Bottom,
		Fade,
	}
	
	public ESide side;
	public bool matchParentSize = false;
	public float speed = 0.25f;
	
	private EState state = EState.Invalid;
	private Vector3 positionOnscreen;
	private Vector3 positionOffscreen;
	/// <summary>
	/// Parent size from the last calculation, compared each frame to detect a resize.
	/// </summary>
	private int parentWidgetX = 0;
	private int parentWidgetY = 0;
	private UIRect uiRect;
	
	private void Awake()
	{
		uiRect = GetComponent<UIRect>();
		// Captured in Awake before any state change moves the object.
		positionOnscreen = transform.localPosition;
		CalculatePositions();
		
		SetState(EState.Offscreen);
	}
	
	private void OnEnable()
	{
		if (side != ESide.Fade)
		{
			// Anchors are refreshed so the size read next is current, and Update then snaps the
			// element to its state at once.
			UIWidget parentWidget = transform.parent.GetComponentInParent<UIWidget>();
			if (parentWidget != null)
			{
				parentWidget.UpdateAnchors();
			}
		}
		
		Update();
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if (side != ESide.Fade)
		{
			UpdateSize();
		}
		UpdateState();
	}
	
	private void UpdateSize()
	{
		// The search starts at the parent, so a widget on this object itself is never the one
		// measured.
		UIWidget parentWidget = transform.parent.GetComponentInParent<UIWidget>();
		if (parentWidget != null)
		{
			if (parentWidget.width != parentWidgetX || parentWidget.height != parentWidgetY)
			{
				CalculatePositions();
			}
		}
	}
	
	private void CalculatePositions()
	{
		UIWidget parentWidget = transform.parent.GetComponentInParent<UIWidget>();
		if (parentWidget == null)
		{
			return;
		}
		parentWidgetX = parentWidget.width;
		parentWidgetY = parentWidget.height;
		switch(side)
		{
			case(ESide.Left):
			{
				positionOffscreen = positionOnscreen;
				// Example: parent width 1280 and onscreen x 100 give an offscreen x of -1180.
				positionOffscreen.x -= parentWidgetX;
			}
			break;
			
			case(ESide.Right):
			{
				positionOffscreen = positionOnscreen;
				positionOffscreen.x += parentWidgetX;
			}
			break;
			
			case(ESide.Top):
			{
				positionOffscreen = positionOnscreen;
				positionOffscreen.y += parentWidgetY;
			}
			break;
			
			case(ESide.Bottom):
			{
				positionOffscreen = positionOnscreen;
				positionOffscreen.y -= parentWidgetY;
			}
			break;
			
			case(ESide.Fade):
			{
				// Fade keeps a single position and changes alpha instead.
				positionOffscreen = positionOnscreen;
			}
			break;
		}
	}
	
	public void SetState(EState newState)
	{
		// Repeated requests are ignored, so a running tween is not restarted.
		if (state == newState)
		{
			return;
		}
		
		switch(newState)
		{
			case(EState.Offscreen):
			{
				if (side == ESide.Fade)
				{
					uiRect.alpha = 0.0f;
				}
				else
				{
					transform.localPosition = positionOffscreen;
				}
			}
			break;
			
			case(EState.Onscreen):
			{
				if (side == ESide.Fade)
				{
					uiRect.alpha = 1.0f;
				}
				else
				{
					transform.localPosition = positionOnscreen;
				}
			}
			break;
			
			case(EState.MovingOnscreen):
			{
				// Asking to move to where the element already rests returns early and leaves the
				// state unchanged.
				if (state != EState.Onscreen)
				{
					if (side == ESide.Fade)
					{
						TweenAlpha tweenAlpha = TweenAlpha.Begin(gameObject, speed, 1.0f);
						// Unscaled time keeps the tween's duration fixed even when the game's time
						// scale is lowered.
						tweenAlpha.ignoreTimeScale = true;
						tweenAlpha.method = UITweener.Method.EaseInOut;
						tweenAlpha.SetOnFinished(FinishedMovingOnscreen);
					}
					else
					{
						TweenPosition tweenPos = TweenPosition.Begin(gameObject, speed, positionOnscreen , false);
						tweenPos.ignoreTimeScale = true;
						tweenPos.method = UITweener.Method.EaseInOut;
						tweenPos.SetOnFinished(FinishedMovingOnscreen);
					}
				}
				else
				{
					return;
				}
			}
			break;

			case(EState.MovingOffscreen):
			{
				if (state != EState.Offscreen)
				{
					if (side == ESide.Fade)
					{
						TweenAlpha tweenAlpha = TweenAlpha.Begin(gameObject, speed, 0.0f);
						tweenAlpha.ignoreTimeScale = true;
						tweenAlpha.method = UITweener.Method.EaseInOut;
						tweenAlpha.SetOnFinished(FinishedMovingOffscreen);
					}
					else
					{
						TweenPosition tweenPos = TweenPosition.Begin(gameObject, speed, positionOffscreen, false);
						tweenPos.ignoreTimeScale = true;
						tweenPos.method = UITweener.Method.EaseInOut;
						tweenPos.SetOnFinished(FinishedMovingOffscreen);
					}
				}
				else
				{
					return;
				}
			}
			break;
			
		}
		
		state = newState;
	}
	
	private void UpdateState()
	{
		// Settled states are applied again every frame, so a recalculated offscreen position or an
		// outside alpha change is corrected; moving states leave the tween in control.
		switch(state)
		{
			case(EState.Offscreen):
			{
				if (side == ESide.Fade)
				{
					uiRect.alpha = 0.0f;
				}
				else
				{
					transform.localPosition = positionOffscreen;
				}
			}
			break;
			
			case(EState.Onscreen):
			{
				if (side == ESide.Fade)
				{
					uiRect.alpha = 1.0f;
				}
				else
				{
					transform.localPosition = positionOnscreen;
				}
			}
			break;
		}
	}
	
	private void FinishedMovingOnscreen()
	{
		SetState(EState.Onscreen);
	}
	
	private void FinishedMovingOffscreen()
	{
		SetState(EState.Offscreen);
	}
	
	public EState GetState()
	{
		return state;
	}
}
