/*
 * Shows one star-grade object out of a fixed set, selected by the score grade.
 */
using UnityEngine;

public class DungeonStarGrades : MonoBehaviour
{
	[SerializeField]
	private GameObject[] uiStarGrades = new GameObject[5];

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	public void UpdateDisplay(ScoreGradeType grade)
	{
		// All grades are hidden first. A grade at or beyond the array length leaves none shown;
		// for example, with 5 slots grade 5 shows nothing.
		for (int i = 0; i < this.uiStarGrades.Length; i++)
		{
			this.uiStarGrades[i].gameObject.SetActive(false);
		}
		if ((int)grade >= this.uiStarGrades.Length)
		{
			return;
		}
		this.uiStarGrades[(int)grade].gameObject.SetActive(true);
	}
}
