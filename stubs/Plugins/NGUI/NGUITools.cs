// Stands in for NGUI's NGUITools: helper functions over the object hierarchy.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first T on the object or on one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}
