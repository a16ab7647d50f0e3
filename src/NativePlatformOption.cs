using Newtonsoft.Json;

/// <summary>
/// Device notification options. Each value is the index of the chosen toggle: 0 is off ("No"), 1 is
/// on ("Ok"); all are on until the player turns one off.
/// A change is written back to the file the options came from.
/// </summary>
public class NativePlatformOption : ILocalOption
{
	private int _optionPushLab = 1;
	private int _optionPushExpedition = 1;
	private int _optionRemotePush = 1;

	[JsonIgnore]
	public string filePath { get; set; }

	public int optionPushLab
	{
		get { return _optionPushLab; }
		set { _optionPushLab = value; Save(); }
	}

	public int optionPushExpedition
	{
		get { return _optionPushExpedition; }
		set { _optionPushExpedition = value; Save(); }
	}

	public int optionRemotePush
	{
		get { return _optionRemotePush; }
		set { _optionRemotePush = value; Save(); }
	}

	public bool isPushLabOn { get { return optionPushLab == 1; } }
	public bool isPushExpeditionOn { get { return optionPushExpedition == 1; } }
	public bool isRemotePushOn { get { return optionRemotePush == 1; } }

	private void Save()
	{
		if (string.IsNullOrEmpty(filePath) == false)
		{
			LocalData.SaveOption(this, filePath);
		}
	}
}
