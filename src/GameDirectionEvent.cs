/// <summary>
/// Game direction event.
/// </summary>
public enum GameDirectionEvent
{
    /// <summary>
    /// Signals that a direction sequence has completed.
    /// </summary>
    Finish,
}
