/*
 * Builds screen components in the scene or on inactive objects and checks their layout, colour,
 * alpha and slide states as frames advance. Inactive resets the engine and makes an object that
 * stays inactive until its fields are filled, so its components start with those values in place.
 * Scene-based tests run one frame first so the screens have laid themselves out.
 * UIRootWidthFollowsTheScreensAspect changes the shared screen width and always restores it in a
 * finally block.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens' components, from a caller: in the example's scene where it holds them, else on
/// objects made here, filled first and then activated, as a scene would.
/// </summary>
public class UITests
{
	static GameObject Inactive(string name)
	{
		// Clears objects left by earlier tests so frames here run only this test's components.
		Engine.Reset();
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void AlertFadesOnRunsItsCallbackOnceAndFadesOff()
	{
		GameObject go = Inactive("Alert");
		go.AddComponent<UIPanel>();
		AlertPanelScript alert = go.AddComponent<AlertPanelScript>();
		alert.title = new GameObject("Title").AddComponent<UILabel>();
		alert.description = new GameObject("Description").AddComponent<UILabel>();
		alert.tickButton = new GameObject("Tick");
		alert.crossButton = new GameObject("Cross");
		go.SetActive(true);
		GameScene.Run(GameScene.FrameTime);
		// An idle alert hides itself during its first frame.
		Assert.False(go.activeSelf);

		int ticks = 0;
		// With no cross callback, only the tick button is shown.
		alert.Alert("Title", "Text", delegate { ticks++; }, null);
		Assert.True(alert.tickButton.activeSelf);
		Assert.False(alert.crossButton.activeSelf);
		// A tick while the alert is still fading on is ignored.
		alert.OnTick();
		Assert.Equal(0, ticks);
		GameScene.Run(1.1f);
		Assert.Equal(AlertPanelScript.EState.On, alert.state);
		Assert.Equal(1.0f, go.GetComponent<UIPanel>().alpha);

		alert.OnTick();
		// Once on, the callback runs a single time however many ticks arrive, and the alert then
		// fades off and deactivates.
		alert.OnTick();
		Assert.Equal(1, ticks);
		GameScene.Run(1.1f);
		Assert.Equal(AlertPanelScript.EState.Off, alert.state);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void ValueDisplayShowsTheSignedChangeWithItsTextThenSlidesItOff()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		ValueAndChangeDisplayScript display = scene.tokenDisplay;
		display.SetValue(10);
		// 10 to 7 shows the change as -3 beside its text, and the change bar slides on.
		display.UpdateValue(7, "SPENT");
		Assert.Equal("7", display.valueLabel.text);
		Assert.Equal("-3", display.changeLabel.text);
		Assert.Equal("SPENT", display.changeInfoLabel.text);
		GameScene.Run(0.3f);
		Assert.Equal(UIBarSliderScript.EState.Onscreen, display.changeObject.GetState());
		// The bar stays for changeDisplayTime, then slides off again.
		GameScene.Run(display.changeDisplayTime + 0.3f);
		Assert.Equal(UIBarSliderScript.EState.Offscreen, display.changeObject.GetState());

		// An update to the same value changes nothing: the old text stays and the bar stays off.
		display.UpdateValue(7, "SAME");
		Assert.Equal("SPENT", display.changeInfoLabel.text);
		Assert.Equal(UIBarSliderScript.EState.Offscreen, display.changeObject.GetState());
	}

	[Fact]
	public void BarSlidesBetweenPosesAndItsOffscreenPoseFollowsTheParentsSize()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		UIBarSliderScript bar = scene.continuePanel.continueBar;
		// Offscreen means one parent height below, and the pose follows a changed height on the
		// next frame: 500 gives -500.
		Assert.Equal(-scene.screen.height, bar.transform.localPosition.y);
		scene.screen.height = 500;
		GameScene.Run(GameScene.FrameTime);
		Assert.Equal(-500, bar.transform.localPosition.y);

		bar.SetState(UIBarSliderScript.EState.MovingOnscreen);
		GameScene.Run(0.1f);
		// 0.1 s in, the bar is between poses; by 0.3 s it rests at 0.
		Assert.InRange(bar.transform.localPosition.y, -499.0f, -1.0f);
		GameScene.Run(0.2f);
		Assert.Equal(UIBarSliderScript.EState.Onscreen, bar.GetState());
		Assert.Equal(0, bar.transform.localPosition.y);
		// Asking an onscreen bar to move on keeps it Onscreen.
		bar.SetState(UIBarSliderScript.EState.MovingOnscreen);
		Assert.Equal(UIBarSliderScript.EState.Onscreen, bar.GetState());

		GameObject fading = new GameObject("Fading");
		fading.SetActive(false);
		fading.transform.SetParent(scene.screen.transform, false);
		UIWidget widget = fading.AddComponent<UIWidget>();
		UIBarSliderScript fade = fading.AddComponent<UIBarSliderScript>();
		fade.side = UIBarSliderScript.ESide.Fade;
		fading.SetActive(true);
		// A fade bar starts transparent and reaches full alpha instead of moving.
		Assert.Equal(0.0f, widget.alpha);
		fade.SetState(UIBarSliderScript.EState.MovingOnscreen);
		GameScene.Run(0.3f);
		Assert.Equal(1.0f, widget.alpha);
		Assert.Equal(UIBarSliderScript.EState.Onscreen, fade.GetState());
	}

	[Fact]
	public void UIRootWidthFollowsTheScreensAspect()
	{
		GameScene scene = new GameScene();
		GameScene.Run(GameScene.FrameTime);
		UIRoot root = scene.screen.GetComponentInParent<UIRoot>();
		// The root's manual width matches the 1280-wide screen.
		Assert.Equal(1280, root.manualWidth);
		Assert.Equal(root.manualWidth, scene.screen.width);
		try
		{
			Screen.width = 960;
			UIRootContentScalerScript.instance.SetNGUIWidth();
			Assert.Equal(960, root.manualWidth);
		}
		finally
		{
			// Restored so later tests see the usual width.
			Screen.width = 1280;
		}
	}

	[Fact]
	public void TextColourRunsThroughItsStagesThenGoesBack()
	{
		GameObject go = Inactive("Text");
		Text text = go.AddComponent<Text>();
		text.color = new Color(0, 0, 0);
		ColourAnimatorScript animator = go.AddComponent<ColourAnimatorScript>();
		animator.durations = new float[] { 0.5f, 0.5f };
		animator.colours = new Color[] { new Color(1, 0, 0), new Color(0, 0, 1) };
		go.SetActive(true);
		GameScene.Run(GameScene.FrameTime);

		// The text starts black; durations are 0.5 s each, toward red and then blue.
		animator.Play();
		GameScene.Run(0.25f);
		// At 0.25 s, halfway from black to red, red is about 0.5.
		Assert.Equal(0.5f, text.color.r, 1);
		GameScene.Run(0.5f);
		Assert.Equal(0.5f, text.color.r, 1);
		// At 0.75 s, halfway from red to blue, red and blue are both about 0.5.
		Assert.Equal(0.5f, text.color.b, 1);
		GameScene.Run(0.35f);
		// At 1.1 s, past both stages, the colour is back to black.
		Assert.Equal(0.0f, text.color.b);
	}

	[Fact]
	public void LayoutSpreadsTheActiveChildrenAroundTheCentre()
	{
		GameObject go = Inactive("Layout");
		go.AddComponent<AutoLayoutScript>().spaceMultiplier = 20;
		List<Transform> children = new List<Transform>();
		foreach (float x in new float[] { 100, -100, 0 })
		{
			GameObject child = new GameObject("Child");
			child.transform.SetParent(go.transform, false);
			// Children start at 150, -50 and 50.
			child.transform.localPosition = new Vector3(x + 50, 0, 0);
			children.Add(child.transform);
		}
		go.SetActive(true);
		GameScene.Run(GameScene.FrameTime);
		// With all three active, the first child sits at 150.
		Assert.Equal(150, children[0].localPosition.x);

		children[2].gameObject.SetActive(false);
		GameScene.Run(GameScene.FrameTime);
		Assert.Equal(-10, children[1].localPosition.x);
		// With the third hidden, the other two sit 120 apart, centred on 50.
		Assert.Equal(110, children[0].localPosition.x);
	}
}
