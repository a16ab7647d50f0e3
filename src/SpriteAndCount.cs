using UnityEngine;

/// <summary>
/// An icon sprite with a count beside it, as in the disassembly reward list.
/// </summary>
public class SpriteAndCount : MonoBehaviour
{
	[SerializeField]
	private UISprite	uiSprite;
	[SerializeField]
	private UILabel		uiCount;

	/// <summary>
	/// spriteName is a sprite of the icon's own atlas.
	/// </summary>
	public void UpdateDisplay(string spriteName, int count)
	{
		if (uiSprite != null)
			uiSprite.spriteName = spriteName;

		if (uiCount != null)
			uiCount.text = string.Format(StringTableManager.GetString(UIText.StatInteger), count);
	}
}
