/*
 * Fills one row of a small creature-picker list with a portrait, names, score, experience gauges
 * and a select button, taking its data from the player's own creature, a friend's creature or a
 * guild member's mercenary. Callers set invenType first and then call SetMyCreature,
 * SetFriendCreature or SetGuildMember. Each of these picks a button state and then hands off to a
 * private display method that switches widgets on and off for that mode. Clicks on the select or
 * already-selected button raise OnSelectItem with the stored instanceID and true or false. Awake
 * builds the portrait icon and the fixed labels, so it must run before any setter.
 */
using UnityEngine;

public class InventoryCreatureSmallItem : WindowGUI
{
        [SerializeField]
        private GameObject creatureIconParent;
        [SerializeField]
        private SpriteOnOff nickName;
        [SerializeField]
        private UILabel nickName2;
        [SerializeField]
        private UISlider expCurrentGauge;
        [SerializeField]
        private UILabel maxLevelLabel;
        [SerializeField]
        private UISlider expPredictionGauge;
        [SerializeField]
        private UILabel levelUp;
        [SerializeField]
        private UILabel abilityRate;
        [SerializeField]
        private UILabel friendshopPoint;
        [SerializeField]
        private GameObject recommendedHero;
        [SerializeField]
        private UILabel recommendedHeroPoint;
        [SerializeField]
        private UIButton selectButton;
        [SerializeField]
        private SpriteOnOff alreadySelectedButton;
        [SerializeField]
        private UIButton disableButton;
        [SerializeField]
        private GameObject selectOn;

        [SerializeField]
        private CreatureSmllItemMercenaryInfoUI mercenaryInfo;

        [SerializeField]
        private GameObject guildRaidRecommended;
        [SerializeField]
        private UILabel uiGuildRaidRecommended;

        [HideInInspector]
        public int portraitIndex = -1;
        /// <summary>
        /// Created in Awake from the shared prefab. UpdateFriendCreatue later reads back the user
        /// info this icon was last given, so the icon also stores the row's friend data.
        /// </summary>
        PortraitIconAsPlayer creatureIcon;

        SmallInventoryType _invenType;
        /// <summary>
        /// Every setter and display branch reads this value, so it must be assigned before
        /// SetMyCreature, SetFriendCreature or SetGuildMember. Changing it afterwards does not
        /// redraw the row.
        /// </summary>
        public SmallInventoryType invenType { get { return _invenType; } set { _invenType = value;  } }

        /// <summary>
        /// The value depends on the mode. It is a creature instance id for own creatures and friend
        /// expedition rows, a friend's user id for dungeon mercenaries, and guild_lord_idx for
        /// guild members. It is -1 when SetMyCreature receives null.
        /// </summary>
        long _instanceID = -1;
        public long instanceID { get { return _instanceID; } }

        /// <summary>
        /// isSelect is true when the select button is clicked and false when the already-selected
        /// button is clicked. A subscriber can use it to add or remove the id from its selection.
        /// </summary>
        public delegate void DelegateSelectItem(long instanceID, bool isSelect);
        public event DelegateSelectItem OnSelectItem;

        /// <summary>
        /// Each value matches exactly one of the three buttons. SetButtonState shows that button,
        /// and GetButtonState maps the active button back to its value.
        /// </summary>
        public enum CreatureButtonState
        {
                Normal,
                Selected,
                Disable
        }

        protected override void Awake()
        {
                // These texts are fixed for the row's lifetime, so they are set once here and not
                // on every refresh.
                selectButton.titleText = StringTableManager.GetString(UIText.CommonSelectButton);
                alreadySelectedButton.SetLabel(StringTableManager.GetString(UIText.CommonSelectedButton));
                disableButton.titleText = StringTableManager.GetString(UIText.CommonDisableButton);
                maxLevelLabel.text = StringTableManager.GetString(UIText.CommonMaxLevel);
                levelUp.text = StringTableManager.GetString(UIText.CommonLevelUp);
                
                recommendedHeroPoint.text = string.Format("+{0}", 10);

                // The portrait prefab comes from the WidgetGUIPrefabs window, so that window must
                // already be registered with GUIManager when this row wakes.
                WidgetGUIPrefabs widgetWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                var playerPrefab = widgetWindow.playerIconPrefab;
                creatureIcon = Instantiate(playerPrefab) as PortraitIconAsPlayer;
                // The icon is parented under creatureIconParent using the prefab's transform
                // settings. Its local position is then zeroed so it sits exactly on the parent's
                // anchor.
                UtilFunc.SetTransform(creatureIcon.gameObject, creatureIconParent.gameObject.transform, playerPrefab.transform);
                creatureIcon.transform.localPosition = Vector3.zero;

                uiGuildRaidRecommended.text = StringTableManager.GetString(UIText.GuildRaidMercenaryRecomment);
        }

        /// <summary>
        /// Handlers are added on every enable and removed on every disable. Keeping this pairing
        /// stops repeated enable cycles from stacking duplicate handlers that would fire
        /// OnSelectItem more than once per click.
        /// </summary>
        protected override void OnEnable()
        {
                UIEventListener.Get(selectButton.gameObject).onClick += OnClickSelect;
                UIEventListener.Get(alreadySelectedButton.gameObject).onClick += OnClickAlreadySelect;
        }

        protected override void OnDisable()
        {
                // Destroyed Unity objects compare equal to null, so these checks skip the removal
                // when the buttons are already gone during teardown.
                if (selectButton != null)
                        UIEventListener.Get(selectButton.gameObject).onClick -= OnClickSelect;

                if (alreadySelectedButton != null)
                        UIEventListener.Get(alreadySelectedButton.gameObject).onClick -= OnClickAlreadySelect;
        }

        /// <summary>
        /// Sets _instanceID, picks the button state for the current mode, then renders through the
        /// own-creature path of SetCreature. For ExpeditionCreature with a null creature, and for
        /// GuildRaidMercenary, the button state is left as it was.
        /// </summary>
        public void SetMyCreature(InventoryCreatureData inventoryCreature, int regionID = -1)
        {
                if (inventoryCreature != null)
                {
                        _instanceID = inventoryCreature.instanceId;
                }
                else
                {
                        _instanceID = -1;
                }

                // The row starts from On so that a reused row does not keep an Off state from an
                // earlier GuildRaidMercenary or guild-member setup. When the state is Off,
                // OnClickAlreadySelect only plays the cancel sound.
                alreadySelectedButton.state = ButtonState.On;

                if (_invenType == SmallInventoryType.Default || _invenType == SmallInventoryType.SetMyGuildRaidMercenary)
                {
                        SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
                }
                else if (_invenType == SmallInventoryType.ExpeditionCreature && inventoryCreature != null)
                {
                        // Selection in the picker window is checked before expedition membership.
                        // A creature this window already chose shows as Selected even if it also
                        // belongs to an expedition.
                        InventoryCreatureSmallGUI window = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;

                        if (window.IsSelectedMercenary(inventoryCreature.instanceId))
                        {
                                SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
                        }
                        else
                        {
                                // A creature already assigned to an expedition can't be picked
                                // again, so its row is disabled.
                                if (ExpeditionManager.instance.GetExpeditionFromMyMercenary(inventoryCreature.instanceId) != null)
                                {
                                        SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Disable);
                                }
                                else
                                {
                                        SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
                                }
                        }
                }
                else if (_invenType == SmallInventoryType.GuildRaidMercenary)
                {
                        // Turning the already-selected button Off makes clicking it play the
                        // cancel sound without raising OnSelectItem, so the player can't deselect
                        // from here.
                        alreadySelectedButton.state = ButtonState.Off;
                }

                // The null user info sends SetCreature down its own-creature branch.
                SetCreature(null, inventoryCreature, regionID);
        }

        /// <summary>
        /// friendInfo is dereferenced unconditionally at the end, so it must not be null. Only
        /// FriendExpeditionMercenary and DungeonMercenary change _instanceID and the button state.
        /// Other modes keep the previous values and only redraw.
        /// </summary>
        public void SetFriendCreature(FriendInfo friendInfo, bool isForceSelected = false)
        {
                if (_invenType == SmallInventoryType.FriendExpeditionMercenary)
                {
                        _instanceID = friendInfo.firstCreatureData.instanceId;

                        // The checks run in order: the per-friend mercenary limit count, then an
                        // expedition already using this friend, then selection in the picker. The
                        // first check that matches decides the state.
                        if (LimitCountManager.instance.GetLimitCount(LimitCountType.ExpeditionMercenary, friendInfo.userId) > 0)
                        {
                                SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Disable);
                        }
                        else
                        {
                                if (ExpeditionManager.instance.GetExpeditionFromFriendID(friendInfo.userId) != null)
                                {
                                        SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Disable);
                                }
                                else
                                {
                                        InventoryCreatureSmallGUI window = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;

                                        if (window.IsSelectedMercenary(friendInfo.userId))
                                        {
                                                SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
                                        }
                                        else
                                        {
                                                SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
                                        }
                                }
                        }
                }
                else if (_invenType == SmallInventoryType.DungeonMercenary)
                {
                        // Dungeon rows report the friend's user id through OnSelectItem, not a
                        // creature id.
                        _instanceID = friendInfo.userId;

                        if (isForceSelected)
                        {
                                SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
                        }
                        else
                        {
                                SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
                        }
                }
                
                // Passing the friend as user info sends SetCreature down its friend branch, and
                // the displayed creature is the friend's first creature.
                SetCreature(friendInfo, friendInfo.firstCreatureData);
        }

        /// <summary>
        /// A null member returns at once and leaves the row showing whatever it held before.
        /// Because of this, the private overload's null branch is never reached from here.
        /// </summary>
        public void SetGuildMember(GuildCustomMember member, bool isForceSelected)
        {
                if (member == null)
                {
                        return;
                }

                _instanceID = member.guild_lord_idx;

                if (isForceSelected)
                {
                        SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
                }
                else
                {
                        SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
                }

                // Off makes a click on the already-selected button play the cancel sound and do
                // nothing else. This happens even when isForceSelected shows that button.
                alreadySelectedButton.state = ButtonState.Off;
                // With one argument this call resolves to the private display overload, not back
                // to this method.
                SetGuildMember(member);
        }

        /// <summary>
        /// There are three branches: a null creature clears the row, null user info shows the
        /// player's own creature, and otherwise the creature is drawn as a friend's mercenary. Each
        /// branch sets the visibility of nearly every widget, so stale widgets from a reused row
        /// are hidden.
        /// </summary>
        private void SetCreature(GameUserInfo gameUserInfo, InventoryCreatureData inventoryCreature, int regionID = -1)
        {
                if (inventoryCreature == null)
                {
                        creatureIcon.UpdateDisplay();
                        nickName.SetLabel(string.Empty);
                        nickName.state = ButtonState.Off;
                        nickName2.text = string.Empty;
                        abilityRate.gameObject.SetActive(false);
                        levelUp.gameObject.SetActive(false);
                        expCurrentGauge.gameObject.SetActive(false);
                        maxLevelLabel.gameObject.SetActive(false);
                        expPredictionGauge.gameObject.SetActive(false);
                        friendshopPoint.gameObject.SetActive(false);
                        recommendedHero.SetActive(false);
                        guildRaidRecommended.SetActive(false);
                        mercenaryInfo.gameObject.SetActive(false);
                }
                else
                {
                        if (gameUserInfo == null)
                        {
                                // Own-creature branch. nickName2 is hidden here, so only the
                                // creature name appears, through nickName.
                                creatureIcon.UpdateDisplay(inventoryCreature);
                                nickName.SetLabel(inventoryCreature.name);
                                nickName.state = ButtonState.Off;
                                nickName2.gameObject.SetActive(false);
                                if (_invenType == SmallInventoryType.Default)
                                {
                                        // In Default mode the hero score, computed from grade and
                                        // level, is shown as a percentage. For example, a score of
                                        // 30 displays as "30%".
                                        float heroScore = ExpeditionHeroScore.GetHeroScore(inventoryCreature.grade, inventoryCreature.level);
                                        abilityRate.text = string.Format("{0}%", heroScore);
                                        abilityRate.gameObject.SetActive(true);
                                        levelUp.gameObject.SetActive(false);
                                }
                                else
                                {
                                        abilityRate.gameObject.SetActive(false);
                                }

                                // The experience preview only appears when a region is given.
                                // Callers that omit regionID pass the default of -1. Without a
                                // region, the gauges and the max-level label are hidden below.
                                if (Global.IsValidValue(regionID))
                                {
                                        int maxLevel = GameRule.GetMaxLevelAsRebirth(inventoryCreature.rebirthCount);

                                        // A creature at the level cap for its rebirth count gains
                                        // nothing from the expedition. It shows the max-level
                                        // label instead of the gauges.
                                        if (inventoryCreature.level == maxLevel)
                                        {
                                                maxLevelLabel.gameObject.SetActive(true);
                                                levelUp.gameObject.SetActive(false);
                                                expCurrentGauge.gameObject.SetActive(false);
                                                expPredictionGauge.gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                                maxLevelLabel.gameObject.SetActive(false);

                                                ExpeditionReward rewardData = ExpeditionRewardManager.GetData(regionID);
                                                ExpeditionLevelTable levelTable = ExpeditionManager.instance.expeditionLevelTable;

                                                // Worked example of the bonus: with a hero score of
                                                // 30, fScroll is 0.3. With normalReward 0.5 the
                                                // total multiplier is 0.8. A region reward of 200
                                                // then gives 200 + floor(160) = 360 bonus
                                                // experience.
                                                float fScroll = ExpeditionHeroScore.GetHeroScore(inventoryCreature.grade, inventoryCreature.level);
                                                fScroll = fScroll / 100f;

                                                float fTotalScroll = levelTable.normalReward + fScroll;

                                                int bonusExp = rewardData.exp + Mathf.FloorToInt(rewardData.exp * fTotalScroll);

                                                // Predicts the level reached after adding bonusExp
                                                // to current experience. The prediction follows the
                                                // creature's rebirth count and growth type.
                                                int predictionLevel = LevelTableManager.GetPredictionLevel(inventoryCreature.rebirthCount, inventoryCreature.exp, bonusExp, inventoryCreature.growthType);

                                                float gaugeRate = GameRule.GetEXPPercent(inventoryCreature.maxExp, inventoryCreature.exp, inventoryCreature.needExp);
                                                // The rate is capped at 1 so the bar never draws
                                                // past full.
                                                expCurrentGauge.value = Mathf.Min(gaugeRate, 1.0f);
                                                expCurrentGauge.gameObject.SetActive(true);

                                                // The prediction gauge uses current experience plus
                                                // the bonus. When the bonus would carry past the
                                                // next level, the capped value shows a full bar, and
                                                // the level-up label below signals the overflow.
                                                float gaugeRate2 = GameRule.GetEXPPercent(inventoryCreature.maxExp, (inventoryCreature.exp + bonusExp), inventoryCreature.needExp);
                                                expPredictionGauge.value = Mathf.Min(gaugeRate2, 1.0f);
                                                expPredictionGauge.gameObject.SetActive(true);

                                                // The level-up hint appears only outside Default
                                                // mode. Default mode has already hidden it beside
                                                // the hero score.
                                                if (_invenType != SmallInventoryType.Default)
                                                {
                                                        if (predictionLevel > inventoryCreature.level)
                                                        {
                                                                levelUp.gameObject.SetActive(true);
                                                        }
                                                        else
                                                        {
                                                                levelUp.gameObject.SetActive(false);
                                                        }
                                                }
                                        }
                                }
                                else
                                {
                                        expCurrentGauge.gameObject.SetActive(false);
                                        expPredictionGauge.gameObject.SetActive(false);
                                        maxLevelLabel.gameObject.SetActive(false);
                                }

                                // Friend and guild extras never apply to the player's own
                                // creature, so they are always hidden on this branch.
                                friendshopPoint.gameObject.SetActive(false);
                                recommendedHero.SetActive(false);
                                guildRaidRecommended.SetActive(false);
                                mercenaryInfo.gameObject.SetActive(false);
                        }
                        else
                        {
                                creatureIcon.UpdateDisplay(gameUserInfo);
                                // mercenaryInfo always draws the user's first creature, not the
                                // inventoryCreature argument. The two are the same object when
                                // called from SetFriendCreature and UpdateFriendCreatue.
                                mercenaryInfo.UpdateDisplay(gameUserInfo.firstCreatureData);
                                nickName.SetLabel(gameUserInfo.nickName);
                                // The creature's full name is prefixed with an NGUI color tag so
                                // it shows in that color under the owner's nickname.
                                nickName2.text = string.Format("[FFEB00]{0}", GameRule.GetCreatureFullName(inventoryCreature.title, inventoryCreature.name));
                                // Friend expedition rows show the hero score like own creatures
                                // do, but hide every dungeon-only extra, including mercenaryInfo.
                                if (_invenType == SmallInventoryType.FriendExpeditionMercenary)
                                {
                                        float heroScore = ExpeditionHeroScore.GetHeroScore(inventoryCreature.grade, inventoryCreature.level);
                                        abilityRate.text = string.Format("{0}%", heroScore);
                                        abilityRate.gameObject.SetActive(true);
                                        nickName.state = ButtonState.On;
                                        expCurrentGauge.gameObject.SetActive(false);
                                        expPredictionGauge.gameObject.SetActive(false);
                                        nickName2.gameObject.SetActive(true);
                                        levelUp.gameObject.SetActive(false);
                                        friendshopPoint.gameObject.SetActive(false);
                                        recommendedHero.SetActive(false);
                                        guildRaidRecommended.SetActive(false);
                                        mercenaryInfo.gameObject.SetActive(false);
                                }
                                else if (_invenType == SmallInventoryType.DungeonMercenary)
                                {
                                        // In DungeonMercenary mode the user info is expected to be
                                        // a FriendInfo, because friendType is read from it.
                                        FriendInfo friend = gameUserInfo as FriendInfo;

                                        if (friend.friendType == FriendType.FriendList)
                                        {
                                                // The reward shown for a listed friend is 50 plus
                                                // the lord's mastery bonus count. For example, a
                                                // bonus of 5 displays "+ 55".
                                                int mercenaryRewardPoint = 50 + LordUserManager.instance.lordData.lordMasteryPower.mercenaryExportBonusCount;
                                                friendshopPoint.text = string.Format("+ {0}", mercenaryRewardPoint.ToString());
                                                nickName.state = ButtonState.On;
                                                friendshopPoint.gameObject.SetActive(true);
                                                recommendedHero.SetActive(false);
                                                guildRaidRecommended.SetActive(false);
                                        }
                                        else if (friend.friendType == FriendType.DungeonRecommendMercenary)
                                        {
                                                nickName.state = ButtonState.Off;
                                                friendshopPoint.gameObject.SetActive(false);
                                                recommendedHero.SetActive(true);
                                                guildRaidRecommended.SetActive(false);
                                        }

                                        abilityRate.gameObject.SetActive(false);
                                        mercenaryInfo.gameObject.SetActive(true);
                                }

                                // This shared tail runs for every friend-path mode. It hides the
                                // experience widgets and shows the creature-name line whatever the
                                // mode-specific block did.
                                expCurrentGauge.gameObject.SetActive(false);
                                maxLevelLabel.gameObject.SetActive(false);
                                expPredictionGauge.gameObject.SetActive(false);
                                nickName2.gameObject.SetActive(true);
                                levelUp.gameObject.SetActive(false);
                        }
                }
        }

        /// <summary>
        /// SetCreature and SetGuildMember both hide this badge, so this must be called after them
        /// for the badge to stay visible. It only shows in SetMyGuildRaidMercenary mode.
        /// </summary>
        public void SetGuildRaidRecommend(bool guildRaidRecommend)
        {
                guildRaidRecommended.SetActive(false);

                if (_invenType != SmallInventoryType.SetMyGuildRaidMercenary)
                {
                        return;
                }

                guildRaidRecommended.SetActive(guildRaidRecommend);
        }

        /// <summary>
        /// Renders a guild member's mercenary in the same layout as a dungeon mercenary: nickname,
        /// colored creature name and mercenaryInfo, with no score or gauges.
        /// </summary>
        private void SetGuildMember(GuildCustomMember member)
        {
                if (member == null)
                {
                        creatureIcon.UpdateDisplay();
                        nickName.SetLabel(string.Empty);
                        nickName.state = ButtonState.Off;
                        nickName2.text = string.Empty;
                        abilityRate.gameObject.SetActive(false);
                        levelUp.gameObject.SetActive(false);
                        expCurrentGauge.gameObject.SetActive(false);
                        maxLevelLabel.gameObject.SetActive(false);
                        expPredictionGauge.gameObject.SetActive(false);
                        friendshopPoint.gameObject.SetActive(false);
                        recommendedHero.SetActive(false);
                        guildRaidRecommended.SetActive(false);
                        mercenaryInfo.gameObject.SetActive(false);
                }
                else
                {
                        // guildMercenaryCreatureData is passed to both displays even when it is
                        // null. Only the name line below checks it.
                        creatureIcon.UpdateDisplay(member.guildMercenaryCreatureData);
                        mercenaryInfo.UpdateDisplay(member.guildMercenaryCreatureData);
                        nickName.SetLabel(member.guild_member_nick);

                        // When the member has no mercenary data, nickName2 keeps its earlier text
                        // and is still made visible below.
                        if (member.guildMercenaryCreatureData != null)
                        {
                                nickName2.text = string.Format("[FFEB00]{0}", GameRule.GetCreatureFullName(member.guildMercenaryCreatureData.title, member.guildMercenaryCreatureData.name));
                        }

                        friendshopPoint.gameObject.SetActive(false);
                        recommendedHero.SetActive(false);
                        guildRaidRecommended.SetActive(false);
                        nickName.state = ButtonState.Off;
                        abilityRate.gameObject.SetActive(false);
                        mercenaryInfo.gameObject.SetActive(true);
                        expCurrentGauge.gameObject.SetActive(false);
                        maxLevelLabel.gameObject.SetActive(false);
                        expPredictionGauge.gameObject.SetActive(false);
                        nickName2.gameObject.SetActive(true);
                        levelUp.gameObject.SetActive(false);
                }
        }

        /// <summary>
        /// Redraws a friend row from the user info stored in the portrait icon. It is meant for
        /// rows already filled by SetFriendCreature. The button state and _instanceID are not
        /// recomputed.
        /// </summary>
        public void UpdateFriendCreatue()
        {
                if (_invenType == SmallInventoryType.FriendExpeditionMercenary || _invenType == SmallInventoryType.DungeonMercenary)
                {
                        SetCreature(creatureIcon.gameUserInfo, creatureIcon.gameUserInfo.firstCreatureData);
                }
        }

        public void ClearIllust()
        {
                // While GUIManager reports isActiveOffDirect, the portrait's illustration is kept
                // rather than cleared.
                if (GUIManager.instance.isActiveOffDirect == true)
                {
                        return;
                }

                creatureIcon.ClearIllust();
        }

        /// <summary>
        /// Exactly one of the three buttons is left active. The selectOn highlight shows only in
        /// the Selected state. GetButtonState depends on this single active button.
        /// </summary>
        public void SetButtonState(CreatureButtonState state)
        {
                switch (state)
                {
                        case CreatureButtonState.Normal:
                                selectButton.gameObject.SetActive(true);
                                alreadySelectedButton.gameObject.SetActive(false);
                                disableButton.gameObject.SetActive(false);
                                selectOn.gameObject.SetActive(false);
                                break;
                        case CreatureButtonState.Selected:
                                selectButton.gameObject.SetActive(false);
                                alreadySelectedButton.gameObject.SetActive(true);
                                disableButton.gameObject.SetActive(false);
                                selectOn.gameObject.SetActive(true);
                                break;
                        case CreatureButtonState.Disable:
                                selectButton.gameObject.SetActive(false);
                                alreadySelectedButton.gameObject.SetActive(false);
                                disableButton.gameObject.SetActive(true);
                                selectOn.gameObject.SetActive(false);
                                break;
                        default:
                                Debug.LogError("Not defined small inventory button state");
                                break;
                }
        }

        /// <summary>
        /// Checks the buttons in order: select, then already-selected, then disabled. If none is
        /// active, it logs an error and falls back to Normal.
        /// </summary>
        public CreatureButtonState GetButtonState()
        {
                if (selectButton.gameObject.activeSelf)
                {
                        return CreatureButtonState.Normal;
                }

                if (alreadySelectedButton.gameObject.activeSelf)
                {
                        return CreatureButtonState.Selected;
                }

                if (disableButton.gameObject.activeSelf)
                {
                        return CreatureButtonState.Disable;
                }

                Debug.LogError("Not defined small inventory button state");

                return CreatureButtonState.Normal;
        }

        /// <summary>
        /// Plays the confirm sound even when nothing is subscribed. It then reports the current
        /// _instanceID with isSelect true.
        /// </summary>
        public void OnClickSelect(GameObject go)
        {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

                if (OnSelectItem != null)
                {
                        OnSelectItem.Invoke(_instanceID, true);
                }
        }

        /// <summary>
        /// Deselect path: when the button state is On, it reports the current _instanceID with
        /// isSelect false.
        /// </summary>
        public void OnClickAlreadySelect(GameObject go)
        {
                // On상태가 아니면 리턴
                if (alreadySelectedButton.state == ButtonState.Off)
                {
                        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                        return;
                }

                SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

                if (OnSelectItem != null)
                {
                        OnSelectItem.Invoke(_instanceID, false);
                }
        }

        /// <summary>
        /// Exposes the select button's object so other code can reach the button directly, for
        /// example to attach to it.
        /// </summary>
        public GameObject selectButtonObj { get { return selectButton.gameObject; } }
}
