/*
 * Shows a creature's combat power, job and combat type icons with tap-to-show tooltips, and its
 * HP, MP, AP and move range lines, and can open a HeroStatDetailPopup under this panel. Each
 * UpdateDisplay stores the creature, refreshes the popup if it is open, fills the labels and calls
 * ShowStat. isOpenDetailPopup is set when the popup opens and cleared through the popup's close
 * event. OnDisable keeps its value, so the next UpdateDisplay reopens the popup.
 */
using UnityEngine;
using System.Collections;

public class HeroInfoDetailStat : MonoBehaviour
{
	[SerializeField] private UILabel uiCombatPower;

	[SerializeField] private UISprite uiJobIcon;
	[SerializeField] private UISprite uiCombatIcon;

	[SerializeField] private UILabel uiHp;
	[SerializeField] private UILabel uiMp;
	[SerializeField] private UILabel uiAp;
	[SerializeField] private UILabel uiDR;

	[SerializeField] private UIButton uiStatDetailButton;
	[SerializeField] private GameObject uiStatPopupParent;

	[SerializeField] private UILabel uiTipJobType;
	[SerializeField] private UILabel uiTipCombatType;

    [SerializeField] private UILabel uiCombatPowerTitle;
    [SerializeField] private UILabel uiJobTitle;
    [SerializeField] private UILabel uiCombatTitle;

    InventoryCreatureData invenCreatureData = null;
    CreatureData creatureData = null;
	/// <summary>
	/// True while the detail popup is open; UpdateDisplay uses it to refresh the popup with the new
	/// creature.
	/// </summary>
	bool isOpenDetailPopup = false;

	private void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so the handlers stay attached while the
		// object is disabled.
		UIEventListener.Get(uiStatDetailButton.gameObject).onClick += OnDetailButtonPressed;
		UIEventListener.Get(uiJobIcon.gameObject).onClick += OnJobTypePressed;
		UIEventListener.Get(uiCombatIcon.gameObject).onClick += OnCombatTypePressed;
        
        uiJobTitle.text = StringTableManager.GetString(UIText.CommonJobType);
        uiCombatTitle.text = StringTableManager.GetString(UIText.CommonCombatType);
        uiCombatPowerTitle.text = StringTableManager.GetString(UIText.CommonPowerPoint);
    }
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		if (uiTipJobType != null)
			uiTipJobType.gameObject.SetActive(false);
		if (uiTipCombatType != null)
			uiTipCombatType.gameObject.SetActive(false);

		// The flag is saved and restored around the close in case closing the window runs
		// CloseDetailPopup and clears it. That way a popup open at disable time comes back on the
		// next UpdateDisplay.
		bool isPopupOpened = isOpenDetailPopup;
		
		GUIManager.instance.CloseWindow(WindowType.HeroStatDetailPopup);
		
		isOpenDetailPopup = isPopupOpened;
	}

	private void Start()
	{
		uiTipJobType.gameObject.SetActive(false);
		uiTipCombatType.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		GUIManager.instance.CloseWindow(WindowType.HeroStatDetailPopup);

		if (uiStatDetailButton != null)
			UIEventListener.Get(uiStatDetailButton.gameObject).onClick -= OnDetailButtonPressed;

		if (uiJobIcon != null)
			UIEventListener.Get(uiJobIcon.gameObject).onClick -= OnJobTypePressed;

		if (uiCombatIcon != null)
			UIEventListener.Get(uiCombatIcon.gameObject).onClick -= OnCombatTypePressed;
	}

	/// <summary>
	/// data must not be null. It is passed straight to the combat power code and to ShowStat, which
	/// takes it as a CreatureDataContainer.
	/// </summary>
	public void UpdateDisplay(InventoryCreatureData data, bool isDetail = false)
	{
        invenCreatureData = data;
        creatureData = invenCreatureData.data;

        if (isOpenDetailPopup)
		{
			// A null sender skips the touch sound, so refreshing an open popup is silent.
			OnDetailButtonPressed(null);
		}

		string strCombatPower = GameRule.instance.GetCombatString(HeroStatType.CombatPower, GameRule.GetCombatPower(invenCreatureData));
		uiCombatPower.text = strCombatPower;

		GameRule.CreatureNumberingInfo info = GameRule.GetCreatureNumbering(invenCreatureData.data.creatureId);

		uiJobIcon.spriteName = SpriteManager.GetJobType(info.jobType);
		uiTipJobType.text = StringTableManager.GetString(info.jobType);
		uiTipJobType.gameObject.SetActive(false);

		CombatType combatType = (CombatType)invenCreatureData.data.combatType;
		uiCombatIcon.spriteName = SpriteManager.GetCombatType(combatType);
		uiTipCombatType.text = StringTableManager.GetString(combatType);
		uiTipCombatType.gameObject.SetActive(false);

		ShowStat(invenCreatureData);
	}

	public void UpdateDisplay(CreatureData creatureData, bool isDetail = false)
	{
		// Looks up the table row whose id is the argument's creatureId plus 4. That row, not the
		// passed data, feeds every value below, including the popup.
		int rebirthCount = creatureData.creatureId + 4;
		CreatureData data = CreatureDataManager.GetData(rebirthCount);

		invenCreatureData = null;
		this.creatureData = data;

		if (isOpenDetailPopup)
		{
			OnDetailButtonPressed(null);
		}

		// Wraps the table data in a container with no inventory data so the shared combat power
		// and stat code can use it.
		CreatureDataContainer cInfo = new CreatureDataContainer(null, data, LordType.None, null);
		GameRule.CreatureNumberingInfo info = GameRule.GetCreatureNumbering(cInfo.data.creatureId);

		uiJobIcon.spriteName = SpriteManager.GetJobType(info.jobType);
		uiTipJobType.text = StringTableManager.GetString(info.jobType);
		uiTipJobType.gameObject.SetActive(false);


		uiCombatPower.text = System.String.Format(StringTableManager.GetString(UIText.StatInteger), GameRule.GetCombatPower(cInfo));

		CombatType combat = (CombatType)cInfo.data.combatType;
		uiCombatIcon.spriteName = SpriteManager.GetCombatType(combat);
		uiTipCombatType.text = StringTableManager.GetString(combat);
		uiTipCombatType.gameObject.SetActive(false);


		cInfo.grade = 5;
		cInfo.level = (byte)GameRule.GetMaxLevelAsRebirth(4);

		ShowStat(cInfo);
	}

	/// <summary>
	/// Each line gets label colour, name, value colour, total and a trailing colour tag. The bonus
	/// is appended only when its string is not exactly "0", e.g. "HP  1200 (+150)" with the bonus
	/// in the trailing colour.
	/// </summary>
	private void ShowStat(CreatureDataContainer dataContainer)
	{
		string totalHp = StatStringManager.MaxHPString(dataContainer);
		string plusHp = StatStringManager.PlusHPString(dataContainer);

		string totalMp = StatStringManager.MaxMPString(dataContainer);
		string plusMp = StatStringManager.PlusMPString(dataContainer);

		string totalAp = StatStringManager.MaxAPString(dataContainer);
		string plusAp = StatStringManager.PlusAPString(dataContainer);

		string totalDr = StatStringManager.MaxMovingRangeString(dataContainer);
		string plusDr = StatStringManager.PlusMovingRangeString(dataContainer);

		string stringHp = System.String.Format("{0}{1}  {2}{3:#,###0}{4}", "[b89f68]", StringTableManager.GetString(UIText.CommonHp), "[d5c2b0]",
											totalHp, "[ee4343]");
		uiHp.text = (plusHp.Equals("0")) ? stringHp : System.String.Format("{0} (+{1:#,###0})", stringHp, plusHp);

		string stringMp = System.String.Format("{0}{1}  {2}{3:#,###0}{4}", "[b89f68]", StringTableManager.GetString(UIText.CommonMp), "[d5c2b0]",
											totalMp, "[ee4343]");
		uiMp.text = (plusMp.Equals("0")) ? stringMp : System.String.Format("{0} (+{1:#,###0})", stringMp, plusMp);

		string stringAp = System.String.Format("{0}{1}  {2}{3:#,###0}{4}", "[b89f68]", StringTableManager.GetString(UIText.CommonAp), "[d5c2b0]",
											totalAp, "[ee4343]");
		uiAp.text = (plusAp.Equals("0")) ? stringAp : System.String.Format("{0} (+{1:#,###0})", stringAp, plusAp);

		string stringDr = System.String.Format("{0}{1}  {2}{3:#,###0}{4}", "[b89f68]", StringTableManager.GetString(UIText.CommonMoveRange), "[d5c2b0]",
											totalDr, "[ee4343]");
		uiDR.text = (plusDr.Equals("0")) ? stringDr : System.String.Format("{0} (+{1:#,###0})", stringDr, plusDr);
	}

	/// <summary>
	/// Creates the popup through the event generator and reparents it under uiStatPopupParent.
	/// Local position and scale are reset so it sits at the parent's origin at unit size.
	/// </summary>
	private void OnDetailButtonPressed(GameObject go)
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroStatDetailPopup);
		HeroStatDetailPopup window = GUIManager.instance.GetWindow(WindowType.HeroStatDetailPopup) as HeroStatDetailPopup;
		window.transform.parent = uiStatPopupParent.transform;
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = Vector3.one;

		if(go != null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		}

		// The owned creature is preferred; otherwise the stored table data is shown.
		if (invenCreatureData != null)
		{
			window.UpdateDisplay(invenCreatureData);
		}
		else
		{
			window.UpdateDisplay(creatureData);
		}
		// Removing before adding keeps one subscription however many times the popup is refreshed.
		window.OnCloseEvent -= CloseDetailPopup;
		window.OnCloseEvent += CloseDetailPopup;
		
		isOpenDetailPopup = true;
	}
	
	/// <summary>
	/// Unsubscribes from the popup's close event and clears the flag, so UpdateDisplay stops
	/// refreshing it.
	/// </summary>
	private void CloseDetailPopup()
	{
		HeroStatDetailPopup window = GUIManager.instance.GetWindow(WindowType.HeroStatDetailPopup) as HeroStatDetailPopup;
		window.OnCloseEvent -= CloseDetailPopup;
		isOpenDetailPopup = false;
	}

	#region internal implementation

	private void OnJobTypePressed(GameObject go)
	{
		StartCoroutine(OnTimeToDisableJobType());
	}

	private void OnCombatTypePressed(GameObject go)
	{
		StartCoroutine(OnTimeToDisableCombatType());
	}

	/// <summary>
	/// Each tap starts its own coroutine, and taps do not extend the time. With taps at 0s and
	/// 0.5s, the first coroutine hides the tip at 1s.
	/// </summary>
	private IEnumerator OnTimeToDisableJobType()
	{
		uiTipJobType.gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);

		uiTipJobType.gameObject.SetActive(false);
	}

	private IEnumerator OnTimeToDisableCombatType()
	{
		uiTipCombatType.gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);

		uiTipCombatType.gameObject.SetActive(false);
	}
	#endregion
}
