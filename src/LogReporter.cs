/*
 * Forwards Unity log messages to the server as formatted reports. Messages arrive through the
 * callback registered in Awake. Ordinary messages are filtered by per-type switches and by a short
 * history of recent stack traces, while messages tagged [ConnectFail] skip both checks and obey
 * only the network switch. SendIABLog builds the same report with no filtering, and
 * SendLogToServerLess4Kb splits a large text into numbered pieces that each pass through the
 * normal handler.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public class LogReporter : MonoBehaviour
{
    /// <summary>
    /// One numbered chunk of a split log, serialized to JSON; curStringIndex runs from 1 to
    /// stringCount.
    /// </summary>
    private class ResponseStringPiece
    {
        public int      stringCount;
        public int      curStringIndex;
        public string   stringPiece;
    }

    [SerializeField]
	private bool		_reportNormalLog;
	[SerializeField]
    private bool		_reportWarningLog;
	[SerializeField]
    private bool		_reportErrorLog;
	[SerializeField]
    private bool		_reportExceptionLog = true;
	[SerializeField]
    private bool		_reportNetwork = true;
    [SerializeField]
    private int         _maxDistinctCompareCount = 20;


    private static LogReporter _instance ;
	private bool[] _reportLogType = new bool[5];

	/// <summary>
	/// Recent stack traces per LogType, used to skip repeats; each queue is trimmed to
	/// _maxDistinctCompareCount entries.
	/// </summary>
	private Queue<string>[] _reportedLogs = new Queue<string>[5];

    static public string responseString = string.Empty;

	static public LogReporter instance
	{
		get
		{
			// Found once in the scene and cached; stays null if no LogReporter exists.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LogReporter)) as LogReporter;
			}
			return _instance;
		}
	}

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Unity's LogType orders Error, Assert, Warning, Log, Exception, so slots 0 and 1 both
        // follow the error switch.
        _reportLogType[0] = _reportErrorLog;
        _reportLogType[1] = _reportErrorLog;
        _reportLogType[2] = _reportWarningLog;
        _reportLogType[3] = _reportNormalLog;
        _reportLogType[4] = _reportExceptionLog;

        _reportedLogs[(int)LogType.Assert] = new Queue<string>();
		_reportedLogs[(int)LogType.Error] = new Queue<string>();
		_reportedLogs[(int)LogType.Warning] = new Queue<string>();
		_reportedLogs[(int)LogType.Log] = new Queue<string>();
		_reportedLogs[(int)LogType.Exception] = new Queue<string>();

        // From here every log message goes to OnLogHandler; OnDestroy clears the callback.
        Application.RegisterLogCallback(new Application.LogCallback(OnLogHandler));
    }

    private void OnDestroy()
    {
        Application.RegisterLogCallback(null);
    }

    private void OnLogHandler(string message, string stackTrace, LogType type)
    {
        // Messages containing [ConnectFail] bypass type filtering and duplicate suppression.
        if (message.IndexOf("[ConnectFail]") < 0)
        {
            int logTypeIndex = (int)type;

            if (_reportLogType[logTypeIndex] == false)
                return;

            // A stack trace already in the recent queue is dropped, so a repeating error is
            // reported once until it ages out.
            if (_reportedLogs[logTypeIndex].Contains(stackTrace))
                return;

            _reportedLogs[logTypeIndex].Enqueue(stackTrace);

            // With a limit of 20, the 21st distinct trace pushes out the first, which can then be
            // reported again; a limit of 0 empties the queue each time, so nothing counts as a
            // repeat.
            while (_reportedLogs[logTypeIndex].Count > _maxDistinctCompareCount)
                _reportedLogs[logTypeIndex].Dequeue();
        }
        else
        {
            if (_reportNetwork == false)
                return;

            if (message.IndexOf("couldn't connect to host") >= 0)
                return;
        }

        StringBuilder body = new StringBuilder();

        // A null nickname is replaced by placeholder text.
        string nickname = (LordUserManager.instance.lordUser.nickName == null) ? "User is staying in TitleScene" : LordUserManager.instance.lordUser.nickName;
        body.AppendFormat("[Type] {0}\n", type);
        body.AppendFormat("[Message] {0}\n", message);
        body.AppendFormat("[UserInfo] Nickname: {0}, Country({1}), Language({2})\n", nickname, NetworkManager.instance.GetCountry(), NetworkManager.instance.GetLanguage());
        body.AppendFormat("[StackTrace] {0}\n", stackTrace.TrimEnd('\n'));
        body.AppendFormat("[DeviceInfo] UID: {0}, Model: {1}, OS: {2}", UtilFunc.generateDeviceUniqueIdentifier(), SystemInfo.deviceModel, SystemInfo.operatingSystem);
        body.AppendFormat("[EtcInfo] Quitting : {0}", GameApp.isQuitingGame.ToString());

        NetworkManager.instance.SendLogExceptionErrors(body.ToString());
    }

    /// <summary>
    /// Always typed as Exception, and skips the type switches, the [ConnectFail] checks and
    /// duplicate suppression.
    /// </summary>
    public void SendIABLog(string message, string stackTrace)
    {
        StringBuilder body = new StringBuilder();
        
        string nickname = (LordUserManager.instance.lordUser.nickName == null) ? "User is staying in TitleScene" : LordUserManager.instance.lordUser.nickName;
        body.AppendFormat("[Type] {0}\n", LogType.Exception);
        body.AppendFormat("[Message] {0}\n", message);
        body.AppendFormat("[UserInfo] Nickname: {0}, Country({1}), Language({2})\n", nickname, NetworkManager.instance.GetCountry(), NetworkManager.instance.GetLanguage());
        body.AppendFormat("[StackTrace] {0}\n", stackTrace.TrimEnd('\n'));
        body.AppendFormat("[DeviceInfo] UID: {0}, Model: {1}, OS: {2}", UtilFunc.generateDeviceUniqueIdentifier(), SystemInfo.deviceModel, SystemInfo.operatingSystem);
        body.AppendFormat("[EtcInfo] Quitting : {0}", GameApp.isQuitingGame.ToString());

        NetworkManager.instance.SendLogExceptionErrors(body.ToString());
    }
    
    /// <summary>
    /// Goes through the same filtering and deduplication as messages from Unity's log callback.
    /// </summary>
    public void SendLogToServer(string message, string stackTrace, LogType type)
    {
        OnLogHandler(message, stackTrace, type);
    }
    
    public void SendLogToServerLess4Kb(string message, string logString, LogType type)
    {
        // Deflate compression and Base64 turn the text into plain characters that can be cut into
        // pieces.
        byte[] bytes = Ionic.Zlib.DeflateStream.CompressString(logString);
        string str = Convert.ToBase64String(bytes);

        int j = 0;
        int curLen = 0;
        int printNum = 0;
        List<string> tempCharList = new List<string>();
        // Cuts the text into 3096-character pieces: a 7000-character string gives 3096, 3096 and
        // 808, with j ending at 3. An empty string yields one empty piece.
        while (true)
        {
            printNum = 3096;
            if (curLen + 3096 > str.Length)
            {
                printNum = str.Length - curLen;
            }
            string charBuffer = str.Substring(curLen, printNum);
            curLen += printNum;
            j++;

            tempCharList.Add(charBuffer);
            if (curLen >= str.Length)
            {
                break;
            }
        }

        for (int i = 0; i < tempCharList.Count; ++i)
        {
            ResponseStringPiece responseStringPiece = new ResponseStringPiece();
            responseStringPiece.stringCount = j;
            responseStringPiece.curStringIndex = i + 1;
            responseStringPiece.stringPiece = tempCharList[i];

            string responseText = UtilFunc.JsonSerialize(responseStringPiece);

            // Each piece's JSON is passed as the stack trace, so pieces differ from each other in
            // the duplicate check but still obey the type switch.
            OnLogHandler(message, responseText, type);
        }
    }
}
