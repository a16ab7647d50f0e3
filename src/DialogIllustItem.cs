/*
 * Shows one speaker slot of a dialog: a portrait sprite with an optional face overlay, a name
 * label and an underline tint. ChangeIllust looks up the portrait in the player icon atlas and
 * falls back to the monster icon atlas. It then draws the face on whichever atlas was found.
 * ChangeName and ChangeColor only set the label text and the shared tint.
 */
using UnityEngine;

public class DialogIllustItem : MonoBehaviour
{
	[SerializeField]
	private UISprite _uiSprite;

	[SerializeField]
	private UISprite uiFaceSprite;

	[SerializeField]
	private UILabel _uiName;

	[SerializeField]
	private UISprite _uiUnderLine;

	private UISprite uiSprite
	{
		get { return _uiSprite; }
	}

	private UILabel uiName
	{
		get { return _uiName; }
	}

	private UISprite uiUnderLine
	{
		get { return _uiUnderLine; }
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
	}

	public void ChangeIllust(string spriteName, string faceName, Vector3 facePosition)
	{
		// An empty name or "-1" hides the portrait and returns early, so the face sprite keeps
		// whatever active state it had before.
		if (string.IsNullOrEmpty(spriteName) || spriteName.Equals("-1"))
		{
			uiSprite.gameObject.SetActive(false);
			return;
		}

		// If neither lookup finds an atlas, uiSprite.atlas stays null and the face overlay below
		// gets that null atlas as well.
		uiSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
		if (uiSprite.atlas == null)
			uiSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, spriteName);

		uiSprite.spriteName = spriteName;
		uiSprite.MakePixelPerfect();

		if (Global.IsValidValue(faceName))
		{
			// The face reuses the portrait's atlas, so faceName must exist in the atlas that was
			// chosen above.
			uiFaceSprite.atlas = uiSprite.atlas;
			uiFaceSprite.spriteName = faceName;
			uiFaceSprite.MakePixelPerfect();

			uiFaceSprite.transform.localPosition = facePosition;
			uiFaceSprite.gameObject.SetActive(true);
		}
		else
		{
			uiFaceSprite.gameObject.SetActive(false);
		}

		uiSprite.gameObject.SetActive(true);
	}

	public void ChangeName(string name)
	{
		uiName.text = name;
	}

	public void ChangeColor(Color color)
	{
		// The underline and the name label always get the same color.
		uiUnderLine.color = color;
		uiName.color = color;
	}
}
