/*
 * Counts frames over windows of roughly one second of real time, keeps the count for the last
 * window in lastFPS, and persists across scene loads.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	public Vector2 position = new Vector2(10, 30);
	private float m_timeA;
	public int fps;		// 초당 프레임수.
	public int lastFPS;
	public GUIStyle textStyle;
	public bool showVersionInfo = true;
	
	void Start()
	{
		m_timeA = Time.realtimeSinceStartup;
		DontDestroyOnLoad(this);
		
		textStyle.fontSize = 15;
		// The font size ends at 30, which is 15 doubled.
		textStyle.fontSize *= 2;
	}
	
	void Update()
	{
		if (Time.realtimeSinceStartup - m_timeA > 1)
		{
			lastFPS = fps + 1;
			m_timeA = Time.realtimeSinceStartup;
			fps = 0;
		}
		else
		{
			++fps;
		}
	}
}
