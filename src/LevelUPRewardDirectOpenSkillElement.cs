/*
 * Shows a newly unlocked creature or lord skill as one step of the reward direction, revealing it
 * in two tween phases. A caller must first fill the element with UpdateCreatureSkill or
 * UpdateLordSkill. That creates the shared reward icon PlayDirect needs, sets the names and
 * illustration, and hides the icon behind the lock. PlayDirect starts the first tween with the
 * lock shown. OnCompleteAppearTweenPosition then reveals the icon and starts the second tween, and
 * OnCompleteDisappearTweenPosition reports the end through OnCompleteDirect. isFirstDirectComplete
 * tracks which phase is running, so a background tap can finish the current one.
 */
using UnityEngine;

public class LevelUPRewardDirectOpenSkillElement : LevelUPRewardDirectBaseElement {
    [SerializeField]
    private UISprite uiCreatureIllust;
    [SerializeField]
    private GameObject uiSkillIconParent;
    [SerializeField]
    private UILabel uiCreatureName;
    [SerializeField]
    private UILabel uiSkillName;
    [SerializeField]
    private GameObject uiLock;

    [SerializeField]
    private UILabel uiTitle;
    private RewardIcon uiRewardIcon;

    [HideInInspector]
    public OpenSkillKind kind = OpenSkillKind.None;
    /// <summary>
    /// False during the first tween phase and true once the icon has been revealed;
    /// OnBackgroundPressed reads it to choose which tween set to finish.
    /// </summary>
    private bool isFirstDirectComplete;

	//------------------------------------------------------------------------------------
	//Unity base function
	//------------------------------------------------------------------------------------
	void Awake()
	{
        uiTitle.text = StringTableManager.GetString(UIText.GetNewSkill);
        // The tap handler is attached to this object's own listener and detached again in
        // OnDestroy, so a destroyed element leaves no delegate behind.
        UIEventListener.Get(gameObject).onClick += OnBackgroundPressed;
	}
	// Use this for initialization
	void OnEnable()
	{
	}
	void OnDisable()
	{
        if (uiRewardIcon != null)
        {
            uiRewardIcon.ClearIllust();
        }
	}
	void Start()
	{
	}
	void OnDestroy()
	{
        UIEventListener.Get(gameObject).onClick -= OnBackgroundPressed;
        if (uiRewardIcon != null)
        {
            // The icon is instantiated at runtime by CreateIcon rather than being part of this
            // prefab, so this element destroys it itself.
            UnityEngine.Object.Destroy(uiRewardIcon.gameObject);
        }
        uiRewardIcon = null;
    }
    //------------------------------------------------------------------------------------
    public override RewardPopupDirectionType GetRewardPopupDirectionType()
    {
        return RewardPopupDirectionType.CreatureOpenSkill;
    }
    public bool UpdateCreatureSkill(long instanceID,int index)
    {
        // Called before any lookup, so the icon exists even when this method returns false.
        CreateIcon();
        InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(instanceID);

        if (invenData == null)
        {
            return false;
        }

        CreatureData creatureData = invenData.data;

        if (creatureData == null)
        {
            return false;
        }

        SkillData datas = SkillDataOverlappedManager.GetDataAtIndexInCreatureData(invenData, index);
        if (datas == null)
        {
            return false;
        }
        uiSkillName.text = datas.skillName;
        uiCreatureName.text = invenData.name;
        // 일러스트.
        string imagePath = invenData.illustName;
        uiCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, imagePath);
        uiCreatureIllust.spriteName = imagePath;
        // 스킬아이콘..
        uiRewardIcon.UpdateDisplayAtCreatureSkill(datas, index, -1, false);
        kind = OpenSkillKind.Creature;
        // Both Update methods end here, so a freshly filled element shows the lock and keeps the
        // skill icon hidden until the reveal.
        AllDisableForDirect();
        return true;
    }
    public void UpdateLordSkill(int dataID)
    {
        CreateIcon();
        ActiveData skillData = ActiveDataManager.GetData(dataID);
        uiRewardIcon.UpdateDisplayAtLordSkill(dataID, true);
        kind = OpenSkillKind.Lord;
        uiSkillName.text = skillData.name;
        uiCreatureName.text = StringTableManager.GetString(UIText.CommonLord);
        // 일러스트.
        string imagePath = LordUserManager.instance.lordData.iconName;
        uiCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, imagePath);
        uiCreatureIllust.spriteName = imagePath;
        AllDisableForDirect();
    }
    private void AllDisableForDirect()
    {
        uiLock.SetActive(true);
        uiRewardIcon.gameObject.SetActive(false);
    }
	private void CreateIcon()
	{
        WidgetGUIPrefabs widgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

        // Instantiates only on the first call; later Update calls reuse the same icon under
        // uiSkillIconParent, reset to its local origin.
        if (uiRewardIcon == null)
        {
            RewardIcon prefab = widgetPrefabs.rewardIconPrefab;
            uiRewardIcon = UnityEngine.GameObject.Instantiate(prefab) as RewardIcon;
            UtilFunc.SetTransform(uiRewardIcon.gameObject, uiSkillIconParent.transform, prefab.transform);
            uiRewardIcon.transform.localPosition = Vector3.zero;
        }
                
	}
    private void PossibeViewSkillIcon(bool isLock)
    {

        // The touch sound plays on both the lock and the reveal branch.
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        if (isLock)
        {
            uiLock.SetActive(true);
            uiRewardIcon.gameObject.SetActive(false);
        }
        else
        {
            // 언락한 스킬을 보여줌.
            uiLock.SetActive(false);
            uiRewardIcon.gameObject.SetActive(true);
            uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig, true, true);
        }
    }
    public override void PlayDirect()
    {
        base.PlayDirect();
        SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
        isFirstDirectComplete = false;
        // Starts from the locked state; the icon is revealed only when
        // OnCompleteAppearTweenPosition runs after the first tween.
        PossibeViewSkillIcon(true);
        AnimationUtil.PlayTween(gameObject, true, 1, true);
    }
    public void OnCompleteAppearTweenPosition()
    {        
        isFirstDirectComplete = true;
        ShowPossibleSkillIcon();
    }
    void ShowPossibleSkillIcon()
    {
        PossibeViewSkillIcon(false);
        AnimationUtil.PlayTween(gameObject, true, 2, true);
    }
    public void OnCompleteDisappearTweenPosition()
    {
        OnCompleteDirect();
    }
    private void OnBackgroundPressed(GameObject go)
    {
        // A tap skips whichever phase is playing: tween set 1 before the reveal, set 2 after it.
        if(isFirstDirectComplete == false)
        {
            AnimationUtil.FinishAllTween(gameObject, 1);
        }
        else
        {
            AnimationUtil.FinishAllTween(gameObject, 2);
        }
    }
}
