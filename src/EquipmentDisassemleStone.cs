/*
 * Shows the result of equipment disassembly as a row of closed stones, one per resulting equipment
 * item, that the player opens one by one by tapping. The parity of the result count picks either
 * the odd or the even layout, each with its own parallel arrays of stone, button, icon and
 * open-effect slots. Each tap reveals an icon and counts the stone as opened. Once every stone is
 * open, a delayed finish stops the idle loop sound and raises the icon and completion events.
 * Finish then destroys this object. Disabling stops coroutines and unhooks buttons, and
 * re-enabling resumes from the icons already built instead of rebuilding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipmentDisassemleStone : MonoBehaviour
{
    /// <summary>
    /// Finish raises OnIconSettleEvent with the created icons, sorted left to right, and then
    /// raises OnCompleteEvent.
    /// </summary>
    public delegate void OnIconSettleHandler(List<RewardIcon> rewardIcons);
    public delegate void OnCompleteHandler();
    public event OnIconSettleHandler OnIconSettleEvent;
    public event OnCompleteHandler OnCompleteEvent;

    /// <summary>
    /// Holds one icon per result item. A non-empty list on enable means the stones were already
    /// built, so OnEnable resumes instead of calling SetReward.
    /// </summary>
    List<RewardIcon> stoneObjects = new List<RewardIcon>();

    [SerializeField] GameObject oddParent;
    [SerializeField] GameObject evenParent;

    /// <summary>
    /// For the chosen layout, each slot array is indexed by the item's position in
    /// equipInstanceList, so it needs at least that many entries.
    /// </summary>
    [SerializeField] GameObject[] oddStoneParents;
    [SerializeField] GameObject[] evenStoneParents;

    [SerializeField] UIButton[] oddStoneButtonParents;
    [SerializeField] UIButton[] evenStoneButtonParents;

    [SerializeField] GameObject[] oddIconParents;
    [SerializeField] GameObject[] evenIconParents;

    [SerializeField] GameObject[] oddOpenEffectParents;
    [SerializeField] GameObject[] evenOpenEffectParents;

    [SerializeField] float stoneStartSoundDelayTime;
    [SerializeField] float stoneIdleSoundDelayTime;
    [SerializeField] float finishDelayTime;

    GameObject stoneIdleSoundOwner;

    /// <summary>
    /// Chosen once in SetReward. It decides which layout's arrays and click handler are used,
    /// including on resume.
    /// </summary>
    bool isOddNumber = false;

    int openedStoneCount;
    /// <summary>
    /// Set to -1 in SetReward, then to the list index of the set-mode item if one matches; used by
    /// the open handlers to choose the set-mode open effect.
    /// </summary>
    int setModeIndex = 0;

    /// <summary>
    /// Set only by Finish and never cleared, so Finish's work and IsNeedFinish's true result happen
    /// at most once.
    /// </summary>
    bool isFinish;

    /// <summary>
    /// Seconds to wait after each opening before checking whether all stones are open.
    /// </summary>
    private const float openStoneFreezingTime = 0.6f;

    void OnEnable()
    {
        // Resuming rather than rebuilding avoids instantiating a second set of icons for the same
        // result.
        if (stoneObjects.Count > 0)
        {
            ResumeReward();
            return;
        }
        SetReward();
    }

    /// <summary>
    /// Reattaches the layout's click handler for each built stone, since OnDisable removed them. It
    /// also restarts whichever coroutine OnDisable's StopAllCoroutines cut off.
    /// </summary>
    private void ResumeReward()
    {
        for (int i = 0; i < stoneObjects.Count; ++i)
        {
            if (isOddNumber == true)
                UIEventListener.Get(oddStoneButtonParents[i].gameObject).onClick += OnClickOpenOddButton;
            else
                UIEventListener.Get(evenStoneButtonParents[i].gameObject).onClick += OnClickOpenEvenButton;
        }
        // If the last stone was opened just before disabling, the pending OnDisableTouch check was
        // stopped, so the finish check happens here instead.
        if (IsNeedFinish())
            StartCoroutine(OnFinish());
        else
            StartCoroutine(OnStartStoneIdleSound());
    }

    void OnDisable()
    {
        // Both layouts are unhooked, whichever was used. Removing a handler that was never added
        // is harmless for a C# event.
        for (int i = 0; i < oddStoneButtonParents.Length; ++i)
        {
            if (oddStoneButtonParents[i] != null)
            {
                UIEventListener.Get(oddStoneButtonParents[i].gameObject).onClick -= OnClickOpenOddButton;
            }
        }
        for (int i = 0; i < evenStoneButtonParents.Length; ++i)
        {
            if (evenStoneButtonParents[i] != null)
            {
                UIEventListener.Get(evenStoneButtonParents[i].gameObject).onClick -= OnClickOpenEvenButton;
            }
        }
        StopAllCoroutines();
    }


    /// <summary>
    /// Builds the stones from the disassembly result stored in ItemTransfromResultContainer. It
    /// resets the open count and set-mode index, activates one layout, and schedules the start and
    /// idle sounds.
    /// </summary>
    void SetReward()
    {
        openedStoneCount = 0;
        setModeIndex = -1;
        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
        // An odd count selects the odd layout: 3 items use oddParent, and 4 items use evenParent.
        isOddNumber = result.equipInstanceList.Count % 2 == 0 ? false : true;
        if (isOddNumber == true)
        {
            oddParent.SetActive(true);
            evenParent.SetActive(false);

            stoneIdleSoundOwner = oddParent;
            StartCoroutine(OnStartStoneStartSound(oddParent));

            SetRewardOfOddNumber();
        }
        else
        {
            oddParent.SetActive(false);
            evenParent.SetActive(true);

            stoneIdleSoundOwner = evenParent;
            StartCoroutine(OnStartStoneStartSound(evenParent));

            SetRewardOfEvenNumber();
        }
        StartCoroutine(OnStartStoneIdleSound());
    }

    private IEnumerator OnStartStoneStartSound(GameObject soundOwner)
    {
        yield return new WaitForSeconds(stoneStartSoundDelayTime);
        SoundManager.PlaySFX(UISoundType.EquipAlchemyStoneStart,soundOwner);
    }

    private IEnumerator OnStartStoneIdleSound()
    {
        yield return new WaitForSeconds(stoneIdleSoundDelayTime);
        SoundManager.PlayLoop(UISoundType.EquipAlchemyStoneIdle, stoneIdleSoundOwner);
    }

    /// <summary>
    /// For each result item, plays a closed-stone effect in slot i, instantiates a reward icon from
    /// the shared prefab under icon slot i, and hooks stone button i. The icon shows the item's
    /// data and instance ID as looked up in the inventory.
    /// </summary>
    void SetRewardOfOddNumber()
    {
        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
        WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        RewardIcon previewRewardIcon = prefabs.rewardIconPrefab;
        for (int i = 0; i < result.equipInstanceList.Count; ++i)
        {
            long equipInstanceId = result.equipInstanceList[i];
            InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(equipInstanceId);
            bool isSetModeItem = false;
            // The item whose instance ID matches setModEquipInstanceID gets the set-mode stone
            // effect, and its index is remembered for the open effect.
            if (Global.IsValidValue(result.setModEquipInstanceID) == true &&
                result.setModEquipInstanceID == equipInstanceId)
            {
                setModeIndex = i;
                isSetModeItem = true;
            }
            GameObject stoneEffect = EffectManager.PlayUIEffect(GetStoneEffectID(isSetModeItem), oddStoneParents[i].gameObject, true, true);
            RewardIcon icon = GameObject.Instantiate(previewRewardIcon) as RewardIcon;
            UtilFunc.SetTransform(icon.gameObject, oddIconParents[i].transform, previewRewardIcon.transform);
            icon.gameObject.SetActive(true);
            icon.ShowIconAsEquipment(equipData.dataId, true, equipData.instanceId, true, true);
            stoneObjects.Add(icon);
            UIEventListener.Get(oddStoneButtonParents[i].gameObject).onClick += OnClickOpenOddButton;
        }
    }

    /// <summary>
    /// Same steps as SetRewardOfOddNumber, using the even layout's slot arrays and handler.
    /// </summary>
    void SetRewardOfEvenNumber()
    {
        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
        WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        RewardIcon previewRewardIcon = prefabs.rewardIconPrefab;
        for (int i = 0; i < result.equipInstanceList.Count; ++i)
        {
            long equipInstanceId = result.equipInstanceList[i];
            InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(equipInstanceId);
            bool isSetModeItem = false;
            if (Global.IsValidValue(result.setModEquipInstanceID) == true &&
                result.setModEquipInstanceID == equipInstanceId)
            {
                setModeIndex = i;
                isSetModeItem = true;
            }
            GameObject stoneEffect = EffectManager.PlayUIEffect(GetStoneEffectID(isSetModeItem), evenStoneParents[i].gameObject, true, true);
            RewardIcon icon = GameObject.Instantiate(previewRewardIcon) as RewardIcon;
            UtilFunc.SetTransform(icon.gameObject, evenIconParents[i].transform, previewRewardIcon.transform);
            icon.gameObject.SetActive(true);
            icon.ShowIconAsEquipment(equipData.dataId, true, equipData.instanceId, true, true);
            stoneObjects.Add(icon);
            UIEventListener.Get(evenStoneButtonParents[i].gameObject).onClick += OnClickOpenEvenButton;
        }
    }

    /// <summary>
    /// Hides both layouts, hands the icons to any listener, signals completion and destroys this
    /// object.
    /// </summary>
    void Finish()
    {
        if (isFinish == true)
            return;

        isFinish = true;

        oddParent.SetActive(false);
        evenParent.SetActive(false);

        // Each event is copied to a local before the null check so the invoked delegate is the one
        // that was tested.
        OnIconSettleHandler OnIconSettle = OnIconSettleEvent;
        if (OnIconSettle != null)
        {
            // Icons are sorted left to right before being handed over, so listeners get them in
            // screen order, not result-list order.
            stoneObjects.Sort(new RewardIconSort.LeftToRight());
            OnIconSettle(stoneObjects);
        }

        OnCompleteHandler OnFinish = OnCompleteEvent;
        if (OnFinish != null)
        {
            OnFinish();
        }

        UtilFunc.Destroy(gameObject);
    }

    /// <summary>
    /// True once the open count reaches the number of result items and Finish has not yet run.
    /// </summary>
    bool IsNeedFinish()
    {
        if (isFinish == true)
            return false;

        EquipmentDisAssemblyResult result = ItemTransfromResultContainer.instance.equipmentDisAssemblyResult;
        if (openedStoneCount >= result.equipInstanceList.Count)
        {
            return true;
        }
        return false;
    }


    EffectId GetStoneEffectID(bool isSetMod)
    {
        if (isSetMod == true)
            return EffectId.EquipAlchemySetStone;
        else
            return EffectId.EquipAlchemyNormalStone;
    }

    EffectId GetOepnStoneEffectID(bool isSetMod)
    {
        if (isSetMod == true)
            return EffectId.EquipAlchemySetEffect;
        else
            return EffectId.EquipAlchemyNormalEffect;
    }

    /// <summary>
    /// Finds the tapped odd-layout button. It shows that slot's icon parent and hides the stone and
    /// the button itself, so the same stone cannot be opened or counted twice. It then plays the
    /// open sound and the normal or set-mode open effect.
    /// </summary>
    public void OnClickOpenOddButton(GameObject go)
    {
        for (int i = 0; i < oddStoneButtonParents.Length; ++i)
        {
            if (oddStoneButtonParents[i].gameObject == go)
            {
                oddIconParents[i].SetActive(true);
                oddStoneParents[i].SetActive(false);
                oddStoneButtonParents[i].gameObject.SetActive(false);

                SoundManager.PlaySFX(UISoundType.EquipAlchemyStoneOpen, this.gameObject);

                bool isSetModeItem = false;
                if (Global.IsValidValue(setModeIndex) == true &&
                    setModeIndex == i)
                {
                    isSetModeItem = true;
                }
                GameObject openEffect = EffectManager.PlayUIEffect(GetOepnStoneEffectID(isSetModeItem), oddOpenEffectParents[i].gameObject, true, true);
                // Each tap starts its own delayed check. For 3 stones, the check after the third
                // tap sees 3 >= 3 and starts OnFinish.
                ++openedStoneCount;
                StartCoroutine(OnDisableTouch(openStoneFreezingTime));
                break;
            }
        }
    }

    /// <summary>
    /// Even-layout counterpart of OnClickOpenOddButton.
    /// </summary>
    public void OnClickOpenEvenButton(GameObject go)
    {
        for (int i = 0; i < evenStoneButtonParents.Length; ++i)
        {
            if (evenStoneButtonParents[i].gameObject == go)
            {
                evenIconParents[i].SetActive(true);
                evenStoneParents[i].SetActive(false);
                evenStoneButtonParents[i].gameObject.SetActive(false);

                SoundManager.PlaySFX(UISoundType.EquipAlchemyStoneOpen, this.gameObject);

                bool isSetModeItem = false;
                if (Global.IsValidValue(setModeIndex) == true &&
                    setModeIndex == i)
                {
                    isSetModeItem = true;
                }
                GameObject openEffect = EffectManager.PlayUIEffect(GetOepnStoneEffectID(isSetModeItem), evenOpenEffectParents[i].gameObject, true, true);
                ++openedStoneCount;
                StartCoroutine(OnDisableTouch(openStoneFreezingTime));
                break;
            }
        }
    }

    /// <summary>
    /// Waits openStoneFreezingTime (0.6 s) after an opening, then starts the finish sequence if all
    /// stones are open.
    /// </summary>
    private IEnumerator OnDisableTouch(float freezingTime)
    {
        yield return new WaitForSeconds(freezingTime);
        if (IsNeedFinish())
            StartCoroutine(OnFinish());
    }

    /// <summary>
    /// Stops the idle loop immediately, then waits finishDelayTime before Finish. Two quick last
    /// taps can each start this coroutine, and Finish's isFinish guard keeps the second call from
    /// doing anything.
    /// </summary>
    private IEnumerator OnFinish()
    {
        SoundManager.StopLoop(stoneIdleSoundOwner);
        yield return new WaitForSeconds(finishDelayTime);
        Finish();
    }


}
