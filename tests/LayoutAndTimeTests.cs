/*
 * Drives the layout, texture-plane, clock and animation scripts through Player frames and checks
 * where objects end up and what they show. Each test builds its objects, often with the Plane,
 * Group and Boxed helpers, sets the script's fields, runs one or more frames and then asserts
 * positions, bounds, UV coordinates, rotations or textures. The placement tests set a 600 x 800
 * screen first, so that the 4/3 factor applies.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Placement runs on a 600 x 800 screen: x scales by (16 / 9) * (600 / 800) = 4 / 3.
/// </summary>
public class LayoutAndTimeTests : SceneTest
{
	/// <summary>
	/// Builds a parent at x with one child plane for each childrenX value. Because the children are
	/// attached after they are created, the numbers passed are their world x positions.
	/// </summary>
	private static GameObject Group(float x, params float[] childrenX)
	{
		var group = new GameObject("Group");
		group.transform.position = new Vector3(x, 0, 0);
		foreach (float childX in childrenX)
			Plane("Child", childX, 0).transform.parent = group.transform;
		return group;
	}

	/// <summary>
	/// An empty object with a BoxCollider. The collider's bounds are a unit cube around the
	/// position, so its edges sit at x - 0.5 and x + 0.5.
	/// </summary>
	private static GameObject Boxed(float x)
	{
		var boxed = new GameObject("Boxed");
		boxed.transform.position = new Vector3(x, 0, 0);
		boxed.AddComponent<BoxCollider>();
		return boxed;
	}

	[Fact]
	public void HasRatioChangedOnlyOffTheDesignRatio()
	{
		// The default 450 x 800 screen has the 9:16 design ratio, so the ratio only counts as
		// changed after the switch to 600 x 800.
		var script = new GameObject("Ratio").AddComponent<AffectedByRatioScript>();
		Assert.False(script.HasRatioChanged());
		Screen.SetResolution(600, 800, false);
		Assert.True(script.HasRatioChanged());
	}

	[Fact]
	public void AutoCenterScalesXFromItsRendererOrCollider()
	{
		Screen.SetResolution(600, 800, false);
		// Each expected x is the start x times 4/3: -1.5 gives -2 and 1.5 gives 2, while y stays
		// at 1.
		GameObject plane = Plane("Plane", -1.5f, 1);
		plane.AddComponent<AutoCenterPlacementAdjustmentScript>();
		GameObject boxed = Boxed(1.5f);
		boxed.AddComponent<AutoCenterPlacementAdjustmentScript>()._colliderBased = true;
		Player.Frame();
		Assert.Equal(-2, plane.transform.position.x, 4);
		Assert.Equal(1, plane.transform.position.y);
		Assert.Equal(2, boxed.transform.position.x, 4);
	}

	[Fact]
	public void AutoCenterAnchorsAGroupOnItsOuterChildAndWrapsAnimatedObjects()
	{
		Screen.SetResolution(600, 800, false);
		// Each group is anchored on its outer child. For left, -1.5 scales to -2, a shift of -0.5
		// that takes the group from -1 to -1.5. For right, 1.5 scales to 2, taking the group from
		// 1 to 1.5. Left has an Animation, and the test expects it under a new ResizedTransform
		// parent that carries the -0.5 shift.
		GameObject left = Group(-1, -1.5f, -0.5f);
		left.AddComponent<Animation>();
		left.AddComponent<AutoCenterPlacementAdjustmentScript>();
		GameObject right = Group(1, 0.5f, 1.5f);
		right.AddComponent<AutoCenterPlacementAdjustmentScript>();
		Player.Frame();
		Assert.Equal(-1.5, left.transform.position.x, 4);
		Assert.Equal("ResizedTransform", left.transform.parent.name);
		Assert.Equal(-0.5, left.transform.parent.position.x, 4);
		Assert.Equal(1.5, right.transform.position.x, 4);
	}

	[Fact]
	public void AutoMeshScalesTheEdgeNearerTheCameraAndKeepsTheSize()
	{
		Screen.SetResolution(600, 800, false);
		GameObject plane = Plane("Plane", -1.5f, 0);
		plane.AddComponent<AutoMeshPlacementAdjustmentScript>();
		Player.Frame();
		// -8/3 is -2 times 4/3, so the expected left edge is the point -2 moved by the screen
		// factor, while the width stays 1.
		Assert.Equal(-8 / 3.0, plane.renderer.bounds.min.x, 4);
		Assert.Equal(1, plane.renderer.bounds.size.x);
	}

	[Fact]
	public void AutoMeshTakesItsReferencePointForColliderRendererAndChildren()
	{
		Screen.SetResolution(600, 800, false);
		GameObject plane = Plane("Plane", -1.5f, 0);
		var script = plane.AddComponent<AutoMeshPlacementAdjustmentScript>();
		// Each of the three expected x values sits 2/3 to the right of where its object starts.
		// That is the shift 2 * (4/3 - 1) that a point two units from its reference gets.
		script._useMainCamera = false;
		script._referenceViewPosition = new Vector3(-3, 0, 0);
		GameObject boxed = Boxed(1.5f);
		boxed.AddComponent<AutoMeshPlacementAdjustmentScript>()._colliderBased = true;
		GameObject group = Group(1, 0.5f, 1.5f);
		group.AddComponent<AutoMeshPlacementAdjustmentScript>();
		Player.Frame();
		Assert.Equal(-5 / 6.0, plane.transform.position.x, 4);
		Assert.Equal(13 / 6.0, boxed.transform.position.x, 4);
		Assert.Equal(5 / 3.0, group.transform.position.x, 4);
	}

	[Fact]
	public void RepositionOnEnablePutsTheObjectAndItsChildrenBack()
	{
		// The group sits at 1 and its child at 2. The first frame lets the script take these
		// positions, and a disable followed by an enable is expected to restore both after they
		// were moved.
		GameObject group = Group(1, 2);
		Transform child = group.transform.GetChild(0);
		group.AddComponent<RepositionOnEnableScript>();
		Player.Frame();
		group.transform.position = new Vector3(5, 5, 0);
		child.position = Vector3.zero;
		group.SetActive(false);
		group.SetActive(true);
		Assert.Equal(new Vector3(1, 0, 0), group.transform.position);
		Assert.Equal(new Vector3(2, 0, 0), child.position);
	}

	/// <summary>
	/// Hands the material to PlaneFromTextureScript and checks that the renderer shares that same
	/// material, then returns the generated mesh.
	/// </summary>
	private static Mesh Quad(Texture2D texture)
	{
		var plane = new GameObject("Plane");
		var material = new Material { mainTexture = texture };
		plane.AddComponent<PlaneFromTextureScript>().MainMaterial = material;
		Assert.Same(material, plane.renderer.sharedMaterial);
		return plane.GetComponent<MeshFilter>().sharedMesh;
	}

	[Fact]
	public void PlaneFromTextureBuildsAQuadOfTheTexturesAspect()
	{
		Mesh mesh = Quad(new Texture2D(64, 32));
		// A 64 x 32 texture gives width 1 and height 32/64 = 0.5. The UVs run top-left, top-right,
		// bottom-left, bottom-right.
		Assert.Equal(new Vector3(1, 0.5f, 0), mesh.bounds.size);
		Assert.Equal(new[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, 0), new Vector2(1, 0) }, mesh.uv);
	}

	[Fact]
	public void PlaneFromTextureTrimsTheTransparentPaddingOfASquareTexture()
	{
		var portrait = new Texture2D(32, 32);
		var landscape = new Texture2D(32, 32);
		for (int x = 0; x < 32; x++)
		{
			for (int y = 0; y < 32; y++)
			{
				// Portrait keeps opaque columns 8 to 23 and landscape keeps opaque rows 13 to 18.
				// Every other pixel stays transparent, as it was created.
				if (x >= 8 && x < 24)
					portrait.SetPixel(x, y, new Color(1, 1, 1, 1));
				if (y >= 13 && y < 19)
					landscape.SetPixel(x, y, new Color(1, 1, 1, 1));
			}
		}
		Mesh mesh = Quad(portrait);
		// For portrait, 16 of 32 columns give width 0.5, starting at u = 8/32 = 0.25. For
		// landscape, 6 of 32 rows give height 0.1875, with the top edge at v = 19/32 = 0.59375.
		Assert.Equal(new Vector3(0.5f, 1, 0), mesh.bounds.size);
		Assert.Equal(new Vector2(0.25f, 1), mesh.uv[0]);
		mesh = Quad(landscape);
		Assert.Equal(new Vector3(1, 0.1875f, 0), mesh.bounds.size);
		Assert.Equal(new Vector2(0, 0.59375f), mesh.uv[0]);
	}

	[Fact]
	public void NumericalClockShowsTheTimeInTwoDigitsAndSkipsAMissingText()
	{
		var clock = new GameObject("Clock").AddComponent<NumericalClockSpriteScript>();
		clock._minuteText = new GameObject("Minute").AddComponent<SpriteText>();
		clock._secondText = new GameObject("Second").AddComponent<SpriteText>();
		DateTime before = DateTime.Now;
		Player.Frame();
		DateTime after = DateTime.Now;
		// Reading the time before and after the frame accepts either second, in case the clock
		// crosses one in between. No hour text is set, and the frame is expected to run without
		// it.
		Assert.Contains(clock._minuteText.Text + ":" + clock._secondText.Text, new[] { before.ToString("mm:ss"), after.ToString("mm:ss") });
	}

	private static bool Turned(GameObject hand, float degrees)
	{
		// A turn of -degrees about z has quaternion z = sin(-degrees/2) and w = cos(-degrees/2).
		// The negative angle matches the clockwise turn the test expects.
		double half = -degrees * Math.PI / 360;
		return Math.Abs(hand.transform.rotation.z - Math.Sin(half)) < 1e-4 && Math.Abs(hand.transform.rotation.w - Math.Cos(half)) < 1e-4;
	}

	[Fact]
	public void AnalogicClockTurnsItsHandsClockwise()
	{
		var clock = new GameObject("Clock").AddComponent<AnalogicClockScript>();
		clock._hourHand = new GameObject("Hour");
		clock._minuteHand = new GameObject("Minute");
		clock._secondHand = new GameObject("Second");
		DateTime before = DateTime.Now;
		Player.Frame();
		DateTime after = DateTime.Now;
		// Hours give 30 degrees each, and minutes and seconds 6 degrees each, so 3 o'clock puts
		// the hour hand at -90 degrees.
		Assert.Contains(new[] { before, after }, t => Turned(clock._hourHand, t.Hour * 30) && Turned(clock._minuteHand, t.Minute * 6) && Turned(clock._secondHand, t.Second * 6));
	}

	private static GIFLikeTextureAnimationScript Gif(bool looping)
	{
		GameObject plane = Plane("Gif", 0, 0);
		// The object stays inactive while the fields are set and is activated afterwards, so the
		// script already has its textures and interval when it becomes active.
		plane.SetActive(false);
		var gif = plane.AddComponent<GIFLikeTextureAnimationScript>();
		gif._switchingTextures = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		gif._timeBetweenTextures = 0.5f;
		gif._looping = looping;
		plane.SetActive(true);
		return gif;
	}

	[Fact]
	public void GifLikeAnimationMovesToTheNextTextureEachIntervalAndLoops()
	{
		GIFLikeTextureAnimationScript gif = Gif(true);
		// With an interval of 0.5, the first 0.5 frame reaches the second texture. A 0.25 frame is
		// not enough to move on, and the next 0.25 completes the interval and wraps back to the
		// first texture.
		Player.Frame(0.5f);
		Assert.Same(gif._switchingTextures[1], gif.renderer.sharedMaterial.mainTexture);
		Player.Frame(0.25f);
		Assert.Same(gif._switchingTextures[1], gif.renderer.sharedMaterial.mainTexture);
		Player.Frame(0.25f);
		Assert.Same(gif._switchingTextures[0], gif.renderer.sharedMaterial.mainTexture);
	}

	[Fact]
	public void GifLikeAnimationStopsOnItsLastTextureWithoutLooping()
	{
		GIFLikeTextureAnimationScript gif = Gif(false);
		// Two intervals run past the last texture. Without looping, the script is expected to
		// disable itself and keep showing that last texture.
		Player.Frame(0.5f);
		Player.Frame(0.5f);
		Assert.False(gif.enabled);
		Assert.Same(gif._switchingTextures[1], gif.renderer.sharedMaterial.mainTexture);
	}
}
