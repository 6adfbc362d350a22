/*
 * Exercises the menu scripts: the enter and exit clips of MenuGroupScript, the switching, buttons,
 * history and remembered menu of MenuNavigationScript, the bounded drag and auto scroll of
 * DraggableMenuScript, and the drag-to-turn of PageTurnScript. The helpers build objects inactive,
 * set their fields and clips, then activate them, so each script starts with its setup in place.
 * Down, Up, Click and Touch take world points, while Player.MouseMove and Player.Touch take screen
 * pixels. The default 450 x 800 screen with orthographicSize 5 gives 0.0125 world units per pixel
 * around the centre (225, 400).
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Exposes ActivateObject and DesactivateRecursively to the tests through public wrappers.
	/// </summary>
	private class Group : MenuGroupScript
	{
		public void Show() { ActivateObject(); }
		public void Hide() { DesactivateRecursively(); }
	}

	/// <summary>
	/// A clip of that length that leaves the object where it is.
	/// </summary>
	private static AnimationClip Clip(float length)
	{
		// A flat curve from 0 to 0 on localPosition.z gives the clip its length without moving
		// anything.
		var clip = new AnimationClip();
		clip.SetCurve("", typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, 0, length, 0));
		return clip;
	}

	private static T Menu<T>(string name, MenuGroupScript parent) where T : MenuGroupScript
	{
		var menu = new GameObject(name);
		// Created inactive so that the parent menu and both named clips exist before activation.
		// Activation is expected to start MenuGroupEnterScreen.
		menu.SetActive(false);
		var group = menu.AddComponent<T>();
		group._parentMenu = parent;
		menu.animation.AddClip(Clip(0.5f), "MenuGroupEnterScreen");
		menu.animation.AddClip(Clip(0.5f), "MenuGroupExitScreen");
		menu.SetActive(true);
		return group;
	}

	private static MenuNavigationScript Navigator(MenuGroupScript current)
	{
		var navigator = new GameObject("Navigation").AddComponent<MenuNavigationScript>();
		// The back button sits at (-2, 4) and the home button at (2, 4), matching the points the
		// tests click. Only the back button gets an Animation here.
		navigator._currentMenu = navigator._homeMenu = current;
		navigator._backButton = Plane("Back", -2, 4).AddComponent<ClickablePlaneScript>();
		navigator._homeButton = Plane("Home", 2, 4).AddComponent<ClickablePlaneScript>();
		navigator._backButton.gameObject.AddComponent<Animation>();
		return navigator;
	}

	[Fact]
	public void MenuGroupPlaysItsClipsAndSwitchesItsChildren()
	{
		Group menu = Menu<Group>("Menu", null);
		var child = new GameObject("Child");
		child.transform.parent = menu.transform;
		// Enabling the menu plays the enter clip and disabling it plays the exit clip. Hide and
		// Show are expected to switch the child off and on.
		Assert.True(menu.animation["MenuGroupEnterScreen"].enabled);
		menu.enabled = false;
		Assert.True(menu.animation["MenuGroupExitScreen"].enabled);
		menu.Hide();
		Assert.False(child.activeSelf);
		menu.Show();
		Assert.True(child.activeSelf);
	}

	[Fact]
	public void MenuNavigationSwitchesMenusAfterItsWaitAndShowsItsButtonsBelowTheTop()
	{
		var home = Menu<MenuGroupScript>("Home", null);
		var options = Menu<MenuGroupScript>("Options", home);
		// Options starts disabled, so only home is shown when the navigator starts.
		options.enabled = false;
		MenuNavigationScript navigator = Navigator(home);
		Animation homeButton = navigator._homeButton.gameObject.AddComponent<Animation>();
		homeButton.AddClip(Clip(2), "buttonExit");
		homeButton.AddClip(Clip(2), "buttonEntrance");
		Frames(60);
		Assert.Same(navigator, MenuNavigationScript.Instance);
		// On home, the top menu, the back button is hidden and cannot be clicked, and the home
		// button plays buttonExit.
		Assert.False(navigator._backButton.renderer.enabled);
		Assert.False(navigator._backButton.enabled);
		Assert.True(homeButton["buttonExit"].enabled);
		navigator.ActivateMenu(options);
		// Right after ActivateMenu both menus are disabled. Options only turns on after the wait
		// that the next frames cover.
		Assert.False(home.enabled);
		Assert.False(options.enabled);
		Frames(60);
		Assert.True(options.enabled);
		Assert.True(navigator._backButton.renderer.enabled);
		Assert.True(navigator._backButton.enabled);
		Assert.True(homeButton["buttonEntrance"].enabled);
		// Clicking the back button at (-2, 4) returns to home.
		Click(-2, 4);
		Frames(60);
		Assert.True(home.enabled);
		Assert.False(options.enabled);
	}

	[Fact]
	public void MenuNavigationGoesHomeByItsButtonAndToTheParentByEscape()
	{
		var home = Menu<MenuGroupScript>("Home", null);
		var options = Menu<MenuGroupScript>("Options", home);
		var sound = Menu<MenuGroupScript>("Sound", options);
		MenuNavigationScript navigator = Navigator(home);
		Frames(60);
		navigator.ActivateMenu(sound);
		Frames(60);
		Assert.True(navigator._homeButton.renderer.enabled);
		// Escape from sound goes to its parent, options. The home button at (2, 4) then goes
		// straight to home.
		Player.Key(KeyCode.Escape);
		Frames(60);
		Assert.Same(options, navigator._currentMenu);
		Click(2, 4);
		Frames(60);
		Assert.Same(home, navigator._currentMenu);
	}

	[Fact]
	public void MenuNavigationGoesBackThroughAHistoryTrimmedToMaxHistory()
	{
		var home = Menu<MenuGroupScript>("Home", null);
		var first = Menu<MenuGroupScript>("First", null);
		var second = Menu<MenuGroupScript>("Second", home);
		var third = Menu<MenuGroupScript>("Third", home);
		first._parentMenu = third;
		MenuNavigationScript navigator = Navigator(home);
		// Back follows the history here rather than parents, and at most one history entry is
		// kept.
		navigator._backIsParent = false;
		navigator._maxHistory = 1;
		Frames(60);
		foreach (MenuGroupScript menu in new[] { first, second, third })
		{
			navigator.ActivateMenu(menu);
			Frames(60);
		}
		for (int i = 0; i < 2; i++)
		{
			Click(-2, 4);
			Frames(60);
		}
		// Two back clicks from third end on first. The third click lands on third, which is
		// first's parent.
		Assert.Same(first, navigator._currentMenu);
		Click(-2, 4);
		Frames(60);
		Assert.Same(third, navigator._currentMenu);
	}

	[Fact]
	public void MenuNavigationRestoresARememberedMenuOnTheNextStart()
	{
		var home = Menu<MenuGroupScript>("Home", null);
		var options = Menu<MenuGroupScript>("Options", home);
		// Options is marked to be remembered. Player.Reset then rebuilds the scene, and the new
		// navigator is expected to open options rather than home.
		options.RememberTag = true;
		MenuNavigationScript navigator = Navigator(home);
		Frames(60);
		navigator.ActivateMenu(options);
		Frames(60);
		Player.Reset();
		home = Menu<MenuGroupScript>("Home", null);
		options = Menu<MenuGroupScript>("Options", home);
		navigator = Navigator(home);
		Frames(60);
		Assert.Same(options, navigator._currentMenu);
		Assert.True(options.enabled);
	}

	[Fact]
	public void MenuNavigationWorksWithoutButtonsAndSkipsAnUnknownRememberedMenu()
	{
		// LastMenu names no menu in the scene, and the navigator has neither a home menu nor
		// buttons. Starting and switching menus are expected to work without any exception in the
		// log.
		MenuNavigationScript.LastMenu = "Gone";
		var home = Menu<MenuGroupScript>("Home", null);
		var options = Menu<MenuGroupScript>("Options", home);
		var navigator = new GameObject("Navigation").AddComponent<MenuNavigationScript>();
		navigator._currentMenu = home;
		Frames(60);
		Assert.True(home.enabled);
		navigator.ActivateMenu(options);
		Frames(60);
		Assert.True(options.enabled);
		Assert.DoesNotContain("Exception", _log.ToString());
	}

	private static DraggableMenuScript List(bool autoScroll)
	{
		GameObject panel = Plane("List", 0, 0);
		panel.SetActive(false);
		var list = panel.AddComponent<DraggableMenuScript>();
		// The list may move between y = -2 and y = 2. Its fields are set while it is inactive, so
		// the script starts with them.
		list._beginPosition = new Vector3(0, -2, 0);
		list._endPosition = new Vector3(0, 2, 0);
		list._speed = new Vector3(0, 0.5f, 0);
		list._dragSpeed = 10;
		list._autoScroll = autoScroll;
		panel.SetActive(true);
		return list;
	}

	[Fact]
	public void DraggableMenuFollowsTheDragWithinItsBoundsAndCancelsOtherPlanes()
	{
		DraggableMenuScript list = List(false);
		var events = Record(Plane("Item", 2, 0).AddComponent<ClickablePlaneScript>());
		Plane("Toggle", -2, 0).AddComponent<ToggleablePlaneScript>();
		Player.Frame();
		// Pressing at (0, 0) and moving the mouse 40 px right and 80 px up is 0.5 and 1 world
		// units. Only y is followed, so the list goes to (0, 1).
		Down(0, 0);
		Player.MouseMove(265, 480);
		Player.Frame();
		Assert.Equal(new Vector3(0, 1, 0), list.transform.position);
		Assert.Equal("X", events());
		// A move 400 px up would be 5 units, but the list stops at its end, y = 2.
		Player.MouseMove(225, 800);
		Player.Frame();
		Assert.Equal(2, list.transform.position.y);
		// After the release, a mouse move no longer drags the list, and the item's record still
		// reads "X".
		Up(0, 5);
		Player.MouseMove(225, 400);
		Player.Frame();
		Assert.Equal(2, list.transform.position.y);
		Assert.Equal("X", events());
		Assert.DoesNotContain("Exception", _log.ToString());
	}

	[Fact]
	public void DraggableMenuHoldsItsBoundsUnderAMovedParent()
	{
		DraggableMenuScript list = List(false);
		Transform parent = new GameObject("Scroller").transform;
		list.transform.parent = parent;
		// With the parent at y = 1, the drag to the top stops at local y = 2, which shows the
		// bounds hold in the parent's space.
		parent.position = new Vector3(0, 1, 0);
		Player.Frame();
		Down(0, 1);
		Player.MouseMove(225, 800);
		Player.Frame();
		Assert.Equal(2, list.transform.localPosition.y);
	}

	[Fact]
	public void DraggableMenuAutoScrollsToItsEndOverTheRemainingTime()
	{
		DraggableMenuScript list = List(true);
		Frames(60);
		// The list scrolls on its own from -2 toward 2. It is near the middle after 60 frames and
		// at the end after 65 more.
		Assert.InRange(list.transform.position.y, -0.05f, 0.05f);
		Frames(65);
		Assert.Equal(2, list.transform.position.y);
		// Pressing at the end and moving to the screen centre is 160 px down, or 2 units, which
		// drags the list back to y = 0. After the release it is expected near 1 after 30 frames
		// and at the end after 35 more.
		Down(0, 2);
		Player.MouseMove(225, 400);
		Player.Frame();
		Up(0, 0);
		Frames(30);
		Assert.InRange(list.transform.position.y, 0.95f, 1.1f);
		Frames(35);
		Assert.Equal(2, list.transform.position.y);
	}

	private static PageTurnScript Book()
	{
		GameObject middle = Plane("Middle", 0, 0);
		middle.AddComponent<Animation>().AddClip(Clip(0.5f), "exit");
		var page = middle.AddComponent<PageTurnScript>();
		page._leftPage = new GameObject("Left");
		page._rightPage = new GameObject("Right");
		page._leftPage.AddComponent<Animation>().AddClip(Clip(0.5f), "in");
		page._rightPage.AddComponent<Animation>().AddClip(Clip(0.5f), "in");
		// Both side pages and this page get half-second clips under the names the script is told
		// to play. Delta 1 is how far the page goes before it turns.
		page._leftPageAnimation = page._rightPageAnimation = "in";
		page._thisExitLeftAnimation = page._thisExitRightAnimation = "exit";
		page._dragSpeed = 10;
		page._delta = 1;
		page._turnLeft = page._turnRight = true;
		Player.Frame();
		return page;
	}

	[Fact]
	public void PageTurnFollowsTheDragAndTurnsPastDelta()
	{
		PageTurnScript page = Book();
		// A 40 px drag right moves the page 0.5. A 120 px drag would be 1.5, but the page stops at
		// delta 1, turns, and plays the left page's clip and its own exit clip.
		Down(0, 0);
		Player.MouseMove(265, 400);
		Player.Frame();
		Assert.Equal(0.5f, page.transform.position.x);
		Player.MouseMove(345, 400);
		Player.Frame();
		Assert.Equal(1, page.transform.position.x);
		Assert.True(page._leftPage.animation.isPlaying);
		Assert.True(page.animation.isPlaying);
		// After the turn, a new press and a drag left leave the page at 1.
		Up(1, 0);
		Down(1, 0);
		Player.MouseMove(185, 400);
		Player.Frame();
		Assert.Equal(1, page.transform.position.x);
	}

	[Fact]
	public void PageTurnFollowsTheFingerThatPressedAndTurnsLeft()
	{
		PageTurnScript page = Book();
		Touch(1, TouchPhase.Began, 0, 0);
		// Finger 2 did not press on the page, so its move is ignored. Finger 1 at -1.5 stops at -1
		// and turns the page left, playing the right page's clip.
		Player.Touch(2, TouchPhase.Moved, 425, 400);
		Touch(1, TouchPhase.Moved, -0.5f, 0);
		Assert.Equal(-0.5f, page.transform.position.x);
		Touch(1, TouchPhase.Moved, -1.5f, 0);
		Assert.Equal(-1, page.transform.position.x);
		Assert.True(page._rightPage.animation.isPlaying);
	}

	[Fact]
	public void PageTurnOnlyFollowsAllowedDirectionsAndSnapsBackOnAnEarlyRelease()
	{
		PageTurnScript page = Book();
		// With left turns off, a drag 40 px left leaves the page at 0, while a drag right follows
		// to 0.5.
		page._turnLeft = false;
		Down(0, 0);
		Player.MouseMove(185, 400);
		Player.Frame();
		Assert.Equal(0, page.transform.position.x);
		Player.MouseMove(265, 400);
		Player.Frame();
		Assert.Equal(0.5f, page.transform.position.x);
		// Releasing at 0.5, short of delta 1, snaps the page back to 0 without playing its exit
		// clip.
		Up(0.5f, 0);
		Assert.Equal(0, page.transform.position.x);
		Assert.False(page.animation.isPlaying);
	}
}
