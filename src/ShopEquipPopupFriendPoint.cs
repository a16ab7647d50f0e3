/*
 * Shows the friendship-point capsule popup. Buttons come in pairs per grade: the even index uses
 * that grade's capsule shop ID, and the odd index uses its related shop entry. SetShopData fills
 * friendCapsuleShopDatas in button order, sets each button title to its friendship price, and
 * shows the lock object of every grade above the hero's highest grade. A click finds the button's
 * index, stops if that grade's lock object is active, and otherwise passes the matching entry to
 * the base AskUseCapsule.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopEquipPopupFriendPoint : ShopEquipPopup
{
    // 텍스트 라벨(상점명)
    [SerializeField]
    protected UILabel titleTextLabel;

    // 창닫기 버튼.
    [SerializeField]
    private UIButton exitButton;

    // 버튼들..
    [SerializeField]
    private UIButton[] capsuleButton;

    [SerializeField]
    private GameObject[] offCapsuleGameObject;
    
    // 버튼 눌리면 넘겨줄 프렌드 캡슐 상점 데이터들..
    private List<ShopData> friendCapsuleShopDatas = new List<ShopData>();

    protected override void Awake()
    {
        // Set before base.Awake so the price sprite is ready before any purchase.
        purchaseType = RewardType.FriendshipPoint;
        priceSpriteName = SpriteManager.GetShopMoneyIconName(purchaseType);
        base.Awake();
    }

    /// <summary>
    /// 사용할 버튼과 상점창 이벤트 핸들러(버튼) 연결..
    /// </summary>
    protected override void OnEnable()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        UIEventListener.Get(exitButton.gameObject).onClick += OnClickClose;

        for (int i = 0; i < capsuleButton.Length; i++)
        {
            UIEventListener.Get(capsuleButton[i].gameObject).onClick += OnClickCapsuleButton;
        }

        // Registers the close handler as the back-key action; OnDisable removes it.
        InputController.instance.PushPopup(OnClickClose, false);
    }

    protected override void OnDisable()
    {
        if (exitButton != null)
        {
            UIEventListener.Get(exitButton.gameObject).onClick -= OnClickClose;
        }

        for (int i = 0; i < capsuleButton.Length; i++)
        {
            if (capsuleButton[i] != null)
            {
                UIEventListener.Get(capsuleButton[i].gameObject).onClick -= OnClickCapsuleButton;
            }
        }

        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickClose);
        }
    }

    /// <summary>
    /// 친밀도 캡슐 뽑기 화면 ShopData 기반 초기화..
    /// </summary>
    public void SetShopData(ShopData shopdata)
    {
        titleTextLabel.text = shopdata.name;

        // Cleared so repeated calls do not append to the earlier entries.
        friendCapsuleShopDatas.Clear();
        // 버튼 잠금 해제.
        for (int i = 0; i < offCapsuleGameObject.Length; i++)
        {
            if (offCapsuleGameObject[i] == null) { continue; }
            // Lock index i stands for grade i + 1. For example, with a highest grade of 2, locks 0
            // and 1 are hidden and locks from 2 up are shown.
            if(i+1 <= ShopManager.instance.characterHighestGrade)
            {
                offCapsuleGameObject[i].SetActive(false);
            }
            else
            {
                offCapsuleGameObject[i].SetActive(true);
            }
        }

        // ShopData 정보를 기반으로 각 텍스트 설정..
        for (int i = 0; i < capsuleButton.Length; i++)
        {
            // Example: button 3 gives gradeIndex 1 and is odd, so it uses the related shop entry
            // of FriendCapsuleShopID[1]; button 4 gives gradeIndex 2 and is even, so it uses
            // FriendCapsuleShopID[2] directly.
            int gradeIndex = i / 2;
            ShopData useData;
            if(i % 2 == 0)
            {
                useData = ShopDataManager.GetData(GameDefs.FriendCapsuleShopID[gradeIndex]);
            }
            else
            {
                int relatedShopId = ShopManager.instance.RelatedShopDataID(GameDefs.FriendCapsuleShopID[gradeIndex]);
                useData = ShopDataManager.GetData(relatedShopId);
            }

            capsuleButton[i].titleText = string.Format(StringTableManager.GetString(UIText.StatInteger), useData.friendPrice);

            // List index matches button index, which OnClickCapsuleButton relies on.
            friendCapsuleShopDatas.Add(useData);
        }
    }

    void OnClickClose(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShopEquipFriendPopup);
    }

    void OnClickCapsuleButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        for (int i = 0; i < capsuleButton.Length; i++)
        {
            // The clicked button is found by comparing GameObjects, since all buttons share this
            // handler.
            if (capsuleButton[i].gameObject != go) { continue; }
            int gradeIndex = i / 2;

            // Uses the lock state set in SetShopData; a null lock object counts as unlocked.
            if (offCapsuleGameObject[gradeIndex] != null && offCapsuleGameObject[gradeIndex].activeSelf == true) { return; }

            AskUseCapsule(friendCapsuleShopDatas[i], capsuleButton[i].titleText);
            break;
        }
    }
}
