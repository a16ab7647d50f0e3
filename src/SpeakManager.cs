using UnityEngine;
using System.Collections.Generic;
using CsvHelper;

public class SpeakManager : ScriptableObject 
{
    private static SpeakManager _instance;

    [SerializeField]
    private Speak[] _data = new Speak[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    // 몬스터 번호로 보이스 정보 찾기
    public static string GetRandomVoiceAtCreature(int creatureKind)
    {
        if (Global.IsInvalidValue(creatureKind)) return string.Empty;

        List<string> soundNames = new List<string>();

        Speak[] speaks = instance.data;
        for (int i = 0; i < speaks.Length; ++i)
        {
            Speak e = speaks[i];
            if (e.creatureNo == creatureKind)
            {
                soundNames.Add(e.speakVoice);
            }
        }

        if (soundNames.Count == 0) return string.Empty;

        int randIdx = UtilFunc.RandomRange(0, soundNames.Count - 1);
        string soundName = soundNames[randIdx];

        soundNames.Clear();

        return soundName;
    }

    public Speak[] data { get { return _data; } }
    public static SpeakManager instance { get { return LoadInstance(); } }

    static SpeakManager LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }

    static SpeakManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // create Speak manager
        string preFix = (0 == (byte)language) ? "" : language.ToString();
        string speakFileName = "speak" + preFix;
        string speakAssetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", speakFileName);
        return ResourceManager.LoadResourceFromAssetBundle<SpeakManager>(speakAssetPath, speakFileName);
    }

    public static Speak GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static Speak GetDataWithValue(int fieldNo, object value)
    {
        foreach (Speak element in instance.data)
        {
            object fieldValue = element.GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
            {
                return element;
            }
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        Speak[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i] == null) continue;
            object fieldValue = data[i].GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    void OnUnload()
    {
        if (_instance != null)
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        LoadInstance();
    }

    public void SaveDataCache()
    {
        string serializedObjectStr = UtilFunc.JsonSerialize(_data);
        string cacheFileName = GetCacheFileName();

        // save with ES2
        ES2.Save<string>(serializedObjectStr, cacheFileName);
    }

    public void LoadDataCache()
    {
        string cacheFileName = GetCacheFileName();

        if (!ES2.Exists(cacheFileName))
            return;

        string serializedObjectStr = ES2.Load<string>(cacheFileName);

        _data = UtilFunc.JsonDeserialize<Speak[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "SpeakJapan";
        return cacheFileName;
    }
}
