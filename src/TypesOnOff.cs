using UnityEngine;

/// <summary>
/// A set of alternative looks of one widget, one object per type; only one is shown at a time.
/// </summary>
public class TypesOnOff : MonoBehaviour
{
	[SerializeField]
	private GameObject[] _types = new GameObject[0];

	private int _currentIndex = -1;

	public GameObject[] types
	{
		get { return _types; }
	}

	public int currentIndex
	{
		get { return _currentIndex; }
	}

	/// <summary>
	/// The object of a type; null for an index out of range.
	/// </summary>
	public GameObject this[int index]
	{
		get { return (index >= 0 && index < _types.Length) ? _types[index] : null; }
	}

	/// <summary>
	/// Shows the object at index and hides the others; an index out of range hides them all.
	/// </summary>
	public void OnOnlyAtIndex(int index)
	{
		_currentIndex = index;
		for (int i = 0; i < _types.Length; ++i)
		{
			if (_types[i] != null)
			{
				_types[i].SetActive(i == index);
			}
		}
	}
}
