/// <summary>
/// None = 0 is the default, so no AI change condition applies unless one is set.
/// </summary>
public enum ChangeAiCondition : byte
{
	None = 0,
    Recognition = 1		/// 인식 범위를 벗어나면.
}
