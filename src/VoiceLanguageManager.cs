/*
 * Tracks which voice languages can be downloaded and how large each pending voice patch is, and
 * stores the player's chosen voice language. RefreshData runs when the lazily created instance is
 * built. It walks every voice patch row, compares each row's id with the installed version read
 * from disk per language, and totals the sizes of newer rows, which the GetPatchSize overloads
 * then return. Static helpers convert between VoiceLanguageType, VALRITOLanguage and patch-table
 * column numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class VoiceLanguageManager
{
    /// <summary>
    /// Languages with at least one usable column in the patch table; any language here also has an
    /// entry in _voiceLanguageSizeMap.
    /// </summary>
    private List<VoiceLanguageType> _downloadableVoiceLanguages = new List<VoiceLanguageType>();
    /// <summary>
    /// Per language, the sum of sizes from patch rows newer than the installed version.
    /// </summary>
    private Dictionary<VoiceLanguageType, int> _voiceLanguageSizeMap = new Dictionary<VoiceLanguageType, int>();
    /// <summary>
    /// Installed patch version per language, read from disk once per RefreshData.
    /// </summary>
    private Dictionary<VoiceLanguageType, int> _voiceLanguageDegreeMap = new Dictionary<VoiceLanguageType, int>();

    private VoiceLanguageManager()
    {
        RefreshData();
    }

    #region Properties

    private static VoiceLanguageManager _instance = null;

    public static VoiceLanguageType currentVoiceLanguageType
    {
        get
        {
            // The choice is stored with ES2 under Global.tagCurrentVoiceLanguage; with nothing
            // saved, None is returned.
            if (ES2.Exists(Global.tagCurrentVoiceLanguage))
            {
                VoiceLanguageType currentLanguageType = (VoiceLanguageType)ES2.Load<int>(Global.tagCurrentVoiceLanguage);
                return currentLanguageType;
            }
            else
                return VoiceLanguageType.None;
        }
        set
        {
            ES2.Save<int>((int)value, Global.tagCurrentVoiceLanguage);
        }
    }

    public static VALRITOLanguage currentVoiceLanguage
    {
        get
        {
            return GetVALRITOLanguageFromVoiceLanguageType(currentVoiceLanguageType);
        }
    }

    public static VoiceLanguageManager instance
    {
        get
        {
            if (_instance == null) {
                _instance = new VoiceLanguageManager();
            }
            return _instance;
        }
    }

    #endregion

    #region Public - static methods

    public static VALRITOLanguage GetVALRITOLanguageFromVoiceLanguageType(VoiceLanguageType type)
    {
        switch (type)
        {
            case VoiceLanguageType.Korean:      return VALRITOLanguage.Korean;
            case VoiceLanguageType.English:     return VALRITOLanguage.English;
            case VoiceLanguageType.Japanese:    return VALRITOLanguage.Japanese;
            case VoiceLanguageType.Chinese:     return VALRITOLanguage.Chinese;
            case VoiceLanguageType.Chinese_CN:   return VALRITOLanguage.Chinese_CN;
            default:                            return VALRITOLanguage.None;
        }
    }

    public static VoiceLanguageType GetVoiceLanguageTypeFromVALRITOLanguage(VALRITOLanguage language)
    {
        switch (language)
        {
            case VALRITOLanguage.Korean:      return VoiceLanguageType.Korean;
            case VALRITOLanguage.English:     return VoiceLanguageType.English;
            case VALRITOLanguage.Japanese:    return VoiceLanguageType.Japanese;
            case VALRITOLanguage.Chinese:     return VoiceLanguageType.Chinese;
            case VALRITOLanguage.Chinese_CN:   return VoiceLanguageType.Chinese_CN;
            default:                      return VoiceLanguageType.None;
        }
    }

    public static VALRITOLanguage GetVALRITOLanguageFromVoicePatchAsset(int column)
    {
        switch (column)
        {
            case 1:         return VALRITOLanguage.Korean;
            case 2:         return VALRITOLanguage.English;
            case 3:         return VALRITOLanguage.Japanese;
            case 4:         return VALRITOLanguage.Chinese;
            case 5:         return VALRITOLanguage.Thai;
            case 6:         return VALRITOLanguage.German;
            case 7:         return VALRITOLanguage.Spanish;
            case 8:         return VALRITOLanguage.Chinese_CN;
            default:        return VALRITOLanguage.None;
        }
    }

    public static VoiceLanguageType GetVoiceLanguageTypeFromVoicePatchAsset(int column)
    {
        switch (column)
        {
            case 1:         return VoiceLanguageType.Korean;
            case 2:         return VoiceLanguageType.English;
            case 3:         return VoiceLanguageType.Japanese;
            case 4:         return VoiceLanguageType.Chinese;
            case 8:         return VoiceLanguageType.Chinese_CN;
            default:        return VoiceLanguageType.None;
        }
    }

    #endregion

    #region Public methods

    public void RefreshData()
    {
        _downloadableVoiceLanguages.Clear();
        _voiceLanguageSizeMap.Clear();
        _voiceLanguageDegreeMap.Clear();

        int count = VoicePatchManager.instance.data.Length;
        for (int idx = 0; idx < count; ++idx)
        {
            int degree = VoicePatchManager.GetDataAtIndex(idx).id;
            // Columns follow GetVoiceLanguageTypeFromVoicePatchAsset, so columns 5 to 7 resolve to
            // None and are left to the range check.
            for (int columnIndex = 1; columnIndex <= 8; ++columnIndex)
            {
                int get = VoicePatchManager.GetDataAtIndex(idx).GetIntValueAtIndex(columnIndex);
                // A cell holding 255 is skipped for that language.
                if (get == 255) continue;

                VoiceLanguageType type = GetVoiceLanguageTypeFromVoicePatchAsset(columnIndex);
                if (type < VoiceLanguageType.Korean || type >= VoiceLanguageType.Max) continue;

                if (!_downloadableVoiceLanguages.Contains(type)) {
                    _downloadableVoiceLanguages.Add(type);
                }

                // The installed version comes from the file named by joining the data path,
                // "/VoiceResources", the language name and "/PatchedVersion.0.txt", and is read
                // only the first time a language is seen.
                if (!_voiceLanguageDegreeMap.ContainsKey(type)) {
                    VALRITOLanguage language = GetVALRITOLanguageFromVoiceLanguageType(type);
                    int curDegree = (int)ResourceManager.GetVersionInfoFromFile(Global.defaultDataPath + "/VoiceResources" + language.ToString() + "/PatchedVersion.0.txt");
                    _voiceLanguageDegreeMap.Add(type, curDegree);
                }
                // Rows at or below the installed version are already applied and add 0; with
                // version 2 installed and rows 1, 2 and 3 of sizes 10, 20 and 30, the total is 30.
                if (degree <= _voiceLanguageDegreeMap[type]) {
                    get = 0;
                }

                if (_voiceLanguageSizeMap.ContainsKey(type)) {
                    _voiceLanguageSizeMap[type] += get;
                }
                else {
                    _voiceLanguageSizeMap.Add(type, get);
                }
            }
        }

        // When no language has any installed version, the saved voice choice is reset to None.
        int totalDegree = 0;
        foreach (int deg in _voiceLanguageDegreeMap.Values) {
            totalDegree += deg;
        }
        if (totalDegree == 0) {
            currentVoiceLanguageType = VoiceLanguageType.None;
        }
    }

    /// <summary>
    /// Returns the pending download size, or -1 for a language with no usable column.
    /// </summary>
    public int GetPatchSize(VoiceLanguageType lang)
    {
        if (_downloadableVoiceLanguages.Contains(lang))
        {
            return _voiceLanguageSizeMap[lang];
        }
        return -1;
    }

    /// <summary>
    /// Reads the version file again on each call instead of using the cached map; a version of 0 or
    /// below counts as a first download.
    /// </summary>
    public bool IsFirstDownload(VoiceLanguageType lang)
    {
        VALRITOLanguage language = GetVALRITOLanguageFromVoiceLanguageType(lang);
        int curDegree = (int)ResourceManager.GetVersionInfoFromFile(Global.defaultDataPath + "/VoiceResources" + language.ToString() + "/PatchedVersion.0.txt");
        if (curDegree <= 0) return true;
        return false;
    }

    /// <summary>
    /// Languages with no VoiceLanguageType counterpart, such as Thai, become None before the range
    /// check.
    /// </summary>
    public int GetPatchSize(VALRITOLanguage lang)
    {
        VoiceLanguageType type = GetVoiceLanguageTypeFromVALRITOLanguage(lang);
        if (type >= VoiceLanguageType.Korean && type < VoiceLanguageType.Max)
            return GetPatchSize(type);
        else
            return -1;
    }

    #endregion
}
