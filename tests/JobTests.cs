using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The jobs of ../shared/jobs.md, each driven through the example's scenes and commands.</summary>
public class JobTests : IDisposable
{
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		Console.SetOut(log);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Game.Setup();
	}

	public void Dispose() => File.Delete(PlayerPrefs.path);

	static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Game.Run(line);
	}

	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void J1_IntroShowsLogoThenLoadingThenOpensMenuAt13s()
	{
		Game.Start();
		Run("wait 2.9");
		Assert.True(Shown("cybevik"));
		Assert.False(Shown("loading"));
		Run("wait 0.2");
		Assert.False(Shown("cybevik"));
		Assert.True(Shown("loading"));
		Run("wait 9.8");
		Assert.Equal("intro", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("menuscene1", Application.loadedLevelName);
		Assert.True(Shown("play"));
	}
}
