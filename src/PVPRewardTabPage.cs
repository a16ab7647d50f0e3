/*
 * PVP reward page made of tab buttons, each paired at the same array index with a reward list
 * page. Awake labels the tabs through the base class, gives each list its reward type and wires up
 * the clicks. OnEnable reopens the tab that was selected last. Selecting a tab opens its list and
 * closes all the others. DisposeUI marks every list so its scroll position resets, and returns the
 * selection to Ranking.
 */
using UnityEngine;

public class PVPRewardTabPage : PVPSubTabPage
{
    [SerializeField]
    SpriteOnOff uiGradeRewardInfo;

	[SerializeField]
	SpriteOnOff[] uiTabButton = new SpriteOnOff[(int)PVPRewardTabType.Max];

    [SerializeField]
    PVPRewardListTabPage[] uiTabPages = new PVPRewardListTabPage[(int)PVPRewardTabType.Max];

    /// <summary>
    /// Index of the open tab. InitTabs sets it to 0 during Awake, before the first OnEnable reads
    /// it.
    /// </summary>
    int _selectedTabIndex = Global.INVALID_VALUE;

    public override PVPTabPageType tabPageType
    {
        get
        {
            return PVPTabPageType.Reward;
        }
    }

    protected override void Awake()
	{
        // base.Awake runs LocalizeDisplayText, which labels the tab buttons before the clicks are
        // wired up.
        base.Awake();

        InitTabs();

        for (int i = 0; i < uiTabButton.Length; i ++)
        {
            UIEventListener.Get(uiTabButton[i].gameObject).onClick += OnTabPressed;
        }

        // The grade info button is optional, so both its label and its handler are skipped when it
        // is not assigned.
        if (uiGradeRewardInfo != null)
        {
            uiGradeRewardInfo.SetLabel(StringTableManager.GetString(UIText.PVPGradeInformation));
            UIEventListener.Get(uiGradeRewardInfo.gameObject).onClick += OnGradeRewardInfoPressed;
        }
	}

	protected override void OnEnable()
    {
        SelectTab(_selectedTabIndex);
	}

    protected override void OnDisable()
    {
        // Reward icons are returned to the manager's cache whenever the page is hidden.
        PVPRewardIconManager.instance.FlushIconsToCache();
	}

	protected override void OnDestroy()
	{
        for (int i = 0; i < uiTabButton.Length; i++)
        {
            if (uiTabButton[i] != null)
            {
                UIEventListener.Get(uiTabButton[i].gameObject).onClick -= OnTabPressed;
            }
        }
	}

	protected override void LocalizeDisplayText()
    {
        uiTabButton[(int)PVPRewardTabType.Ranking].SetLabel(StringTableManager.GetString(UIText.PVPRankingReward));
        uiTabButton[(int)PVPRewardTabType.Rank].SetLabel(StringTableManager.GetString(UIText.PVPGradeReward));
        uiTabButton[(int)PVPRewardTabType.Battle].SetLabel(StringTableManager.GetString(UIText.PVPOffenseRewardTab));
    }

    public override void DisposeUI()
    {
        // 리소스 할당 해제
        for (int i = 0; i < uiTabPages.Length; i ++)
        {
            if (uiTabPages[i] != null)
            {
                uiTabPages[i].ClearViewData();
            }
        }

        _selectedTabIndex = (int)PVPRewardTabType.Ranking;
    }

	/// <summary>
	/// The Ranking tab is given RankConst, which PVPRewardListTabPage expands into the combined
	/// fixed and rate list. Grade goes to the Rank tab and Join to the Battle tab.
	/// </summary>
	void InitTabs()
	{
		if (uiTabPages != null)
		{
			for (int i = 0; i < uiTabPages.Length; i ++)
			{
				if (uiTabPages[i] != null)
				{
					if (i == (int)PVPRewardTabType.Ranking)
					{
						uiTabPages[(int)PVPRewardTabType.Ranking].SetViewType(PVPRewardType.RankConst);
					}
					else if (i == (int)PVPRewardTabType.Rank)
					{
						uiTabPages[(int)PVPRewardTabType.Rank].SetViewType(PVPRewardType.Grade);
					}					
					else if (i == (int)PVPRewardTabType.Battle)
					{
						uiTabPages[(int)PVPRewardTabType.Battle].SetViewType(PVPRewardType.Join);
					}
					else 
					{
						uiTabPages[(int)PVPRewardTabType.Battle].SetViewType(PVPRewardType.Max);
					}		
				}
			}
		}
		
		_selectedTabIndex = 0;
	}
	
	/// <summary>
	/// Buttons and pages are looped over with the same index, so uiTabPages needs at least as many
	/// entries as uiTabButton.
	/// </summary>
	void SelectTab(int index)
	{
		_selectedTabIndex = index;
		
		for (int i = 0; i < uiTabButton.Length; i ++)
		{
			if (i == _selectedTabIndex)
			{
				uiTabButton[i].state = ButtonState.On;	
				uiTabPages[i].OpenWindow();
			}
			else
			{
				uiTabButton[i].state = ButtonState.Off;	
				uiTabPages[i].CloseWindow();
			}
		}
	}
	
	void OnTabPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The clicked tab is found by comparing GameObjects. A click from any object that is not a
		// tab button changes nothing.
		for (int i = 0; i < uiTabButton.Length; i ++)
		{
			if (uiTabButton[i].gameObject == go)
			{
				SelectTab(i);
				break;
			}
		}
	}

    void OnGradeRewardInfoPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // 등급 보상 안내창
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPGradeRewardInfoPopup);
        GUIManager.instance.OpenWindow(WindowType.PVPGradeRewardInfoPopup);
    }
}
