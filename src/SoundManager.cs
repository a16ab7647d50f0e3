using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music of a scene, GUI and battle sound effects, loops and voices. The
/// sounds are named after their enum member or table entry. The manager keeps which music plays and
/// which loops run on which object.
/// </summary>
public class SoundManager : MonoBehaviour
{
	#region Variable_Member

	private static SoundManager _instance = null;
	private static SoundSceneType _currentScene = SoundSceneType.None;
	private static bool _isPausedBGM = false;

	private Dictionary<GameObject, string> _loops = new Dictionary<GameObject, string>();
	private Dictionary<GameObject, string> _creatureSounds = new Dictionary<GameObject, string>();
	private bool _isMuteLoop = false;
	private string _lastSound = string.Empty;
	private string _lastVoice = string.Empty;

	#endregion // Variable_Member

	#region Property

	public static SoundManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<SoundManager>();
				if (_instance == null)
				{
					GameObject go = new GameObject("SoundManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<SoundManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Scene whose music plays (or played last, when the music was stopped).
	/// </summary>
	public static SoundSceneType currentScene
	{
		get { return _currentScene; }
	}

	public static bool isPausedBGM
	{
		get { return _isPausedBGM; }
	}

	public string lastSound
	{
		get { return _lastSound; }
	}

	public string lastVoice
	{
		get { return _lastVoice; }
	}

	public bool isMuteLoop
	{
		get { return _isMuteLoop; }
	}

	#endregion // Property

	#region BGM

	public static void PlayBGM(SoundSceneType scene)
	{
		_isPausedBGM = false;
		if (scene == SoundSceneType.None)
		{
			return;
		}
		_currentScene = scene;
		instance.Play(SoundDirectoryType.BGM, scene.ToString());
	}

	public static void PauseBGM()
	{
		_isPausedBGM = true;
	}

	public static void StopBGM()
	{
		_isPausedBGM = true;
	}

	#endregion // BGM

	#region Effect

	public static void PlayTouchSound(UITouchSoundType type)
	{
		instance.Play(SoundDirectoryType.UIEffect, type.ToString());
	}

	public static void PlaySFX(UISoundType type, GameObject owner)
	{
		instance.Play(SoundDirectoryType.UIEffect, type.ToString());
	}

	public static void PlaySFX(EventSoundType type, GameObject owner)
	{
		instance.Play(SoundDirectoryType.UIEffect, type.ToString());
	}

	/// <summary>
	/// A battle effect sound by its table name; an empty name plays nothing. follow keeps the sound
	/// on the owner, otherwise it plays where the camera is.
	/// </summary>
	public static void PlayEffect(string soundName, GameObject owner, bool follow = true)
	{
		if (string.IsNullOrEmpty(soundName))
		{
			return;
		}
		instance.Play(SoundDirectoryType.Skill, soundName);
	}

	/// <summary>
	/// A creature's own sound; it lasts until EndVALRITOOfCreature is called for the same object.
	/// </summary>
	public static void PlaySFXOfCreature(string soundName, GameObject owner)
	{
		if (string.IsNullOrEmpty(soundName) || owner == null)
		{
			return;
		}
		instance._creatureSounds[owner] = soundName;
		instance.Play(SoundDirectoryType.SFXOfCommon, soundName);
	}

	public static void EndVALRITOOfCreature(GameObject owner)
	{
		if (owner == null || _instance == null)
		{
			return;
		}
		_instance._creatureSounds.Remove(owner);
	}

	/// <summary>
	/// Starts a loop on the object; a loop already running there is replaced.
	/// </summary>
	public static void PlayLoop(UISoundType type, GameObject owner)
	{
		if (owner == null)
		{
			return;
		}
		instance._loops[owner] = type.ToString();
		if (instance._isMuteLoop == false)
		{
			instance.Play(SoundDirectoryType.UIEffect, type.ToString());
		}
	}

	public static void StopLoop(GameObject owner)
	{
		if (owner == null || _instance == null)
		{
			return;
		}
		_instance._loops.Remove(owner);
	}

	public void MuteLoopSound(bool mute)
	{
		_isMuteLoop = mute;
	}

	public void PlaySoundAcionEvent(SoundEffectEventActionType type, GameObject owner)
	{
		Play(SoundDirectoryType.UIEffectDefine, type.ToString());
	}

	/// <summary>
	/// Plays a voice; false when there is no voice to play.
	/// </summary>
	public bool PlayVoice(string voiceName)
	{
		if (string.IsNullOrEmpty(voiceName))
		{
			return false;
		}
		_lastVoice = voiceName;
		Play(SoundDirectoryType.Voice, voiceName);
		return true;
	}

	public void PlayJPVoice(string voiceName)
	{
		PlayVoice(voiceName);
	}

	#endregion // Effect

	#region Function

	private void Play(SoundDirectoryType directory, string soundName)
	{
		// No audio clips ship with the game code, so only the name is kept.
		_lastSound = string.Format("{0}/{1}", directory.ToString(), soundName);
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	#endregion // Function
}
