// Stand-in for the sign-in and account SDK (NPA): the listener interfaces through which it reports back.
namespace NPA
{
	public interface INPListenerType
	{
	}

	public interface INPListener : INPListenerType
	{
	}

	public interface INPRecvNotificationListener : INPListenerType
	{
	}

	public interface INPBannerListener : INPListenerType
	{
	}

	public interface INPOnCloseListener : INPListenerType
	{
	}

	public interface INPPlateListener : INPListenerType
	{
	}

	public interface INPRuntimePermissionListener : INPListenerType
	{
	}

	public interface INPEndingBannerListener : INPListenerType
	{
		void OnEndingBannerClick(string landInfo);
		void OnEndingBannerFailed(NPResult npResult);
		void OnEndingBannerDismiss();
		void OnEndingBannerExit();
	}
}
