/// <summary>
/// Four emotion indices, Emotion1 to Emotion4, valued zero to three.
/// </summary>
public enum ExpressionIndex
{
	Emotion1,
	Emotion2,
	Emotion3,
	Emotion4,
}
