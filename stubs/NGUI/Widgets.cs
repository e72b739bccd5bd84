// Stand-in for the NGUI UI library: a small working replacement, written from its callers, with
// only the members the game's scripts, the example and the tests call. Nothing is drawn.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; } = 1f;
}

public class UIPanel : UIRect
{
}

/// <summary>
/// A widget anchored to its root takes the root's size whenever its anchors are updated.
/// </summary>
public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public bool anchorToRoot = false;

	public void UpdateAnchors()
	{
		UIRoot root = GetComponentInParent<UIRoot>();
		if (anchorToRoot && root != null)
		{
			width = root.manualWidth;
			height = root.manualHeight;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
	// A disabled button takes no clicks.
	public bool isEnabled = true;
}

/// <summary>
/// The virtual screen size that the widgets under it are laid out in.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;

	public void UpdateScale(bool updateAnchors)
	{
		if (updateAnchors)
		{
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
			{
				widget.UpdateAnchors();
			}
		}
	}
}

public static class NGUITools
{
	public static void DestroyChildren(Transform t)
	{
		foreach (Transform child in t)
		{
			Object.Destroy(child.gameObject);
		}
	}
}
