/*
 * Draws one dialog line by turning on the single DialogIllustItem that matches the line's 1-based
 * position and hiding every other item. The line's camp picks the name and underline color. The
 * same component also shows, hides and sets the sprite of every background used by sub scenes. It
 * clears those background sprites when it is destroyed.
 */
using UnityEngine;

public class DialogSceneGUI : DialogBaseGUI
{
	[SerializeField]
	private DialogIllustItem[] _uiIllsutItems;

	/// <summary>
	/// Used for every camp except Opponent0.
	/// </summary>
	public readonly Color playerColor = new Color(0.109803922f, 0.831372559f, 0.8f);

	public readonly Color opponentColor = new Color(1f, 0.4392157f, 0.494117647f);

	[SerializeField]
	private UISprite[] uiBackground;

	public DialogIllustItem[] uiIllsutItems
	{
		get { return _uiIllsutItems; }
	}

	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	void Start()
	{
	}

	private void OnDestroy()
	{
		for (int i = 0; i < uiBackground.Length; i++)
		{
			uiBackground[i].Clear();
		}
	}

	public void ShowBackground(bool subScene)
	{
		for (int i = 0; i < uiBackground.Length; i++)
		{
			// Toggles each sprite's parent object, not the sprite itself, so anything else under
			// that parent is shown or hidden with it.
			uiBackground[i].transform.parent.gameObject.SetActive(subScene);
		}
	}

	public void SetBackground(string spriteName)
	{
		for (int i = 0; i < uiBackground.Length; i++)
		{
			// Every background gets the same atlas and the same sprite name.
			uiBackground[i].atlas = AtlasManager.GetAtlasSelf(AtlasType.SubScenarioBackground);
			uiBackground[i].spriteName = spriteName;
		}
	}

	// Update UI
	public override void ShowTextAsContentData(DialogContentData data)
	{
		string strChrName = data.strChrName;
		string spriteName = data.spriteName;
		string faceName = data.faceName;
		GameCampType camptype = data.camptype;
		Color color = Color.clear;

		// Only Opponent0 gets opponentColor, and every other camp type falls through to
		// playerColor.
		if (camptype == GameCampType.Opponent0)
		{
			color = opponentColor;
		}
		else
		{
			color = playerColor;
		}

		byte position = data.position;

		for (int i = 0; i < uiIllsutItems.Length; i++)
		{
			// position is 1-based, so position 2 activates index 1. The byte is promoted to int,
			// so position 0 gives -1, which matches no index. Any position above the array length
			// also hides every item.
			if (position - 1 == i)
			{
				uiIllsutItems[i].gameObject.SetActive(true);
				// The tint is applied before ChangeIllust, which may hide the portrait but never
				// touches the name or underline.
				uiIllsutItems[i].ChangeColor(color);
				uiIllsutItems[i].ChangeIllust(spriteName, faceName, data.facePosition);
				uiIllsutItems[i].ChangeName(strChrName);
			}
			else
			{
				uiIllsutItems[i].gameObject.SetActive(false);
			}
		}
	}
}
