/*
 * Shows a stat label with up to three indicator objects. StatShow turns on the indicator whose
 * index equals the StatUpDownType value. GetUpDown returns the first active one as that type.
 */
using UnityEngine;

public class StatWithUpDownInComposeGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiStat;
	[SerializeField]
	private GameObject[] uiUpDowns = new GameObject[3];

	void Awake()
	{
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Start()
	{
	}

	void OnDestroy()
	{
	}

	public void StatShow(string str, StatUpDownType compare)
	{
		if (uiStat != null)
		{
			uiStat.text = str;
		}

		for(int i=0; i<uiUpDowns.Length; ++i)
		{
			if (uiUpDowns[i] == null)
				continue;

			// A compare value with no matching index leaves every indicator hidden, and GetUpDown
			// then returns None.
			if (i == (int)compare)
				uiUpDowns[i].gameObject.SetActive(true);
			else
				uiUpDowns[i].gameObject.SetActive(false);
		}

		// StatShow also makes the row itself visible.
		this.gameObject.SetActive(true);
	}

	public StatUpDownType GetUpDown()
	{
		for(int i=0; i<uiUpDowns.Length; ++i)
		{
			if (uiUpDowns[i] == null)
				continue;

			if (uiUpDowns[i].gameObject.activeSelf)
				return (StatUpDownType)i;
		}

		return StatUpDownType.None;
	}
}
