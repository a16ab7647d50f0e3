/*
 * Shows one team slot in the lobby: a creature model with grade marks, level, job and moving-type
 * tile, an empty slot, a locked slot, or the lord's model. The model GameObject is borrowed from
 * GUIManager or LordUserManager. It is parented under uiModelParent while shown, and MoveParent
 * hands it back to GUIManager when the slot is emptied, locked, refreshed with another creature or
 * disabled. Touching the model plays an animation and a voice. Dragging rotates the parent, and
 * touching the lock box shows the unlock tip for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelCreatureAsPlayer : MonoBehaviour
{
    public delegate void OnDragHandler(bool isLeft);
    public event OnDragHandler OnDragEvent;

    [SerializeField] GameObject uiModelParent;

    /// <summary>
    /// Grade sprites are shown by count. With grade 3, entries 0 to 2 are active and the rest
    /// hidden; a grade above the array length shows them all.
    /// </summary>
    [SerializeField] UISprite[] uiGrades = new UISprite[5];

    [SerializeField] UILabel uiLevel;
    [SerializeField] UISprite uiJobType;

    [SerializeField] GameObject uiStatGroup;

    [SerializeField] SpriteOnOff uiLockOnOff;

    [SerializeField] UISprite uiLockBox;
    [SerializeField] UILabel uiTipLabel;

    [SerializeField]
    UISlider uiDimensionHP;
    
    [SerializeField]
    UISlider uiDimensionMP;

    [SerializeField]
    UISprite uiTile;

    /// <summary>
    /// The model currently parented under uiModelParent, or the last one shown. It is null until
    /// the first UpdateDisplay or UpdateDisplayAsLord.
    /// </summary>
    GameObject uiModelPrefab;

    /// <summary>
    /// Set only by the creature overload of UpdateDisplay. UpdateDimensionStat hides both bars
    /// while it is null.
    /// </summary>
    InventoryCreatureData invenCreatureData;

    [SerializeField]
    GameObject uiModelTouchBox;

    public GameObject modelParent { get { return uiModelParent; } }

    void Awake()
    {
        // Handlers are added once in Awake and removed in OnDestroy, so they stay attached across
        // enable and disable cycles.
        UIEventListener.Get(uiLockBox.gameObject).onClick += OnTouchedPressed;
        UIEventListener.Get(uiModelTouchBox.gameObject).onClick += OnModelTouched;
        UIEventListener.Get(uiModelTouchBox.gameObject).onDrag += OnModelDrag;
    }


    void OnEnable()
    {
    }

    void OnDisable()
    {
        if (uiTipLabel != null)
            uiTipLabel.gameObject.SetActive(false);

        // Disabling the slot returns the borrowed model to GUIManager so it is not left under this
        // inactive slot.
        MoveParent();
    }
    void Start()
    {
        uiTipLabel.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (uiLockBox != null)
            UIEventListener.Get(uiLockBox.gameObject).onClick -= OnTouchedPressed;

        if (uiModelTouchBox != null)
        {
            UIEventListener.Get(uiModelTouchBox.gameObject).onClick -= OnModelTouched;
            UIEventListener.Get(uiModelTouchBox.gameObject).onDrag -= OnModelDrag;
        }
    }

    public void UpdateDisplay(InventoryCreatureData invenData, bool isBoxCollider = true)
    {
        invenCreatureData = invenData;

        uiLockOnOff.state = ButtonState.On;

        UpdateDimensionStat(false);

        uiStatGroup.SetActive(true);
        uiJobType.spriteName = SpriteManager.GetJobType(invenData.jobType);
        uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), invenData.level);

        // Only the first moving type decides the tile. For None the tile is hidden, and otherwise
        // it is shown.
        MovingType type = CreatureDataManager.GetMovingTypeAtIndex(invenCreatureData.data, 0);

        if (type == MovingType.None)
        {
            uiTile.gameObject.SetActive(false);
        }
        else
        {
            uiTile.gameObject.SetActive(true);
            uiTile.spriteName = SpriteManager.GetMoveTypeSpriteName(type);
        }

        for (int i = 0; i < uiGrades.Length; ++i)
        {
            if (i < invenData.grade)
            {
                uiGrades[i].gameObject.SetActive(true);
            }
            else
            {
                uiGrades[i].gameObject.SetActive(false);
            }
        }

        // An existing member model for the instance is reused; a new one is created only when none
        // exists.
        GameObject member = GUIManager.instance.GetMemberModel(invenData.instanceId);
        if (member == null)
        {
            member = GUIManager.instance.CreateCreatureModel(invenData);
        }

        // The previously shown model is handed back before the new one is attached, so the earlier
        // model does not stay under the parent beside the new one.
        if (uiModelPrefab != null)
        {
            MoveParent();
        }

        uiModelParent.transform.localRotation = Quaternion.identity;

        GUIManager.instance.SetModelScale(member, uiModelParent.transform, GameDefs.modelScaleMultiInLobby);

        // The model is detached while the parent takes the SpinWithMouse rotation. Because setting
        // transform.parent keeps the world pose, the model itself does not turn. Later drags then
        // rotate the parent, carrying the model with it.
        SpinWithMouse smouse = member.GetComponent<SpinWithMouse>();
        Quaternion curRotation = smouse.GetRotation();
        member.transform.parent = null;
        uiModelParent.transform.localRotation = curRotation;
        member.transform.parent = uiModelParent.transform;

        uiModelPrefab = member;
        uiModelPrefab.SetActive(true);
    }

    /// <summary>
    /// Empty slot: any shown model is returned, the lock sprite goes to its Off state and the
    /// dimension bars are hidden.
    /// </summary>
    public void UpdateDisplay()
    {
        MoveParent();

        uiLockOnOff.state = ButtonState.Off;

        UpdateDimensionStat(false);
    }

    /// <summary>
    /// Locked slot: same steps as the empty slot but with the None lock state.
    /// </summary>
    public void UpdateDisplayAsLock()
    {
        MoveParent();

        uiLockOnOff.state = ButtonState.None;

        UpdateDimensionStat(false);
    }

    /// <summary>
    /// Unlike the creature path, no earlier model is handed back here. LordUserManager does the
    /// parenting itself, and the stat group is hidden.
    /// </summary>
    public void UpdateDisplayAsLord()
    {
        uiLockOnOff.state = ButtonState.On;
        uiStatGroup.SetActive(false);
        UpdateDimensionStat(false);

        uiModelPrefab = LordUserManager.instance.GetLordModel();

        LordUserManager.instance.LordModelSetParent(uiModelParent.transform);
        GUIManager.instance.SetModelScale(uiModelPrefab, uiModelParent.transform, GameDefs.modelScaleMultiInLobby);

        uiModelPrefab.SetActive(true);
    }

    /// <summary>
    /// Index 1 to 4 picks the unlock message for team members 2 to 5. Index 0 or any other value
    /// leaves the tip text empty. The tip stays hidden until the lock box is touched.
    /// </summary>
    public void SetIndex(int index)
    {
        uiTipLabel.gameObject.SetActive(false);

        string unlockRankString = string.Empty;

        switch(index)
        {
            case 1:
                unlockRankString = StringTableManager.GetString(UIText.LockAttackTeamMember2);
                break;
            case 2:
                unlockRankString = StringTableManager.GetString(UIText.LockAttackTeamMember3);
                break;
            case 3:
                unlockRankString = StringTableManager.GetString(UIText.LockAttackTeamMember4);
                break;
            case 4:
                unlockRankString = StringTableManager.GetString(UIText.LockAttackTeamMember5);
                break;
        }

        uiTipLabel.text = unlockRankString;
    }



    void MoveParent()
    {
        if (uiModelPrefab != null && uiModelParent != null)
        {
            // Only a model still under this slot's parent is moved, so a model already taken
            // elsewhere is left alone.
            if (uiModelPrefab.transform.parent == uiModelParent.transform)
            {
                GUIManager.instance.MoveParnetMemeberModel(uiModelPrefab);
            }
        }
    }

    public void UpdateDimensionStat(bool isShow)
    {
        if (invenCreatureData == null)
        {
            uiDimensionHP.gameObject.SetActive(false);
            uiDimensionMP.gameObject.SetActive(false);
            return;
        }
        
        if (isShow == false)
        {
            uiDimensionHP.gameObject.SetActive(false);
            uiDimensionMP.gameObject.SetActive(false);
            return;
        }

        float hpValue = 0.0f;
        float mpValue = 0.0f;

        // Each bar shows a fraction of the original maximum. A value of -1 means full (1.0) and 0
        // means empty; otherwise the value is divided by the maximum, so 300 of 1200 gives 0.25.
        // MP is computed only when HP is non-zero; with HP at 0, both bars read 0.
        if (invenCreatureData.dimensionHp == 0)
        {
            hpValue = 0;
            mpValue = 0;
        }
        else
        {
            hpValue = invenCreatureData.dimensionHp == -1 ? 1.0f : (float)invenCreatureData.dimensionHp / (float)invenCreatureData.originalMaxHP;
        
            if (invenCreatureData.dimensionMp == 0)
            {
                mpValue = 0;
            }
            else
            {
                mpValue = invenCreatureData.dimensionMp == -1 ? 1.0f :  (float)invenCreatureData.dimensionMp / (float)invenCreatureData.originalMaxMP;
            }
        }

        uiDimensionHP.value = hpValue;
        uiDimensionMP.value = mpValue;

        uiDimensionHP.gameObject.SetActive(true);
        uiDimensionMP.gameObject.SetActive(true);
    }

    #region Model Interection
    void OnModelTouched(GameObject go)
    {
        // Every touch plays the animation. A voice is tried only when no animation was already
        // running: first with -1, and if that returns false, with the creature's numbering from
        // GameRule.
        PrefabAnimationPlay component = uiModelPrefab.GetComponent<PrefabAnimationPlay>();
        if (component != null)
        {
            bool isPlayingAnimation = component.isAnimating;

            component.PlayAnimation();

            if (isPlayingAnimation)
                return;

            bool ret = component.PlayVoiceInLobby(-1);
            if (ret == true) return;

            if (invenCreatureData != null)
            {
                GameRule.CreatureNumberingInfo numbering = GameRule.GetCreatureNumbering(invenCreatureData.dataId);
                component.PlayVoiceInLobby(numbering.numbering);
            }
        }
    }

    void OnModelDrag(GameObject go, Vector2 delta)
    {
        // A horizontal drag turns the parent about its local Z axis by -0.5 per unit of delta.x.
        // For example, a drag delta of 20 gives -10 degrees.
        float rotateSpeed = -0.5f;
        float rotY = rotateSpeed * delta.x;

        uiModelParent.transform.Rotate(new Vector3(0f, 0f, 1f), rotY);
    }

    void OnPageDragEvent(bool isLeft)
    {
        if (OnDragEvent != null)
            OnDragEvent(isLeft);
    }
    #endregion

    void OnTouchedPressed(GameObject go)
    {
        // Each touch starts its own coroutine, so overlapping touches each hide the tip one second
        // after they began.
        StartCoroutine(OnTimeToDisable());
    }

    IEnumerator OnTimeToDisable()
    {
        uiTipLabel.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        uiTipLabel.gameObject.SetActive(false);
    }
}
