/*
 * Routes a quest type's score grade to its own star-grade group and makes that group visible.
 */
using UnityEngine;

public class DungeonStarGroups : MonoBehaviour
{
	[SerializeField]
	private DungeonStarGrades[] uiQuestStartGroups = new DungeonStarGrades[4];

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

	public void UpdateDisplay(int questType, ScoreGradeType grade)
	{
		// questType indexes the groups directly. The group is set before being shown, and other
		// groups keep their current visibility.
		this.uiQuestStartGroups[questType].UpdateDisplay(grade);
		this.uiQuestStartGroups[questType].gameObject.SetActive(true);
	}
}
