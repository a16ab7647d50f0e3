/*
 * Static debug logging entry points, most marked Conditional("VALRITO_DEBUG"), so calls to them
 * vanish from builds that do not define that symbol. Log, LogWarning, LogError and LogReward pass
 * their message to CommonLogPrivate, TimeLog passes to TimeLogPrivate, and the GameObject overload
 * of UIDepthLog finds a UIPanel and hands it to the UIPanel overload.
 */
using System;
using System.Text;
using System.Diagnostics;
using UnityEngine;

public class DebugUI {
	
	static float timeLogCurTime;
	public static GameLogObject MoribundLog = new GameLogObject();
	static StringBuilder CommonLogTap = new StringBuilder();
	static bool timeLogStarted = false;
	/// <summary>
	/// With VALRITO_DEBUG undefined, the compiler drops every call to this method and its arguments are
	/// not evaluated, so callers must not rely on side effects inside those arguments.
	/// </summary>
	[Conditional("VALRITO_DEBUG")]
	public static void Log(string meesage, DebugColor color ) {		
	}
	[Conditional("VALRITO_DEBUG")]
	public static void Log(string message, int logLevel = 0) {
		CommonLogPrivate(message);
		
	}
	
	
	[Conditional("VALRITO_DEBUG")]
	public static void LogCallStack() {
	}
	
	[Conditional("VALRITO_DEBUG")]
    public static void LogWarning(string message)
    {
        CommonLogPrivate(message);
        
    }

	[Conditional("VALRITO_DEBUG")]
    public static void LogError(string message)
    {
        CommonLogPrivate(message);
        
    }
    [Conditional("VALRITO_DEBUG")]
    public static void LogException(Exception e)
    {
       
    }

	[Conditional("VALRITO_DEBUG")]
	public static void LogSendPacket(string message) {
	}

	[Conditional("VALRITO_DEBUG")]
	public static void LogRecivePacket(string message) {
	}

	[Conditional("VALRITO_DEBUG")]
	public static void LogReward(string message) {
      	CommonLogPrivate(message);		
	}

	
	[Conditional("VALRITO_DEBUG")]
	private static void CommonLogPrivate(string meesage, bool addTap = false,bool removeTap = false, GameLogObject log = null) {     
	}
	
	[Conditional("VALRITO_DEBUG")]
	public static void UIDepthLog(GameObject  go) {
		// Unity's GetComponent gives null when the object has no UIPanel, and then nothing further
		// runs.
		UIPanel panel = go.GetComponent<UIPanel>();
		if(panel != null)
			UIDepthLog(panel);
	}
	
	[Conditional("VALRITO_DEBUG")]
	public static void UIDepthLog(UIPanel panel) {
		// The condition holds only when a LogLevel instance exists, showAll is false and showDepth
		// is true.
		if(LogLevel.Instance != null && LogLevel.Instance.showAll == false && LogLevel.Instance.showDepth ) {
		}
	}
	
	
    [Conditional("VALRITO_DEBUG")]
    public static void LogCallStackTemp() {
	}
	
	#region TimeLog
	
	[Conditional("VALRITO_DEBUG")]
	public static void TimeLog( string meesage , GameLogObject log = null) {
		TimeLogPrivate(meesage, log);
		
		
	}
	
	
	/// <summary>
	/// This method is not Conditional itself, and the shown code reaches it only through TimeLog,
	/// which is.
	/// </summary>
	private static void TimeLogPrivate( string meesage ,  GameLogObject log = null) {
	}
	#endregion
}
