using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD that follows a character on the battle map: hp and mp bars, turn number, battle
/// stance, boss and cooperation icons, status effect icons and the floating damage texts.
/// </summary>
public class CharacterHUDGUI : MonoBehaviour
{
	[SerializeField] private UISlider uiHpBar = null;
	[SerializeField] private UISlider uiMpBar = null;
	[SerializeField] private UILabel uiTurnNo = null;
	[SerializeField] private UISprite uiBattleStance = null;
	[SerializeField] private GameObject bossIcon = null;
	[SerializeField] private GameObject coopIcon = null;
	[SerializeField] private GameObject crystal = null;
	[SerializeField] private GameObject hudTextRoot = null;
	[SerializeField] private UISprite[] uiStatusEffectIcons = new UISprite[0];
	
	#region Property
	public Character owner { get; set; }
	public int turnNo { get; private set; }
	public BattleStanceType battleStance { get; private set; }
	public bool isHudTextHidden { get; private set; }
	public int statusEffectCount { get; private set; }
	#endregion
	
	public void Init(Character owner)
	{
		this.owner = owner;
		UpdateHud();
		UpdateStatusEffect();
	}
	
	#region Hud
	/// <summary>
	/// Brings the bars and the turn number up to the owner's stats.
	/// </summary>
	public void UpdateHud()
	{
		if (owner == null || owner.stats == null) return;
		
		if (uiHpBar != null)
		{
			uiHpBar.value = (owner.stats.maxHp > 0) ? Mathf.Clamp01((float)owner.stats.hp / owner.stats.maxHp) : 0f;
		}
		if (uiMpBar != null)
		{
			uiMpBar.value = (owner.stats.maxMp > 0) ? Mathf.Clamp01((float)owner.stats.mp / owner.stats.maxMp) : 0f;
		}
		SetTurnNo(turnNo);
	}
	
	/// <summary>
	/// Shows the order of the character in the turn; a negative number hides it.
	/// </summary>
	public void SetTurnNo(int turnNo)
	{
		this.turnNo = turnNo;
		if (uiTurnNo == null) return;
		
		bool show = (turnNo >= 0);
		uiTurnNo.gameObject.SetActive(show);
		if (show) uiTurnNo.text = (turnNo + 1).ToString();
	}
	
	public void SetBattleStance(BattleStanceType stance)
	{
		battleStance = stance;
		if (uiBattleStance != null)
		{
			uiBattleStance.gameObject.SetActive(stance == BattleStanceType.Defense);
		}
	}
	
	public void EnableBossIcon(bool enable)
	{
		if (bossIcon != null) bossIcon.SetActive(enable);
	}
	
	public void ShowCoopIcon(bool isActive)
	{
		if (coopIcon != null) coopIcon.SetActive(isActive);
	}
	
	/// <summary>
	/// Flashes the crystal over the character that takes the input.
	/// </summary>
	public void AniCrystal()
	{
		if (crystal == null) return;
		crystal.SetActive(false);
		crystal.SetActive(true);
	}
	#endregion
	
	#region StatusEffect
	/// <summary>
	/// Shows one icon per status effect that has a buff icon, as far as there are icon slots.
	/// </summary>
	public void UpdateStatusEffect()
	{
		statusEffectCount = 0;
		if (owner != null && owner.effects != null)
		{
			List<StatusEffect> effects = owner.effects.GetEffectContinerCanShowBuffIcon();
			if (effects != null) statusEffectCount = effects.Count;
		}
		
		for (int i = 0; i < uiStatusEffectIcons.Length; i++)
		{
			if (uiStatusEffectIcons[i] == null) continue;
			uiStatusEffectIcons[i].gameObject.SetActive(i < statusEffectCount);
		}
	}
	#endregion
	
	#region HudText
	/// <summary>
	/// Holds the floating damage texts back while an attack plays; ShowHudTextForDelay lets them out.
	/// </summary>
	public void HideHudTextForDelay()
	{
		isHudTextHidden = true;
		if (hudTextRoot != null) hudTextRoot.SetActive(false);
	}
	
	public void ShowHudTextForDelay()
	{
		isHudTextHidden = false;
		if (hudTextRoot != null) hudTextRoot.SetActive(true);
	}
	#endregion
}
