/*
 * Plays a short intro when an expedition is sent out with two friends' mercenaries. It fills three
 * explanation labels and two portrait icons, fades in and out, then hides itself and signals
 * OnDirectionFinish. Awake clones the player portrait prefab from the widget window into the two
 * parent slots. ShowStart reads the expedition at the given index, gathers nicknames for valid
 * friend IDs, formats the reward texts and starts both tweens. OnCompleteFadeOut is the final
 * step: it unhooks itself from the fade-out tween and notifies listeners.
 */
using UnityEngine;

// 외부용병 2명으로 파견 보낸 (방랑자 한명이 아닌) 시작 연출 
public class ExpeditionStartSecondDirectionGUI : MonoBehaviour
{
    /// <summary>
    /// Listeners are called once the intro has finished and after the object has been hidden.
    /// </summary>
    public delegate void DelegateDirectionFinish();
    public event DelegateDirectionFinish OnDirectionFinish;

    [SerializeField]
    private UILabel _uiExplain1 = null;
    [SerializeField]
    private UILabel _uiExplain2 = null;
    [SerializeField]
    private UILabel _uiExplain3 = null;

    [SerializeField]
    private GameObject creatureIconParent = null;
    [SerializeField]
    private GameObject creatureIconParent2 = null;

    private PortraitIconAsPlayer creatureIcon = null;
    private PortraitIconAsPlayer creatureIcon2 = null;
    
    [SerializeField]
    private GameObject fadeInTween;
    [SerializeField]
    private GameObject fadeOutTween;    
    
    private void Awake()
    {    
        WidgetGUIPrefabs widgetWindow = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;        
        PortraitIconAsPlayer originalCreatureIcon = widgetWindow.playerIconPrefab;

        creatureIcon = Object.Instantiate(originalCreatureIcon) as PortraitIconAsPlayer;
        // Each clone is parented under its slot using the prefab's transform values, and its local
        // position is then zeroed so it sits at the slot's origin.
        UtilFunc.SetTransform(creatureIcon.gameObject, creatureIconParent.gameObject.transform, originalCreatureIcon.transform);        
        creatureIcon.transform.localPosition = Vector3.zero;

        creatureIcon2 = Object.Instantiate(originalCreatureIcon) as PortraitIconAsPlayer;
        UtilFunc.SetTransform(creatureIcon2.gameObject, creatureIconParent2.gameObject.transform, originalCreatureIcon.transform);
        creatureIcon2.transform.localPosition = Vector3.zero;        
    }
    
    public void ShowStart(byte expeditionIndex)
    {
        ExpeditionInfo expeditionInfo = ExpeditionManager.instance.GetExpeditionAtIndex(expeditionIndex);
        
        RegionData regionData = RegionDataManager.GetData(expeditionInfo.regionID);

        // Activating the object here, before the icons are used, also runs Awake the first time,
        // which creates the two icons.
        gameObject.SetActive(true);        
        
        string[] friendNickNames = new string[2];
        int friendNamesIndex = 0;
        // Friend slots with invalid IDs are skipped and valid names are packed from the front, so
        // friendNamesIndex ends up as the count of valid friends.
        for (int i = 0; i < 2; ++i)
        {
            long friendID = expeditionInfo.GetFriendID(i);
            if (Global.IsInvalidValue(friendID))
                continue;

            FriendInfo fd = FriendManager.instance.GetFriend(FriendType.Game, friendID);
            friendNickNames[friendNamesIndex] = fd.nickName;
            ++friendNamesIndex;
        }

        int levelAwakeningGetRune = 0;

        // The value is a base of 50 plus the lord's mastery bonus, so a bonus of 5 shows 55.
        levelAwakeningGetRune = 50 + LordUserManager.instance.lordData.lordMasteryPower.mercenaryExportBonusCount;

        _uiExplain1.text = string.Format(StringTableManager.GetString(UIText.ExpeditionRewardFriendMercanery1), levelAwakeningGetRune);
        // 드래고스톤은 고정 보상이라, 장신구 강화랑 다르게 보유양 체크할 필요 없음. 고정치
        _uiExplain3.text = string.Format(StringTableManager.GetString(UIText.ExpeditionRewardFriendMercanery3), 50);

        // Exactly one valid friend uses the single-name text; any other count uses the two-name
        // text.
        if(friendNamesIndex == 1)
        {
            _uiExplain2.text = string.Format(StringTableManager.GetString(UIText.ExpeditionRewardFriendMercanery21), friendNickNames[0]);
        }
        else
        {
            _uiExplain2.text = string.Format(StringTableManager.GetString(UIText.ExpeditionRewardFriendMercanery22), friendNickNames[0], friendNickNames[1]);
        }

        // 그 간단한 두명의 원정 유저 초상화 넣는게 아니라 용병으로 해야 하는거 참...
        creatureIcon.UpdateDisplay(expeditionInfo.GetFriendMercenary(0));
        creatureIcon2.UpdateDisplay(expeditionInfo.GetFriendMercenary(1));

        // The TweenAlpha on the fade-out object is the one whose completion event
        // OnCompleteFadeOut later unhooks from.
        AnimationUtil.PlayTweenWithChild(fadeInTween.gameObject, true, 1);
        AnimationUtil.PlayTweenWithChild(fadeOutTween.gameObject, true, 2);
    }

    public void OnCompleteFadeOut()
    {
        TweenAlpha tweenA = this.GetComponent<TweenAlpha>();

        // The handler is removed before anything else, so each subscription triggers it only once.
        fadeOutTween.GetComponent<TweenAlpha>().OnCompleteEvent -= OnCompleteFadeOut; 

        gameObject.SetActive(false);

        // The event is copied to a local before the null check, so a listener removed in between
        // cannot lead to calling null.
        DelegateDirectionFinish fn = OnDirectionFinish;
        if(fn != null)
        {
            fn();
        }
    }
}
