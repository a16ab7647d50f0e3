/*
 * Static info popup showing which daily dungeons are open on each of seven days. Awake fills the
 * title, the description, the day labels and three dungeon columns once, so nothing changes after
 * the popup is created. The popup closes through its close button or through the back action
 * registered in OpenWindow.
 */
using UnityEngine;

public class DailyDungeonInfoPopup : WindowGUI {
	[SerializeField]
	private UILabel						uiPopupTitle;
	[SerializeField]
	private UILabel						uiPopupDesc;
	[SerializeField]
	private UIButton					uiCloseButton;

	[SerializeField]
	private UILabel[]							uiDailys = new UILabel[7];
	[SerializeField]
	private DailyDungeonNameWithSprite[] 		uiDungeonA = new DailyDungeonNameWithSprite[7];
	[SerializeField]
	private DailyDungeonNameWithSprite[] 		uiDungeonB = new DailyDungeonNameWithSprite[7];
	[SerializeField] 	
	private DailyDungeonNameWithSprite[] 		uiDungeonC = new DailyDungeonNameWithSprite[7];

	protected override void Awake() {
		UIEventListener.Get(uiCloseButton.gameObject).onClick	+= OnCloseButtonPressed;

		uiPopupTitle.text	= StringTableManager.GetString(MenuType.DailyDungeon);
		uiPopupDesc.text	= StringTableManager.GetString(UIText.DailyInfoPopupDesc);

		// Uses uiDailys.Length, so the label count must not go past the DailyNameType values that
		// have text.
		for(int i = 0; i < uiDailys.Length; i ++) {
			uiDailys[i].text = StringTableManager.GetString((DailyNameType)i);
		}

		// A
		uiDungeonA[0].UpdateDisplay(DailyRegionType.ScissorCooCoo);
		uiDungeonA[1].UpdateDisplay(DailyRegionType.RockCooCoo);
		uiDungeonA[2].UpdateDisplay(DailyRegionType.PaperCooCoo);
		uiDungeonA[3].UpdateDisplay(DailyRegionType.ScissorCooCoo);
		uiDungeonA[4].UpdateDisplay(DailyRegionType.RockCooCoo);
		uiDungeonA[5].UpdateDisplay(DailyRegionType.PaperCooCoo);
		uiDungeonA[6].UpdateDisplay(DailyRegionType.Manastone);

		// B
		uiDungeonB[0].UpdateDisplay(DailyRegionType.ScissorRebirth);
		uiDungeonB[1].UpdateDisplay(DailyRegionType.RockRebirth);
		uiDungeonB[2].UpdateDisplay(DailyRegionType.PaperRebrith);
		uiDungeonB[3].UpdateDisplay(DailyRegionType.ScissorRebirth);
		uiDungeonB[4].UpdateDisplay(DailyRegionType.RockRebirth);
		uiDungeonB[5].UpdateDisplay(DailyRegionType.PaperRebrith);
		uiDungeonB[6].UpdateDisplay(DailyRegionType.Gold);

		// C
		uiDungeonC[0].UpdateDisplay(DailyRegionType.WeaphonSmelt);
		uiDungeonC[1].UpdateDisplay(DailyRegionType.ShieldSmelt);
		uiDungeonC[2].UpdateDisplay(DailyRegionType.AccessorySmelt);
		uiDungeonC[3].UpdateDisplay(DailyRegionType.WeaphonSmelt);
		uiDungeonC[4].UpdateDisplay(DailyRegionType.ShieldSmelt);
		uiDungeonC[5].UpdateDisplay(DailyRegionType.AccessorySmelt);
		uiDungeonC[6].UpdateDisplay(DailyRegionType.Sphinx);
	}

	protected override void OnEnable() {}
	protected override void OnDisable() {}
	protected override void Start() {}

	protected override void OnDestroy() {
		if (uiCloseButton != null) {
			UIEventListener.Get(uiCloseButton.gameObject).onClick	-= OnCloseButtonPressed;
		}
	}

	public override bool OpenWindow() {
		// Registers the close handler as the back action. CloseWindow removes it again.
		InputController.instance.PushPopup(OnCloseButtonPressed, false);
		return base.OpenWindow();
	}

	public override bool CloseWindow() {
		if (InputController.instance != null) {
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}
		
		return base.CloseWindow();
	}

	private void OnCloseButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		CloseWindow();
	}
}
