/// <summary>
/// Widens the find-attack search to map objects. After the base gathering, each non-skipped object
/// from the map-object camp is appended to AIManager's shared agro list, filtered by tag name
/// unless the tag is null or empty. The per-target override checks castability, then scores with
/// FindTargetPriority into the record that matches the priority list.
/// </summary>
public class AIStatePhaseFindAttackWithTag : AIStatePhaseFindAttack {

	private Camp targetMapObjectCamp;
	private string tagTaget;
	public AIStatePhaseFindAttackWithTag(int skillid, int agroval, Camp OpponentCamp, Camp mapObjectCamp, bool useportal, string tag ) :
	base( skillid, agroval, OpponentCamp, useportal )
	{
		targetMapObjectCamp = mapObjectCamp;
		tagTaget = tag;
	}

	protected override void SetGatherTargetsInCamp (Camp opponentCamp, GameMapTile currentTile)
	{
		base.SetGatherTargetsInCamp (opponentCamp, currentTile);

		BetterList<Character> targetAgroMembers = AIManager.instance.targetAgroMembers;

		// Unlike the near list, the agro list gets no cap of 6 here.
		foreach( MapObject target in targetMapObjectCamp )
		{
			if( ai.IsSkipOpponent (target) == true )
			{
				continue;
			}
			
			if( string.IsNullOrEmpty( tagTaget ) == false )
			{
				if( target.gametag.IsEqualTagName( tagTaget ) == false )
				{
					continue;
				}
			}
			targetAgroMembers.Add( target );
		}
	}

	protected override bool FindEnableTargetInCampAtSkill( Character target, GameMapTile casterTile, int maxMoveRange, bool isEqualTeam, AttackPrioritySelect findTargetType )
	{
		GameMapTile toTile = target.assets.tile;
		ai.LookAssetTarget (toTile);

		if( executeSkill.IsCastableTo (owner, casterTile, toTile) == false ) {
			return false;
		}

		// for support skill
		if (isEqualTeam) {
			return true;
		}

		// The last flag is true here, where the raid target state passes false.
		int cmpSkillCount = ai.CollectCastableTilesBySkillTarget (casterTile, target, executeSkill, owner.camp.campType, true);

		switch (findTargetType) {
		case AttackPrioritySelect.Agro:
			FindTargetPriority (ref agroTargetData, target, casterTile, cmpSkillCount, findTargetType);
			break;
		case AttackPrioritySelect.Near:
			FindTargetPriority (ref nearTargetData, target, casterTile, cmpSkillCount, findTargetType);
			break;
		case AttackPrioritySelect.Hp:
			FindTargetPriority (ref lowHpTargetData, target, casterTile, cmpSkillCount, findTargetType);
			break;
		}
		
		return true;
	}
}
