using UnityEngine;

public class GradesGroupGUI : MonoBehaviour {

	/************************************************************************
     SerializeField (Inspector) - for binding
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	[SerializeField] private GameObject[] uiGrades = new GameObject[5];
	
	/************************************************************************
     Event Functions
     * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	
	/// <summary>
	///  Awake function of the Unity .
	///  @return none.
	/// </summary>
	void Awake () {
		
	}
	
	/// <summary>
	///  OnEnable function of the Unity .
	///  @return none.
	/// </summary>
	void OnEnable () {
		
	}
	
	/// <summary>
	///  OnDisable function of the Unity .
	///  @return none.
	/// </summary>
	void OnDisable() {
		
	}
	
	/// <summary>
	///  Start function of the Unity .
	///  @return none.
	/// </summary>
	void Start () {
		
	}
	
	/// <summary>
	///  OnDestroy function of the Unity .
	///  @return none.
	/// </summary>
	void OnDestroy()
	{
		
	}
	
	/// <summary>
	/// grade is 1-based: grade 3 shows only uiGrades[2]. An invalid grade hides all five markers.
	/// </summary>
	public void UpdateDisplay(int grade) {

		if( Global.IsInvalidValue( grade ) == true ) {
			for( int index = 0 ; index < 5; ++index ) {
				uiGrades[index].SetActive( false );
			}
			return;
		}

		// Hides every marker except the target; a grade above 5 hides all and then indexes past
		// the array.
		int beforeGrade = grade - 1;
		for (int index = 0; index < 5; ++index) {
			if (beforeGrade == index) {
				continue;
			}
			uiGrades[index].SetActive(false);
		}

		if( Global.IsValidValue( beforeGrade ) == true ) {
			uiGrades[ beforeGrade ].SetActive(true);
		}
	}
}
