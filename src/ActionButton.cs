/*
 * Drives an action button's look on top of SpriteOnOff's On/Off/None state: toggling, a lock
 * overlay, a mana label, a skill icon and an auto-move marker. Buttons whose GameObject name
 * contains "Skill" also get a UI effect the first time ActionButtonOn runs. Update hides that
 * effect while the game GUI shows a popup and shows it again when the popup closes. OnDestroy
 * removes the effect.
 */
using UnityEngine;

public class ActionButton : SpriteOnOff {
	[SerializeField] UISprite uiSkillIcon;
	[SerializeField] SpriteOnOff uiManaLabel;
	[SerializeField] SpriteOnOff uiLock;
	[SerializeField] SpriteOnOff uiAutoMove;

	GameObject uiEffect;
	GameObject uiEffectParent;

	bool _isLock = false;
	
	GameGUI gameGUI;

	public void Toggle() {
		// None counts as "not Off", so toggling from None gives Off, not On.
		state = (state == ButtonState.Off) ? ButtonState.On : ButtonState.Off;
	}

	public bool isLock { 
		get { return _isLock; }
		set {
			_isLock = value;

			// The overlay mapping is inverted: locking sets uiLock to Off and unlocking sets it to
			// On.
			if(_isLock) {
				uiLock.state = ButtonState.Off;	
			}
			else {
				uiLock.state = ButtonState.On;	
			}
		}
	}

	public void SetMana(int value) {
		if (uiManaLabel != null)
		{
			int count = UtilFunc.MinMax(0, value, int.MaxValue);
			uiManaLabel.SetLabel(count.ToString());
		}
	}

	public void SetSkillIcon(string spriteName) {
		if (uiSkillIcon != null)
		{
			// The atlas is assigned before the sprite name, so the name is looked up in the atlas
			// that matches the icon.
			uiSkillIcon.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(spriteName));
			uiSkillIcon.spriteName = spriteName;		
		}
	}
	
	void Awake() {
	}
	
	void Start() {
	}
	
	void OnEnable() { }

	void OnDisable() { }

	void OnDestroy() {
        if (uiEffect != null)
        {
            Destroy(uiEffect);
        }
	}

	void Update() {
		// There is nothing to sync until ActionButtonOn has created an effect.
		if (uiEffect == null)	return;

		// The GameGUI window is cached once found; until then the lookup is retried every frame.
		if (gameGUI == null)		gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
		if (gameGUI == null)		return;

		// SetActive is called only when the effect's active state differs from the popup state, so
		// a steady state costs no calls per frame.
		if(gameGUI.isShowPopup) {
			if(!uiEffect.gameObject.activeSelf){
				return;
			}

			uiEffect.gameObject.SetActive(false);
		}
		else {
			if(uiEffect.gameObject.activeSelf){
				return;
			}

			uiEffect.gameObject.SetActive(true);
		}


	}

	void Init() {	
	}

	public void ActionButtonOn() {
		state = ButtonState.On;

		// If the effect already exists, only its holder is reshown, because
		// ActionButtonNoneWithSelect hides the holder rather than the effect.
		if(name.Contains("Skill")) {
			if(uiEffect != null) {
				if(uiEffectParent != null)		uiEffectParent.SetActive(true);
				return;
			}

			uiEffect = EffectManager.PlayUIEffect(EffectId.ActionButtonOn,gameObject,true,true);
			if(uiEffect == null)		return;

			// A fresh holder is placed at local zero under the first On image, which requires
			// uiOnImages to have at least one entry. The effect is parented into the holder so
			// that toggling the holder hides or shows it.
			uiEffectParent = new GameObject();
			uiEffectParent.transform.parent = uiOnImages[0].transform;
			uiEffectParent.transform.localPosition = Vector3.zero;
			uiEffect.transform.parent = uiEffectParent.transform;			
			uiEffect.gameObject.SetActive(true);
		}
	}
	
	public void ActionButtonOff() {
		state = ButtonState.Off;
	}

	public void ActionButtonNone() {
		state = ButtonState.None;
	}	

	public void SetManaEnoughState(bool isEnough) {
		if (name.Contains("Skill") == false)		return;

		if(isEnough) {
			uiManaLabel.OnLabelActive(true);
			uiManaLabel.OffLabelActive(false);
		}
		else {
			uiManaLabel.OnLabelActive(false);
			uiManaLabel.OffLabelActive(true);
		}
	}

	public void ActionButtonNoneWithSelect() {
		state = ButtonState.None;
		
		// Even in the None state, every On image is forced visible while the effect holder is
		// hidden.
		foreach (GameObject item in uiOnImages) {
			item.gameObject.SetActive(true);
		}

		if(uiEffectParent != null) {
			uiEffectParent.SetActive(false);
		}
	}	

	public void SetAutoMoveState(bool isOn) {
		if(name.Contains("Skill") == false)		return;
		
		uiAutoMove.state = isOn ? ButtonState.On : ButtonState.Off;
	}	
}
