/*
 * Drives one cooperating-character slot. It shows the slot's icon, works out whether the cooper
 * has a friendship bond with the creature currently hunting, and plays tween groups for spawn (1),
 * hit (2), critical hit (3) and exit (4). Init must run before the tween methods, so that
 * currentCreatureID and isFriendly are set. PlaySpawnComplete then reveals the friendship line and
 * effect, but only for bonded slots.
 */
using UnityEngine;
using Holoville.HOTween;

public class CoopPlayIllust : MonoBehaviour
{
    [SerializeField] private UISprite       uiIllust        = null;

    [SerializeField] private GameObject     uiFriendlyGroup = null;
    [SerializeField] private UILabel        uiFriendSay     = null;


    [SerializeField] private GameObject     uiCombo         = null;
    [SerializeField] private GameObject     uiFriendHearty  = null;

    [SerializeField] private GameObject     uiTotal = null;

    /// <summary>
    /// Creature ID of the bound cooper; PlayHitTween ignores hits for any other ID.
    /// </summary>
    private int             currentCreatureID = -1;
    private bool            isFriendly;
    private GameObject      coopEffect;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
    }


    private void OnDestroy()
    {
        if (coopEffect != null)
        {
            UtilFunc.Destroy(coopEffect);
        }
    }

    public void Init(InventoryCreatureData invenCreature)
    {
        SetIcon(invenCreature.iconName);
        // Owned creatures pass their inventory data so that intimacy slots can be gated by grade
        // and level.
        InitProcess(invenCreature, invenCreature.data);
    }

    public void Init(CreatureData cooper)
    {
        string iconName = cooper.creatureIcon;
        SetIcon(iconName);
        // Guests pass null, so none of their intimacy slots is gated.
        InitProcess(null, cooper);
    }

    private void InitProcess(InventoryCreatureData invenCreature, CreatureData cooper)
    {
        // Friendly state is cleared on each Init, since the same slot is rebound by every
        // StartDirection.
        uiFriendlyGroup.SetActive(false);
        uiFriendHearty.SetActive(false);
        isFriendly = false;

        int huntingCreatureID = GameStage.instance.currentMember.data.id;
        int cooperID = cooper.creatureId;
        currentCreatureID = cooper.creatureId;
        // Checks each intimacy index in order and stops at the first partner that matches the
        // hunting creature.
        for (int i = 0; i < (int)IntimacyType.Count; ++i)
        {
            if (invenCreature != null)
            {
                // For owned creatures, the C2 and C3 indexes count only when the learn-skill table
                // for their grade and level unlocks them; every other index always counts.
                LearnSkillTable lst = LearnSkillTableManager.instance.GetLearnSkillTable(invenCreature.grade, invenCreature.level);
                switch ((IntimacyType)i)
                {
                    case IntimacyType.C2:
                        if (!lst.loveC2) { continue; }
                        break;
                    case IntimacyType.C3:
                        if (!lst.loveC3) { continue; }
                        break;
                    default:
                        break;
                }
            }


            int id = IntimacyDataManager.GetCreatureIDAtIndex(cooperID, i);
            // Indexes with no partner are skipped.
            if (Global.IsInvalidValue(id)) { continue; }

            if (GameRule.IsSameCreature(huntingCreatureID, id))
            {
                // Intimacy data and dialogue are looked up by the IDs that GameRule.GetCreatureID
                // returns with 0 for each of the two creatures.
                cooperID = GameRule.GetCreatureID(cooperID, 0);
                IntimacyData intimacy = IntimacyDataManager.GetData(cooperID);
                // Missing intimacy data ends the search and leaves the slot unfriendly.
                if (intimacy == null) { break; }

                uiFriendSay.text = IntimacyDataManager.GetCreatureDialogueAtID(intimacy, GameRule.GetCreatureID(huntingCreatureID, 0));
                isFriendly = true;
                break;
            }
        }
    }

    private void SetIcon(string iconName)
    {
        uiIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
        uiIllust.spriteName = iconName;
    }

    public void PlaySpwanTween()
    {
        TweenInit();
        AnimationUtil.PlayTweenWithChildren(gameObject, true, 1);
    }

    public void PlaySpawnComplete()
    {
        // Nothing is shown for slots without a bond.
        if (!isFriendly) { return; }
        uiFriendlyGroup.SetActive(true);
        uiFriendHearty.SetActive(true);

        // Any earlier effect is destroyed first, so repeated spawns keep at most one.
        if (coopEffect != null)
        {
            UtilFunc.Destroy(coopEffect);
        }
        coopEffect = EffectManager.PlayUIEffect(EffectId.CoopFriendlyEffect, gameObject, true, true);
        coopEffect.transform.localPosition = uiIllust.transform.localPosition;
    }

    public void StartBattle()
    {
        uiFriendlyGroup.SetActive(false);
    }

    public void PlayHitTween(int dataID, bool isCritical)
    {
        if (dataID != currentCreatureID) { return; }

        // A critical hit always restarts group 3. A normal hit is dropped while group 3 is still
        // playing; otherwise running tweens are forced to finish and group 2 restarts.
        if (isCritical)
        {
            TweenInit();
            AnimationUtil.PlayTweenWithChildren(gameObject, true, 3);
        }
        else
        {
            if (AnimationUtil.IsPlayTween(gameObject, 3)) { return; }
            AnimationUtil.ForceFinishAllTween(gameObject);
            TweenInit();
            AnimationUtil.PlayTweenWithChildren(gameObject, true, 2);
        }
    }

    public void PlayExit()
    {
        TweenInit();
        uiFriendlyGroup.gameObject.SetActive(false);
        AnimationUtil.PlayTweenWithChildren(gameObject, true, 4);
    }

    /// <summary>
    /// Resets uiTotal's local position and scale before each tween, so an interrupted tween does
    /// not leave it moved or scaled.
    /// </summary>
    private void TweenInit()
    {
        uiTotal.transform.localPosition = Vector3.zero;
        uiTotal.transform.localScale = Vector3.one;
    }
}
