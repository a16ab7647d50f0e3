/*
 * One row in the bingo level reward list. It shows the reward's name together with either a stamp,
 * meaning received, or a next-reward marker. OnEnable hides both markers. SetLabel then resolves
 * the name from the resource type and the id in value1, while SetStamp and SetNext choose which
 * marker is visible. The two markers are never left showing together by these methods.
 */
using UnityEngine;

public class BingoLvRewardElement : cUIScrollListBase
{
    [SerializeField]
    UILabel uiName;

    [SerializeField]
    GameObject uiStampObject;

    [SerializeField]
    GameObject uiNextRewardObject;

    void Awake()
    {

    }

    /// <summary>
    /// Both markers are hidden whenever the row is enabled, so a reused row starts blank until
    /// SetStamp or SetNext runs.
    /// </summary>
    void OnEnable()
    {
        // 리셋
        uiStampObject.gameObject.SetActive(false);
        uiNextRewardObject.gameObject.SetActive(false);
    }

    void OnDisable()
    {

    }

    void Start()
    {

    }

    void OnDestroy()
    {

    }


    /// <summary>
    /// Currency types take a fixed string from the table and ignore value1. Every other listed type
    /// treats value1 as an id for its own data manager. Unlisted types leave the previous label
    /// text unchanged.
    /// </summary>
    public void SetLabel(ServerResourceType type, int value1)
    {
        switch (type)
        {
            case ServerResourceType.FriendShipPoint:
                uiName.text = StringTableManager.GetString(UIText.CommonMailFriendshipBox);
                break;
            case ServerResourceType.Cash:
                uiName.text = StringTableManager.GetString(UIText.CommonCash);
                break;
            case ServerResourceType.Manastone:
                uiName.text = StringTableManager.GetString(UIText.CommonManaStone);
                break;
            case ServerResourceType.Gold:
                uiName.text = StringTableManager.GetString(UIText.CommonGold);
                break;
            case ServerResourceType.Stamina:
                uiName.text = StringTableManager.GetString(UIText.CommonEnergy);
                break;
            case ServerResourceType.Coin:
                uiName.text = StringTableManager.GetString(UIText.CommonCoin);
                break;
            case ServerResourceType.Monster:
                CreatureData cData = CreatureDataManager.GetData(value1);
                uiName.text = cData.name;
                break;
            case ServerResourceType.Equipment:
                EquipTable eTable = EquipTableManager.GetData(value1);
                uiName.text = eTable.equipName;
                break;
            case ServerResourceType.Costume:
                // Costume data is keyed by a hex string code, so the integer id is converted with
                // ConvertDecToHex before the lookup.
                CostumeData ccData = CostumeDataManager.GetDataWithValue(eCostumeData.Code, DataFunc.ConvertDecToHex(value1));
                uiName.text = ccData.costumeName;
                break;
            case ServerResourceType.Item:
                Item iItem = ItemManager.GetItem(value1);
                uiName.text = iItem.name;
                break;
            case ServerResourceType.Gene:
                // A gene reward is shown as the name of the creature that the gene refers to,
                // placed into the GetCreatureGene format string.
                GeneData gData = GeneDataManager.instance.GetGeneData(value1);
                CreatureData gcData = CreatureDataManager.GetData(gData.geneID);
                uiName.text = string.Format(StringTableManager.GetString(UIText.GetCreatureGene), gcData.name);
                break;

            // The three gacha kinds all resolve their names through the same shop data table.
            case ServerResourceType.GachaSet:
            case ServerResourceType.Gacha:
            case ServerResourceType.GuildGacha:
                ShopData shopData = ShopDataManager.GetData(value1);
                uiName.text = shopData.name;
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Setting the stamp always hides the next-reward marker. The tween and sound play only when
    /// withEffect is true, even if on is false.
    /// </summary>
    public void SetStamp(bool on, bool withEffect = false)
    {
        uiStampObject.gameObject.SetActive(on);
        uiNextRewardObject.gameObject.SetActive(false);

        if(withEffect)
        {
            AnimationUtil.PlayTweenWithChildren(uiStampObject.gameObject, true);
            SoundManager.PlaySFX(UISoundType.BingoLineRewardStamp, this.gameObject);
        }
    }

    public void SetNext()
    {
        uiStampObject.gameObject.SetActive(false);
        uiNextRewardObject.gameObject.SetActive(true);
    }
}
