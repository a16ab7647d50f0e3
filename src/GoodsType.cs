/// <summary>
/// Goods categories; GoodsContentsType starts at 1, so GeneCulture is 4.
/// </summary>
public enum GoodsCollectionType
{
    Gold,
    MaxNum,
}

public enum GoodsContentsType
{
    Collection = 1,
    DrawCuts,
    Receipt,
    GeneCulture,
}

public enum GoodsDrawCutsType
{
    ManaStone,
    MaxNum,
}

public enum GoodsReceiptType
{
    Energy,
    MaxNum,
    /// <summary>
    /// RedMoon is 2, after MaxNum's 1.
    /// </summary>
    RedMoon,
}
