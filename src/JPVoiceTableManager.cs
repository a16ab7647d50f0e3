/*
 * Plays creature voice lines chosen from a voice table, and plays the logo and title voices.
 * PlayJPVoice turns a creature id into a creature number, finds the row for that number and voice
 * type, and plays one of its voice names through SoundManager. Hit and death voices play at most
 * once per creature until JPVoiceRefresh clears the record. PlayLogoVoice loads numbered clips
 * from Resources and keeps its random pick in a static field, so the title voice uses the same
 * number as the logo voice. The table loads once as a singleton and can round-trip through a JSON
 * cache saved with ES2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JPVoiceTableManager : ScriptableObject
{
	[SerializeField]
	private JPVoiceTable[] _data;
	/// <summary>
	/// Creature ids whose hit voice has already played; cleared by JPVoiceRefresh.
	/// </summary>
	private List<int> hitVoicePlayed;
	private List<int> deathVoicePlayed;
	/// <summary>
	/// Clip index chosen by the last Logo call and reused by Title; it starts at -1.
	/// </summary>
	static int randIndex = -1;

	/// <summary>
	/// Object carrying the logo or title voice, destroyed once its clip ends.
	/// </summary>
	private static GameObject voiceGO;

	public JPVoiceTableManager()
	{
		_data = new JPVoiceTable[0];
		hitVoicePlayed = new List<int>();
		deathVoicePlayed = new List<int>();
	}

	public void PlayJPVoice(int creatureID, JPVoiceType type)
	{
		// Nothing plays while the voice language is None.
		if (VoiceLanguageManager.currentVoiceLanguageType == VoiceLanguageType.None)
			return;

		if (type == JPVoiceType.Hit && hitVoicePlayed.Contains(creatureID))
			return;

		if (type == JPVoiceType.Death && deathVoicePlayed.Contains(creatureID))
			return;

		CreatureData creatureData = CreatureDataManager.GetData(creatureID);
		int numbering = -1;
		// These three ids use numbering 999 instead of GameRule.GetCreatureNumbering.
		if (creatureID == 1310721 || creatureID == 1310722 || creatureID == 1310723)
		{
			numbering = 999;
		}
		else
		{
			GameRule.CreatureNumberingInfo creatureNumbering = GameRule.GetCreatureNumbering(creatureID);
			numbering = (int)creatureNumbering.numbering;
		}

		if (creatureData == null)
			return;

		if (Global.IsInvalidValue(numbering))
			return;



		JPVoiceTable tableEntity = null;
		string[] voiceNames = new string[2];

		// There is no break, so when several rows match, the last one wins.
		foreach (JPVoiceTable table in instance.data)
		{
			// [주의] 마샤의 분신일 경우는 1-1 체크가 불가하여 예외처리함. Creature Number Logic 참고.
			if (table.creatureNo == numbering && table.voiceType == (int)type)
			{
				tableEntity = table;
				voiceNames[0] = table.speakVoice1;
				voiceNames[1] = table.speakVoice2;
			}
		}

		if (tableEntity != null)
		{
			// -1이면 음성 1개뿐, 나머지는 2개의 음성 중 하나 플레이.
			int index = -1;
			if (voiceNames[1] == "-1") index = 0;
			else index = UtilFunc.RandomRange(0, 1);

			SoundManager.instance.PlayJPVoice(voiceNames[index]);

			// The id is recorded only after a voice plays, so a creature without a matching row is
			// looked up again on later calls.
			if (type == JPVoiceType.Hit) hitVoicePlayed.Add(creatureID);
			if (type == JPVoiceType.Death) deathVoicePlayed.Add(creatureID);
		}
	}

	public void JPVoiceRefresh()
	{
		hitVoicePlayed.Clear();
		deathVoicePlayed.Clear();
	}

	#region logo play
	public enum LogoVoiceType
	{
		Logo,
		Title,
	}

	public static void PlayLogoVoice(LogoVoiceType voiceType)
	{
		string path = "DefineResources/Voice";
		string voiceName = string.Empty;

		if (voiceType == LogoVoiceType.Logo)
		{
			voiceName = "Logo";
		}
		else if (voiceType == LogoVoiceType.Title)
		{
			voiceName = "Title";
		}

		string sound = string.Format("{0}/{1}", path, voiceName);
		// 로고음성 랜덤호출. showpage가 여러번 호출되어도 동일한 음성이 호출되도록 함.
		List<AudioClip> clips = new List<AudioClip>();
		int count = 1;
		while(true)
		{
			// Names are numbered from 01 in two digits, as in "DefineResources/Voice/Logo01". The
			// loop stops at the first missing number, so clips must be numbered without gaps.
			string sstrPath = string.Format("{0}{1:D2}", sound, count);
			AudioClip clip = Resources.Load(sstrPath, typeof(AudioClip)) as AudioClip;
			if (clip == null) break;

			clips.Add(clip);
			++count;
		}

		if (clips.Count == 0)
			return;

		if (voiceType == LogoVoiceType.Logo)
		{
			// Only Logo picks a new index; Title reuses it, so Title plays only after Logo has
			// run.
			randIndex = UtilFunc.RandomRange(0, clips.Count - 1);
		}

		if (voiceType == LogoVoiceType.Title && Global.IsInvalidValue(randIndex))
			return;

		// Title is skipped while the previous voice object still exists; Unity's null check turns
		// true once that object has been destroyed.
		if (voiceType == LogoVoiceType.Title && voiceGO != null)
			return;

		voiceGO = new GameObject();
		voiceGO.transform.localPosition = new Vector3(-1000.0f, 0.0f, 0.0f);
		AudioSource asource = voiceGO.AddComponent<AudioSource>();
		asource.clip = clips[randIndex];
		asource.volume = 1.0f;
		asource.Play();

		// Destroyed after the clip's length, so the object lives only as long as the sound.
		GameObject.Destroy(voiceGO, clips[randIndex].length);

		clips.Clear();
	}
	#endregion


	public JPVoiceTable[] data
	{
		get { return _data; }
	}

	static JPVoiceTableManager _instance = null;
	public static JPVoiceTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}	
	
	#region ScriptableObject Manager
	private static JPVoiceTableManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "jpvoicetable");
			_instance = (JPVoiceTableManager)ResourceManager.LoadResourceFromAssetBundle<JPVoiceTableManager>(assetBundleFilePath, "jpvoicetable", false, false);
		}
		return _instance;
	}

	public static JPVoiceTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static JPVoiceTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (JPVoiceTable data in instance.data)
		{
			object index = data.GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			if (instance.data[i] == null)
				continue;
			
			object index = instance.data[i].GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return i;
		}
		return -1;
	}	
	#endregion
	
	#region DataTable Cache
	public void SaveDataCache()
	{
		// json으로 변환하여 데이터 저장
		string serialized_Data = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save<string>(serialized_Data, fileName);
	}
	
	public void LoadDataCache()
	{
		string cachefileName = GetCacheFileName();
		if (ES2.Exists(cachefileName))
		{
			string serializedData = ES2.Load<string>(cachefileName);
			_data = UtilFunc.JsonDeserialize<JPVoiceTable[]>(serializedData);
		}
	}
	
	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}
	
	private string GetCacheFileName()
	{
		string fileName = string.Format("JPVoiceTable{0}", GameConfig.instance.language.ToString());
		return fileName;
	}
	#endregion
}
