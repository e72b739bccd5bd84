/*
 * Continue panel that offers a video ad to resume the game or a button to end it. It registers its
 * bar with PanelScript, re-enables the video button on each Open and ignores presses unless the
 * panel is open.
 */
using UnityEngine;

public class ContinuePanelScript : PanelScript
{
 	public UIBarSliderScript continueBar;
   	public GameObject videoButton;

	public override void Start()
	{
		// The bar is added before base.Start so that the base setup includes it.
		allBars.Add(continueBar);
		openOrder.Add(continueBar);

		base.Start();
	}

	public override void Update()
	{		
		base.Update();
	}

	public override void Open()
	{				
		videoButton.GetComponent<UIButton>().isEnabled = true;

		base.Open();
	}

	public void OnVideoPress()
    {
    	if (GetPanelState() != EState.Open)
		{
			return;
		}
        SFXControllerScript.instance.PlaySound(ESound.Click);

		// NoAds owners continue at once. Others continue only when the video completes, through
		// AdControllerScript's reward handling, or immediately in the editor.
		if (!SaveDataScript.instance.GetIAPPurchaseItem(EIAPProducts.NoAds))
		{
        	AdControllerScript.instance.DisplayVideoAd(AdControllerScript.ERewardType.Continue);
        }
        else
        {
			GameControllerScript.instance.ContinueGame();
        }

        // to prevent fast tapping
        videoButton.GetComponent<UIButton>().isEnabled = false;
    }

    public void OnEndGame()
    {    	
    	if (GetPanelState() != EState.Open)
		{
			return;
		}
		SFXControllerScript.instance.PlaySound(ESound.Click);
        GameControllerScript.instance.EndGame();
    }
}
