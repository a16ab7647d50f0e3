/// <summary>
/// Client message identifiers counted up from Quit at 0, covering connection, patch, version and
/// account errors alongside labels such as Ok and Cancel. Each value depends on position, so
/// inserting a name renumbers every name after it.
/// </summary>
public enum ClientMessageDefine
{
	Quit = 0,
	InternetIsNotConnected,
	InternetConnectionIsNotWifi,
	Patch_ERR_NEEDRETRY,
	Patch_ERR_LOADSYSTEMINFO,
	Patch_ERR_INPUTERROR,
	Patch_ERR_NEEDRETRYAFTERREMOVE,
	Patch_ERR_LACKOFFREESPACE,
	Ok,
	Cancel,
	Phase,
	GameExit,
	CommonNotice,
	PatchProgress,
	PrepareToPatch,
	PatchingResources,
	DetectedHacking,
	XC_RunningOnVM,
	XC_Rooting,
	XC_Hacking,
	XC_HackingPackage,
	XC_Repackaging,
	XC_ManipulateEnvironment,
	ERROR_VERSION_CHECK_FAIL,
	ERROR_UNDER_CONSTRUCTION,
	ERROR_CLOSE_CBT,
	NEED_GOOGLEPLUS_REVOKE,
	DONE_GOOGLEPLUS_REVOKE,
	FAIL_GOOGLEPLUS_REVOKE,
	FailedToEnterToy,
	FailedToEnterToyWithAppAuth,
	Permissions,
}
