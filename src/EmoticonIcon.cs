/*
 * Shows an animated emoticon above a character's head. CreateEmoticon returns the character's
 * existing emoticon if it has one. Otherwise it instantiates the prefab under the game GUI's
 * parent, scales it and attaches it to the head at fixed offsets. ShowEmoticon loads the atlas for
 * the given type and sets up a looping sprite animation. The object is shown only when it has a
 * parent, and the matching sound is played. HideEmoticon deactivates the object and destroys it.
 */
using UnityEngine;

public class EmoticonIcon : MonoBehaviour 
{
	/// <summary>
	/// Offsets passed to AttatchToHead. They are used for every emoticon created here.
	/// </summary>
	private const float PositionOffsetY = 10000f;
	private const float PositionOffsetZ = -45000f;

	[SerializeField] private UISprite uiEmoticon;
	[SerializeField] private UISpriteAnimation uiEmoticonAni;

	#region Unity Function
	void Awake()
	{

	}
	void OnEnable()
	{

	}
	void OnDisable()
	{

	}
	void Start () 
	{	
	}
	void OnDestroy()
	{
	}
	#endregion
	
	#region CreateEmoticon
	public static EmoticonIcon CreateEmoticon(Character member)
	{
		// An existing emoticon is returned as it is, without being attached again.
		if (member.assets.emoticonGUI != null)
		{
			return member.assets.emoticonGUI;
		}
		
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs)as WidgetGUIPrefabs;

		GameGUI gameGUI = GUIManager.instance.uiGameGUI;
		
		EmoticonIcon emoticonIcon = Instantiate(widgetGUIPrefabs.emoticonGUIPrefab) as EmoticonIcon;
		Transform myTransform = emoticonIcon.transform;
		emoticonIcon.name = widgetGUIPrefabs.emoticonGUIPrefab.name;
		myTransform.parent = gameGUI.transform.parent;
		myTransform.localPosition = Vector3.zero;
		myTransform.localRotation = Quaternion.identity;
		// The prefab's own scale is multiplied by 200.
		myTransform.localScale = widgetGUIPrefabs.emoticonGUIPrefab.transform.localScale * 200f;

		AttatchToMember(emoticonIcon, member);
		return emoticonIcon;
	}

	public static void AttatchToMember(EmoticonIcon emoticon, Character member)
	{
		member.assets.AttatchToHead(emoticon.transform, PositionOffsetY, PositionOffsetZ, false);
	}
	#endregion

	#region ShowEmoticon
	public void ShowEmoticon(EmoticonType type)
	{
		string typeValue = SpriteManager.GetEmoticonType(type);
		uiEmoticon.atlas = AtlasManager.GetAtlasAsEmoticon(typeValue);
		// for Sprite Animaimation setting
		if ((uiEmoticon.atlas) == null)
		{
			this.gameObject.SetActive(false);
			return;
		}

		// The frame rate equals the number of sprites in the atlas, so an atlas with 8 sprites
		// plays at 8 frames per second. When every sprite is a frame, one loop lasts one second.
		int FPS = uiEmoticon.atlas.GetListOfSprites().size;
		uiEmoticonAni.framesPerSecond = FPS;	
		uiEmoticonAni.namePrefix = typeValue + "_";
		// Frames are named "<type>_<n>"; the first frame shown is "<type>_1".
		uiEmoticon.spriteName = uiEmoticonAni.namePrefix+ "1";
		uiEmoticon.MakePixelPerfect();
		uiEmoticonAni.loop = true;
		
		// SetActive if prevent DoTween init position and ot
		if (transform.parent != null)
		{	
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}

		// play sound
		PlaySoundAtEmoticonType(type);
	}
	private void PlaySoundAtEmoticonType(EmoticonType type)
	{
		UISoundType sound = UISoundType.EmoticonHappy;

		// Types not listed here keep the Happy sound set above.
		switch (type)
		{
		case EmoticonType.Happy:
			sound = UISoundType.EmoticonHappy;
			break;
		case EmoticonType.Angry:
			sound = UISoundType.EmoticonAngry;
			break;
		case EmoticonType.Gloomy:
			sound = UISoundType.EmoticonGloomy;
			break;
		case EmoticonType.Nonsense:
			sound = UISoundType.EmoticonNonsense;
			break;
		case EmoticonType.Bling:
			sound = UISoundType.EmoticonBling;
			break;
		case EmoticonType.Surprise:
			sound = UISoundType.EmoticonSurprise;
			break;
		case EmoticonType.Question:
			sound = UISoundType.EmoticonQuestion;
			break;
		case EmoticonType.Annoy:
			sound = UISoundType.EmoticonAnnoy;
			break;
		case EmoticonType.Ellipsis:
			sound = UISoundType.EmoticonEllipsis;
			break;
		case EmoticonType.Enjoy:
			sound = UISoundType.EmoticonEnjoy;
			break;
		case EmoticonType.Fear:
			sound = UISoundType.EmoticonFear;
			break;
		case EmoticonType.Heart:
			sound = UISoundType.EmoticonHeart;
			break;
		}

		SoundManager.PlaySFX(sound, this.gameObject);
	}
	#endregion
	
	#region HideEmoticon
	public void HideEmoticon()
	{
		// Deactivating first hides the emoticon at once, even if the destroy takes effect later.
		this.gameObject.SetActive(false);
		UtilFunc.Destroy(this.gameObject);
	}
	#endregion
}
