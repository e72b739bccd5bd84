/*
 * Shows a singleton alert with a title, a description and optional tick and cross buttons, fading
 * its UIPanel in and out. Alert fills the labels, shows only the buttons that have callbacks and
 * starts FadeOn. Update advances the fade each frame and copies alpha into the panel. The buttons
 * act only in the On state, so taps during a fade are ignored.
 */
using UnityEngine;

public class AlertPanelScript : MonoBehaviour
{
	public float fadeSpeed = 1f;

	public UILabel title;
	public UILabel description;
	public GameObject tickButton;
	public GameObject crossButton;

	/// <summary>
	/// Fade level copied into the panel each frame. It can step slightly past 0 or 1 until the
	/// state change sets it exactly.
	/// </summary>
	private float alpha = 0f;
	private UIPanel myPanel;

	public delegate void ButtonCallback();
	private ButtonCallback crossCallback;
	private ButtonCallback tickCallback;

	public enum EState
	{
		Off,
		On,
		FadeOn,
		FadeOff
	}

	public static AlertPanelScript instance { get; private set; }
	public EState state { get; private set; }
	
	void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

		instance = this;        

        myPanel = GetComponent<UIPanel>();
    }
	
	void Start ()
	{
		SetState(EState.Off);
	}
	
	void Update ()
	{
		UpdateState();

        myPanel.alpha = alpha;
	}

    void SetState(EState newState)
    {
    	switch(newState)
    	{
    		case EState.Off:
    		{	
                // Deactivating the object stops Update, so no fade runs until Alert reactivates
                // it.
                gameObject.SetActive(false);
    			myPanel.alpha = alpha = 0f;
    		}
    		break;

    		case EState.On:
    		{
                gameObject.SetActive(true);
    			myPanel.alpha = alpha = 1f;
    		}           
    		break;

    		// Fades keep the current alpha, so a fade started mid-fade continues from there
    		// instead of restarting.
    		case EState.FadeOn:
            {
                 gameObject.SetActive(true);
            }
    		break;

    		case EState.FadeOff:
            {
                 gameObject.SetActive(true);
            }
    		break;
    	}

    	state = newState;
    }

    void UpdateState()
    {
		switch(state)
    	{
    		case EState.Off:
    		{      			
    		}
    		break;

    		case EState.On:
    		{      			
    		}
    		break;

    		case EState.FadeOn:
    		{
    			// Unscaled time keeps the fade running while Time.timeScale is 0; with fadeSpeed
    			// 2, a full fade takes half a second.
    			alpha += Time.unscaledDeltaTime * fadeSpeed;
    			if (alpha >= 1f)
    			{
    				SetState(EState.On);
    			}
    		}
    		break;

    		case EState.FadeOff:
    		{      			
    			alpha -= Time.unscaledDeltaTime * fadeSpeed;
    			if (alpha <= 0f)
    			{
    				SetState(EState.Off);
    			}
    		}
    		break;
    	}
    }

    public void Alert(string titleText, string descriptionText, ButtonCallback tickCallbackIn, ButtonCallback crossCallbackIn)
    {
    	title.text = titleText;
    	description.text = descriptionText;
   		title.gameObject.SetActive(true);
		description.gameObject.SetActive(true);
   		// A null callback hides its button, so the alert can show tick only, cross only or both.
   		tickButton.SetActive(tickCallbackIn != null);
   		crossButton.SetActive(crossCallbackIn != null);

   		tickCallback = tickCallbackIn;
   		crossCallback = crossCallbackIn;

    	SetState(EState.FadeOn);
    }

    public void OnTick()
    {
    	if (state != EState.On)
    	{
    		return;
    	}

    	// Faded off before the callback, so that an alert the callback opens stays on.
    	SetState(EState.FadeOff);

    	if (tickCallback != null)
    	{
    		tickCallback();
    	}
    }

    public void OnCross()
    {
    	if (state != EState.On)
    	{
    		return;
    	}

    	// Faded off before the callback, so that an alert the callback opens stays on.
    	SetState(EState.FadeOff);

    	if (crossCallback != null)
    	{
    		crossCallback();
    	}
    }
}
