/*
 * Shows one lord mastery entry as a clickable icon. UpdateMastery stores the upgrade record, then
 * sets the skill-icon sprite, the reserved-level label and an on/off state from isOpen, and
 * finally decides whether the route marker shows. Clicks are hooked while the object is enabled
 * and, after a touch sound, are forwarded through OnButtonPressedEvent with the icon itself.
 * Outside code sets the selection highlight through OnIconSelect.
 */
using UnityEngine;

public class LordMasteryIcon : MonoBehaviour
{
    public delegate void OnButtonPressedHandler(LordMasteryIcon icon);
    public event OnButtonPressedHandler OnButtonPressedEvent;

    [SerializeField] private UISprite uiIcon;
    [SerializeField] private UILabel uiLevel;
    [SerializeField] private GameObject uiSelect;
    [SerializeField] private SpriteOnOff uiOnOff;
    [SerializeField] private GameObject uiRoute;

    public LordMasteryUpgrade data;

    /// <summary>
    /// Both column and row read through data, so they can only be used after UpdateMastery has set
    /// it.
    /// </summary>
    public int column { get { return data.originalMastery.columnNo; } }

    public int row { get { return data.originalMastery.rowNo; } }
    void Awake()
    {

    }
    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps one click handler per
        // enabled period, so re-enabling does not stack handlers.
        UIEventListener.Get(gameObject).onClick += OnButtonsPressed;
    }

    void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnButtonsPressed;
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {

    }

    public void UpdateMastery(LordMasteryUpgrade masteryData)
    {
        data = masteryData;

        uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
        uiIcon.spriteName = data.originalMastery.iconString;

        uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), data.reservedLevel); // 로드스킬이기 때문에  스킬로되어있는 AtlasType를 주면 안된다ㅗ

        if (data.isOpen == false)
        {
            uiOnOff.state = ButtonState.Off;
        }
        else
        {
            uiOnOff.state = ButtonState.On;
        }

        TurnOnRouteAsInfluence();
    }

    /// <summary>
    /// The route marker is reset first. It is turned on only when some mastery in the controller's
    /// container is in the same category, requires this mastery's id and sits in the same column.
    /// For example, a column-2 mastery requiring this one, with this icon in column 2, lights the
    /// route. Entries whose requirement fails Global.IsInvalidValue are skipped.
    /// </summary>
    void TurnOnRouteAsInfluence()
    {
        uiRoute.SetActive(false);

        foreach (LordMasteryUpgrade m in LordMasteryUpgradeController.instance.masteryUpContainer)
        {
            if (m.originalMastery.masteryData.category != data.originalMastery.masteryData.category)
                continue;

            int masteryidRequire = m.originalMastery.masteryData.masteryidRequire;
            if (Global.IsInvalidValue(masteryidRequire))
                continue;

            if (masteryidRequire != data.originalMastery.masteryData.lmasteryId)
                continue;

            if (m.originalMastery.columnNo == data.originalMastery.columnNo)
                uiRoute.SetActive(true);
        }
    }

    public void OnIconSelect(bool isSelect)
    {
        uiSelect.gameObject.SetActive(isSelect);
    }

    void OnButtonsPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        if (OnButtonPressedEvent != null)
            OnButtonPressedEvent(this);
    }
}
