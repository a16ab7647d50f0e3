// Stand-in for the NPatch patch launcher: there is never anything to download, so a patch run checks
// the handler once it is ready and then reports the patch done.
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace NPatch
{
	public enum ERRORLEVEL
	{
		SUCCESS,
		START,
		INPUTERROR,
		DEVICECHECKERROR,
		GETVERSIONERROR,
		ALLOCMEMORYERROR,
		LOADSYSTEMINFOERROR,
		UNKNOWNERROR,
		SAMEPATCHERROR,
		VERIFYERROR,
		TIMEOUT,
		NETWORKERROR,
		DISCONNECTED,
		DOWNLOADERROR,
		DOWNLOADERROR_ALREADYDOWNLOADING,
		CORRUPTIONERROR,
		SYSTEMINFODOWNLOADERROR,
		LACKOFFREESPACE
	}

	/// <summary>
	/// Progress of a patch run. Sizes are in bytes.
	/// </summary>
	public class Status
	{
		public string totalStatus = string.Empty;
		public Int64 totalSize;
		public Int64 totalProcessedSize;
		public Int64 taskSize;
		public Int64 taskProcessedSize;
	}

	/// <summary>
	/// The game's side of a patch run: the launcher calls these as the run goes on.
	/// </summary>
	public abstract class LauncherHandler
	{
		public virtual Launcher.Task.TaskResult OnCheckStart()
		{
			return Launcher.Task.TaskResult.SUCCESS;
		}

		public virtual void OnProcessAtMainThread(Status patchStatus)
		{
		}

		public virtual void OnStartDownloadPack(String fileName, int order)
		{
		}

		public virtual void OnStartInstallPack(String fileName, int order)
		{
		}

		public virtual void OnFinish(ERRORLEVEL patchErrorLevel, String patchErrorString)
		{
		}
	}

	public class Launcher
	{
		public class Task
		{
			public enum TaskResult
			{
				SUCCESS,
				INPROGRESS,
				FAIL
			}
		}

		static readonly Launcher _instance = new Launcher();
		public static Launcher Instance { get { return _instance; } }

		public Status _status = new Status();

		/// <summary>
		/// The local resources are the final version: nothing is to be patched.
		/// </summary>
		public uint LocalResourceVersion { get; set; }
		public uint ResourceFinalVersion { get { return LocalResourceVersion; } }

		public string localPath { get; private set; }
		public string patchUrl { get; private set; }

		internal void Reset(string localPath, string patchUrl)
		{
			this.localPath = localPath;
			this.patchUrl = patchUrl;
			_status = new Status();
		}
	}

	public class HWChecker
	{
		static readonly HWChecker _instance = new HWChecker();
		public static HWChecker Instance { get { return _instance; } }

		public Int64 FreeSpaceAsMegaByte
		{
			get
			{
				try
				{
					DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(".")));
					return drive.AvailableFreeSpace / (1024 * 1024);
				}
				catch (Exception)
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// A desktop connection is not a metered mobile one.
		/// </summary>
		public bool IsWifiConnection
		{
			get { return IsConnectedInternet; }
		}

		public bool IsConnectedInternet
		{
			get
			{
				try
				{
					return NetworkInterface.GetIsNetworkAvailable();
				}
				catch (Exception)
				{
					return false;
				}
			}
		}
	}
}
