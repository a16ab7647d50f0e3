/// <summary>
/// Execution conditions of passive status effects, as the status effect table's precondition
/// column gives them.
/// </summary>
public enum ExecuteCondition
{
	None = 0,
	MySkillTargetType,
}
