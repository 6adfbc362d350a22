// Does the engine's part for the scripts of src/: builds in code the scene the editor would load
// (blank placeholder art), then plays it, one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Printed for an unknown command and whenever a command's words fail to parse.
	/// </summary>
	private const string Usage = "commands: down X Y | move X Y | up X Y | click X Y | touch FINGER PHASE X Y | key NAME | wait SECONDS | enable NAME | disable NAME | show [NAME]";

	public static void Main(string[] args)
	{
		// The size is read from the arguments only when at least two are given, so "720 1280" sets
		// 720 x 1280 and a lone "720" keeps 450 x 800.
		Screen.SetResolution(args.Length > 1 ? int.Parse(args[0]) : 450, args.Length > 1 ? int.Parse(args[1]) : 800, false);
		BuildScene();
		// One frame runs before any command, so each enabled script on an active object has had
		// Start and a first Update before input arrives.
		Player.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces count as one separator, and a blank line gives no words, so it is
			// skipped without an echo.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Echoing each command keeps what the following frame prints next to the line that
			// caused it.
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// Reached for bad numbers, missing words, an unknown touch phase or key name, or
				// an object name Find does not know; any other exception is not caught here and
				// ends the loop.
				Console.WriteLine(Usage);
			}
		}
	}

	private static void Run(string[] words)
	{
		// Invariant culture makes "0.5" parse the same on any machine locale; a missing word
		// throws IndexOutOfRangeException, which Main turns into the usage line.
		Func<int, float> number = i => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (words[0])
		{
			// The mouse commands only queue input, and the frame run after the switch is the one
			// that sees it.
			case "down": Player.MouseDown(number(1), number(2)); break;
			case "move": Player.MouseMove(number(1), number(2)); break;
			case "up": Player.MouseUp(number(1), number(2)); break;
			// A press and a release at the same point fall in two frames: the first frame sends
			// OnMouseDown to the collider hit, and the second sends OnMouseUpAsButton because the
			// release lands on that same collider.
			case "click":
				Player.MouseDown(number(1), number(2));
				Player.Frame();
				Player.MouseUp(number(1), number(2));
				break;
			// For example "touch 0 began 100 200"; phase and key names are matched ignoring case.
			case "touch": Player.Touch(int.Parse(words[1]), Enum.Parse<TouchPhase>(words[2], true), number(3), number(4)); break;
			case "key": Player.Key(Enum.Parse<KeyCode>(words[1], true)); break;
			case "wait":
				// Together with the frame after the switch, this makes round(seconds * 60) frames
				// of 1/60 s: "wait 0.5" runs 29 here plus 1, giving 30, and "wait 0" still runs
				// that one frame.
				for (int i = 1; i < Math.Round(number(1) * 60); i++)
					Player.Frame();
				break;
			// These three return before the frame: SetActive sends Awake, OnEnable or OnDisable at
			// once, while Start waits for the next input command's frame.
			case "enable": Find(words[1]).SetActive(true); return;
			case "disable": Find(words[1]).SetActive(false); return;
			case "show": Show(words.Length > 1 ? words[1] : null); return;
			default: Console.WriteLine(Usage); return;
		}
		// Frame clears the queued input at its end, so each input command's input is consumed by
		// this one frame.
		Player.Frame();
	}

	private static IEnumerable<GameObject> Objects()
	{
		// Every GameObject gets a Transform when it is constructed, so mapping Transforms back
		// gives one entry per object.
		return Resources.FindObjectsOfTypeAll(typeof(Transform)).Select(t => ((Transform)t).gameObject);
	}

	private static GameObject Find(string name)
	{
		// With duplicate names the first match wins, and no match throws ArgumentException, which
		// Main reports with the usage line.
		return Objects().FirstOrDefault(o => o.name == name) ?? throw new ArgumentException(name);
	}

	/// <summary>
	/// A line an object; for the whole scene, the engine's settings first.
	/// </summary>
	private static void Show(string name)
	{
		// With no name the settings line comes first, then every object; a name that matches
		// nothing prints nothing rather than failing.
		if (name == null)
			Console.WriteLine("frame rate {0}, quality {1}, sort {2}, language {3}, level '{4}'", Application.targetFrameRate, QualitySettings.GetQualityLevel(), Camera.main.transparencySortMode, PlayerPrefs.GetString("Language"), Application.loadedLevelName);
		foreach (GameObject o in Objects().Where(o => name == null || o.name == name))
		{
			var parts = new List<string> { o.name, o.activeSelf ? "active" : "inactive", o.transform.position.ToString() };
			// Quaternion has no Equals of its own, so this compares the four components exactly,
			// and an unturned object shows no rotation.
			if (!o.transform.rotation.Equals(Quaternion.identity))
				parts.Add("rotation " + o.transform.rotation);
			// The null-conditional reads leave the material or texture name empty when either is
			// missing; "hidden" marks a disabled renderer.
			if (o.renderer != null)
				parts.Add((o.renderer.enabled ? "" : "hidden ") + "material " + o.renderer.sharedMaterial?.name + " texture " + o.renderer.sharedMaterial?.mainTexture?.name);
			parts.AddRange(o.GetComponents<TextMesh>().Select(t => "text '" + t.text + "'"));
			parts.AddRange(o.GetComponents<SpriteText>().Select(t => "sprite text '" + t.Text + "'"));
			if (o.animation != null)
				parts.AddRange(o.animation.Cast<AnimationState>().Where(s => s.enabled).Select(s => "playing " + s.name));
			if (o.GetComponent<PackedSprite>()?.CurrentAnim != null)
				parts.Add("sprite " + o.GetComponent<PackedSprite>().CurrentAnim.name);
			if (o.GetComponent<AudioSource>()?.isPlaying == true)
				parts.Add("sound playing");
			// The enabled scripts' class names close the line, so a disabled script drops out of
			// the brackets.
			parts.Add("[" + string.Join(" ", o.GetComponents<MonoBehaviour>().Where(s => s.enabled).Select(s => s.GetType().Name)) + "]");
			Console.WriteLine(string.Join(", ", parts));
		}
	}

	/// <summary>
	/// The parent is set first because setting it keeps the world position; the local position set
	/// afterwards then places the object relative to that parent. For example, Item1 at (0, 0.5)
	/// under List at (-1.8, -1.5) ends at world (-1.8, -1.0).
	/// </summary>
	private static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	/// <summary>
	/// The material and its blank texture share the name, so Show prints it for both.
	/// </summary>
	private static Material Art(string name, int width = 64, int height = 32)
	{
		return new Material { name = name, mainTexture = new Texture2D(width, height) { name = name } };
	}

	/// <summary>
	/// A quad shaped by PlaneFromTextureScript: 1 x 0.5 for the default 64 x 32 art.
	/// </summary>
	private static GameObject Plane(string name, float x, float y, GameObject parent = null, int width = 64, int height = 32)
	{
		GameObject o = Make(name, x, y, parent);
		o.AddComponent<PlaneFromTextureScript>().MainMaterial = Art(name, width, height);
		return o;
	}

	/// <summary>
	/// Any ClickablePlaneScript subclass, such as ToggleablePlaneScript, goes on a fresh plane of
	/// the default art size.
	/// </summary>
	private static T Button<T>(string name, float x, float y, GameObject parent = null) where T : ClickablePlaneScript
	{
		return Plane(name, x, y, parent).AddComponent<T>();
	}

	private static void Label(GameObject owner, string text)
	{
		// The label is a child at the owner's origin, named after it (for example
		// "OptionsButtonLabel"), so Show lists its text on a line of its own.
		Make(owner.name + "Label", 0, 0, owner).AddComponent<TextMesh>().text = text;
	}

	private static AnimationClip Slide(float from, float to)
	{
		var clip = new AnimationClip();
		// Only localPosition.x changes, linearly over half a second and then held at the end
		// value; Slide(6, 0) brings a menu in from x = 6 to 0.
		clip.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0, from, 0.5f, to));
		return clip;
	}

	/// <summary>
	/// Set up inactive, as the editor's loaded fields are there before Awake.
	/// </summary>
	private static MenuGroupScript Menu(string name, float x, float y, MenuGroupScript parent, string title)
	{
		// The object stays inactive while it is set up, so the menu script's Awake and OnEnable
		// come only when it is activated below, after the parent, enabled flag, clips and title
		// are in place.
		GameObject o = Make(name, x, y);
		o.SetActive(false);
		var menu = o.AddComponent<MenuGroupScript>();
		menu._parentMenu = parent;
		// Only the root menu starts enabled; setting enabled while the object is inactive sends no
		// message.
		menu.enabled = parent == null;
		o.animation.AddClip(Slide(6, 0), "MenuGroupEnterScreen");
		o.animation.AddClip(Slide(0, -6), "MenuGroupExitScreen");
		o.AddComponent<TextMesh>().text = title;
		o.SetActive(true);
		return menu;
	}

	private static void BuildScene()
	{
		GameObject camera = Make("MainCamera", 0, 0);
		// The camera sits ten units back on z from the plane z = 0, where Make puts everything
		// else.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<ZOrderingScript>();
		camera.AddComponent<SetMaxFramerateOnStartScript>();
		camera.AddComponent<SetQualityOnStartScript>();

		GameObject localisation = Make("Localisation", 0, 0);
		localisation.AddComponent<SetLanguageScript>();
		localisation.AddComponent<TranslateOnLoad>()._initialSceneLanguage = "French";

		// Menus: the home menu's button opens the options (language) menu.
		MenuGroupScript home = Menu("HomeMenu", 0, 3.5f, null, "Accueil");
		MenuGroupScript options = Menu("OptionsMenu", 6, 3.5f, home, "Langue");
		var optionsButton = Button<ClickablePlaneScript>("OptionsButton", 0, 0, home.gameObject);
		Label(optionsButton.gameObject, "Options");
		// The lambda looks up MenuNavigationScript.Instance at click time, so the navigation
		// object made a few lines below only has to exist by the first click.
		optionsButton.Clicked += () => MenuNavigationScript.Instance.ActivateMenu(options);
		Button<ClickablePlaneScript>("PrevLanguage", -0.6f, 0, options.gameObject).Clicked += () => LocalisationKit.Instance.PrecLanguage();
		Button<ClickablePlaneScript>("NextLanguage", 0.6f, 0, options.gameObject).Clicked += () => LocalisationKit.Instance.NextLanguage();
		var navigation = Make("Navigation", 0, 0).AddComponent<MenuNavigationScript>();
		navigation._currentMenu = navigation._homeMenu = home;
		navigation._maxHistory = 5;
		navigation._backButton = Button<ClickablePlaneScript>("BackButton", -1.8f, 4.5f);
		navigation._homeButton = Button<ClickablePlaneScript>("HomeButton", 1.8f, 4.5f);
		foreach (ClickablePlaneScript button in new[] { navigation._backButton, navigation._homeButton })
			button.gameObject.AddComponent<Animation>();
		Label(navigation._backButton.gameObject, "Retour");
		Label(navigation._homeButton.gameObject, "Accueil");

		// Buttons.
		var play = Button<ClickablePlaneScript>("PlayButton", -1.8f, 2.5f);
		play.gameObject.AddComponent<AudioSource>();
		Label(play.gameObject, "Jouer");
		// Logging all four events shows in the output which of them a press and release raise, and
		// in what order.
		play.ClickedDown += () => Debug.Log("PlayButton: ClickedDown");
		play.ClickedUp += () => Debug.Log("PlayButton: ClickedUp");
		play.Clicked += () => Debug.Log("PlayButton: Clicked");
		play.ExternalClickedUp += () => Debug.Log("PlayButton: ExternalClickedUp");
		var sound = Button<ToggleablePlaneScript>("SoundToggle", -0.6f, 2.5f);
		sound.gameObject.AddComponent<PushedButtonScript>()._pushedMaterial = Art("SoundToggleOn");
		Label(sound.gameObject, "Son");
		Button<ClickablePlaneScript>("PushButton", 0.6f, 2.5f).gameObject.AddComponent<PushedButtonScript>()._pushedMaterial = Art("PushButtonPushed");
		GameObject sprite = Button<ClickablePlaneScript>("SpriteButton", 1.8f, 2.5f).gameObject;
		// The two names match the normal and pushed states set below; PackedSprite finds
		// animations by name, and Show prints the current one.
		sprite.AddComponent<PackedSprite>().animations = new[] { new TextureAnim { name = "normal" }, new TextureAnim { name = "pushed" } };
		var spriteButton = sprite.AddComponent<PushedSpriteButtonScript>();
		spriteButton._normalState = "normal";
		spriteButton._pushedState = "pushed";
		GameObject field = Button<ClickablePlaneScript>("NameField", -1.8f, 1.5f).gameObject;
		field.AddComponent<FocusableScript>()._focusedMaterial = Art("NameFieldFocused");
		Label(field, "Nom");
		GameObject debug = Plane("DebugButton", -0.6f, 1.5f);
		// This plane gets its own BoxCollider instead of going through Button, so it carries
		// ClickableHandlersScript but no ClickablePlaneScript.
		debug.AddComponent<BoxCollider>();
		debug.AddComponent<ClickableHandlersScript>();

		// Splash: a click loads the next scene; its texture cycles.
		GameObject splash = Button<ClickablePlaneScript>("Splash", 0.6f, 1.5f).gameObject;
		splash.AddComponent<SplashInAndOutAndChangeSceneScript>()._nextScene = "Game";
		// The splash script was added while the object was active, so it has already been woken.
		// Going inactive here sends it OnDisable, and reactivating below sends it OnEnable again,
		// while the texture animation added in between gets Awake and OnEnable only after its
		// fields are set.
		splash.SetActive(false);
		var frames = splash.AddComponent<GIFLikeTextureAnimationScript>();
		// Three blank 64 x 32 frames, told apart only by their names.
		frames._switchingTextures = new[] { new Texture2D(64, 32) { name = "Splash1" }, new Texture2D(64, 32) { name = "Splash2" }, new Texture2D(64, 32) { name = "Splash3" } };
		frames._timeBetweenTextures = 0.5f;
		frames._looping = true;
		splash.SetActive(true);

		// Placement for other screen ratios.
		GameObject centered = Plane("CenterAdjusted", 1.8f, 1.5f);
		centered.AddComponent<Animation>();
		centered.AddComponent<AutoCenterPlacementAdjustmentScript>();
		Plane("MeshAdjusted", 1.8f, 0).AddComponent<AutoMeshPlacementAdjustmentScript>();

		// A list that scrolls up by itself and can be dragged.
		GameObject list = Plane("List", -1.8f, -1.5f, null, 32, 64);
		Label(list, "Liste");
		list.SetActive(false);
		var scroll = list.AddComponent<DraggableMenuScript>();
		scroll._beginPosition = new Vector3(-1.8f, -1.5f, 0);
		scroll._endPosition = new Vector3(-1.8f, -0.5f, 0);
		scroll._speed = new Vector3(0, 2, 0);
		scroll._dragSpeed = 10;
		scroll._autoScroll = true;
		list.SetActive(true);
		// The children sit at ±0.5 on y, so they end at world y -1.0 and -2.0 under the list.
		Button<ClickablePlaneScript>("Item1", 0, 0.5f, list);
		Button<ClickablePlaneScript>("Item2", 0, -0.5f, list);

		// Clocks.
		var digital = Make("DigitalClock", -0.6f, 0).AddComponent<NumericalClockSpriteScript>();
		Label(digital.gameObject, "Horloge");
		// Three SpriteText children, 0.3 apart, for hours, minutes and seconds.
		digital._hourText = Make("Hours", -0.3f, 0, digital.gameObject).AddComponent<SpriteText>();
		digital._minuteText = Make("Minutes", 0, 0, digital.gameObject).AddComponent<SpriteText>();
		digital._secondText = Make("Seconds", 0.3f, 0, digital.gameObject).AddComponent<SpriteText>();
		var analog = Make("AnalogClock", 0.6f, 0).AddComponent<AnalogicClockScript>();
		// The hands sit at the clock's centre; Show lists a hand's rotation once it is no longer
		// identity.
		analog._hourHand = Make("HourHand", 0, 0, analog.gameObject);
		analog._minuteHand = Make("MinuteHand", 0, 0, analog.gameObject);
		analog._secondHand = Make("SecondHand", 0, 0, analog.gameObject);

		// A book of three pages: the middle one turns; re-enabling the book puts the pages back.
		GameObject book = Make("Book", 0, -2.5f);
		book.AddComponent<SpriteText>().Text = "Livre";
		// The side pages sit 6 units left and right of the middle page, matching the clips' start
		// points: LeftPageIn slides from -6 to 0 and RightPageIn from 6 to 0.
		GameObject left = Plane("LeftPage", -6, 0, book, 32, 32);
		GameObject middle = Plane("MiddlePage", 0, 0, book, 32, 32);
		GameObject right = Plane("RightPage", 6, 0, book, 32, 32);
		left.AddComponent<Animation>().AddClip(Slide(-6, 0), "LeftPageIn");
		right.AddComponent<Animation>().AddClip(Slide(6, 0), "RightPageIn");
		// The middle page exits to x = -6 or 6, the side pages' starting places.
		middle.AddComponent<Animation>().AddClip(Slide(0, -6), "MiddleExitLeft");
		middle.animation.AddClip(Slide(0, 6), "MiddleExitRight");
		var page = middle.AddComponent<PageTurnScript>();
		page._leftPage = left;
		page._rightPage = right;
		page._leftPageAnimation = "LeftPageIn";
		page._rightPageAnimation = "RightPageIn";
		page._thisExitLeftAnimation = "MiddleExitLeft";
		page._thisExitRightAnimation = "MiddleExitRight";
		page._dragSpeed = 10;
		page._delta = 1;
		// The chained assignment allows turning both ways.
		page._turnLeft = page._turnRight = true;
		book.AddComponent<RepositionOnEnableScript>();
	}
}
