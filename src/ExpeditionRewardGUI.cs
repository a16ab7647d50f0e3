/*
 * Shows the results of a finished expedition. It reads the pending server reward from
 * ExpeditionManager, fills in the region, hero and lord panels, builds a row of reward icons, and
 * then plays count-up animations for gold and hero experience. SetReward is the entry point. When
 * a gene reward is present it may first queue a hero popup, and RewardPopupManager's completion
 * then starts the animations through OnFinishRewardPopup. When both animation flags are set,
 * ProcessFinishDireciton calls OpenAdditionalPopup, a two-step sequence tracked by
 * additionalPopupDirectCount. The last step unlocks the back button and shows the OK and one-more
 * buttons. OnDisable destroys the spawned objects and clears the consumed server reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpeditionRewardGUI : WindowGUI 
{
	[SerializeField]
	private UILabel regionName;
	[SerializeField]
	private UILabel resultExplain;
	[SerializeField]
	private UILabel lordLevel;
	[SerializeField]
	private UISprite lordSprite;
	[SerializeField]
	private TweenCount optainGoldDirection;
	[SerializeField]
	private UILabel creatureLevel;
	[SerializeField]
	private UILabel creatureTitle;
	[SerializeField]
	private UILabel creatureName;
	[SerializeField]
	private GradesGroupGUI creatureGrade;
	[SerializeField]
	private TweenCount creatureExpDirection;
	[SerializeField]
	private UISlider creatureExpGause;
	[SerializeField]
	private TweenSliderWithLoop creatureExpDirectionGause;
	[SerializeField]
	private UISprite creatureImage;
	[SerializeField]
	private UILabel creatureComment;
	[SerializeField]
	private GameObject optainItemParent;
	[SerializeField]
	private UIButton OKButton;
	[SerializeField]
	private UIButton oneMoreExpeditionButton;

	[SerializeField]
	private UILabel timeReqired;

	/// <summary>
	/// Only x is used: icon i is placed at x = gapPosition.x * i, so with the default 137 the third
	/// icon sits at 274.
	/// </summary>
	[SerializeField]
	private Vector3 gapPosition = new Vector3(137, 0, 0);

	[SerializeField]
	private TweenPosition uiLevelUpPrefab;

	[SerializeField]
	private GameObject uiHeroLevelUpParent;

	/// <summary>
	/// The hero level currently shown during the EXP animation. It starts at the real level minus
	/// the levels gained and is incremented once per gauge pass until it equals
	/// mercenaryCreature.level.
	/// </summary>
	private int currentCreatureDirectLevel;

	/// <summary>
	/// Icons instantiated by SetReadyRewardItem. They are destroyed by DestoryRewardItems, so
	/// repeated setups do not stack.
	/// </summary>
	private List<RewardIcon>		uiGetIcons = new List<RewardIcon>();
	/// <summary>
	/// Level-up popups spawned by HeroLevelUP, one per level gained. They are only hidden when
	/// their tween ends and are destroyed in OnDisable.
	/// </summary>
	List<TweenPosition> levelPrefabs = new List<TweenPosition>();

	InventoryCreatureData mercenaryCreature;

	private RegionData regionData;

	/// <summary>
	/// Both flags must be true before ProcessFinishDireciton goes on. SetReward resets them.
	/// </summary>
	private bool isFinishGoldDirection = false;
	private bool isFinishCreatureEXPDirection = false;
	/// <summary>
	/// Zero runs the artifact step and one runs the button step. Any later value matches no case,
	/// so extra calls from the reward manager event do nothing.
	/// </summary>
	private int additionalPopupDirectCount = 0;

    /// <summary>
    /// Set when the hero's voice line starts. While true, the icon effect sound and the level-up
    /// SFX are muted.
    /// </summary>
    private bool isPlayVoice = false;

    //临时：刷新下次探险猎魔团
    private long[] friendIDs = new long[2];
    /// <summary>
    /// Two friend slots sent with the one-more request. SetReward resets them to -1 and empty
    /// strings, and step one of OpenAdditionalPopup fills them only when auto-select is on.
    /// </summary>
    private string[] friendMercenaryCode = new string[2];
    				
   /// <summary>
   /// Localized button and explanation texts are set once here; the per-reward labels are filled in
   /// SetReward.
   /// </summary>
   protected override void Awake()
	{
		resultExplain.text = StringTableManager.GetString(UIText.ExpeditionRewardCompleteExplain);
		OKButton.titleText = StringTableManager.GetString( UIText.OK );
		oneMoreExpeditionButton.titleText = StringTableManager.GetString( UIText.ExpeditionOrganizeTitle );
	}

	/// <summary>
	/// Each subscription here is removed in OnDisable. The reward manager event lets
	/// OpenAdditionalPopup re-enter after the step-zero direction finishes.
	/// </summary>
	protected override void OnEnable()
	{
		UIEventListener.Get(OKButton.gameObject).onClick += OKButtonClick;
		UIEventListener.Get(oneMoreExpeditionButton.gameObject).onClick += OneMoreExpeditionButtonClick;

		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OpenAdditionalPopup;
		EventGenerator.instance.OnUpdateExpedition += OnUpdateExpedition;

		// 팝업의 보상이 끝났으면
		RewardPopupManager.instance.OnCompleteRewardDirection += OnFinishRewardPopup;

    }

    /// <summary>
    /// Spawned level-up popups and icons are destroyed first, then the server reward is cleared so
    /// it is not shown a second time.
    /// </summary>
    protected override void OnDisable()
	{
		for(int i = 0; i < levelPrefabs.Count; ++i)
		{
			if(levelPrefabs[i] != null)
			{
				Destroy(levelPrefabs[i].gameObject);
			}
		}
		levelPrefabs.Clear();

		DestoryRewardItems();

        if (ExpeditionManager.instance != null)
        {
            ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
            if (reward != null)
            {
                reward.ClearReward();
            }
        }

        if (OKButton != null)
		{
			UIEventListener.Get(OKButton.gameObject).onClick -= OKButtonClick;
		}

		if(oneMoreExpeditionButton != null)
		{
			UIEventListener.Get(oneMoreExpeditionButton.gameObject).onClick -= OneMoreExpeditionButtonClick;
		}

		// Guarded because the GUIManager instance or its rewardManager may already be null when
		// this runs.
		if(GUIManager.instance != null && GUIManager.instance.rewardManager != null)
		{
			GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OpenAdditionalPopup;
		}

		EventGenerator.instance.OnUpdateExpedition -= OnUpdateExpedition;

		// 팝업의 보상이 끝났으면
		RewardPopupManager.instance.OnCompleteRewardDirection -= OnFinishRewardPopup;
	}

	protected override void OnDestroy()
	{
		DestoryRewardItems();

		base.OnDestroy ();
	}

	public override bool OpenWindow()
	{
		// OKButtonClick becomes the back-button action, but the back button stays locked until
		// step one of OpenAdditionalPopup unlocks it.
		InputController.instance.PushPopup(OKButtonClick);
		InputController.instance.isPopupBackButtonLock = true;

		return base.OpenWindow();
	}

	public override bool CloseWindow ()
	{
		if(InputController.instance != null)
		{
			// Removes the back-button action pushed in OpenWindow.
			InputController.instance.RemoveAtPopupAction(OKButtonClick);
		}

		return base.CloseWindow ();
	}

	// 셋팅 되어 있다 가정
	public void SetReward()
	{
		// Requires expeditionServerReward to be set and its expeditionIndex to resolve to an
		// expedition. The mercenary must be loaded before SetReadyRewardHero reads it.
		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
		ExpeditionInfo expedition = ExpeditionManager.instance.GetExpeditionAtIndex( reward.expeditionIndex );

		mercenaryCreature = InventoryCreatureManager.instance.GetItem( expedition.myMercenaryID );

        isPlayVoice = false;

		additionalPopupDirectCount = 0;
		isFinishGoldDirection = false;
		isFinishCreatureEXPDirection = false;

		regionData = RegionDataManager.GetData( expedition.regionID );
		regionName.text = regionData.regionName + " " + StringTableManager.GetString(UIText.ExpeditionRewardComplete);



		// The hero panel must be set up before the item icons, because it sets isPlayVoice, which
		// decides whether the icons play their effect sound.
		SetReadyRewardHero();

		SetReadyRewardItem();

		SetReadyRewardLord();

		// 영웅 획득은 따로 처리
		if(reward.rewardGene != null && reward.rewardGene.gene_count > 0)
		{
			OpenGeneCreaturePopup(reward);
		}
		else
		{
			// With no gene reward the animations start right away. Otherwise they start after the
			// gene popup.
			OnFinishRewardPopup();
		}

		// Both buttons stay hidden until step one of OpenAdditionalPopup shows them.
		OKButton.gameObject.SetActive(false);

		// Clears the friend slots so that a one-more request without auto-select sends -1 and
		// empty codes.
		for (int i = 0; i < friendIDs.Length; i++) {
			friendIDs[i] = -1;
		}

		for (int i = 0; i < friendMercenaryCode.Length; i++) {
			friendMercenaryCode[i] = string.Empty;
		}

		oneMoreExpeditionButton.gameObject.SetActive(false);
    }

	private void SetReadyRewardLord()
	{
		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
		
		LordData lordData = LordUserManager.instance.lordData;
		
		string lordIllustName = LordUserManager.instance.lordData.illustName;
		// Shows the lord portrait and level; the lord panel itself has no animation.
		lordSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, lordIllustName);
		lordSprite.spriteName = lordIllustName;

		lordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue) , lordData.lordLevel );

		// 애니메이션 변경 리셋
		optainGoldDirection.value = 0.0f;
	}

	private void SetReadyRewardHero()
	{
		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
		ExpeditionInfo expedition = ExpeditionManager.instance.GetExpeditionAtIndex( reward.expeditionIndex );

		//New GeneNumbering
		GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(mercenaryCreature.dataId);
		int creatureExceptionRaceID = GameRule.GetCreatureID(numberingInfo, 1);
		// The comment and voice are looked up by the ID that GetCreatureID returns for this
		// numbering. If no entry is found, the comment is left unchanged and isPlayVoice stays
		// false.
		ExpeditionCreatureString expeditionString = ExpeditionCreatureStringManager.GetData(creatureExceptionRaceID);

		WidgetGUIPrefabs widget = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;

		// 기본 대사
		if (expeditionString == null)
		{
		}
		// 경험치가 오를때
		else if (reward.rewardCreatureLevel > 0)
		{
			// The line is chosen by priority: level gain, then cash, mana stone or coin, then lord
			// level, and otherwise the fail line. For example, a reward with one level and 50 cash
			// shows the level-up line.
			creatureComment.text = expeditionString.herolevelup;
			isPlayVoice = SoundManager.instance.PlayVoice(expeditionString.herolevelupVoice);
		}
		// 보상품 들을때
		else if (reward.rewardCash > 0 || reward.rewardManaStone > 0 || reward.rewardCoin > 0)
		{
			creatureComment.text = expeditionString.getitem;
			isPlayVoice = SoundManager.instance.PlayVoice(expeditionString.getitemVoice);
		}
		// 그 외 상태
		else if (reward.rewardLordLevel > 0)
		{
			creatureComment.text = expeditionString.lordlevelup;
			isPlayVoice = SoundManager.instance.PlayVoice(expeditionString.lordlevelupVoice);
		}
		else
		{
			creatureComment.text = expeditionString.fail;
			isPlayVoice = SoundManager.instance.PlayVoice(expeditionString.fail);
		}

		string heroIllustName = mercenaryCreature.illustName;
		creatureImage.atlas = AtlasManager.GetAtlasAsCreatureIcon( AtlasType.PlayerIcon, heroIllustName );
		creatureImage.spriteName = heroIllustName;
		
		creatureTitle.text =  mercenaryCreature.title;
		creatureName.text =  mercenaryCreature.name;

		// The animation starts at the pre-reward level. For example, a hero now at level 12 that
		// gained 2 levels starts at 10.
		currentCreatureDirectLevel = mercenaryCreature.level - reward.rewardCreatureLevel;
		creatureLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue) , currentCreatureDirectLevel );

		creatureExpDirection.value = 0.0f;

		creatureGrade.UpdateDisplay(mercenaryCreature.grade);

		int level;
		int creatureMaxExp = LevelTableManager.GetMaxExpAtLevel( mercenaryCreature.rebirthCount, currentCreatureDirectLevel, mercenaryCreature.growthType, out level );
		// The gauge starts at the percent of the pre-reward exp within the pre-reward level, so
		// the animation can run up to the current value.
		float creatureExpFromDirection = GameRule.GetEXPPercent( creatureMaxExp, mercenaryCreature.exp - reward.rewardCreatureEXP, level);

        // At max level GaugeAtHeroMaxLevel has already filled both gauges, so the computed percent
        // is skipped.
        if (!GaugeAtHeroMaxLevel(currentCreatureDirectLevel))
        {
            creatureExpGause.value = creatureExpFromDirection;
            creatureExpDirectionGause.value = creatureExpFromDirection;
        }
    }

    /// <summary>
    /// Returns true when the level equals the value GetMaxLevel returns. As a side effect it fills
    /// both gauges, which callers rely on.
    /// </summary>
    private bool GaugeAtHeroMaxLevel(int level)
    {
		int maxLv = -1;
		if (level == LevelTableManager.GetMaxLevel(mercenaryCreature.rebirthCount, mercenaryCreature.growthType, out maxLv))

        {
            creatureExpGause.value = 1.0f;
            creatureExpDirectionGause.value = 1.0f;

            return true;
        }

        return false;
    }

	/// <summary>
	/// Skips entries already destroyed. It is called on disable, on destroy, and before every
	/// rebuild.
	/// </summary>
	private void DestoryRewardItems()
	{
		if(uiGetIcons == null)
		{
			return;
		}

		if(uiGetIcons.Count > 0)
		{
			for(int i = 0; i < uiGetIcons.Count; ++i)
			{
				if(uiGetIcons[i] != null)
				{
					Destroy(uiGetIcons[i].gameObject);
				}
			}
			uiGetIcons.Clear();
		}
	}

	private void SetReadyRewardItem()
	{
		// Icons are built in a fixed order: cash, mana stone, coin, gene, item, event coin. The
		// order decides their left-to-right layout.
		DestoryRewardItems();

		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
		
		WidgetGUIPrefabs widget = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;

		// 캐쉬
		if( reward.rewardCash > 0 )
		{
			RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
			UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
			icon.ShowIconAsCost(RewardType.RedRuby, reward.rewardCash, true, true, true, false, false, false);
			uiGetIcons.Add(icon);
		}

		// 마나석
		if( reward.rewardManaStone > 0 )
		{
			RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
			UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
			icon.ShowIconAsCost(RewardType.ManaStone, reward.rewardManaStone, true, true, true, false, false, false);
			uiGetIcons.Add(icon);
		}
		
		// 코인(재화..)
		if( reward.rewardCoin > 0 )
		{
			RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
			UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
			icon.ShowIconAsCost(RewardType.Coin, reward.rewardCoin, true, true, true, false, false, false);
			uiGetIcons.Add(icon);
		}
		
		// 획득 젠
		if( reward.rewardGene != null)
		{
			// Gene icons show the server count minus the locally held count before UpdateGene
			// runs. For example, holding 3 with a server count of 5 shows 2.
			int geneCode = DataFunc.ConvertHexU32(reward.rewardGene.gene_code);
			// .. 의미없는 data.. 규칙을 잘못 만든 경우ㅜ
			GeneData geneData = GeneDataManager.instance.GetGeneData(geneCode);

			// 젠을 획득했으면 보유수만큼만 보여줌
			GeneData nowginegene = GeneDataManager.instance.GetGeneData(geneCode);

			if(reward.rewardGene.gene_count - nowginegene.haveCount > 0)
			{
				RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
				UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
				icon.ShowIconAsGene(geneData, (reward.rewardGene.gene_count - nowginegene.haveCount), true);
				uiGetIcons.Add(icon);
			}
			else
			{
				// 젠 획득에 성공했으면..
				if(reward.rewardGeneCreature != null)
				{
					// 나중에 내가 획득하게 될 젠수 만큼만 보여줌
					int rewardGeneCount = (geneData.needCount - nowginegene.haveCount) + reward.rewardGene.gene_count;

					RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
					UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
					icon.ShowIconAsGene(geneData, rewardGeneCount, true);
					uiGetIcons.Add(icon);
				}
			}

			// The local gene data is updated only after the difference is computed. Doing it
			// earlier would make the difference zero.
			GeneDataManager.instance.UpdateGene( reward.rewardGene );
			GameStatistics.instance.OptainGene(reward.rewardGene.gene_code);
		}

		if( reward.rewardItem != null )
		{
			int itemCode = DataFunc.ConvertHexU32(reward.rewardItem.item_code);
			Item itemData = ItemManager.GetItem(itemCode);
			InventoryItemData nowitem = InventoryItemManager.instance.GetItem(itemCode);
			
			// Uses the same difference-then-update rule as genes: the server item count minus the
			// local count, before UpdateItem.
			if( reward.rewardItem.item_count - nowitem.count > 0 )
			{
				RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
				UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
				icon.ShowIconAsItem(itemData, (reward.rewardItem.item_count - nowitem.count), true, true, false, false, false);
				uiGetIcons.Add(icon);
			}

			InventoryItemManager.instance.UpdateItem( reward.rewardItem );
		}

		if(reward.rewardEventCoin > 0)
		{
			// An event coin icon appears only when a coin event for expedition rewards is found.
			EventCoinEventInfo coinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInExpedition);
			if( coinEventInfo != null )
			{
				RewardIcon icon = Instantiate(widget.rewardIconPrefab) as RewardIcon;
				UtilFunc.SetTransform(icon.gameObject, optainItemParent.transform, widget.itemIconPrefab.transform);
				icon.ShowIconAsCoinEvent(coinEventInfo, reward.rewardEventCoin, true, true, true, false);
				uiGetIcons.Add(icon);
			}
		}

		Vector3 vRewardStartPosition = Vector3.zero;

		for (int i = 0; i < uiGetIcons.Count; ++i)
		{
			// Lays the icons out left to right and plays their effect. The sound is turned off
			// when the hero voice is playing.
			vRewardStartPosition.x = gapPosition.x * i;
			uiGetIcons[i].gameObject.transform.localPosition = vRewardStartPosition;
			uiGetIcons[i].gameObject.SetActive(true);
			uiGetIcons[i].ShowIconWithEffect(EffectId.RewardIconEffectSmall, true, !isPlayVoice);
		}
	}

	private void StartGoldDirection( ExpeditionServerReward expeditionServerReward )
	{
		// OnCompleteGold removes this handler, so a repeated setup does not add a second one. The
		// counter starts from the zero set in SetReadyRewardLord.
		optainGoldDirection.OnCompleteEvent += OnCompleteGold;
		AnimationUtil.PlayTween(optainGoldDirection.gameObject, true);

		optainGoldDirection.AddCount( expeditionServerReward.rewardGold );
	}

	private void StartCreatureEXPDirection( ExpeditionServerReward expeditionServerReward )
	{
		ExpeditionInfo expeditionInfo = ExpeditionManager.instance.GetExpeditionAtIndex( expeditionServerReward.expeditionIndex );
		ExpeditionReward data = ExpeditionRewardManager.GetData( expeditionInfo.regionID );

		int level;
		// Computes the end percent at the current level and exp, and the start percent at the
		// pre-reward level and exp.
		int creatureMaxExp = LevelTableManager.GetMaxExpAtLevel( mercenaryCreature.rebirthCount, mercenaryCreature.level, mercenaryCreature.growthType, out level );
		float creatureExpPercent = GameRule.GetEXPPercent(creatureMaxExp, mercenaryCreature.exp, level);
		
		int level2;
		int creatureMaxExp2 = LevelTableManager.GetMaxExpAtLevel( mercenaryCreature.rebirthCount, currentCreatureDirectLevel, mercenaryCreature.growthType, out level2 );
		float creatureExpFromDirection = GameRule.GetEXPPercent(creatureMaxExp2, mercenaryCreature.exp - expeditionServerReward.rewardCreatureEXP, level2);

		int rewardExp = 0;
		// The counter shows the real EXP gained. When that is zero, it shows the region's exp
		// times the expected normal rate, truncated by decimal.ToInt32. For example, exp 200 at
		// rate 1.5 shows 300.
		if( expeditionServerReward.rewardCreatureEXP > 0 )
		{
			rewardExp = expeditionServerReward.rewardCreatureEXP;
		}
		else
		{
			decimal expectRewardExp = ExpeditionManager.instance.GetExpectNormalRewardRate(expeditionInfo.regionID);
			rewardExp = decimal.ToInt32((decimal)data.exp * expectRewardExp);
		}

		creatureExpDirection.duration = 1.5f;
		creatureExpDirection.AddCount( rewardExp );

        // At max level no gauge animation runs, and the completion handler is called directly.
        if (GaugeAtHeroMaxLevel(currentCreatureDirectLevel))
        {
            OnEXPDirectionGaugeComplete();
        }
        else
        {
            // The 1.5 seconds are split across passes. For example, 2 levels gained gives 3 passes
            // of 0.5 seconds each.
            creatureExpDirectionGause.duration = 1.5f / (float)(expeditionServerReward.rewardCreatureLevel + 1 );
            // The handler stays subscribed until the shown level reaches the real level, so it
            // handles every level-up pass.
            creatureExpDirectionGause.OnCompleteEvent += OnEXPDirectionGaugeComplete;
            creatureExpDirectionGause.UpdateSliderWithLoop(creatureExpFromDirection, creatureExpPercent, expeditionServerReward.rewardCreatureLevel);
        }

		// 시간 갱신
		timeReqired.text = string.Format( "{0}{1}", data.time, StringTableManager.GetString(UIText.CommonMinute) );
	}

	private void OpenGeneCreaturePopup(ExpeditionServerReward reward)
	{
		// Only a granted gene creature opens the popup. The creature is added to the inventory
		// with the owned costumes and soul gear of the same creature attached, then shown through
		// RewardPopupManager, whose completion calls OnFinishRewardPopup.
		if(reward.rewardGeneCreature != null)
		{
			InventoryCreatureData creature = new InventoryCreatureData(reward.rewardGeneCreature, LordType.NONE);
			InventoryCreatureManager.instance.AddItem(creature);

			//New GeneNumbering
			GameRule.CreatureNumberingInfo creatureInfo = GameRule.GetCreatureNumbering(creature.dataId);

			foreach (InventoryCostumeData costumeData in InventoryCostumeManager.instance.items)
			{
				//Check First Costume. Retention Possibility : Exceptional race type always set false.
				GameRule.CreatureNumberingInfo costumeCreatureInfo = GameRule.GetCreatureNumbering(costumeData.data.creatureId);
				if (!creatureInfo.IsSameCreature(costumeCreatureInfo))
					continue;
				
				creature.AddRetentionCostumes(costumeData);
			}
			
			foreach (InventorySoulGearData soulGearData in InventorySoulGearManager.instance.items)
			{
				//Check First SoulGear. Retention Possibility : Exceptional race type always set false.
				GameRule.CreatureNumberingInfo soulGearCreatureInfo = GameRule.GetCreatureNumbering(soulGearData.data.creatureId);
				if (!creatureInfo.IsSameCreature(soulGearCreatureInfo))
					continue;
				
				creature.AddRetentionSoulGear(soulGearData);
			}


			RewardPopupManager.instance.AddRewardHero( creature , RecruitType.DNA );

            GameStatistics.instance.OptainCreature( "원정대", creature );

			RewardPopupManager.instance.PlayReward();

			// 팝업 리워드 끝나면 처리하는 표시를 했다.
		}
		else
		{
			OnFinishRewardPopup();
		}
	}

	private void ProcessFinishDireciton()
	{
		// Runs only after both the gold and EXP animations have finished. It notifies the lord's
		// gold change and then starts step zero.
		if( isFinishGoldDirection == false )
		{
			return;
		}

		if( isFinishCreatureEXPDirection == false )
		{
			return;
		}

		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;

		EventGenerator.instance.UpdateLordInfo(LordFlag.Gold, LordFlagParameter.None);

		OpenAdditionalPopup();
	}

	/// Gene Popup은 표현 처리
	private void OpenAdditionalPopup()
	{
		// The counter is incremented before any work is done, so a re-entry triggered by this
		// step's direction moves on to step one.
		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;

		switch(additionalPopupDirectCount)
		{
		case 0:
			additionalPopupDirectCount++;

			// Every artifact type except None raises the same DiscoverArtifact event.
			switch( reward.expeditionArtifactType )
			{
			case ExpeditionArtifactType.None:
				break;

			case ExpeditionArtifactType.GiantGemstone:
				EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.DiscoverArtifact);
				break;

			case ExpeditionArtifactType.GoldenPeerie:
				EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.DiscoverArtifact);
				break;

			case ExpeditionArtifactType.OldSword:
				EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.DiscoverArtifact);
				break;

			case ExpeditionArtifactType.SealedMagicBoock:
				EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.DiscoverArtifact);
				break;

			case ExpeditionArtifactType.OldCoin:
				EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.DiscoverArtifact);
				break;
			}

            // When this direction completes, the reward manager's event calls this method again
            // for step one.
            GUIManager.instance.rewardManager.PlayDirection(false);
			break;
            
		case 1:
			//increase addiotional popup count for exit case.
			additionalPopupDirectCount++;

			// This is the final state: the back button is unlocked and OK becomes available, which
			// IsActiveOkButton reports.
			InputController.instance.isPopupBackButtonLock = false;
			OKButton.gameObject.SetActive(true);

			// 초허접 친구셀랙트.. 
			if (GameConfig.instance.autoSelectExpeditionMercenary)
			{
				// Game friends whose ExpeditionMercenary limit count is above zero are skipped.
				// The rest are sorted with DecreaseGradeTypes, and the first two fill the slots
				// with their user ID and the hex form of their first creature's dataId (255
				// becomes "FF"). With fewer than two candidates, the remaining slots keep -1 and
				// empty.
				List<FriendInfo> totalList = new List<FriendInfo>();
				List<FriendInfo> friendList = FriendManager.instance.GetFriendList(FriendType.Game);
				for (int i=0; i < friendList.Count; ++i)
				{
					FriendInfo friendInfo = friendList[i];
					// 나온애면 패스.
					if( LimitCountManager.instance.GetLimitCount(LimitCountType.ExpeditionMercenary, friendInfo.userId ) > 0 )
					{
						continue;
					}
					totalList.Add(friendList[i]);
				}

				totalList.Sort(new FriendSort.DecreaseGradeTypes());
				bool exist = false;
				if (totalList.Count > 0)
				{
					exist = true;
					friendIDs[0] = totalList[0].userId;
					friendMercenaryCode[0] = totalList[0].firstCreatureData.dataId.ToString("X");
				}

				if (totalList.Count > 1)
				{
					exist = true;
					friendIDs[1] = totalList[1].userId;
					friendMercenaryCode[1] = totalList[1].firstCreatureData.dataId.ToString("X");
				}
			}
			oneMoreExpeditionButton.gameObject.SetActive(true);
			break;
        }
    }

    private void OnCompleteGold() 
	{
		// Unsubscribes first so the handler does not fire again on a later use.
		optainGoldDirection.OnCompleteEvent -= OnCompleteGold;

		isFinishGoldDirection = true;

		ProcessFinishDireciton();
	}

	private void OnCompleteLevelDirect( UITweener go )
	{
		// Only hides the popup; OnDisable destroys it.
		go.gameObject.SetActive( false );
	}
	
	private void OnEXPDirectionGaugeComplete() 
	{
		// For example, going from level 10 to 12: the first pass fills the gauge and shows 11. The
		// second pass sets the gauge to the final percent unless 12 is the max level, then shows
		// 12. The next completion finds the levels equal, unsubscribes and marks EXP finished.
		if (currentCreatureDirectLevel == mercenaryCreature.level)
		{
			creatureExpDirectionGause.OnCompleteEvent -= OnEXPDirectionGaugeComplete;

			isFinishCreatureEXPDirection = true;

			ProcessFinishDireciton();
		}
		else
		{
			int maxLv = -1;
			int heroMaxLv = LevelTableManager.GetMaxLevel(mercenaryCreature.rebirthCount, mercenaryCreature.growthType, out maxLv);
			if (currentCreatureDirectLevel == mercenaryCreature.level - 1)
			{
				if (GaugeAtHeroMaxLevel(currentCreatureDirectLevel + 1) == false)
				{
					int level;
					int creatureMaxExp = LevelTableManager.GetMaxExpAtLevel( mercenaryCreature.rebirthCount, mercenaryCreature.level, mercenaryCreature.growthType, out level );
					float creatureExpPercent = GameRule.GetEXPPercent(creatureMaxExp, mercenaryCreature.exp, level);
					creatureExpGause.value = creatureExpPercent;

					ProcessFinishDireciton();
				}
			}
			else
			{
				creatureExpGause.value = 1.0f;
			}

			currentCreatureDirectLevel++;
			HeroLevelUP(currentCreatureDirectLevel);
        }
    }

    private void HeroLevelUP(int level)
    {
        // The label uses currentCreatureDirectLevel, which has already been incremented by the
        // caller.
        creatureLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), currentCreatureDirectLevel);

        // Each level-up popup is placed at the parent's origin and tracked for destruction. The
        // level-up SFX is skipped when the hero voice is playing.
        TweenPosition go = Instantiate(uiLevelUpPrefab) as TweenPosition;
        UtilFunc.SetTransform(go.gameObject, uiHeroLevelUpParent.transform, uiLevelUpPrefab.transform);
        go.transform.localPosition = Vector3.zero;
        levelPrefabs.Add(go);
        go.OnCompleteWithGOEvent += OnCompleteLevelDirect;
        go.gameObject.SetActive(true);

        // 레벨업 사운드 출력 했는지 플래그 체크
        if (!isPlayVoice)
        {
            SoundManager.PlaySFX(UISoundType.Levelup, this.gameObject);
        }

    }

    private void OKButtonClick(GameObject go)
	{
		// Also serves as the back-button action. After closing, it raises a destroy event for this
		// window type and opens the expedition window.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.ExpedetionReward);
		GUIManager.instance.OpenWindow(WindowType.Expedetion);
	}

	private void OneMoreExpeditionButtonClick(GameObject go)
	{
		// 이곳에서 지역을 잡는거고, 
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		
		// Sends a new start for the same slot, region and mercenary with the friend slots. The
		// window closes only when the Start event comes back through OnUpdateExpedition.
		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
		
		NetworkManager.instance.SendStartExpedition( (byte)(reward.expeditionIndex), regionData.regionId, mercenaryCreature.instanceId, friendIDs, friendMercenaryCode );
		
	}

	private void OnUpdateExpedition(ExpeditionEvent expeditionEvent, long param)
	{
		// Only the Start event is handled; it closes this window.
		switch(expeditionEvent)
		{
		case ExpeditionEvent.Start:
			GUIManager.instance.CloseWindow(WindowType.ExpedetionReward);
			break;
		}
	}

	/// 현재 실행중이던 팝업 보상이 끝나면 지정된 표시 연출 실행.
	protected void OnFinishRewardPopup()
	{
		// Reached either directly from SetReward or from RewardPopupManager's completion event,
		// which stays subscribed while the window is enabled.
		ExpeditionServerReward reward = ExpeditionManager.instance.expeditionServerReward;
		
		StartGoldDirection(reward);
		
		StartCreatureEXPDirection(reward);
	}

	public bool IsActiveOkButton
	{
		get
		{
			// True only once step one of OpenAdditionalPopup has shown the OK button.
			if( OKButton.gameObject.activeSelf )
			{
				return true;
			}
			return false;
		}
	}

	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject gObject = null;

		// Only the exit-button phase maps to a button, and it is registered only while OK is
		// active, so the tutorial never targets a hidden button.
		switch(uiType)
		{
		case TutorialUIBtnPhase.ExpeditionRewardExitButton:
			gObject = OKButton.gameObject;
			break;

		default:
			break;
		}

		if(gObject != null && gObject.activeSelf == true)
		{
			evnetbtn.SetEventGameObject(gObject, gObject.transform.parent);
		}
	}
}
