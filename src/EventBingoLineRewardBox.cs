// file:EventBingoLineRewardBox.cs
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reveal box for a bingo line's rewards. SetReward builds one stone per reward after the first,
/// and each click on a stone shows its reward. Once every stone is open, Finish hands the icons to
/// OnIconSettleEvent, raises OnCompleteEvent and destroys this object.
/// </summary>
public class EventBingoLineRewardBox : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait after a stone opens before checking whether all stones are open.
    /// </summary>
    private const float openStoneFreezingTime   = 0.6f;

    /// <summary>
    /// Two alternative layouts; only one is active, chosen by SetReward from the reward count.
    /// </summary>
    [SerializeField] private GameObject oddParent           = null;
    [SerializeField] private GameObject evenParent          = null;

    /// <summary>
    /// For each layout the stone, button, icon and open-effect arrays are parallel: slot k in each
    /// of them belongs to the same stone, which shows rewards[k + 1].
    /// </summary>
    [SerializeField] private GameObject[] oddStoneParents   = null;
    [SerializeField] private GameObject[] evenStoneParents  = null;

    [SerializeField] private UIButton[] oddStoneButtonParents   = null;
    [SerializeField] private UIButton[] evenStoneButtonParents  = null;

    [SerializeField] private GameObject[] oddIconParents     = null;
    [SerializeField] private GameObject[] evenIconParents    = null;

    [SerializeField] private GameObject[] oddOpenEffectParents      = null;
    [SerializeField] private GameObject[] evenOpenEffectParents     = null;

    [SerializeField] private float stoneStartSoundDelayTime = 0f;
    [SerializeField] private float stoneIdleSoundDelayTime  = 0f;

    [SerializeField] private float finishDelayTime  = 0f;

    /// <summary>
    /// The active layout root, which owns the looping idle sound so that OnFinish can stop it on
    /// the same object.
    /// </summary>
    private GameObject stoneIdleSoundOwner          = null;
    private bool isOddNumber                        = false;
    /// <summary>
    /// Number of opened stones; IsNeedFinish compares it with rewards.Count - 1.
    /// </summary>
    private int openedStoneCount                    = 0;

    private int setModeIndex                        = 0;

    /// <summary>
    /// Set once by Finish, so the events and the destroy run a single time.
    /// </summary>
    private bool isFinish                           = false;

    private List<BingoReward> rewards               = null;
    private bool isClear                            = false;

    /// <summary>
    /// Icons created in SetRewardBox, handed to OnIconSettleEvent when the box finishes.
    /// </summary>
    private List<RewardIcon> stoneObjects           = new List<RewardIcon>();

    private void OnEnable() { }

    /// <summary>
    /// Removes the click handlers added in SetRewardBox and stops pending sound, delay and finish
    /// coroutines, so a box disabled mid-sequence does not finish on its own.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < oddStoneButtonParents.Length; ++i)
        {
            if (oddStoneButtonParents[i] != null)
                UIEventListener.Get(oddStoneButtonParents[i].gameObject).onClick -= OnClickOpenButton;
        }

        for (int i = 0; i < evenStoneButtonParents.Length; ++i)
        {
            if (evenStoneButtonParents[i] != null)
                UIEventListener.Get(evenStoneButtonParents[i].gameObject).onClick -= OnClickOpenButton;
        }

        StopAllCoroutines();
    }

    /// <summary>
    /// The list needs at least one entry, and rewards[0] is never shown as a stone.
    /// </summary>
    public void SetReward(List<BingoReward> rewards, bool isClear)
    {
        openedStoneCount = 0;
        setModeIndex = -1;
        this.rewards = rewards;
        this.isClear = isClear;

        // Stones show rewards from index 1 on, so an even Count gives an odd number of stones. For
        // example, 4 rewards give 3 stones on the odd layout, and 5 rewards give 4 stones on the
        // even layout.
        isOddNumber = (rewards.Count % 2 == 0) ? true : false;

        if (isOddNumber)
        {
            oddParent.SetActive(true);
            evenParent.SetActive(false);

            stoneIdleSoundOwner = oddParent;

            StartCoroutine(OnStartStoneStartSound(oddParent));
        }
        else
        {
            oddParent.SetActive(false);
            evenParent.SetActive(true);

            stoneIdleSoundOwner = evenParent;

            StartCoroutine(OnStartStoneStartSound(evenParent));
        }

        // Both sound coroutines wait their delay before playing, so the stones are already built
        // when the sounds start.
        SetRewardBox();

        StartCoroutine(OnStartStoneIdleSound());
    }

    private IEnumerator OnStartStoneStartSound(GameObject soundOwner)
    {
        yield return new WaitForSeconds(stoneStartSoundDelayTime);
        SoundManager.PlaySFX(UISoundType.BingoBoxStart, soundOwner);
    }

    /// <summary>
    /// Starts the looping idle sound on the active layout root; it keeps playing until OnFinish
    /// stops it.
    /// </summary>
    private IEnumerator OnStartStoneIdleSound()
    {
        yield return new WaitForSeconds(stoneIdleSoundDelayTime);
        SoundManager.PlayLoop(UISoundType.BingoBoxIdle, stoneIdleSoundOwner);
    }

    /// <summary>
    /// Builds each stone in four steps: it plays the stone effect on slot i - 1, creates a reward
    /// icon under that slot's icon parent, fills the icon from rewards[i], and hooks the slot's
    /// button to OnClickOpenButton. The active layout's arrays need at least rewards.Count - 1
    /// entries.
    /// </summary>
    private void SetRewardBox()
    {
        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        RewardIcon rewardIconPrefab = widgetGUIPrefabs.rewardIconPrefab;

        // Starts at 1, so rewards[0] gets no stone and no icon.
        for (int i = 1; i < rewards.Count; ++i)
        {
            GameObject effectObj;

            if (isOddNumber)
            {
                effectObj = EffectManager.PlayUIEffect(GetBoxEffectID(i), oddStoneParents[i - 1].gameObject, true, true);    //신비석
            }
            else
            {
                effectObj = EffectManager.PlayUIEffect(GetBoxEffectID(i), evenStoneParents[i - 1].gameObject, true, true);    //신비석
            }

            RewardIcon rewardIcon = Instantiate(rewardIconPrefab) as RewardIcon;

            if (isOddNumber)
            {
                UtilFunc.SetTransform(rewardIcon.gameObject, oddIconParents[i - 1].transform, rewardIconPrefab.transform);
            }
            else
            {
                UtilFunc.SetTransform(rewardIcon.gameObject, evenIconParents[i - 1].transform, rewardIconPrefab.transform);
            }

            rewardIcon.gameObject.SetActive(true);
            SetRewardIcon(rewardIcon, rewards[i]);
            stoneObjects.Add(rewardIcon);

            if (isOddNumber)
            {
                UIEventListener.Get(oddStoneButtonParents[i - 1].gameObject).onClick += OnClickOpenButton;
            }
            else
            {
                UIEventListener.Get(evenStoneButtonParents[i - 1].gameObject).onClick += OnClickOpenButton;
            }
        }     
    }

    /// <summary>
    /// The icon handler runs before the completion handler, and both run before the object is
    /// destroyed.
    /// </summary>
    private void Finish()
    {
        // OnDisableTouch can start OnFinish more than once when stones open close together; this
        // guard makes every later call do nothing.
        if (isFinish) return;

        isFinish = true;

        oddParent.SetActive(false);
        evenParent.SetActive(false);

        //아이콘 정산
        if (OnIconSettleEvent != null)
            OnIconSettleEvent(stoneObjects);

        if (OnCompleteEvent != null)
            OnCompleteEvent();

        //파괴
        UtilFunc.Destroy(gameObject);
    }

    public delegate void OnIconSettleHandler(List<RewardIcon> rewardIcons);
    public event OnIconSettleHandler OnIconSettleEvent;

    public delegate void OnCompleteHandler();
    public event OnCompleteHandler OnCompleteEvent;

    /// <summary>
    /// True once every stone is open. With 4 rewards this happens after the third open, since 3
    /// &gt;= 4 - 1.
    /// </summary>
    private bool IsNeedFinish()
    {
        if (isFinish) return false;

        if (openedStoneCount >= rewards.Count - 1)
            return true;

        return false;
    }

    /// <summary>
    /// Picks effect data 903 for the last reward of a cleared line and 902 otherwise. It then
    /// returns the position of the matching entry in ETCFXManager data, cast to EffectId, or
    /// EffectId.SpawnAlly when no entry matches. Example: with 4 rewards, isClear true and
    /// rewardIndex 3, the lookup uses 903.
    /// </summary>
    private EffectId GetBoxEffectID(int rewardIndex)
    {
        int effectDataID = -1;
        if (isClear && rewardIndex == rewards.Count - 1)
        {
            effectDataID = 903;
        }
        else
        {
            effectDataID = 902;
        }

        for (int i = 0; i < ETCFXManager.instance.data.Length; i++)
        {
            if (effectDataID == ETCFXManager.instance.data[i].index)
                return (EffectId)i;
        }

        return EffectId.SpawnAlly;
    }

    /// <summary>
    /// Same lookup as GetBoxEffectID but for the opening effect, using 905 for the last reward of a
    /// cleared line and 904 otherwise.
    /// </summary>
    private EffectId GetOpenBoxEffectID(int rewardIndex)
    {
        int effectDataID = -1;
        if (isClear && rewardIndex == rewards.Count - 1)
        {
            effectDataID = 905;
        }
        else
        {
            effectDataID = 904;
        }

        for (int i = 0; i < ETCFXManager.instance.data.Length; i++)
        {
            if (effectDataID == ETCFXManager.instance.data[i].index)
                return (EffectId)i;
        }

        return EffectId.SpawnAlly;
    }

    /// <summary>
    /// Only the first matching reward field is shown, checked in the order below. Amounts must be
    /// above zero and object rewards non-null; a reward that matches none of them leaves the icon
    /// unchanged. Each code goes through DataFunc.ConvertHexU32 before its lookup.
    /// </summary>
    private void SetRewardIcon(RewardIcon rewardIcon, BingoReward reward)
    {
        if (reward.reward_gold > 0)
        {
            rewardIcon.ShowIconAsCost(RewardType.Gold, reward.reward_gold);
        }
        else if (reward.reward_jewelry > 0)
        {
            rewardIcon.ShowIconAsCost(RewardType.RedRuby, reward.reward_jewelry);
        }
        else if (reward.reward_manastone > 0)
        {
            rewardIcon.ShowIconAsCost(RewardType.ManaStone, reward.reward_manastone);
        }
        else if (reward.reward_friendship_point > 0)
        {
            rewardIcon.ShowIconAsCost(RewardType.FriendshipPoint, reward.reward_friendship_point);
        }
		else if (reward.reward_stamina > 0)
		{
			rewardIcon.ShowIconAsCost(RewardType.Stamina, reward.reward_stamina);
		}
		else if (reward.reward_coin > 0)
		{
			rewardIcon.ShowIconAsCost(RewardType.Coin, reward.reward_coin);
		}
        else if (reward.reward_equipment != null)
        {
            EquipTable equipTable = EquipTableManager.GetData(DataFunc.ConvertHexU32(reward.reward_equipment.equip_code));
            rewardIcon.ShowIconAsEquipment(equipTable.equipId);
        }
        else if (reward.reward_monster != null)
        {
            CreatureData data = CreatureDataManager.GetData(DataFunc.ConvertHexU32(reward.reward_monster.mon_code));
            rewardIcon.ShowIconAsMonster(data.creatureId, true, -1, reward.reward_monster.mon_level);
        }
        else if (reward.reward_gene != null)
        {
            GeneData geneData = GeneDataManager.instance.GetGeneData(DataFunc.ConvertHexU32(reward.reward_gene.gene_code));
            rewardIcon.ShowIconAsGene(geneData, reward.reward_gene.gene_count, true);
        }
        else if (reward.reward_item != null)
        {
            Item item = ItemManager.GetItem(DataFunc.ConvertHexU32(reward.reward_item.item_code));
            rewardIcon.ShowIconAsItem(item, reward.reward_item.item_count, true, false, false, false, false);
        }
        else if (reward.reward_gacha != null)
        {
            int dataId = DataFunc.ConvertHexU32(reward.reward_gacha.gacha_code);
            ShopData data = ShopDataManager.GetData(dataId);
            rewardIcon.ShowIconAsGacha(RewardType.Gacha, data.shopId, 1, true, false, false);
        }
        else if (reward.reward_gacha_set != null)
        {
            int dataId = DataFunc.ConvertHexU32(reward.reward_gacha_set.gacha_set_code);
            ShopData data = ShopDataManager.GetData(dataId);
            rewardIcon.ShowIconAsGacha(RewardType.Gacha, data.shopId, 1, true, false, false);
        }
        else if (reward.reward_costume != null)
        {
            int dataId = DataFunc.ConvertHexU32(reward.reward_costume.costume_code);
            // The costume lookup takes the id converted back with ConvertDecToHex, the same form
            // EventBingoRewardElement stores for costumes.
            CostumeData costumeData = CostumeDataManager.GetDataWithValue(0, DataFunc.ConvertDecToHex(dataId));
            rewardIcon.ShowIconAsCostume(costumeData);
        }
    }

    /// <summary>
    /// Finds the clicked button among the active layout's buttons. Slot i shows rewards[i + 1],
    /// which is why i + 1 is passed to the effect lookup. The clicked button is then hidden, so
    /// each stone can be counted only once.
    /// </summary>
    public void OnClickOpenButton(GameObject go)
    {
        UIButton[] stoneButtons;

        if (isOddNumber)
        {
            stoneButtons = oddStoneButtonParents;
        }
        else
        {
            stoneButtons = evenStoneButtonParents;
        }

        for (int i = 0; i < stoneButtons.Length; ++i)
        {
            // A click from an object outside the active layout matches no slot and changes
            // nothing.
            if (stoneButtons[i].gameObject != go) continue;

            if (isOddNumber)
            {
                oddIconParents[i].SetActive(true);
                oddStoneParents[i].SetActive(false);
                oddStoneButtonParents[i].gameObject.SetActive(false);
            }
            else
            {
                evenIconParents[i].SetActive(true);
                evenStoneParents[i].SetActive(false);
                evenStoneButtonParents[i].gameObject.SetActive(false);
            }

            SoundManager.PlaySFX(UISoundType.BingoBoxOpen, gameObject);

            GameObject effectObj;

            if (isOddNumber)
            {
                effectObj = EffectManager.PlayUIEffect(GetOpenBoxEffectID(i + 1), oddOpenEffectParents[i].gameObject, true, true);
            }
            else
            {
                effectObj = EffectManager.PlayUIEffect(GetOpenBoxEffectID(i + 1), evenOpenEffectParents[i].gameObject, true, true);
            }

            // Incremented before the delayed check in OnDisableTouch reads it.
            ++openedStoneCount;

            StartCoroutine(OnDisableTouch(openStoneFreezingTime));
            break;
        }
    }

    /// <summary>
    /// Waits the freeze time after an open, then starts the finish sequence if that open was the
    /// last one.
    /// </summary>
    private IEnumerator OnDisableTouch(float freezingTime)
    {
        yield return new WaitForSeconds(freezingTime);

        if (IsNeedFinish())
            StartCoroutine(OnFinish());
    }

    /// <summary>
    /// Stops the idle loop at once, then waits finishDelayTime before calling Finish.
    /// </summary>
    private IEnumerator OnFinish()
    {
        SoundManager.StopLoop(stoneIdleSoundOwner);
        yield return new WaitForSeconds(finishDelayTime);
        Finish();
    }
}
