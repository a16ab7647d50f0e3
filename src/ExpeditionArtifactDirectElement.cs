using UnityEngine;

/// <summary>
/// Reward direction shown when an expedition discovers an artifact; the artifact type picks the
/// icon, then the disappear tween ends the direction.
/// </summary>
public class ExpeditionArtifactDirectElement : LevelUPRewardDirectBaseElement
{
	[SerializeField]
	private UISprite uiArtifactIcon;

	private ExpeditionArtifactType _artifactType;
	public ExpeditionArtifactType artifactType { get { return _artifactType; } }

	public override RewardPopupDirectionType GetRewardPopupDirectionType()
	{
		return RewardPopupDirectionType.ExpeditionArtifact;
	}

	public void SetArtifaceType(ExpeditionArtifactType type)
	{
		_artifactType = type;
		uiArtifactIcon.spriteName = string.Format("icon_artifact_{0}", type.ToString());
	}

	public override void PlayDirect()
	{
		base.PlayDirect();
		SoundManager.PlaySFX(UISoundType.ResultPopup, gameObject);
		AnimationUtil.PlayTween(gameObject, true, 1, true);
	}

	public void OnCompleteDisappearTweenPosition()
	{
		OnCompleteDirect();
	}
}
