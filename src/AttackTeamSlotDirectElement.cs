using UnityEngine;

/// <summary>
/// Reward direction shown when a dungeon clear opens a new attack team slot: the slot number and
/// its description, then the disappear tween ends the direction.
/// </summary>
public class AttackTeamSlotDirectElement : LevelUPRewardDirectBaseElement
{
	[SerializeField]
	private UILabel uiSlotNumber;
	[SerializeField]
	private UILabel uiDesc1;
	[SerializeField]
	private UILabel uiDesc2;

	private int _slotNumber = 0;
	public int slotNumber { get { return _slotNumber; } }

	public override RewardPopupDirectionType GetRewardPopupDirectionType()
	{
		return RewardPopupDirectionType.AttackTeamSlot;
	}

	public void UpdateAttackTeamSlot(int slotNumber)
	{
		_slotNumber = slotNumber;
		uiSlotNumber.text = slotNumber.ToString();
		uiDesc1.text = StringTableManager.GetString(UIText.AttackTeamSlotDesc1);
		uiDesc2.text = StringTableManager.GetString(UIText.AttackTeamSlotDesc2);
	}

	public override void PlayDirect()
	{
		base.PlayDirect();
		SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
		AnimationUtil.PlayTween(gameObject, true, 1, true);
	}

	/// <summary>
	/// Called at the end of the tween.
	/// </summary>
	public void OnCompleteDisappearTweenPosition()
	{
		OnCompleteDirect();
	}
}
