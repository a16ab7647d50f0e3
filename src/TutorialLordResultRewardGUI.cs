/*
 * Shows the popup that presents a tutorial reward. UIShowICon lets the RewardIcon draw the reward
 * according to its type, then UIDesc writes the text line. For gold, ruby and mana stone the line
 * is "+" plus the amount and the currency name, while creature, monster and equipment take the
 * name the icon has just set, so the icon must be shown first. Any other type leaves the text
 * empty. During the SoulGearEquipment step, enabling the popup sends HideHero and disabling it
 * sends ShowHero.
 */
using System.Text;
using UnityEngine;

public class TutorialLordResultRewardGUI : MonoBehaviour
{
    [SerializeField] UILabel uiFirstRewardDesc;
    [SerializeField] RewardIcon rewardIcon;
    [SerializeField] UIButton _exitGo;
    [SerializeField] UILabel uiPopupTitle;

    public GameObject exitGo
    {
        get { return _exitGo.gameObject; }
    }


    /// <summary>
    /// The button caption and popup title are localised once, when the component wakes.
    /// </summary>
    void Awake()
    {
        
        _exitGo.titleText = StringTableManager.GetString(UIText.OK);
        uiPopupTitle.text = StringTableManager.GetString(UIText.TutorialItem);
    }

    void OnEnable()
    {
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.SoulGearEquipment)
        {
            EventGenerator.instance.SoulGearEvent(SoulGearEvent.HideHero, -1, -1L);
        }
    }

    void OnDisable()
    {
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.SoulGearEquipment)
        {
            EventGenerator.instance.SoulGearEvent(SoulGearEvent.ShowHero, -1, -1L);
        }
    }

    /// <summary>
    /// dataID picks what to draw. goldcashmana is used only for the description amount.
    /// </summary>
    public void UIShowICon(RewardType rewardType, int dataID, int goldcashmana)
    {
        switch (rewardType)
        {
            case RewardType.Creature:
                rewardIcon.ShowIconAsCreatue(dataID, false, -1L, true);
                
                break;
            case RewardType.Monster:
                rewardIcon.ShowIconAsMonster(dataID, false, -1L, -1, true);
                
                break;
            case RewardType.Equipment:
                rewardIcon.ShowIconAsEquipment(dataID, false, -1L, true, true);
                break;
            // The item is looked up by dataID and shown with a count of 1.
            case RewardType.SoulGearChange:
                Item item = ItemManager.GetItem(dataID);
                rewardIcon.ShowIconAsItem(item, 1, false, true, false, false, false);
                break;
            default:
                rewardIcon.ShowIconAsCost(rewardType, dataID, false, true, true, false, false, false);
                break;
        }
        UIDesc(rewardType, goldcashmana);
    }


    /// <summary>
    /// For Gold with an amount of 500, the text is "+", then the StatInteger format applied to 500,
    /// then a space and the localised gold name.
    /// </summary>
    void UIDesc(RewardType rewardtype, int glodcahmana)
    {
        StringBuilder buildDesc = new StringBuilder();

        switch (rewardtype)
        {
            case RewardType.Gold:
                buildDesc.Append("+");
                buildDesc.Append(string.Format(StringTableManager.GetString(UIText.StatInteger), glodcahmana));
                buildDesc.Append(" " + StringTableManager.GetString(UIText.CommonGold));
                break;
            case RewardType.RedRuby:
                buildDesc.Append("+");
                buildDesc.Append(string.Format(StringTableManager.GetString(UIText.StatInteger), glodcahmana));
                buildDesc.Append(" " + StringTableManager.GetString(UIText.CommonCash));
                break;
            case RewardType.ManaStone:
                buildDesc.Append("+");
                buildDesc.Append(string.Format(StringTableManager.GetString(UIText.StatInteger), glodcahmana));
                buildDesc.Append(" " + StringTableManager.GetString(UIText.CommonManaStone));
                break;
            // curRewardName is read here, so it depends on the ShowIconAs call that UIShowICon
            // made just before.
            case RewardType.Creature:
                buildDesc.Append(rewardIcon.curRewardName);
                break;
            case RewardType.Monster:
                buildDesc.Append(rewardIcon.curRewardName);
                break;
            case RewardType.Equipment:
                buildDesc.Append(rewardIcon.curRewardName);
                break;
        }
        this.uiFirstRewardDesc.text = buildDesc.ToString();
    }

}
