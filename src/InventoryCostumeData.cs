/*
 * Represents an owned costume built from server CostumeInfo. costume_idx gives the instance ID,
 * and costume_code, parsed as a decimal int, selects the CostumeData. dataId, iconName and name
 * read from that CostumeData, so they need the lookup to have found it.
 */
using UnityEngine;

public class InventoryCostumeData : InventoryDataBase
{
    private long _instanceId;
    public long instanceId { get { return _instanceId; } }

    public int dataId { get { return data.costumeNumber; } }

    public string iconName { get { return data.costumeIcon; } }
    public string name { get { return data.costumeName; } }

    /// <summary>
    /// Equality is decided by instance ID alone.
    /// </summary>
    public bool isEqual(InventoryDataBase item)
    {
        return _instanceId == item.instanceId;
    }

    long _creatureInstanceID = 0;
    public long creatureInstanceID { get { return _creatureInstanceID; } }

    public CostumeData data { get; protected set; }

    private InventoryCostumeData()
    {

    }

    /// <summary>
    /// 인벤토리 코스튬 생성
    /// </summary>
    /// <param name="info">수신받 받은 인벤토리 코스튬 정보</param>
    public InventoryCostumeData(CostumeInfo info)
    {
        // A null info leaves instanceId at 0 and data null.
        if (info == null) return;

        _instanceId = info.costume_idx;
        CopyData(info);
    }

    public void CopyData(CostumeInfo info)
    {
        // 코스튬 id 설정
        int costumeId = int.Parse(info.costume_code);
        // 코스튬 데이터 설정
        data = CostumeDataManager.GetDataWithValue(CostumeDataManager.TYPE.NUMBER, costumeId);
        // When no costume matches, creatureInstanceID keeps its earlier value. int.Parse above
        // throws on a code that is not a decimal number.
        if (data == null) return;

        _creatureInstanceID = info.crs_idx;
    }
}
