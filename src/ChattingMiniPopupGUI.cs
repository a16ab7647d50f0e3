/*
 * Mini chat strip that shows the latest chat line and keeps its group visible for three seconds
 * after each new line, then hides it.
 */
using UnityEngine;
using System;

public class ChattingMiniPopupGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiChattingText;
	
	[SerializeField]
	private GameObject uiOnOffGroup;
	
	private float recentlyReceiveTime = 0.0f;
	
	private void Awake()
	{
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}

	private void Start()
	{
		// Starts with GetTextAtLast for the common tab, which stays empty until that tab holds
		// more than three entries.
		uiChattingText.text = ChattingManager.instance.GetTextAtLast(GameRule.GetChattingCommonTabType());
		EventGenerator.instance.OnChattingAdd += OnChattingEvent;
	}
	
	private void OnDestroy()
	{
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnChattingAdd -= OnChattingEvent;
		}
	}
	
	private void Update()
	{
		// Real time ignores Time.timeScale; a line that arrives at 10.0 s keeps the group shown
		// until 13.0 s.
		if(Time.realtimeSinceStartup - recentlyReceiveTime > 3.0f)
		{
			if(uiOnOffGroup.activeSelf)
			{
				uiOnOffGroup.SetActive(false);
			}
		}
		else
		{
			if(uiOnOffGroup.activeSelf == false)
			{
				uiOnOffGroup.SetActive(true);
			}			
		}
	}
	
	private void OnChattingEvent(string str, ChatTabType roomType, bool ignoreAlram, DateTime? chatTime)
	{
		// The text is shown no matter which tab it came from.
		uiChattingText.text = str;
		recentlyReceiveTime = Time.realtimeSinceStartup;
	}
}
