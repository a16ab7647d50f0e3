/*
 * A list entry that stores one language and, when its button is clicked, plays the OK touch sound
 * and passes that language to OnSelectLanguage subscribers.
 */
using UnityEngine;

public class OptionLanguageListItem : MonoBehaviour
{
    public delegate void SelectLanguageDelegate(VALRITOLanguage language);

    public event SelectLanguageDelegate OnSelectLanguage;

    [SerializeField] private SpriteOnOff _languageButton;
    private VALRITOLanguage _language;

    public SpriteOnOff languageButton { get { return _languageButton; } set { _languageButton = value; } }
    public VALRITOLanguage language { get { return _language; } set { _language = value; } }

    protected void Awake()
    {
        // The serialized button must be assigned before Awake runs, since its GameObject is read
        // here.
        UIEventListener.Get(languageButton.gameObject).onClick += OnClickSelectItem;
    }

    protected void OnDestroy()
    {
        if(languageButton != null)
            UIEventListener.Get(languageButton.gameObject).onClick -= OnClickSelectItem;
    }

    void OnClickSelectItem(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // With no subscribers, a click only plays the sound.
        if (OnSelectLanguage != null)
            OnSelectLanguage(_language);
    }
}
