/*
 * Checks that each startup settings script applies its setting by the first frame: a frame-rate
 * cap of 60, quality level 4, and orthographic transparency sorting on the main camera.
 */
using UnityEngine;
using Xunit;

public class StartupTests : SceneTest
{
	[Fact]
	public void SetMaxFramerateOnStartCapsTheFrameRateAt60()
	{
		new GameObject("Settings").AddComponent<SetMaxFramerateOnStartScript>();
		Player.Frame();
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void SetQualityOnStartAppliesItsLevel()
	{
		new GameObject("Settings").AddComponent<SetQualityOnStartScript>();
		Player.Frame();
		Assert.Equal(4, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void ZOrderingSortsItsCameraOrthographically()
	{
		var camera = Camera.main;
		camera.gameObject.AddComponent<ZOrderingScript>();
		Player.Frame();
		Assert.Equal(TransparencySortMode.Orthographic, camera.transparencySortMode);
	}
}
