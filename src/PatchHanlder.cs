/*
 * Implements the NPatch launcher callbacks for the title-scene patch flow. It holds the start
 * check until storage and Wi-Fi prompts are settled, and relays progress and download or install
 * mode changes to TitleSceneManager.instance.uiPatchGUI. When the patch finishes, it either ends
 * it or shows a retry box whose handler decides whether to wipe local resources first. PatchGUI
 * creates one instance and passes it to every StartPatch. Each frame it reads
 * totalProcessPercentage and IsShowMessageBoxForConnection from it. Prompt state is kept on this
 * object, and no code here sets ConnectedToMobile back.
 */
using System;
using UnityEngine;
using NPatch;

class PatchHanlder : NPatch.LauncherHandler
{
	enum WIfiConnectionConfirmMode
	{
		None,
		ConnectedToWifi,
		ShowMessageBoxForConnection,
		ConnectedToMobile,
	}

	/// <summary>
	/// Last result from OnFinish; on success it stays SUCCESS.
	/// </summary>
	public ERRORLEVEL	errorLevel;
	public string 		errorString = string.Empty;

	// Total
	public string 		totalStatus = string.Empty;
	/// <summary>
	/// Whole-patch progress as an integer 0 to 100; PatchGUI shows it in its download and install
	/// messages.
	/// </summary>
	public Int64 		totalProcessPercentage = 0;

	// Each File
	public Int64 		taskProcessPercentage = 0;
	public NPatch.Status status = null;

	/// <summary>
	/// Once ConnectedToMobile, OnCheckStart passes on mobile data without asking again.
	/// </summary>
	private WIfiConnectionConfirmMode	wIfiConnectionConfirmMode	= WIfiConnectionConfirmMode.None;
	private bool						storageCheckConfirmMode		= false;

	/// <summary>
	/// PatchGUI.Update resets its timeout while this is true, so a Wi-Fi prompt left open does not
	/// count as a stalled patch.
	/// </summary>
	public bool IsShowMessageBoxForConnection()
	{
		if (wIfiConnectionConfirmMode == WIfiConnectionConfirmMode.ShowMessageBoxForConnection)
			return true;

		return false;
	}

	public override NPatch.Launcher.Task.TaskResult OnCheckStart()
	{
		Int64 freeStorageMegaByte = NPatch.HWChecker.Instance.FreeSpaceAsMegaByte;
		// Integer division truncates, so 300.9 MiB counts as 300.
		Int64 totalDownloadMegaByte = NPatch.Launcher.Instance._status.totalSize / (1024 * 1024);

		// While the storage prompt is open, the check stays INPROGRESS; closing it clears the
		// flag, and the next call checks the space again.
		if (storageCheckConfirmMode)
		{
			return NPatch.Launcher.Task.TaskResult.INPROGRESS;
		}

		if( freeStorageMegaByte < totalDownloadMegaByte && storageCheckConfirmMode == false )
		{
			// Example: 300 MB needed and 250 MB free gives 50 in the message.
			int lackMegaByte = (int)(totalDownloadMegaByte - freeStorageMegaByte);
			string message = string.Format(StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_LACKOFFREESPACE), lackMegaByte);
			AlarmManager.instance.AlarmClientMessage(message, OnStorageCheckMessageBox);
			storageCheckConfirmMode = true;
			return NPatch.Launcher.Task.TaskResult.INPROGRESS;
		}

		// Wi-Fi, or an accepted mobile-data prompt, lets the start go through.
		if( NPatch.HWChecker.Instance.IsWifiConnection || wIfiConnectionConfirmMode == WIfiConnectionConfirmMode.ConnectedToMobile)
		{
			return NPatch.Launcher.Task.TaskResult.SUCCESS;
		}
		else
		{
			// Only the first pass shows the prompt; later passes keep returning INPROGRESS until
			// it is answered.
			if (wIfiConnectionConfirmMode == WIfiConnectionConfirmMode.None)
			{
				wIfiConnectionConfirmMode = WIfiConnectionConfirmMode.ShowMessageBoxForConnection;
				AlarmManager.instance.AlarmClientMessage(StringTableDefineManager.GetString(ClientMessageDefine.InternetConnectionIsNotWifi),OnWifiConnectionMessageBox);
			}
			
			return NPatch.Launcher.Task.TaskResult.INPROGRESS;
		}
	}

	private void OnWifiConnectionMessageBox(MessageBoxResult result)
	{
		wIfiConnectionConfirmMode = WIfiConnectionConfirmMode.ConnectedToMobile;
	}

	private void OnStorageCheckMessageBox(MessageBoxResult result)
	{
		storageCheckConfirmMode = false;
	}

	public override void OnProcessAtMainThread(NPatch.Status patchStatus)
	{
		this.status	= patchStatus;
		this.totalStatus = status.totalStatus;

		// Skips the update when either size is zero, which keeps the divisions below from dividing
		// by zero.
		if(status.totalSize != 0 && status.taskSize != 0)
		{
			// Example: 45 of 120 units gives 4500 / 120 = 37, truncated, then sent to PatchGUI as
			// the fraction 0.37.
			this.totalProcessPercentage	=  (status.totalProcessedSize * 100) / status.totalSize;
			this.taskProcessPercentage	=  ((status.taskProcessedSize * 100) / status.taskSize);

			PatchGUI uiPatch = TitleSceneManager.instance.uiPatchGUI;
			uiPatch.SetPatchProgressPercentage(taskProcessPercentage * 0.01f, totalProcessPercentage * 0.01f);
		}
	}
	
	public override void OnStartDownloadPack(String fileName,int order)
	{
		PatchGUI	uiPatch	= TitleSceneManager.instance.uiPatchGUI;
		// The Download mode swaps the preparing bar for the progress bars and starts the cartoon.
		uiPatch.SetPatchMode(PatchGUI.PatchMode.Download);
	}

	public override void OnStartInstallPack(String fileName,int order)
	{
		PatchGUI	uiPatch	= TitleSceneManager.instance.uiPatchGUI;
		uiPatch.SetPatchMode(PatchGUI.PatchMode.Install);
	}

	/// <summary>
	/// directory 단위의 삭제를 재시도 합니다. 
	/// </summary>
	/// <param name="path">삭제할 폴더 경로</param>
	/// <param name="retry">시도하는 횟수</param>
	private bool DeleteDirectory(string path, int retry)
	{
		// Each IOException uses up one attempt and retries at once. Other exception types
		// propagate. A retry of zero returns false without trying.
		while (retry > 0)
		{
			try
			{	
				// The recursive delete removes the whole resource tree.
				System.IO.Directory.Delete(path,true); 
			}
			catch (System.IO.DirectoryNotFoundException e)
			{	
				// success
				return true;
			}
			catch (System.IO.IOException e)
			{
				// busy:
				retry--;	
				continue;
			}
			
			return true;
		}

		return false;
	}

	private void RestartPatch()
	{
		// ReadyPatch sets the None mode, and PatchGUI.Update then reruns the connection check and
		// the patch start from the beginning.
		var patchUI = TitleSceneManager.instance.uiPatchGUI;
		patchUI.ReadyPatch();
	}

	public void OnAcceptRetryPatchAfterRemove(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.Ok)
		{
			// Copy failures are ignored, such as a missing log or a target with the same second's
			// name, because File.Copy does not overwrite. This way the wipe still happens.
			try{
				// 패치 로그는 남긴다.
				string orgfilepath = Global.defaultDataPath + "/Resources/NPatchLog.txt";
				string newfilepath = Global.defaultDataPath + string.Format("/NPatchLog-{0}.txt", DateTime.Now.ToString("yyyyMMddHHmmss"));
				System.IO.File.Copy(orgfilepath, newfilepath);
			}catch(Exception){}

			// The result of the delete is not checked; the patch restarts either way.
			string localPath = Global.defaultDataPath + "/Resources/";

			// Delete old resources
			DeleteDirectory(localPath, 5);

			// patch
			RestartPatch();
		}
	}

	public void OnAcceptRetryPatch(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.Ok)
		{
			RestartPatch();
		}
	}

	public override void OnFinish(NPatch.ERRORLEVEL patchErrorLevel, String patchErrorString)
	{
		this.errorLevel		= patchErrorLevel;
		this.errorString	= patchErrorString;
		
		if( this.errorLevel != NPatch.ERRORLEVEL.SUCCESS )
		{	
			// Error levels not listed below keep a null handler, so closing the box does not
			// restart the patch.
			MessageBoxData.DelegateResultHanlder handler = null;

			if( errorLevel == NPatch.ERRORLEVEL.DOWNLOADERROR ||
				errorLevel == NPatch.ERRORLEVEL.DOWNLOADERROR_ALREADYDOWNLOADING ||
				errorLevel == NPatch.ERRORLEVEL.CORRUPTIONERROR || 
				errorLevel == NPatch.ERRORLEVEL.LACKOFFREESPACE )
			{
				handler = OnAcceptRetryPatchAfterRemove;
			} 
			else if ( errorLevel == NPatch.ERRORLEVEL.UNKNOWNERROR			||
					  errorLevel == NPatch.ERRORLEVEL.VERIFYERROR			||
					  errorLevel == NPatch.ERRORLEVEL.SAMEPATCHERROR		||
					  errorLevel == NPatch.ERRORLEVEL.NETWORKERROR			||
					  errorLevel == NPatch.ERRORLEVEL.TIMEOUT				||
					  errorLevel == NPatch.ERRORLEVEL.DISCONNECTED			||
					  errorLevel == NPatch.ERRORLEVEL.START)
			{
				handler = OnAcceptRetryPatch;
			}
			else if (errorLevel == NPatch.ERRORLEVEL.SYSTEMINFODOWNLOADERROR)
			{
				try
				{
					// Example: local 42 and final 41 give a diff of 1, which is treated as already
					// patched.
					int currentResourceVersion = (int)NPatchLauncherBehaviour.Instance.LanucherCore.LocalResourceVersion;
					int recentResourceVersion = (int)NPatchLauncherBehaviour.Instance.LanucherCore.ResourceFinalVersion;

					int diff = currentResourceVersion - recentResourceVersion;

					if (diff == 1)
					{
						var patchGui = TitleSceneManager.instance.uiPatchGUI;
						patchGui.EndPatch();
						return;
					}
					else
					{
						handler = OnAcceptRetryPatchAfterRemove;
					}
				}
				catch(Exception){
					// If the versions cannot be read, it falls back to wiping resources and
					// retrying.
					handler = OnAcceptRetryPatchAfterRemove;
				}
			}

			var sample = TitleSceneManager.instance.uiPatchGUI;
			// ShowPatchRetryMessageBox ignores this call if a retry box is already up.
			sample.ShowPatchRetryMessageBox(errorLevel, handler);
		}
		else
		{
			var sample = TitleSceneManager.instance.uiPatchGUI;
			sample.EndPatch();
		}
	}
}
