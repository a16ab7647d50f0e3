/*
 * Shows a boss-appearance popup. UpdateDisplay fills the boss title, the name and the illustration
 * from the creature data, restarts every configured tween, opens the window and plays the given
 * sound. Only the last tween in the array gets the completion handler. When it finishes, the
 * window closes and OnCompleteAllTweenEvent fires for listeners.
 */
using UnityEngine;

public class BossAppearGUI : WindowGUI
{
    [SerializeField]
    private UILabel uiPopupTitle;
    [SerializeField]
    private UILabel uiBossTitle;
    [SerializeField]
    private UILabel uiBossName;
    [SerializeField]
    private UISprite uiBossIllust;
    [SerializeField]
    private UITweener[] uiTweenner;

    public event OnCompleteAllTweenHandler OnCompleteAllTweenEvent;

    protected override void Awake()
    {
    }
    protected override void OnEnable()
    {
    }
    protected override void OnDisable()
    {
    }
    protected override void Start()
    {
        uiPopupTitle.text = StringTableManager.GetString(UIText.BossAppearTitle);
    }

    protected override void OnDestroy()
    {
    }

    public void UpdateDisplay(int creatureID, SoundEffectEventActionType soundType)
    {
        CreatureData data = CreatureDataManager.GetData(creatureID);
        uiBossTitle.text = StringTableManager.GetString(UIText.BossAppearTitle);
        // The boss's title and name are joined by one space: title "Fire" and name "Drake" give
        // "Fire Drake".
        uiBossName.text = string.Format("{0} {1}", data.title, data.name);

        string illustName = GameRule.GetCreatureIllustSpriteName(data.creatureIcon, 1);
        uiBossIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustName);
        uiBossIllust.spriteName = illustName;

        // Each tween is rewound and re-enabled, so every call replays the animation from its
        // start.
        for (int index = 0; index < uiTweenner.Length; ++index)
        {
            uiTweenner[index].ResetToBeginning();
            uiTweenner[index].enabled = true;

            if (index == uiTweenner.Length - 1)
            {
                // Removing the handler before adding it keeps it attached once, so repeated
                // UpdateDisplay calls don't close the window or raise the event several times per
                // finish.
                uiTweenner[index].OnCompleteEvent -= OnCompleteEndTween;
                uiTweenner[index].OnCompleteEvent += OnCompleteEndTween;
            }
        }
        this.OpenWindow();

        SoundManager.instance.PlaySoundAcionEvent(soundType, this.gameObject);
    }

    /// <summary>
    /// Closes the window before notifying listeners, so the popup is already closing when they
    /// react.
    /// </summary>
    private void OnCompleteEndTween()
    {
        this.CloseWindow();
        if (OnCompleteAllTweenEvent != null)
            OnCompleteAllTweenEvent();
        
    }

    public delegate void OnCompleteAllTweenHandler();
}
