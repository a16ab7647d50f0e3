using System;
using UnityEngine;

/// <summary>
/// Builds the objects of an event script. A script is a text asset of lines: a line that starts
/// with '#' begins a new event (an empty line is skipped), every other line is one trigger or
/// action written as its fields (GameEventParser), the first field being its class name. Each event
/// becomes a child object with a GameEvent and the components of its lines, read through
/// SelfCreateTrigger and SelfSetupData.
/// </summary>
public class LoadGameEvent
{
	/// <summary>
	/// Folder of the tutorial event scripts; the file is named after the TutorialFileList entry.
	/// </summary>
	public const string TutorialEventPath = "TutorialEvent/";

	/// <summary>
	/// The root object of the tutorial's events, or null when its script is missing or empty.
	/// </summary>
	public GameObject LoadTutorialGameEvents(string nameID)
	{
		if (string.IsNullOrEmpty(nameID))
			return null;

		TextAsset textAsset = Resources.Load<TextAsset>(TutorialEventPath + nameID);
		if (textAsset == null || string.IsNullOrEmpty(textAsset.text))
			return null;

		return CreateGameEvents(nameID, textAsset.text);
	}

	/// <summary>
	/// Builds the event objects of a script under a new root named rootName. Null when the script
	/// holds no trigger or action.
	/// </summary>
	public GameObject CreateGameEvents(string rootName, string script)
	{
		if (string.IsNullOrEmpty(script))
			return null;

		GameObject root = new GameObject(rootName);
		GameObject currentEvent = null;
		int eventCount = 0;
		int componentCount = 0;

		string[] lines = script.Split('\n');
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length == 0)
				continue;

			if (line[0] == '#')
			{
				currentEvent = null;
				continue;
			}

			string[] datas = GameEventParser.Split(line);
			string typeName = GameEventParser.GetStrDataCheck(datas, 0);
			Type type = (typeName != null) ? typeof(EventAction).Assembly.GetType(typeName) : null;
			if (type == null)
			{
				Debug.LogWarning(string.Format("LoadGameEvent: unknown event class {0} in {1}", typeName, rootName));
				continue;
			}

			bool isTrigger = typeof(EventTrigger).IsAssignableFrom(type);
			bool isAction = typeof(EventAction).IsAssignableFrom(type);
			if (isTrigger == false && isAction == false)
				continue;

			if (currentEvent == null)
			{
				currentEvent = new GameObject(string.Format("GameEvent_{0}", eventCount));
				currentEvent.transform.parent = root.transform;
				GameEvent gameEvent = currentEvent.AddComponent<GameEvent>();
				gameEvent.eventIndex = eventCount;
				++eventCount;
			}

			Component component = currentEvent.AddComponent(type);
			if (isTrigger)
				((EventTrigger)component).SelfCreateTrigger(datas);
			else
				((EventAction)component).SelfSetupData(datas);

			++componentCount;
		}

		if (componentCount == 0)
		{
			UnityEngine.Object.Destroy(root);
			return null;
		}

		return root;
	}
}
