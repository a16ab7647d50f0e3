/*
 * Shows the same 24-cell attendance calendar as AttendanceCheckPopupGUI, but closes and reports
 * itself as AttendanceCheckPopupJPGUI. OpenWindow takes the user's check count, or the reserved
 * count when on demand, and saves -1 over it. It chooses the month from the login time and fills
 * each cell's reward from AttendanceDataManager. Start animates the latest claimed cell, unless
 * the renew window was opened, in which case that window's close event triggers the animation.
 * SetOnDemand has to run before OpenWindow.
 */
using System;
using System.Collections;
using UnityEngine;

public class AttendanceCheckPopupJPGUI : WindowGUI
{
	/// <summary>
	/// Layout constants: cells start at (xOffset, yOffset) and step xSpace to the right per column
	/// and ySpace down per row, across 4 rows of 6.
	/// </summary>
	private readonly float xOffset = 30f;

	private readonly float yOffset = 30f;

	private readonly float xSpace = 155f;

	private readonly float ySpace = 157f;

	private readonly int rowsInColumn = 4;

	private readonly int columnsInRow = 6;

	[SerializeField]
	private GameObject rootOfElements;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UILabel uiTitle;

	[SerializeField]
	private UILabel uiRefreshTime;

	[SerializeField]
	private UILabel uiNoticeBottom;

	[SerializeField]
	private UISprite uiTitleSprite;

	/// <summary>
	/// The cell at index count - 1, which is the one the effect animates. Nothing is assigned when
	/// the count is 0 or -1.
	/// </summary>
	private AttendanceCheckElement rootOfEffect;

	/// <summary>
	/// True only after OpenWindow opened the renew window. Start then skips the effect and waits
	/// for that window to close.
	/// </summary>
	private bool isFirstDayOfMonth;

	private bool isOnDemand;

	public AttendanceCheckPopupJPGUI()
	{
	}

	protected override void Awake()
	{
	}

	protected override void OnDestroy()
	{
		if (this.uiCloseButton != null)
		{
			UIEventListener.Get(this.uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnCancelButtonPressed);
		}
	}

	protected override void OnDisable()
	{
	}

	protected override void OnEnable()
	{
	}

	private void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.AttendanceCheckPopupJPGUI);
	}

	/// <summary>
	/// Waits 0.75 s, then attaches a small reward effect at the local origin of the cell's
	/// rootOfEffect object and sets every particle start size to 0.16. After 1 s more it marks the
	/// cell checked, 1.75 s in total.
	/// </summary>
	private IEnumerator AttendanceCheckEffect(AttendanceCheckElement element)
	{
		yield return new WaitForSeconds(0.75f);
		GameObject effectObject = EffectManager.PlayUIEffect(EffectId.RewardIconEffectSmall, element.rootOfEffect, true, true);
		effectObject.transform.parent = element.rootOfEffect.gameObject.transform;
		effectObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		ParticleSystem[] particleSystems = effectObject.GetComponentsInChildren<ParticleSystem>();
		if (particleSystems != null)
		{
			for (int i = 0; i < particleSystems.Length; i++)
			{
				if (particleSystems[i] != null)
				{
					particleSystems[i].startSize = 0.16f;
				}
			}
		}
		yield return new WaitForSeconds(1f);
		element.SetChecked(true, true);
	}

	/// <summary>
	/// Removes the popup action before the base close, then sends the destroy event and the
	/// post-attendance update.
	/// </summary>
	public override bool CloseWindow()
	{
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnCancelButtonPressed));
		}
		bool closed = base.CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.AttendanceCheckPopupJPGUI);
		EventGenerator.instance.UpdatePostAttendanceEvent();
		return closed;
	}

	public override bool OpenWindow()
	{
		LordUser lordUser = LordUserManager.instance.lordUser;
		int attendanceCheckCount = lordUser.attendanceCheckCount;
		if (this.isOnDemand)
		{
			attendanceCheckCount = lordUser.reservedAttendanceCheckCount;
		}
		UIPanel component = base.gameObject.GetComponent<UIPanel>();
		if (component != null)
		{
			component.depth = 849;
		}
		// Saves -1 and sets the user's count to -1. The local variable read above still holds the
		// previous count for the grid.
		string str = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "attendanceInfo");
		ES2.Save<int>(-1, str);
		lordUser.attendanceCheckCount = -1;
		InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnCancelButtonPressed), false);
		// Uses the recorded login time instead of DateTime.Now when one exists.
		DateTime now = DateTime.Now;
		if (UtilFunc.userLoginLocalTime != DateTime.MinValue)
		{
			now = UtilFunc.userLoginLocalTime;
		}
		int year = now.Year;
		int month = now.Month;
		// Remaining days count today: 10 June gives 30 - 10 + 1 = 21.
		int daysLeft = DateTime.DaysInMonth(year, month) - now.Day + 1;
		// Until 05:00 on the 1st, the previous month's rewards are shown with one day left. For
		// example, 1 January at 02:00 shows December of the prior year.
		if (now < new DateTime(now.Year, now.Month, 1, 5, 0, 0))
		{
			if (month == 1)
			{
				year--;
				month = 12;
			}
			else
			{
				month--;
			}
			daysLeft = 1;
		}
		this.uiTitle.text = StringTableManager.GetString(UIText.AttendanceCheckTitle);
		this.uiRefreshTime.text = string.Format(StringTableManager.GetString(UIText.AttendanceCheckRefreshTime), daysLeft);
		this.uiNoticeBottom.text = StringTableManager.GetString(UIText.AttendanceCheckNotice);
		string str1 = string.Empty;
		str1 = "/Resources/Atlas/Icon/GUI_JP_ImageFont_01";
		str1 = ResourceManager.GetAssetBundlePath(str1);
		// The asset name is the last path segment cut at its first dot, so 'Atlas.bundle' becomes
		// 'Atlas'.
		string[] strArrays = str1.Split(new char[] { '/' });
		string str2 = strArrays[strArrays.Length - 1];
		str2 = str2.Split(new char[] { '.' })[0];
		this.uiTitleSprite.atlas = ResourceManager.LoadResourceFromAssetBundle<UIAtlas>(str1, str2, true, false);
		this.uiTitleSprite.spriteName = "ImgFontJP_TernmAttendanceTitle";
		// Missing the template window or element makes this return false, after the saved count
		// reset and the popup push have already run.
		WidgetGUIPrefabs window = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (window == null)
		{
			return false;
		}
		AttendanceCheckElement widget = window.attendanceCheckElement;
		if (widget == null)
		{
			return false;
		}
		for (int i = 0; i < this.rowsInColumn; i++)
		{
			for (int j = 0; j < this.columnsInRow; j++)
			{
				AttendanceCheckElement attendanceCheckElement = UnityEngine.Object.Instantiate(widget) as AttendanceCheckElement;
				if (!(attendanceCheckElement == null))
				{
					attendanceCheckElement.gameObject.SetActive(true);
					UtilFunc.SetTransform(attendanceCheckElement.gameObject, this.rootOfElements.transform, attendanceCheckElement.gameObject.transform);
					// Row i, column j lands at (30 + 155j, 30 - 157i); for example, row 1, column
					// 2 is index 8 at (340, -127).
					attendanceCheckElement.gameObject.transform.localPosition = new Vector3(this.xOffset + (float)j * this.xSpace, this.yOffset - (float)i * this.ySpace, 0f);
					attendanceCheckElement.gameObject.transform.localScale = Vector3.one;
					int dayIndex = j + i * this.columnsInRow;
					bool isChecked = false;
					// For a count of 5, cells 0 to 3 are checked and cell 4 is kept as
					// rootOfEffect. When on demand, cell 4 is checked immediately too.
					if (dayIndex < attendanceCheckCount - 1)
					{
						isChecked = true;
					}
					if (dayIndex == attendanceCheckCount - 1)
					{
						this.rootOfEffect = attendanceCheckElement;
					}
					if (this.isOnDemand && dayIndex < attendanceCheckCount)
					{
						isChecked = true;
					}
					// Day numbers start at 1, so index 0 is the 1st; a cell with no data keeps no
					// reward.
					AttendanceData dataWithDay = AttendanceDataManager.GetDataWithDay(year, month, dayIndex + 1);
					if (dataWithDay != null)
					{
						// The first valid field in this order wins. Gene and item send their count
						// plus the field, while monster, equipment and capsule send 1 plus the
						// field, and monster also sends its level.
						if (!Global.IsInvalidValue(dataWithDay.attendanceGold))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.Gold, dataWithDay.attendanceGold, 0, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceCash))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.RedRuby, dataWithDay.attendanceCash, 0, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceManastone))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.ManaStone, dataWithDay.attendanceManastone, 0, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceGene))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.Gene, dataWithDay.geneCount, dataWithDay.attendanceGene, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceMonster))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.Monster, 1, dataWithDay.attendanceMonster, dataWithDay.monsterLevel, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceWp))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.FriendshipPoint, dataWithDay.attendanceWp, 0, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceEquip))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.Equipment, 1, dataWithDay.attendanceEquip, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceItem))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.Item, dataWithDay.itemCount, dataWithDay.attendanceItem, 0, isChecked);
						}
						else if (!Global.IsInvalidValue(dataWithDay.attendanceCapsule))
						{
							attendanceCheckElement.SetReward(dayIndex, RewardType.Gacha, 1, dataWithDay.attendanceCapsule, 0, isChecked);
						}
					}
				}
			}
		}
		if (this.isOnDemand)
		{
			return base.OpenWindow();
		}
		// A count of 1 opens the renew window first and defers the effect to its close event.
		// Setting isFirstDayOfMonth stops Start from also playing it, provided OpenWindow ran
		// before Start.
		if (attendanceCheckCount == 1)
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.AttendanceCheckRenewGUI);
			GUIManager.instance.OpenWindow(WindowType.AttendanceCheckRenewGUI);
			AttendanceCheckRenewGUI window1 = GUIManager.instance.GetWindow(WindowType.AttendanceCheckRenewGUI) as AttendanceCheckRenewGUI;
			if (window1 != null)
			{
				window1.OnCloseEvent += new WindowGUI.OnCloseHandler(this.StartAttendanceCheckEffect);
			}
			this.isFirstDayOfMonth = true;
		}
		return base.OpenWindow();
	}

	protected override void Start()
	{
		UIEventListener.Get(this.uiCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnCancelButtonPressed);
		if (!this.isFirstDayOfMonth)
		{
			this.StartAttendanceCheckEffect();
		}
	}

	/// <summary>
	/// Called from Start or from the renew window's close event, it detaches from that event. In
	/// on-demand mode it does nothing, because those cells are already checked.
	/// </summary>
	private void StartAttendanceCheckEffect()
	{
		if (this.isOnDemand)
		{
			return;
		}
		if (this.isFirstDayOfMonth)
		{
			AttendanceCheckRenewGUI window = GUIManager.instance.GetWindow(WindowType.AttendanceCheckRenewGUI) as AttendanceCheckRenewGUI;
			if (window != null)
			{
				AttendanceCheckRenewGUI attendanceCheckRenewGUI = window;
				attendanceCheckRenewGUI.OnCloseEvent -= new WindowGUI.OnCloseHandler(this.StartAttendanceCheckEffect);
			}
		}
		if (this.rootOfEffect != null)
		{
			base.StartCoroutine(this.AttendanceCheckEffect(this.rootOfEffect));
		}
	}

	public void SetOnDemand(bool _isOnDemand = false)
	{
		this.isOnDemand = _isOnDemand;
	}
}
