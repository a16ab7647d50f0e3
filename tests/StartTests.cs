using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LogoSceneLoadsTheNextLevelAfterItsLogo()
	{
		EngineLoop.Reset();
		string requested = null;
		System.Action<string, int> onLoad = (name, index) => requested = name + "#" + index;
		EngineLoop.SceneLoadRequested += onLoad;
		try
		{
			EngineLoop.CreateSceneObject("CyletixLogoSceneManager");
			// Ten frames of 0.05 s are half a second, still inside the logo; the next half second
			// requests level 1.
			EngineLoop.Run(10, 0.05f);
			Assert.Null(requested);

			EngineLoop.Run(10, 0.05f);
			Assert.Equal(1, Application.loadedLevel);
			Assert.EndsWith("#1", requested);
		}
		finally
		{
			EngineLoop.SceneLoadRequested -= onLoad;
			EngineLoop.Reset();
		}
	}
}
