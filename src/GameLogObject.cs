using System.Text;

/// <summary>
/// A text log collected while a battle value is calculated (hit rate, damage...), so the steps
/// of the calculation can be shown or reported afterwards.
/// </summary>
public class GameLogObject
{
	private StringBuilder builder = new StringBuilder();
	
	public int length { get { return builder.Length; } }
	
	/// <summary>
	/// Adds a line; with arguments the message is a format string.
	/// </summary>
	public void Log(string message, params object[] args)
	{
		builder.AppendLine(Format(message, args));
	}
	
	/// <summary>
	/// Adds text to the current line.
	/// </summary>
	public void Append(string message)
	{
		builder.Append(message);
	}
	
	public void Clear()
	{
		builder.Length = 0;
	}
	
	public override string ToString()
	{
		return builder.ToString();
	}
	
	/// <summary>
	/// Adds a formatted line to the log; a null log records nothing.
	/// </summary>
	public static void Log(GameLogObject log, string format, params object[] args)
	{
		if (log == null) return;
		log.builder.AppendLine(Format(format, args));
	}
	
	/// <summary>
	/// Adds formatted text to the current line of the log; a null log records nothing.
	/// </summary>
	public static void LogAppend(GameLogObject log, string format, params object[] args)
	{
		if (log == null) return;
		log.Append(Format(format, args));
	}
	
	private static string Format(string format, object[] args)
	{
		if (format == null) return string.Empty;
		return (args == null || args.Length == 0) ? format : string.Format(format, args);
	}
}
