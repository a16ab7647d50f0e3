// Stand-in for the Android plug-in's event object: what the Google Play and billing stand-ins hand to
// their listeners.
public class CEvent
{
	public string name { get; private set; }
	public object data { get; private set; }
	public object dispatcher { get; private set; }

	public CEvent(string name, object data, object dispatcher)
	{
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}
