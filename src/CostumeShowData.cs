using System.Collections.Generic;

public class CostumeShowElementData
{
    public CostumeData costumeData;
    public ShopData shopData;
    public ShopContentsData shopContentsData;
}

/// <summary>
/// 특정 크리쳐의 코스튬 정보
/// 상점에서는 해당 크리쳐의 모든 코스튬 정보를 가져오고
/// 내 코스튬 판에서는 상점과 내 컨테이너 내 코스튬을 가져온다.
/// </summary>
public class CostumeShowData : InventoryCreatureShowData
{
    public List<CostumeShowElementData> CostumeShowElementDataList = new List<CostumeShowElementData>();
    public bool isLord = false;

    CostumeShowData()
    {

    }

    public CostumeShowData(CreatureData creatureData, InventoryCreatureData invenData, bool isLord)
    {
        this.creatureData = creatureData;
        this.invenCreatureData = invenData;
        this.isLord = isLord;
    }

    /// <summary>
    /// The preview contents entry is looked up by shop id and may be null.
    /// </summary>
    public void AddShopData(ShopData shopData, CostumeData costumeData)
    {
        CostumeShowElementData element = new CostumeShowElementData();
        element.costumeData = costumeData;
        element.shopData = shopData;

        element.shopContentsData = ShopContentsDataManager.GetDataWithValue(ShopContentsDataManager.TYPE.PREVIEW, shopData.shopId);
        CostumeShowElementDataList.Add(element);
    }
}
