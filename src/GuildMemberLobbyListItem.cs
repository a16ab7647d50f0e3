/*
 * Renders one guild member row in a lobby list. Awake builds a portrait icon under a parent
 * transform. OnEnable caches the local lord's ID and hooks up the visit and attendance buttons.
 * SetItemData fills the labels, then runs three update steps that set the crown, the "mine"
 * frames, the attendance mark and the attendance button. Each step compares the cached lord ID
 * with the member's guild_lord_idx, so rows expect OnEnable to have run before SetItemData.
 * Visiting re-fetches the member by the stored currentID instead of keeping the row data.
 */
using UnityEngine;

public class GuildMemberLobbyListItem : MonoBehaviour 
{
	[SerializeField] private Transform			creatureListIconParentTrans;		// 몬스터 아이콘 uv 등록 위치.
	[SerializeField] private UIButton			uiVisitBUtton;
	[SerializeField] private UILabel			uimemberLevel;						// 유저 레벨.
	[SerializeField] private UILabel			uimemberNick;						// 유저 닉네임.
	[SerializeField] private UILabel			uiConnectTime;						// 접속 시간.
	[SerializeField] private UISprite			uiCrownSprite;
	[SerializeField] private GameObject			uiOffMineGo;						// 나일때 off 처리.
	[SerializeField] private GameObject			uiOffOtherAttendanceGo;				// 출석 미 처리 프레임.
	[SerializeField] private SpriteOnOff		uiAttendanceCheckMark;				// 출석 체크했는지에 대한 GameObject On/Off.
	[SerializeField] private SpriteOnOff		uiAttendanceButton;					// 출석 체크 버튼.. 나일때는 이 버튼, 아닐때는 버튼 off.

	/// <summary>
	/// Created in Awake and owned by this row; OnDestroy destroys its GameObject along with the
	/// row.
	/// </summary>
	private PortraitIconAsPlayer				uiCreatureIcon;
	/// <summary>
	/// The guild_lord_idx from the last SetItemData call, kept so OnClickVisit can look the member
	/// up again.
	/// </summary>
	private long								currentID;
	/// <summary>
	/// Read again on every enable, so a reused row compares against the account currently logged
	/// in.
	/// </summary>
	private long								mylordID;

	void Awake()
	{
		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		// 몬스터 아이콘 생성.
		uiCreatureIcon = Instantiate(prefabs.playerIconPrefab) as PortraitIconAsPlayer;
		// Parents the new icon under creatureListIconParentTrans, then places it at the parent's
		// origin and hides it.
		UtilFunc.SetTransform(uiCreatureIcon.gameObject, creatureListIconParentTrans, prefabs.playerIconPrefab.transform);
		uiCreatureIcon.transform.localPosition = Vector3.zero;
		uiCreatureIcon.gameObject.SetActive(false);

		// With its collider off the icon stops taking touch input, so taps reach the row's own
		// buttons.
		if ( uiCreatureIcon.collider != null )
			uiCreatureIcon.collider.enabled = false;

		// 출석체크.
		uiAttendanceButton.SetLabel( StringTableManager.GetGuildText(GuildText.ButtonAttendanceText) );
	}

	void OnEnable()
	{
		mylordID = LordUserManager.instance.myLordData.lordID;

		// Added on enable and removed in OnDisable, so each enable/disable pair keeps one
		// subscription per button.
		UIEventListener.Get(uiVisitBUtton.gameObject).onClick += OnClickVisit;
		UIEventListener.Get(uiAttendanceButton.gameObject).onClick += OnRequstAttendanceEvent;
	}

	void OnDisable()
	{
		// Null checks cover teardown, when the serialized references may already be destroyed.
		if ( uiVisitBUtton != null )
			UIEventListener.Get(uiVisitBUtton.gameObject).onClick -= OnClickVisit;

		if ( uiAttendanceButton != null )
			UIEventListener.Get(uiAttendanceButton.gameObject).onClick -= OnRequstAttendanceEvent;
	}

	protected void OnDestroy()
	{
		if ( uiCreatureIcon != null )
			UtilFunc.Destroy(uiCreatureIcon.gameObject);
	}

	// 멤버 리스트 셋팅.
	public void SetItemData( GuildCustomMember info, GuildUserType userType )
	{
		currentID = info.guild_lord_idx;
		uimemberLevel.text	= string.Format(StringTableManager.GetString(UIText.LvPlusValue), info.lord_level);
		uimemberNick.text	= info.guild_member_nick;
		// The last play date is converted to local time and shifted by serverTimeOffset minutes
		// before it is formatted as elapsed time.
		uiConnectTime.text	= GameRule.instance.GetElapsedTimeString(info.last_play_date.ToLocalTime().AddMinutes(UtilFunc.serverTimeOffset));
		uiCreatureIcon.UpdateDisplay(info.creatureData);
		// In visit mode every member's icon is shown as attended, whatever is_attendace holds.
		if ( userType == GuildUserType.VisitMember ) uiCreatureIcon.UpdateGuildMemberAttendance(true);
		else
		{
			// 마이로드인경우에는 출석체크가 되어있는것으로 처리하여 안보이게.. 출석시 바뀌는 패킷이 없어 강제 노출되게 처리.
			if ( mylordID == info.guild_lord_idx )
				uiCreatureIcon.UpdateGuildMemberAttendance(true);
			else uiCreatureIcon.UpdateGuildMemberAttendance(info.is_attendace);
		}

		// 임시..
		UpdateGuildMark(info, userType);
		// Runs after the connect-time text is set, so it can blank that text on the local lord's
		// own row.
		UpdateMyData(info, userType);
		UpdateAttendance(info, userType);
	}

	// 방문하기 이벤트.
	void OnClickVisit(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		GuildCustomMember info = GuildSystemManager.instance.GetMyGuildMemberFriend(currentID);
		// If the member is no longer in the guild list, the click only plays the sound.
		if ( info == null ) return;
		
		VisitManager.instance.VisitUnknownUser(WindowType.GuildLobbyGUI, VisitMode.VisitGuildMember, info.guild_lord_idx);
	}

	// 임시..문장 이미지 처리..
	void UpdateGuildMark( GuildCustomMember info, GuildUserType userType )
	{
		// Only member_type decides the crown; userType is not used here.
		if ( info.member_type == 5 ) uiCrownSprite.gameObject.SetActive(true);
		else uiCrownSprite.gameObject.SetActive(false);
	}

	// 마이 데이터 이면, 갱신 일시쪽 프레임 처리. 출석 체크 마크.
	void UpdateMyData( GuildCustomMember info, GuildUserType userType )
	{
		// Example: on the local lord's own row in member mode with is_attendace false, the mark is
		// set Off and the off frame is shown, then the final isMine check hides that frame again.
		bool isMine = ( mylordID == info.guild_lord_idx );

		if ( isMine )
		{
			// 마이 계정 표시.
			uiConnectTime.text = string.Empty;
			uiOffMineGo.SetActive(true);
			uiVisitBUtton.gameObject.SetActive(false);
		}
		else
		{
			// 마이 계정 표시.
			uiOffMineGo.SetActive(false);
			uiVisitBUtton.gameObject.SetActive(true);
		}

		if ( userType == GuildUserType.VisitMember )
		{
			// 방문인 경우 출석체크 마크 숨김 처리.
			uiAttendanceCheckMark.gameObject.SetActive(false);
			uiOffOtherAttendanceGo.SetActive(false);
		}
		else
		{
			uiAttendanceCheckMark.gameObject.SetActive(true);

			if ( info.is_attendace ) // 출석한 경우.
			{
				uiAttendanceCheckMark.state = ButtonState.On;
				uiOffOtherAttendanceGo.SetActive(false);
			}
			else
			{
				uiAttendanceCheckMark.state = ButtonState.Off;
				// off는 마이계정이 아닌경우에만 on 가능.
				uiOffOtherAttendanceGo.SetActive(true);
			}
		}

		// 마이계정은 패쓰.
		if ( isMine ) uiOffOtherAttendanceGo.SetActive(false);
	}

	// 출석 체크 이벤트.
	void UpdateAttendance( GuildCustomMember info, GuildUserType userType )
	{
		// The button appears only in member mode on the local lord's own row. Its state is On
		// while not yet attended and Off after attending.
		if ( userType == GuildUserType.VisitMember )
		{
			uiAttendanceButton.gameObject.SetActive(false);
		}
		else
		{
			// 누가 봐도 자기 자신.
			if ( mylordID == info.guild_lord_idx )
			{
				
				// 출석한 회원인 경우 비활성화.
				if ( info.is_attendace )
					uiAttendanceButton.state = ButtonState.Off;
				else uiAttendanceButton.state = ButtonState.On;

				uiAttendanceButton.gameObject.SetActive(true);
			}
			else uiAttendanceButton.gameObject.SetActive(false);
		}
	}

	void OnRequstAttendanceEvent(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Off is the state UpdateAttendance gives an already-attended lord, so that case shows the
		// "already attended" alert and returns.
		if ( (ButtonState)uiAttendanceButton.state == ButtonState.Off )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetGuildText(GuildText.AlreadyAttendance), null, false );
			return;
		}
	}
}
