using UnityEngine;

/// <summary>
/// Scales the UI root's width to fit the screen.
/// </summary>

[ExecuteInEditMode]
public class UIRootContentScalerScript : MonoBehaviour
{
	public static UIRootContentScalerScript instance
	{
		get;
		private set;
	}
	
	private void Awake()
	{
		if (instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		SetNGUIWidth();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void SetNGUIWidth()
	{
		// Width follows the aspect ratio; with height 720 on a 16:9 screen this gives 1280.
		float ratio = (float)Screen.width/Screen.height;
		int prevWidth = GetComponent<UIRoot>().manualWidth;
		GetComponent<UIRoot>().manualWidth = Mathf.FloorToInt(GetComponent<UIRoot>().manualHeight*ratio);
		// Rescaling only when the width changed avoids a needless layout pass.
		if (GetComponent<UIRoot>().manualWidth != prevWidth)
		{
			GetComponent<UIRoot>().UpdateScale(true);
		}
	}
}
