using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads the voice pack of one language through the patch launcher. voicePatchLanguage picks
/// the language; left at None, the saved voice language is used. A language that needs nothing
/// completes at once. OnCompletePatchEvent fires when the pack is up to date.
/// </summary>
public class VoicePatchGUI : WindowGUI
{
	public delegate void OnCompletePatchHandler();
	public event OnCompletePatchHandler OnCompletePatchEvent;

	[SerializeField] UISlider uiPatchProgress;
	[SerializeField] UILabel uiPatchPercent;
	[SerializeField] UILabel uiPatchMessage;

	private VALRITOLanguage _voicePatchLanguage = VALRITOLanguage.None;
	public VALRITOLanguage voicePatchLanguage
	{
		get { return _voicePatchLanguage; }
		set { _voicePatchLanguage = value; }
	}

	private VALRITOLanguage patchingLanguage = VALRITOLanguage.None;
	private bool isPatching = false;

	public override bool OpenWindow()
	{
		if (base.OpenWindow() == false)
			return false;

		StartCoroutine(StartVoicePatch());
		return true;
	}

	public override bool CloseWindow()
	{
		// The language is asked for again by the next caller.
		voicePatchLanguage = VALRITOLanguage.None;
		return base.CloseWindow();
	}

	IEnumerator StartVoicePatch()
	{
		// One frame so that callers subscribe before a patch that has nothing to do completes.
		yield return null;

		patchingLanguage = (voicePatchLanguage != VALRITOLanguage.None) ? voicePatchLanguage : VoiceLanguageManager.currentVoiceLanguage;

		if (patchingLanguage == VALRITOLanguage.None || VoiceLanguageManager.instance.GetPatchSize(patchingLanguage) <= 0)
		{
			CompletePatch();
			yield break;
		}

		SetPatchProgressPercentage(0f);
		uiPatchMessage.text = StringTableDefineManager.GetString(ClientMessageDefine.PatchingResources);

		isPatching = true;
		string localPath = string.Format("{0}/VoiceResources{1}/", Global.defaultDataPath, patchingLanguage.ToString());
		string url = string.Format("{0}/VoiceResources{1}", NetworkDefine.urlPatchServer, patchingLanguage.ToString());
		NPatchLauncherBehaviour.PatchStart(localPath, url, new VoicePatchHandler(this));
	}

	public void SetPatchProgressPercentage(float whole)
	{
		uiPatchProgress.value = whole;
		uiPatchPercent.text = ((int)(whole * 100f)).ToString();
	}

	private void OnPatchFinish(NPatch.ERRORLEVEL errorLevel)
	{
		isPatching = false;

		if (errorLevel == NPatch.ERRORLEVEL.SUCCESS)
		{
			SetPatchProgressPercentage(1f);
			CompletePatch();
			return;
		}

		string message = string.Format("{0} ({1})", StringTableDefineManager.GetString(ClientMessageDefine.Patch_ERR_NEEDRETRY), (int)errorLevel);
		AlarmManager.instance.AlarmClientMessage(message, OnRetryMessageBox);
	}

	private void OnRetryMessageBox(MessageBoxResult result)
	{
		if (isOpened == false || isPatching == true)
			return;

		voicePatchLanguage = patchingLanguage;
		StartCoroutine(StartVoicePatch());
	}

	/// <summary>
	/// The patched language becomes the voice language, the size table is read again, and the
	/// window closes before the event is raised.
	/// </summary>
	private void CompletePatch()
	{
		if (patchingLanguage != VALRITOLanguage.None)
		{
			VoiceLanguageManager.currentVoiceLanguageType = VoiceLanguageManager.GetVoiceLanguageTypeFromVALRITOLanguage(patchingLanguage);
			VoiceLanguageManager.instance.RefreshData();
		}

		CloseWindow();

		if (OnCompletePatchEvent != null)
			OnCompletePatchEvent();
	}

	/// <summary>
	/// Launcher callbacks for the voice pack; progress and the result go back to the window.
	/// </summary>
	class VoicePatchHandler : NPatch.LauncherHandler
	{
		private VoicePatchGUI owner;

		public VoicePatchHandler(VoicePatchGUI owner)
		{
			this.owner = owner;
		}

		public override NPatch.Launcher.Task.TaskResult OnCheckStart()
		{
			return NPatch.Launcher.Task.TaskResult.SUCCESS;
		}

		public override void OnProcessAtMainThread(NPatch.Status patchStatus)
		{
			if (patchStatus == null || patchStatus.totalSize == 0)
				return;

			owner.SetPatchProgressPercentage((float)patchStatus.totalProcessedSize / patchStatus.totalSize);
		}

		public override void OnStartDownloadPack(String fileName, int order)
		{
		}

		public override void OnStartInstallPack(String fileName, int order)
		{
		}

		public override void OnFinish(NPatch.ERRORLEVEL patchErrorLevel, String patchErrorString)
		{
			owner.OnPatchFinish(patchErrorLevel);
		}
	}
}
