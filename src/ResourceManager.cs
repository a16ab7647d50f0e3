using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads what the game needs from its resources: data tables (ScriptableObjects filled from the
/// CSV files of data/datatable), GUI prefabs, characters and lobby models, and a few shared
/// colours and curves.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	#region Const_Member

	public const string DataTableDirectory = "datatable";
	public const string GUIPrefabRoot = "GUIPrefabs";
	public const string CharacterPrefabRoot = "Character";

	#endregion // Const_Member

	#region Variable_Member

	private static ResourceManager _instance = null;
	private static string _dataPath = null;

	[SerializeField]
	private AnimationCurve _characterTouchCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.1f, 1.1f), new Keyframe(0.2f, 1f));
	[SerializeField]
	private StrategiesDirectingParams _allStrategiesDirectingParams = new StrategiesDirectingParams();

	#endregion // Variable_Member

	#region Property

	public static ResourceManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ResourceManager>();
				if (_instance == null)
				{
					GameObject go = new GameObject("ResourceManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<ResourceManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Scale curve of a character that is touched in the lobby.
	/// </summary>
	public AnimationCurve characterTouchCurve
	{
		get { return _characterTouchCurve; }
	}

	/// <summary>
	/// Scale curve and length of the direction that plays when every strategy bonus applies.
	/// </summary>
	public StrategiesDirectingParams allStrategiesDirectingParams
	{
		get { return _allStrategiesDirectingParams; }
	}

	/// <summary>
	/// The data folder: the first folder named "data" found walking up from the current directory
	/// or from the program's folder. Null when there is none.
	/// </summary>
	public static string dataPath
	{
		get
		{
			if (_dataPath == null)
			{
				_dataPath = FindDataFolder(Directory.GetCurrentDirectory());
				if (_dataPath == null)
				{
					_dataPath = FindDataFolder(AppContext.BaseDirectory);
				}
			}
			return _dataPath;
		}
		set
		{
			_dataPath = value;
		}
	}

	#endregion // Property

	[Serializable]
	public class StrategiesDirectingParams
	{
		public AnimationCurve aniCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.25f, 1.3f), new Keyframe(0.5f, 1f));
		public float endTime = 0.5f;
	}

	#region AssetBundle

	private static string FindDataFolder(string start)
	{
		if (string.IsNullOrEmpty(start))
		{
			return null;
		}

		DirectoryInfo dir = new DirectoryInfo(start);
		while (dir != null)
		{
			string candidate = Path.Combine(dir.FullName, "data");
			if (Directory.Exists(Path.Combine(candidate, DataTableDirectory)))
			{
				return candidate;
			}
			dir = dir.Parent;
		}
		return null;
	}

	/// <summary>
	/// Path of an asset in the bundles: folder and asset name joined, e.g.
	/// ("/Resources/datatable", "alchemytable") gives "Resources/datatable/alchemytable". With
	/// splitName a name written as "folder/name" keeps only its last part.
	/// </summary>
	public static string GetAssetBundlePath(string directory, string assetName = null, bool splitName = true)
	{
		string dir = (directory ?? string.Empty).Replace('\\', '/').Trim('/');
		if (string.IsNullOrEmpty(assetName))
		{
			return dir;
		}

		string name = assetName;
		if (splitName)
		{
			int slash = name.LastIndexOf('/');
			if (slash >= 0)
			{
				name = name.Substring(slash + 1);
			}
		}
		return string.IsNullOrEmpty(dir) ? name : dir + "/" + name;
	}

	/// <summary>
	/// Loads an asset. A table (a ScriptableObject with a serialized row array) is created and
	/// filled from data/datatable/NAME.csv, one row per CSV record through the row class's own
	/// ReadData; without the file there is no table (null), so that callers fall back to another
	/// language's table. Any other asset goes through Resources.Load.
	/// </summary>
	public static T LoadResourceFromAssetBundle<T>(string path, string name, bool isCache = true, bool isUnload = true) where T : UnityEngine.Object
	{
		if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
		{
			string text = ReadTableText(name);
			if (text == null)
			{
				return null;
			}

			ScriptableObject table = ScriptableObject.CreateInstance(typeof(T));
			FillTable(table, text);
			return table as T;
		}

		string resourcePath = string.IsNullOrEmpty(path) ? name : path;
		if (resourcePath.StartsWith("Resources/"))
		{
			resourcePath = resourcePath.Substring("Resources/".Length);
		}
		return Resources.Load(resourcePath, typeof(T)) as T;
	}

	/// <summary>
	/// Fills the first serialized array field whose element class has ReadData(CsvReader).
	/// </summary>
	private static void FillTable(ScriptableObject table, string text)
	{
		FieldInfo rowField = null;
		MethodInfo readData = null;
		for (Type type = table.GetType(); type != null && rowField == null; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.FieldType.IsArray == false)
				{
					continue;
				}

				MethodInfo method = field.FieldType.GetElementType().GetMethod("ReadData", new Type[] { typeof(CsvHelper.CsvReader) });
				if (method != null)
				{
					rowField = field;
					readData = method;
					break;
				}
			}
		}

		if (rowField == null)
		{
			return;
		}

		Type rowType = rowField.FieldType.GetElementType();
		List<object> rows = new List<object>();
		using (StringReader stringReader = new StringReader(text))
		{
			CsvHelper.CsvReader reader = new CsvHelper.CsvReader(stringReader);
			while (reader.Read())
			{
				if (reader.IsRecordEmpty())
				{
					continue;
				}

				object row = Activator.CreateInstance(rowType);
				try
				{
					readData.Invoke(row, new object[] { reader });
				}
				catch (TargetInvocationException)
				{
					// A header line or a line whose columns do not parse as the row's fields.
					continue;
				}
				rows.Add(row);
			}
		}

		Array array = Array.CreateInstance(rowType, rows.Count);
		for (int i = 0; i < rows.Count; ++i)
		{
			array.SetValue(rows[i], i);
		}
		rowField.SetValue(table, array);
	}

	private static string ReadTableText(string name)
	{
		if (string.IsNullOrEmpty(name) || dataPath == null)
		{
			return null;
		}

		string file = Path.Combine(Path.Combine(dataPath, DataTableDirectory), name + ".csv");
		if (File.Exists(file) == false)
		{
			return null;
		}
		return File.ReadAllText(file);
	}

	/// <summary>
	/// Loads a prefab by path and name. An effect or mark that is not there loads as a blank
	/// placeholder.
	/// </summary>
	public static GameObject LoadPrefabFromAssetBundle(string path, string name, bool isCache = true, bool isUnload = true)
	{
		string resourcePath = string.IsNullOrEmpty(path) ? name : path;
		if (resourcePath.StartsWith("Resources/"))
		{
			resourcePath = resourcePath.Substring("Resources/".Length);
		}
		if (string.IsNullOrEmpty(name) == false && resourcePath.EndsWith("/" + name) == false && resourcePath != name)
		{
			resourcePath = resourcePath + "/" + name;
		}
		return Resources.Load(resourcePath, typeof(GameObject)) as GameObject;
	}

	public static void RestoreShader(GameObject go)
	{
		if (go == null)
		{
			return;
		}

		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material material in renderer.sharedMaterials)
			{
				if (material != null && material.shader != null)
				{
					material.shader = Shader.Find(material.shader.name);
				}
			}
		}
	}

	/// <summary>
	/// Outline materials are swapped only on the character's own renderers: not on effects and
	/// shadows, and not on materials without a name.
	/// </summary>
	public static bool IsChangableForOutline(Renderer renderer, Material material)
	{
		if (renderer == null || material == null || string.IsNullOrEmpty(material.name))
		{
			return false;
		}

		string rendererName = renderer.name.ToLower();
		string materialName = material.name.ToLower();
		if (rendererName.Contains("shadow") || rendererName.Contains("effect") || rendererName.Contains("fx"))
		{
			return false;
		}
		return materialName.Contains("shadow") == false;
	}

	/// <summary>
	/// Patch degree written in a version file; 0 when the file is missing or not a number.
	/// </summary>
	public static float GetVersionInfoFromFile(string path)
	{
		if (File.Exists(path) == false)
		{
			return 0f;
		}

		float version;
		if (float.TryParse(File.ReadAllText(path).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version))
		{
			return version;
		}
		return 0f;
	}

	#endregion // AssetBundle

	#region GUI

	private static readonly Dictionary<WindowType, string> _windowPrefabNames = new Dictionary<WindowType, string>()
	{
		{ WindowType.Patch, "PatchGUI" },
		{ WindowType.PackageShopSingleGUI, "PackageShopFixedGUI" },
		{ WindowType.PackageShopTripleGUI, "PackageShopFixedGUI" },
		{ WindowType.PackageShopQuadGUI, "PackageShopFixedGUI" },
		{ WindowType.PackageShopADGUI, "PackageShopFixedGUI" },
		{ WindowType.PackageShopForHeroGUI, "PackageShopFixedGUI" },
		{ WindowType.PackageShopForHero2GUI, "PackageShopFixedGUI" },
		{ WindowType.PackageShopForHero3GUI, "PackageShopFixedGUI" },
	};

	/// <summary>
	/// Resource path of a window's prefab, "UnionGroup/CLASSNAME", where CLASSNAME is the window
	/// class: the type name itself, or the name with "GUI" added when only that window class exists.
	/// </summary>
	private const string WindowFolder = "UnionGroup";

	public static string GetPathGUI(WindowType windowType)
	{
		if (windowType == WindowType.None)
		{
			return string.Empty;
		}

		string prefabName;
		if (_windowPrefabNames.TryGetValue(windowType, out prefabName) == false)
		{
			prefabName = windowType.ToString();
			Type window = FindGameType(prefabName + "GUI");
			if (FindGameType(prefabName) == null && window != null && typeof(WindowGUI).IsAssignableFrom(window))
			{
				prefabName = prefabName + "GUI";
			}
		}
		return WindowFolder + "/" + prefabName;
	}

	private static Type FindGameType(string name)
	{
		Type type = typeof(ResourceManager).Assembly.GetType(name);
		if (type != null && typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			return type;
		}
		return null;
	}

	public static GameObject LoadGUIPrefab(string path)
	{
		GameObject prefab = Resources.Load(GUIPrefabRoot + "/" + path, typeof(GameObject)) as GameObject;
		// A window is saved closed: its open state is its active flag (WindowGUI.isOpened). Windows
		// are the prefabs of the windows' folder (GetPathGUI) and any other whose script is a window.
		if (prefab != null && (path.StartsWith(WindowFolder + "/") || prefab.GetComponent<MonoBehaviour>() is WindowGUI))
		{
			prefab.SetActive(false);
		}
		return prefab;
	}

	public static GameObject LoadGUIPrefab(WidgetType widgetType)
	{
		return LoadGUIPrefab("WidgetGroup/" + widgetType.ToString());
	}

	public static GameObject LoadGUIPrefab(TutorialGUIRes res)
	{
		return LoadGUIPrefab("TutorialGroup/" + res.ToString());
	}

	/// <summary>
	/// Makes a copy of a GUI prefab under parent (or at the root when parent is null), with the
	/// prefab's local position, rotation and scale.
	/// </summary>
	public static GameObject CreateGUIPrefab(string path, GameObject parent = null)
	{
		GameObject prefab = LoadGUIPrefab(path);
		if (prefab == null)
		{
			return null;
		}

		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		go.name = prefab.name;
		UtilFunc.SetTransform(go, parent != null ? parent.transform : null, prefab.transform);
		return go;
	}

	public static GameObject CreateGUIPrefab(TutorialGUIRes res, GameObject parent = null)
	{
		return CreateGUIPrefab("TutorialGroup/" + res.ToString(), parent);
	}

	/// <summary>
	/// Names of the tutorial buttons, one per TutorialUIBtnPhase.
	/// </summary>
	public static string[] GetTutorialButtonInfo()
	{
		return Enum.GetNames(typeof(TutorialUIBtnPhase));
	}

	#endregion // GUI

	#region Character

	/// <summary>
	/// Makes a battle character: a copy of template (or of the model prefab of the data id) with
	/// the character class given by type (Player, Monster, Ruler…).
	/// </summary>
	public static Character CreateCharacter(Type type, int dataId, CostumeData costume = null, bool[] isShowSoulGear = null, InventoryCreatureData invenData = null, GameObject template = null)
	{
		GameObject go;
		if (template != null)
		{
			go = UnityEngine.Object.Instantiate(template) as GameObject;
			go.name = template.name;
		}
		else if (Global.IsValidValue(dataId))
		{
			GameObject prefab = Resources.Load(CharacterPrefabRoot + "/" + dataId.ToString(), typeof(GameObject)) as GameObject;
			go = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject(dataId.ToString());
		}
		else
		{
			go = new GameObject(type.Name);
		}

		Character character = go.GetComponent(type) as Character;
		if (character == null)
		{
			character = go.AddComponent(type) as Character;
		}
		return character;
	}

	/// <summary>
	/// Model of a hero for the lobby windows, dressed with its costume, soul gears and equipment.
	/// </summary>
	public static GameObject CreateCreaturePrefabInLobby(int dataId, bool isShadow, bool isCollider, bool[] isShowSoulGear, CostumeData costume, InventoryCreatureData invenData, SoulGearTable[] soulGears = null)
	{
		string modelName = costume != null ? costume.costumeNumber.ToString() : dataId.ToString();
		GameObject prefab = Resources.Load(CharacterPrefabRoot + "/" + modelName, typeof(GameObject)) as GameObject;
		GameObject go = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject(modelName);
		go.name = modelName;
		if (isCollider)
		{
			go.AddComponent<BoxCollider>();
			go.AddComponent<SpinWithMouse>();
		}

		if (invenData != null)
		{
			bool isAniChange;
			SetEquipment(go, invenData.data, costume, soulGears, invenData, null, isShowSoulGear, out isAniChange);
		}
		return go;
	}

	public static GameObject CreateLordPrefabInLobby(bool isShadow)
	{
		GameObject prefab = Resources.Load(CharacterPrefabRoot + "/Lord", typeof(GameObject)) as GameObject;
		GameObject go = prefab != null ? UnityEngine.Object.Instantiate(prefab) as GameObject : new GameObject("Lord");
		go.name = "Lord";
		return go;
	}

	/// <summary>
	/// Attaches the visible parts of costume, soul gears and equipment to a model. isAniChange
	/// tells whether the model must change its animation set, which a costume does.
	/// </summary>
	public static void SetEquipment(GameObject model, CreatureData data, CostumeData costume, SoulGearTable[] soulGears, InventoryCreatureData invenData, List<InventoryEquipmentData> equipments, bool[] isShowSoulGear, out bool isAniChange)
	{
		isAniChange = costume != null;
		if (model == null || soulGears == null)
		{
			return;
		}

		for (int i = 0; i < soulGears.Length; ++i)
		{
			bool show = isShowSoulGear == null || i >= isShowSoulGear.Length || isShowSoulGear[i];
			string partName = "SoulGear_" + (i + 1).ToString();
			Transform part = model.transform.Find(partName);
			if (soulGears[i] != null && show)
			{
				if (part == null)
				{
					GameObject partGo = new GameObject(partName);
					partGo.transform.parent = model.transform;
				}
			}
			else if (part != null)
			{
				part.gameObject.SetActive(false);
			}
		}
	}

	#endregion // Character

	#region Color

	public static Color GetCombatColor(bool isUp)
	{
		return isUp ? new Color(0.31f, 0.86f, 0.31f) : new Color(0.94f, 0.27f, 0.27f);
	}

	public static Color GetJobTypeColor(JobType jobType)
	{
		switch (jobType)
		{
		case JobType.Rock:
			return new Color(0.85f, 0.33f, 0.25f);
		case JobType.Paper:
			return new Color(0.27f, 0.55f, 0.9f);
		case JobType.Scissors:
			return new Color(0.35f, 0.75f, 0.3f);
		default:
			return new Color(0.5f, 0.5f, 0.5f);
		}
	}

	/// <summary>
	/// Colour of an equipment quality from Normal (white) up; a transcended item is shown in the
	/// colour of the next quality.
	/// </summary>
	public static Color GetEquipQualityColor(EquipQuality quality, bool isTranscend = false)
	{
		int index = (int)quality + (isTranscend ? 1 : 0);
		Color[] colors = new Color[]
		{
			Color.white,
			Color.white,
			new Color(0.4f, 0.85f, 0.3f),
			new Color(0.3f, 0.6f, 1f),
			new Color(0.75f, 0.4f, 1f),
			new Color(1f, 0.6f, 0.15f),
			new Color(1f, 0.3f, 0.3f),
		};
		return colors[Mathf.Clamp(index, 0, colors.Length - 1)];
	}

	public static Color GetPotentialGradeColor(int grade)
	{
		return GetEquipQualityColor((EquipQuality)Mathf.Max(0, grade));
	}

	#endregion // Color

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
