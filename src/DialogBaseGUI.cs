/// <summary>
/// Base of the dialogue windows: a dialogue line is handed over as DialogContentData and each
/// window shows it its own way.
/// </summary>
public class DialogBaseGUI : WindowGUI
{
	private DialogContentData _currentContent = null;

	/// <summary>
	/// The line shown last; null before the first.
	/// </summary>
	public DialogContentData currentContent
	{
		get { return _currentContent; }
	}

	public virtual void ShowTextAsContentData(DialogContentData data)
	{
		_currentContent = data;
	}
}
