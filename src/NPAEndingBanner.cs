/*
 * Singleton listener for the NPAccount ending banner. Showing the banner registers this object as
 * its listener, a click dismisses the banner, and the exit callback quits the game.
 */
using NPA;
using UnityEngine;

public class NPAEndingBanner : INPListenerType, NPA.INPEndingBannerListener
{
	private static readonly NPAEndingBanner _instance = new NPAEndingBanner();
	public static NPAEndingBanner instance
	{
		get
		{
			return _instance;
		}
	}

	public void ShowNPAEndingBanner()
	{
		NPAccount.Instance.ShowEndingBanner(this);
	}

	public void OnEndingBannerClick(string landInfo)
	{
		NPAccount.Instance.DismissEndingBanner();
	}

	public void OnEndingBannerFailed(NPResult npResult)
	{
	}

	public void OnEndingBannerDismiss()
	{
	}

	public void OnEndingBannerExit()
	{
		// Without a GameApp instance, the static quit path is used instead.
		if(GameApp.instance != null)
		{
			GameApp.instance.QuitGame();
		}
		else
		{
			GameApp.QuitApplication();
		}
	}


	public void OnApplicationPause(bool paused)
	{
	}
}
