// Stand-in for the NPatch launcher's scene object: runs a patch on the main loop. With nothing to
// download, it waits until the handler's start check passes and then reports the patch done.
using NPatch;
using UnityEngine;

public class NPatchLauncherBehaviour : MonoBehaviour
{
	static NPatchLauncherBehaviour _instance;
	public static NPatchLauncherBehaviour Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("NPatchLauncher");
				_instance = go.AddComponent<NPatchLauncherBehaviour>();
			}
			return _instance;
		}
	}

	public Launcher LanucherCore { get { return Launcher.Instance; } }

	LauncherHandler handler;

	public static void PatchStart(string localPath, string patchUrl, LauncherHandler patchHandler)
	{
		Launcher.Instance.Reset(localPath, patchUrl);
		Instance.handler = patchHandler;
	}

	void Update()
	{
		if (handler == null)
			return;

		Launcher.Task.TaskResult result = handler.OnCheckStart();
		if (result == Launcher.Task.TaskResult.INPROGRESS)
			return;

		LauncherHandler finished = handler;
		handler = null;

		if (result == Launcher.Task.TaskResult.SUCCESS)
		{
			Launcher.Instance._status.totalStatus = string.Empty;
			finished.OnFinish(ERRORLEVEL.SUCCESS, string.Empty);
		}
		else
		{
			finished.OnFinish(ERRORLEVEL.START, string.Empty);
		}
	}
}
