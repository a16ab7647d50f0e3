/*
 * Holds the combo and rematch counters for dimension break and derives a rematch price and a
 * consecutive-buff skill id from them. The counters live in a replaceable Data object, so SetData
 * swaps the whole record behind the read-only properties.
 */
using UnityEngine;

public class DimensionBreakInfo
{
    public class Data
    {
        public int comboCount = 0;
        public int rematchCount = 0;
    }

    private Data _internalData = new Data();

    public Data internalData
    {
        get { return _internalData; }
    }

    public int comboCount
    {
        get { return _internalData.comboCount; }
    }

    public int rematchCount
    {
        get { return _internalData.rematchCount; }
    }

    public void SetData(Data data)
    {
        _internalData = data;
    }

    public int GetCurrentRematchingCost()
    {
        // The price comes from the shop product mapped to the current rematch count, and a
        // negative price is clamped to 0.
        int productId = StagerematchingDataManager.instance.GetRematchingProductId(_internalData.rematchCount);
        int price = GameRule.GetShopProductPrice(productId);
        return Mathf.Max(0, price);
    }

    /// <summary>
    /// Heroes get a reset buff only when comboCount is negative, and other character types get a
    /// clear buff only when it is positive, with the magnitude as the level. For example, a hero
    /// with comboCount -3 looks up the reset skill at 3. Any other combination returns -1.
    /// </summary>
    public int GetConsecutiveBuffPassiveSkillId(CharacterType characterType)
    {
        if (characterType == CharacterType.Hero)
        {
            if (_internalData.comboCount < 0)
            {
                return ConsecutiveBuffManager.instance.GetSkillId(ConsecutiveBuffType.DimensionBreakConsecutiveReset, Mathf.Abs(_internalData.comboCount));
            }
        }
        else
        {
            if (_internalData.comboCount > 0)
            {
                return ConsecutiveBuffManager.instance.GetSkillId(ConsecutiveBuffType.DimensionBreakConsecutiveClear, Mathf.Abs(_internalData.comboCount));
            }
        }
        return -1;
    }
}
