/*
 * Serves the face table from its asset bundle. Each row ties a base illustration name to four
 * expression slots, and each slot holds an icon name and an x/y position. Lookups find a row by
 * illustration name, then read a slot's name or position by ExpressionIndex, and FillFaceData
 * writes a slot by numeric index. The static instance loads on first access. A JSON copy of the
 * rows can be saved to and restored from local ES2 storage under a fixed key.
 */
using UnityEngine;

public class FaceDataManager : ScriptableObject
{
	static FaceDataManager _instance;

	[SerializeField] FaceData[] _data = new FaceData[0];

	/// <summary>
	/// Writes the name, x and y of slot 0 to 3 into the given row. The z coordinate is dropped, and
	/// any other index changes nothing.
	/// </summary>
	public void FillFaceData(FaceData data, int index, string iconName, Vector3 position)
	{
		float posX = position.x;
		float posY = position.y;

		switch (index)
		{
			case 0:
				data.emo1 = iconName;
				data.emo1x = posX;
				data.emo1y = posY;
				break;
			case 1:
				data.emo2 = iconName;
				data.emo2x = posX;
				data.emo2y = posY;
				break;
			case 2:
				data.emo3 = iconName;
				data.emo3x = posX;
				data.emo3y = posY;
				break;
			case 3:
				data.emo4 = iconName;
				data.emo4x = posX;
				data.emo4y = posY;
				break;
		}
	}

	/// <summary>
	/// Uses an exact, case-sensitive match on faceillust. The first matching row wins, and the
	/// result is null when none matches.
	/// </summary>
	public FaceData GetFaceData(string baseIllustName)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			var currData = instance.data[i];
			if (currData.faceillust.Equals(baseIllustName))
				return currData;
		}

		return null;
	}

	/// <summary>
	/// Maps the ExpressionIndex value to emo1 through emo4. A null row or an unknown index gives an
	/// empty string.
	/// </summary>
	public string GetFaceName(FaceData data, int index)
	{
		if (data == null)
			return string.Empty;

		switch (index)
		{
			case (int)ExpressionIndex.Emotion1:
				return data.emo1;
			case (int)ExpressionIndex.Emotion2:
				return data.emo2;
			case (int)ExpressionIndex.Emotion3:
				return data.emo3;
			case (int)ExpressionIndex.Emotion4:
				return data.emo4;
		}

		return string.Empty;
	}

	/// <summary>
	/// Only x and y come from the row, so z is always 0. A null row or an unknown index yields the
	/// zero vector.
	/// </summary>
	public Vector3 GetFacePosition(FaceData data, int index)
	{
		Vector3 position = Vector3.zero;
		if (data == null)
			return position;

		switch (index)
		{
			case (int)ExpressionIndex.Emotion1:
				position.x = data.emo1x;
				position.y = data.emo1y;
				break;
			case (int)ExpressionIndex.Emotion2:
				position.x = data.emo2x;
				position.y = data.emo2y;
				break;
			case (int)ExpressionIndex.Emotion3:
				position.x = data.emo3x;
				position.y = data.emo3y;
				break;
			case (int)ExpressionIndex.Emotion4:
				position.x = data.emo4x;
				position.y = data.emo4y;
				break;
		}

		return position;
	}

	public FaceData[] data { get { return _data; } }

	public static FaceDataManager instance { get { return LoadInstance(); } }

	static FaceDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "facedata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<FaceDataManager>(bundlePath, "facedata");
		}

		return _instance;
	}

	public static FaceData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static FaceData GetDataWithValue(int fieldNo, object value)
	{
		foreach (FaceData data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Skips null rows and returns the position of the first row whose field prints the same as the
	/// value, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (FaceData data in instance.data)
		{
			if (data == null)
				continue;

			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return System.Array.IndexOf(instance.data, data);
		}

		return -1;
	}

	#region 캐시 컨트롤
	public void SaveDataCache()
	{
		string removeDataJson = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(removeDataJson, cacheFileName);
	}

	/// <summary>
	/// Keeps the existing rows when no cache is stored.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<FaceData[]>(jsonLoadData);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	string GetCacheFileName()
	{
		string managerName = "FaceDataJapan";
		return (managerName);
	}
	#endregion
}
