/*
 * Exercises the clickable plane and the scripts layered on it by driving simulated mouse and touch
 * input through the SceneTest helpers, each press or release followed by a frame. Positions are
 * world units on a 1 x 1 plane at the origin, so points within 0.5 of zero land inside and (2, 2)
 * lands outside. Most tests attach Record before any input and compare the accumulated D, U, C and
 * X letters. Others check materials, sprite animations, focus, log text or the loaded scene.
 */
using System;
using UnityEngine;
using Xunit;

public class PressingTests : SceneTest
{
	[Fact]
	public void ClickablePlaneRaisesDownThenUpAndClickForAClickInside()
	{
		GameObject button = Plane("Button", 0, 0);
		AudioSource sound = button.AddComponent<AudioSource>();
		Func<string> events = Record(button.AddComponent<ClickablePlaneScript>());
		Player.Frame();
		Down(0, 0);
		// The press alone raises D and starts the AudioSource; the click is only completed by the
		// release.
		Assert.Equal("D", events());
		Assert.True(sound.isPlaying);
		// (0.4, 0.4) is still inside the plane's half-unit extent, so this release counts as a
		// click and adds U then C.
		Up(0.4f, 0.4f);
		Assert.Equal("DUC", events());
	}

	[Fact]
	public void ClickablePlaneReportsReleasesOutsideOrWithoutAPress()
	{
		Func<string> events = Record(Plane("Button", 0, 0).AddComponent<ClickablePlaneScript>());
		Player.Frame();
		Down(0, 0);
		// The release at (2, 2) falls outside the plane and raises X. The next release, inside,
		// raises X again because no press is pending, so neither release gives U or C.
		Up(2, 2);
		Up(0, 0);
		Assert.Equal("DXX", events());
	}

	[Fact]
	public void ClickablePlaneClicksATouchOnlyForTheFingerThatBeganOnIt()
	{
		Func<string> events = Record(Plane("Button", 0, 0).AddComponent<ClickablePlaneScript>());
		Player.Frame();
		Touch(1, TouchPhase.Began, 0, 0);
		Touch(1, TouchPhase.Ended, 0, 0);
		Touch(2, TouchPhase.Began, 2, 2);
		Touch(2, TouchPhase.Ended, 0, 0);
		Touch(3, TouchPhase.Began, 0, 0);
		Touch(3, TouchPhase.Ended, 2, 2);
		// Finger 1 gives DUC. Finger 2 began outside, so ending inside raises only U, with no C.
		// Finger 3 began inside and ended outside, giving D then X.
		Assert.Equal("DUCUDX", events());
	}

	[Fact]
	public void ClickablePlaneIgnoresInputWhenUnauthorizedAndSwallowsOneRelease()
	{
		var plane = Plane("Button", 0, 0).AddComponent<ClickablePlaneScript>();
		Func<string> events = Record(plane);
		Player.Frame();
		ClickablePlaneScript.ClickAuthorized = false;
		Click(0, 0);
		// While ClickAuthorized is false, a full click raises nothing.
		Assert.Equal("", events());
		ClickablePlaneScript.ClickAuthorized = true;
		Down(0, 0);
		plane.IgnoreNextUp = true;
		// IgnoreNextUp swallows the first release. The second release still finds the press
		// pending and completes it, so the total is DUC.
		Up(0, 0);
		Up(0, 0);
		Assert.Equal("DUC", events());
	}

	[Fact]
	public void ClickablePlaneTakesColliderBoundsWithoutRendererPriority()
	{
		GameObject button = Plane("Button", 0, 0);
		button.AddComponent<BoxCollider>().center = new Vector3(2, 0, 0);
		var plane = button.AddComponent<ClickablePlaneScript>();
		Func<string> events = Record(plane);
		Player.Frame();
		// The collider sits two units right of the quad. This press at (2, 0) raises nothing, so
		// the renderer's bounds decide while _rendererPriority is set. Once it is cleared, the
		// same press hits the collider and raises the only D.
		Down(2, 0);
		plane._rendererPriority = false;
		Down(2, 0);
		Assert.Equal("D", events());
	}

	[Fact]
	public void ClickablePlaneLogsAFingerIdOf100WithoutThrowing()
	{
		Plane("Button", 0, 0).AddComponent<ClickablePlaneScript>();
		Player.Frame();
		Touch(100, TouchPhase.Began, 0, 0);
		// A finger id of 100 is reported in the log instead of throwing.
		Assert.Contains("FingerID exceeded 100", _log.ToString());
		Assert.DoesNotContain("Exception", _log.ToString());
	}

	[Fact]
	public void ClickableHandlersLogTheEnginesMouseMessages()
	{
		GameObject button = Plane("Debug", 0, 0);
		button.AddComponent<BoxCollider>();
		button.AddComponent<ClickableHandlersScript>();
		Player.Frame();
		Click(0, 0);
		// The handlers log the engine's down, up and full-click messages in that order, each
		// followed by the object's name.
		Assert.EndsWith("I'm Down Clicked :Debug\nI'm Up Clicked :Debug\nI'm Full Clicked :Debug\n", _log.ToString());
	}

	[Fact]
	public void ToggleablePlaneFlipsOnEachClick()
	{
		var toggle = Plane("Sound", 0, 0).AddComponent<ToggleablePlaneScript>();
		Func<string> events = Record(toggle);
		Player.Frame();
		Click(0, 0);
		Assert.True(toggle.IsToggled);
		Click(0, 0);
		Assert.False(toggle.IsToggled);
		Down(0, 0);
		Up(2, 2);
		// Toggling raises D when switched on and U when switched off, never C. The two clicks
		// therefore give D then U. The later press adds nothing, and the release outside adds X.
		Assert.Equal("DUX", events());
	}

	[Fact]
	public void ToggleablePlaneRaisesTheSameEventsFromCode()
	{
		var toggle = Plane("Sound", 0, 0).AddComponent<ToggleablePlaneScript>();
		Func<string> events = Record(toggle);
		toggle.IsToggled = true;
		Assert.True(toggle.IsToggled);
		toggle.IsToggled = false;
		toggle.Toggle();
		toggle.Untoggle();
		// Setting IsToggled and calling Toggle and Untoggle raise the same D and U letters, with
		// no frame run.
		Assert.Equal("DUDU", events());
	}

	[Fact]
	public void PushedButtonShowsItsPushedMaterialWhilePressed()
	{
		GameObject button = Plane("Push", 0, 0);
		// The starting material is kept so the test can check that it comes back.
		Material normal = button.renderer.material;
		Material pushed = new Material();
		button.AddComponent<PushedButtonScript>()._pushedMaterial = pushed;
		Player.Frame();
		Down(0, 0);
		Assert.Same(pushed, button.renderer.material);
		Up(0, 0);
		Assert.Same(normal, button.renderer.material);
		Down(0, 0);
		Up(2, 2);
		// A release outside the plane also restores the normal material.
		Assert.Same(normal, button.renderer.material);
	}

	[Fact]
	public void PushedButtonStartsPushedWhenToggledAndIsRestoredOnEnable()
	{
		GameObject button = Plane("Push", 0, 0);
		Material normal = button.renderer.material;
		Material pushed = new Material();
		// The toggle is set before PushedButtonScript is added, so the first frame already shows
		// the pushed material.
		button.AddComponent<ToggleablePlaneScript>().IsToggled = true;
		var script = button.AddComponent<PushedButtonScript>();
		script._pushedMaterial = pushed;
		Player.Frame();
		Assert.Same(pushed, button.renderer.material);
		script.enabled = false;
		script.enabled = true;
		// Disabling and re-enabling the script puts back the normal material even though the plane
		// is still toggled.
		Assert.Same(normal, button.renderer.material);
	}

	/// <summary>
	/// Adds a PackedSprite holding one empty animation per given name and a
	/// PushedSpriteButtonScript mapped to the names normal and pushed. It returns the sprite so a
	/// test can check CurrentAnim.
	/// </summary>
	private static PackedSprite SpriteButton(ClickablePlaneScript plane, params string[] animations)
	{
		var sprite = plane.gameObject.AddComponent<PackedSprite>();
		sprite.animations = Array.ConvertAll(animations, name => new TextureAnim { name = name });
		var button = plane.gameObject.AddComponent<PushedSpriteButtonScript>();
		button._normalState = "normal";
		button._pushedState = "pushed";
		return sprite;
	}

	[Fact]
	public void PushedSpriteButtonPlaysItsPushedAnimationWhilePressed()
	{
		PackedSprite sprite = SpriteButton(Plane("Sprite", 0, 0).AddComponent<ClickablePlaneScript>(), "normal", "pushed");
		Player.Frame();
		Down(0, 0);
		Assert.Equal("pushed", sprite.CurrentAnim.name);
		Up(0, 0);
		Assert.Equal("normal", sprite.CurrentAnim.name);
	}

	[Fact]
	public void PushedSpriteButtonStartsPushedWhenToggledAndSkipsMissingAnimations()
	{
		var toggle = Plane("Sprite", 0, 0).AddComponent<ToggleablePlaneScript>();
		toggle.IsToggled = true;
		// Only the pushed animation exists, so untoggling has no normal animation to switch to and
		// the sprite keeps pushed.
		PackedSprite sprite = SpriteButton(toggle, "pushed");
		Player.Frame();
		Assert.Equal("pushed", sprite.CurrentAnim.name);
		Click(0, 0);
		Assert.False(toggle.IsToggled);
		Assert.Equal("pushed", sprite.CurrentAnim.name);
	}

	[Fact]
	public void FocusableTakesFocusOnAClickAndLosesItOnAReleaseElsewhere()
	{
		GameObject field = Plane("Name", 0, 0);
		Material normal = field.renderer.material;
		Material focused = new Material();
		var focus = field.AddComponent<FocusableScript>();
		focus._focusedMaterial = focused;
		Player.Frame();
		Click(0, 0);
		Assert.True(focus.GotFocus);
		Assert.Same(focused, field.renderer.material);
		// A click elsewhere releases outside the field, which drops focus and restores the normal
		// material.
		Click(2, 2);
		Assert.False(focus.GotFocus);
		Assert.Same(normal, field.renderer.material);
		// ManualFocus sets GotFocus without swapping in the focused material.
		focus.ManualFocus();
		Assert.True(focus.GotFocus);
		Assert.Same(normal, field.renderer.material);
	}

	[Fact]
	public void SplashIgnoresAClickWithoutSkipOnClickYetChangesSceneOnCall()
	{
		GameObject splash = Plane("Splash", 0, 0);
		splash.AddComponent<ClickablePlaneScript>();
		var script = splash.AddComponent<SplashInAndOutAndChangeSceneScript>();
		script._nextScene = "Game";
		script._skipOnClick = false;
		Player.Frame();
		Click(0, 0);
		// With _skipOnClick false, the click loads no scene, but ChangeScene still loads
		// _nextScene directly.
		Assert.Equal("", Application.loadedLevelName);
		script.ChangeScene();
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void SplashLoadsTheNextSceneOnAClick()
	{
		GameObject splash = Plane("Splash", 0, 0);
		splash.AddComponent<ClickablePlaneScript>();
		// _skipOnClick keeps its default here, so a click on the splash loads Game.
		splash.AddComponent<SplashInAndOutAndChangeSceneScript>()._nextScene = "Game";
		Player.Frame();
		Click(0, 0);
		Assert.Equal("Game", Application.loadedLevelName);
	}
}
