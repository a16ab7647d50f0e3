/// <summary>
/// Holds the ranking entry for one PVP user, built from a RankingList record. The constructor sets
/// the user id, and Update refreshes nickname, level, rank, honour points and grade. When the
/// record carries a non-empty honour creature code, Update builds a creature with a freshly
/// generated instance id. Otherwise the first creature data stays null.
/// </summary>
public class PVPUserRankInfo : GameUserInfo
{
	private int _rank;
	private int _honourPoint;
	private int _grade;

	public PVPUserRankInfo(RankingList rawRankInfo)
	{
		_userId = rawRankInfo.lord_idx;
		Update(rawRankInfo);
	}

	public int rank
	{
		get { return _rank; }
	}

	public int honourPoint
	{
		get { return _honourPoint; }
	}

	public int grade
	{
		get { return _grade; }
	}

	public void Update(RankingList rawRankInfo)
	{
		_nickName = rawRankInfo.nick_name;
		_lordLevel = rawRankInfo.lord_level;

		_firstCreatureData = null;
		if (rawRankInfo.honour_info != null && !string.IsNullOrEmpty(rawRankInfo.honour_info.crs_code))
		{
			CreatureInfo crsInfo = new CreatureInfo();
			crsInfo.crs_idx = GameRule.instance.GenerateInstanceID();
			crsInfo.crs_code = rawRankInfo.honour_info.crs_code;
			crsInfo.crs_level = rawRankInfo.honour_info.crs_level;
			crsInfo.experience = 0;
			crsInfo.grade = rawRankInfo.honour_info.grade;
			crsInfo.passive_level = 1;
			crsInfo.mastery = 1f;

			_firstCreatureData = new InventoryCreatureData(crsInfo, LordType.PVP);

			if (rawRankInfo.costume_info != null)
			{
				// The costume and soul gear records are modified in place so that their crs_idx
				// matches the generated creature before they are wrapped and attached.
				rawRankInfo.costume_info.crs_idx = crsInfo.crs_idx;
				_firstCreatureData.SetCostome(new InventoryCostumeData(rawRankInfo.costume_info), true);
			}
			if (rawRankInfo.soulgear_info != null)
			{
				for (int i = 0; i < rawRankInfo.soulgear_info.Count; ++i)
				{
					rawRankInfo.soulgear_info[i].crs_idx = crsInfo.crs_idx;
					_firstCreatureData.SetSoulGear(new InventorySoulGearData(rawRankInfo.soulgear_info[i], true), true);
				}
			}
		}

		_rank = rawRankInfo.ranking_num;
		_honourPoint = rawRankInfo.pvp_point;
		_grade = DataFunc.ConvertHexU32(rawRankInfo.grade_code);
	}

	public void UpdateRankOnly(int rank)
	{
		_rank = rank;
	}
}
