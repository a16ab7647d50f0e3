using UnityEngine;

/// <summary>
/// Stage trigger of the challenge island: counts the turns of the challenge and reports when the
/// set number of turns has passed.
/// </summary>
public class ChallengeIslandStateTrigger : MonoBehaviour
{
	[SerializeField]
	private int _triggerTurn = 0;

	private int _passedTurn = 0;

	public int triggerTurn { get { return _triggerTurn; } set { _triggerTurn = value; } }
	public int passedTurn { get { return _passedTurn; } }
	public bool isTriggered { get { return _triggerTurn > 0 && _passedTurn >= _triggerTurn; } }

}
