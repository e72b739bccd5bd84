// Stand-in for the NGUI UI library's tweens: a small working replacement, written from its callers.
// A tween moves its value from where it was to the target over its duration, in unscaled time when
// ignoreTimeScale is set, then calls its finished callback.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public bool ignoreTimeScale = true;
	public float duration = 1f;

	private float factor;
	private Action onFinished;

	public void SetOnFinished(Action callback)
	{
		onFinished = callback;
	}

	/// <summary>
	/// Restarts the object's tween of this kind, adding one if it has none.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween.factor = 0f;
		tween.onFinished = null;
		tween.enabled = true;
		return tween;
	}

	private void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		factor = duration > 0f ? Mathf.Clamp01(factor + delta / duration) : 1f;
		Sample(method == Method.EaseInOut ? factor * factor * (3f - 2f * factor) : factor);
		if (factor >= 1f)
		{
			enabled = false;
			Action finished = onFinished;
			onFinished = null;
			if (finished != null)
			{
				finished();
			}
		}
	}

	protected abstract void Sample(float t);
}

public class TweenAlpha : UITweener
{
	private UIRect rect;
	private float from;
	private float to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.rect = go.GetComponent<UIRect>();
		tween.from = tween.rect.alpha;
		tween.to = alpha;
		return tween;
	}

	protected override void Sample(float t)
	{
		rect.alpha = Mathf.Lerp(from, to, t);
	}
}

public class TweenPosition : UITweener
{
	private bool worldSpace;
	private Vector3 from;
	private Vector3 to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 position, bool worldSpace)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.worldSpace = worldSpace;
		tween.from = worldSpace ? go.transform.position : go.transform.localPosition;
		tween.to = position;
		return tween;
	}

	protected override void Sample(float t)
	{
		if (worldSpace)
		{
			transform.position = Vector3.Lerp(from, to, t);
		}
		else
		{
			transform.localPosition = Vector3.Lerp(from, to, t);
		}
	}
}
