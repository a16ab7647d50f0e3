/*
 * Comment board for one dungeon, with one tab per dungeon mission. SetDungeonBoardData must supply
 * the region and dungeon before InitUI, which builds the title, clears the shared
 * DungeonBoardContentManager and sets up the tabs. Comment sending checks the button state and the
 * input, then applies a local rate limit kept in _commentSendTimes before calling the network
 * layer. Reading, liking, reporting and deleting pass straight through to the matching dungeon
 * board network calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonBoardGUI : BoardBaseGUI {
	private RegionData				_regionData;
	private DungeonData				_dungeonData;
	/// <summary>
	/// Times of up to five recent successful posts, oldest first, in seconds since startup.
	/// </summary>
	private List<float>				_commentSendTimes	= new List<float>();

	public override BoardContentBaseManager boardContentManager { get { return DungeonBoardContentManager.instance; } }

	protected override void LocalizeDisplayText() {
		base.LocalizeDisplayText();

		string	title	= string.Empty;

		if (uiTabButton != null) {
			for (int i = 0; i < uiTabButton.Length; ++i) {
				if (uiTabButton[i] != null) {
					// Tab index i is cast to DungeonMissionType for its label, and the same text
					// is used for both the on and off states.
					title = StringTableManager.GetString((DungeonMissionType)(byte)i);
					uiTabButton[i].SetOnLabel(title);
					uiTabButton[i].SetOffLabel(title);
				}
			}
		}

		if (uiCommentInput != null) {
			title = StringTableManager.GetString(UIText.DungeonBoardInputDefaultText);
			uiCommentInput.mDefaultText = title;
		}
	}

	protected override void InitUI() {
		base.InitUI();

		// Without board data from SetDungeonBoardData, only the base setup runs.
		if (_regionData == null || _dungeonData == null) {
			return;
		}

		if (uiGUITitle != null) {
			// Daily dungeon titles use the route number that contains this dungeon, such as
			// "Region-3 Name". If no route matches, the title drops the number. Other regions use
			// the dungeon number instead.
			if (_regionData.regionType == (byte)RegionType.DailyDungeon) {
				int routeID = -1;

				List<RouteData> routeDatas = RouteDataManager.GetRoutesInRegion(_regionData.regionId, true, true);
				foreach (RouteData routeData in routeDatas) {
					if (routeData.dgId == _dungeonData.dgId) {
						routeID = routeData.routeId;
						break;
					}
				}

				if (Global.IsInvalidValue(routeID)) {
					uiGUITitle.text = string.Format("{0} {1}", _regionData.regionName, _dungeonData.dgName);
				} else {
					uiGUITitle.text = string.Format("{0}-{1} {2}", _regionData.regionName, routeID, _dungeonData.dgName);
				}
			} else {
				uiGUITitle.text = string.Format("{0}-{1} {2}", _regionData.regionName, _dungeonData.dgNo, _dungeonData.dgName);
			}
		}

		// Clears the shared content store so posts from a previously opened dungeon are not shown.
		DungeonBoardContentManager.instance.Clear();

		InitTabs();
	}

	public void SetDungeonBoardData(RegionData regionData, DungeonData dungeonData) {
		_regionData = regionData;
		_dungeonData = dungeonData;
	}

	/// <summary>
	/// The mission count comes from mission 0 of this dungeon. Only tabs below that count are shown
	/// and given a board code.
	/// </summary>
	private void InitTabs() {
		int		dgID			= _dungeonData.dgId;
		int		missionNO		= GameRule.GetDungeonIDAsMissionNo(dgID, 0);
		int		maxMissions		= DungeonManager.instance.GetDungeonMissionCount(missionNO);
		int		selectTapIndex	= 0;

		int		missionID		= 0;
		for (int i = 0; i < uiTabButton.Length; ++i) {
			missionID = GameRule.GetDungeonIDAsMissionNo(dgID, i);
			if (i < maxMissions) {
				// The board code is the mission ID in lowercase hex, so 255 becomes "ff".
				uiTabPages[i].SetTabPageData(this, missionID.ToString("x"));
				uiTabButton[i].gameObject.SetActive(true);
				// Selects the tab whose mission ID equals the opened dungeon's ID, or tab 0 if
				// none matches.
				if (missionID == dgID) {
					selectTapIndex = i;
				}
			}
		}

		SelectTab(selectTapIndex);
	}

	protected override void OnExitButtonPressed(GameObject go) {
		base.OnExitButtonPressed(go);

		// Reopens the dungeon info window after the base exit handling.
		GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
	}

	protected override void OnCommentSendButtonPressed(GameObject go) {
		if (uiTabPages == null) {
			return;
		}
		
		if (_selectedTabIndex < 0 || _selectedTabIndex >= uiTabPages.Length) {
			return;
		}
		
		if (uiCommentSendButton == null) {
			return;
		}
		
		if (uiCommentSendButton.state != ButtonState.On) {
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// 특수 문자 + 욕을 필터링 함.
		char temp;
		string tempInput = uiCommentInput.value;
		for(int i = 0; i < tempInput.Length; i++)
		{
			temp = tempInput[i];

			// Each character is tested on its own against Hangul jamo and syllable ranges. The
			// first match shows the banned-text alarm and stops the send.
			string pattern = "^[ㄱ-ㅣ가-힣]*$";
			bool result = System.Text.RegularExpressions.Regex.IsMatch (temp.ToString(), pattern);
			if(result) {
				AlarmManager.instance.AlarmClientMessage(ClientMessage.BannedText);

				return;
			}
		}

		// With five recorded posts, the gap is measured from the oldest one. With posts at 10, 20,
		// 30, 40 and 50 seconds, a try at 200 gives 190 and is refused, while a try at 311 gives
		// 301 and goes through. With fewer than five posts there is no limit.
		float diff = _commentSendTimes.Count >= 5 ? Time.realtimeSinceStartup - _commentSendTimes[0] : float.MaxValue;
		if (diff < 300f) {
			OnEventRegisterBoardContent(BoardNetworkEventType.RegisterBoardContentFailed, ErrorCodes.ERROR_BOARD_REPETITION);
			return;
		}

		// Sends the chat-filtered input text to the selected tab's board.
		NetworkManager.instance.SendRegisterDungeonBoardContent(uiTabPages[_selectedTabIndex].boardCode, GameRule.FilterChatMessage(uiCommentInput.value));
	}

	public override void SendReadBoardContents(string boardCode, long nextBoardContentId) {
		NetworkManager.instance.SendReadDungeonBoardContents(boardCode, nextBoardContentId);
	}

	public override void SendLikeBoardContent(string boardCode, long boardContentId) {
		NetworkManager.instance.SendLikeDungeonBoardContent(boardCode, boardContentId);
	}

	public override void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType) {
		NetworkManager.instance.SendReportDungeonBoardContent(boardCode, boardContentId, reportType);
	}

	public override void SendDeleteBoardContent(string boardCode, long boardContentId) {
		NetworkManager.instance.SendDeleteDungeonBoardContent(boardCode, boardContentId);
	}

	protected override void OnEventRegisterBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode) {
		// Ignores every event except a registration success or failure.
		if (eventType != BoardNetworkEventType.RegisterBoardContentSucceeded && 
		    eventType != BoardNetworkEventType.RegisterBoardContentFailed) {
			return;
		}

		base.OnEventRegisterBoardContent(eventType, errorCode);

		if (eventType == BoardNetworkEventType.RegisterBoardContentSucceeded) {
			// Trims the list to four before adding, so it always holds the five newest successful
			// posts.
			while (_commentSendTimes.Count >= 5) {
				_commentSendTimes.RemoveAt(0);
			}
			_commentSendTimes.Add(Time.realtimeSinceStartup);
		} else {
			// A repetition error comes from the local limit and uses a client message. Any other
			// error is reported as a server message.
			if (errorCode == ErrorCodes.ERROR_BOARD_REPETITION) {
				AlarmManager.instance.AlarmClientMessage(errorCode);
			} else {
				AlarmManager.instance.AlarmServerMessage("REGISTER_DUNGEON_BOARD", errorCode);
			}
		}
	}
}
