using UnityEngine;

/// <summary>
/// A guild member's hero on the guild raid score bar, placed at that member's score. When the
/// player's score goes past it, it is marked passed (once).
/// </summary>
public class GuildRaidScoreCharacterIconElement : MonoBehaviour
{
	#region variables
	[SerializeField]
	private UISprite		uiCreatureIcon = null;
	[SerializeField]
	private UILabel			uiNickName = null;
	[SerializeField]
	private UILabel			uiScore = null;
	[SerializeField]
	private GameObject		uiPassMark = null;
	#endregion variables

	#region private variable
	private int				_memberScore = 0;
	private bool			_isAlreadyPass = false;
	#endregion private variable

	#region property
	public int memberScore { get { return _memberScore; } }

	public bool isAlreadyPass { get { return _isAlreadyPass; } }
	#endregion property

	#region public methods
	public void SetMember(string iconName, string nickName, int score)
	{
		_memberScore = score;
		_isAlreadyPass = false;

		if (uiCreatureIcon != null)
		{
			uiCreatureIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
			uiCreatureIcon.spriteName = iconName;
			uiCreatureIcon.color = Color.white;
		}

		if (uiNickName != null)
			uiNickName.text = nickName;
		if (uiScore != null)
			uiScore.text = score.ToString();
		if (uiPassMark != null)
			uiPassMark.SetActive(false);
	}

	/// <summary>
	/// Marks the member passed: the icon greys out and the pass mark shows, with its tween when
	/// isTween is set.
	/// </summary>
	public void PassByScore(bool isTween)
	{
		if (_isAlreadyPass)
			return;

		_isAlreadyPass = true;

		if (uiCreatureIcon != null)
			uiCreatureIcon.color = Color.gray;

		if (uiPassMark != null)
		{
			uiPassMark.SetActive(true);
			if (isTween)
				AnimationUtil.PlayTweenWithChild(uiPassMark, true);
		}
	}
	#endregion public methods
}
