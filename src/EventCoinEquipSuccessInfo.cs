/*
 * Holds one event's coin-based equipment success settings, copied from a
 * SystemEventCoinEquipSuccessProb record. AddEventCoinEquipSuccessInfo sets the event id and then
 * calls UpdateEventInfo, which refreshes the base enchant and refills both lists in place. GetProb
 * and GetCost read those lists and return -1 when a list is missing or too short.
 */
using System;
using System.Collections.Generic;

public class EventCoinEquipSuccessInfo
{
	public int					eventID;
	public int					baseEquipEnchant;
	public List<float>			eventProb;
	public List<int>			coinCost;

	public EventCoinEquipSuccessInfo()
	{
	}

	public void AddEventCoinEquipSuccessInfo( SystemEventCoinEquipSuccessProb equipSuccessProb )
	{
		eventID = equipSuccessProb.event_code;
		UpdateEventInfo(equipSuccessProb);
	}

	public void UpdateEventInfo( SystemEventCoinEquipSuccessProb equipSuccessProb )
	{
		baseEquipEnchant = equipSuccessProb.base_equip_enchant;

		if (eventProb == null)
			eventProb = new List<float>();
		eventProb.Clear();
		foreach(float prob in equipSuccessProb.event_prob)
		{
			eventProb.Add(prob);
		}

		if (coinCost == null)
			coinCost = new List<int>();
		coinCost.Clear();
		foreach(int cost in equipSuccessProb.coin_cost)
		{
			coinCost.Add(cost);
		}
	}

	public float GetProb(int quality)
	{
		// Quality is a 0-based index into eventProb.
		if (eventProb== null || eventProb.Count <= quality)
		{
			return -1f;
		}
		return eventProb[quality];
	}	

	public int GetCost(int grade)
	{
		// Grade is 1-based. With three costs, grade 1 reads coinCost[0], grade 3 reads index 2,
		// and grade 4 returns -1.
		if (coinCost== null || coinCost.Count <= grade - 1)
		{
			return -1;
		}
		return coinCost[grade - 1];
	}	
}
