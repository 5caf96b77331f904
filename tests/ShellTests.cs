using UnityEngine;
using Xunit;

public class ShellTests : GameTest
{
	[Fact]
	public void S1_LaunchShowsLogoOncePerLaunchKeepsOneRootAndSwitchesPreInitOff()
	{
		Host.RegisterScene("Intro", () => { });
		Host.LoadScene(Scenes.Launch);
		GameObject logo = GameObject.Find("Splash").transform.Find("Logo").gameObject;
		GameObject preInit = GameObject.Find("PreInit");
		GameObject warmUp = GameObject.Find("ShaderWarmUp");
		Assert.True(logo.activeSelf);
		Assert.True(warmUp.activeSelf);

		Host.Frame();
		Assert.False(warmUp.activeSelf);
		Assert.True(preInit == null);
		Assert.Equal("[Persistent Objects]", GameSystem.Instance.name);

		Host.Run(5f);
		Assert.False(logo.activeSelf);

		Application.LoadLevel("Intro");
		Host.Frame();
		Application.LoadLevel(Scenes.Launch);
		Host.Frame();
		Host.Frame();
		Assert.Single(Object.FindObjectsOfType<GameSystem>());
		Assert.False(GameObject.Find("Splash").transform.Find("Logo").gameObject.activeSelf);

		Host.Restart();
		Host.LoadScene(Scenes.Launch);
		Assert.True(GameObject.Find("Splash").transform.Find("Logo").gameObject.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void S5_ChangedSettingIsKeptAcrossARestart()
	{
		Assert.True(GameSettings.GetMusic());
		GameSettings.SetMusic(false);
		GameSettings.SetVisuals(0);

		Host.Restart();
		Assert.Contains("SettingsMusic\t0", PrefsFile);
		Assert.False(GameSettings.GetMusic());
		Assert.Equal(0, GameSettings.GetVisuals());
		Assert.True(GameSettings.GetSound());
	}
}
