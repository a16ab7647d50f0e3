/*
 * Tracks, for one character over a turn, the damage each attacker dealt, and classifies the
 * running total against the hit points held at turn start. StartTurn must run first to set that
 * baseline.
 */
using System.Collections.Generic;

public class TakenDamagesInfo
{
    Character owner;
	List<Character> attackers = new List<Character>();
    List<int> damages = new List<int>();
    int hpWhenStartingTurn;
    int totalDamageAterStartingTurn;

    public TakenDamagesInfo(Character owner)
    {
        this.owner = owner;
    }

    public DamageAmountType latestDamageAmountType
    {
        get;
        set;
    }
	
	public void StartTurn() { 
		Clear();
        hpWhenStartingTurn = owner.stats.hp;
        totalDamageAterStartingTurn = 0;
    }
    public void EndTurn() {
        Clear();
    }
	
	public void Clear()
	{
		attackers.Clear();
		damages.Clear();
        latestDamageAmountType = DamageAmountType.NormalKill;
	}
	
	/// <summary>
	/// Attackers and damages are parallel lists sharing an index: hits of 10 from A, 5 from B and 7
	/// from A give [A, B], [17, 5] and a total of 22.
	/// </summary>
	public void AddDamage(Character newAttacker, int newDamage)	
	{
		bool isFound = false;
		for (int i=0; i<attackers.Count; i++)
		{
			if (attackers[i] == newAttacker)
			{
				damages[i] += newDamage;
				isFound = true;
				break;
			}
		}
		if (!isFound)
		{
			attackers.Add(newAttacker);
			damages.Add(newDamage);
		}

        totalDamageAterStartingTurn += newDamage;
        latestDamageAmountType = GameRule.GetDamageAmountType(hpWhenStartingTurn, owner.stats.maxHp, totalDamageAterStartingTurn);
    }
}
