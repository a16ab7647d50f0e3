/*
 * Runs a popup where the player picks which equipment qualities and part types to block from
 * disassembly, then hands the selection to the equipment menu. Each group has a row of check
 * buttons backed by a parallel bool array, and the last button in each row acts as a select-all
 * toggle. OnEnable wires the click handlers, resets the choices and registers with the input
 * controller, and OnDisable undoes each of those subscriptions. All check buttons share one click
 * handler, which finds the clicked button's group and index and passes them to CheckButton. OK
 * sends both arrays to EquipmentMenuGUI.BlockSelect, and either OK or close hides the popup.
 */
using UnityEngine;

public class EquipmentDisassembleBlockCheckPopup : MonoBehaviour
{
	[SerializeField] UILabel	uiTitleLabel;
	[SerializeField] UILabel	uiDescLabel;
	[SerializeField] UILabel	uiQualitySubTitle;
	[SerializeField] UILabel	uiEquipPartsSubTitle;

	[SerializeField] UIButton	uiCloseButton;

	[SerializeField] UIButton	uiOkButton;

	[SerializeField] SpriteOnOff checkButton;
	[SerializeField] UIButton	_checkButton;
	[SerializeField] SpriteOnOff[] uiQualityCheckButton;
	[SerializeField] SpriteOnOff[] uiPartsCheckButton;

	/// <summary>
	/// One flag per check button, kept parallel to the button arrays. The last entry mirrors the
	/// select-all button. The arrays are allocated on the first enable and are also what OK passes
	/// on.
	/// </summary>
	bool[]		qualityChecked;
	bool[]		partsChecked;

	void Awake()
	{
		if( uiTitleLabel != null )
		{
			uiTitleLabel.text = StringTableManager.GetString(UIText.BlockDisassembleTitle);
		}
		if( uiDescLabel != null )
		{
			uiDescLabel.text = StringTableManager.GetString(UIText.BlockDisassembleDesc);
		}
		if( uiOkButton != null )
		{
			uiOkButton.titleText = StringTableManager.GetString(UIText.EquipDoDissemble);
		}
		if( uiQualitySubTitle != null )
		{
			uiQualitySubTitle.text = StringTableManager.GetString(UIText.OptionGraphicQuality);

		}
		if( uiEquipPartsSubTitle != null )
		{
			uiEquipPartsSubTitle.text =	StringTableManager.GetString(UIText.BlockDisassembleEquipParts);
		}
		// Indexes 0 to 3 are written directly, so each check button array needs at least four
		// entries. The fourth entry is the select-all toggle that CheckButton treats specially.
		if( uiQualityCheckButton != null )
		{
			uiQualityCheckButton[0].SetLabel( StringTableManager.GetString(EquipQuality.Normal) );
			uiQualityCheckButton[1].SetLabel( StringTableManager.GetString(EquipQuality.Rare) );
			uiQualityCheckButton[2].SetLabel( StringTableManager.GetString(EquipQuality.Epic) );
			uiQualityCheckButton[3].SetLabel( StringTableManager.GetString(UIText.BlockDisassembleSelectAll) );
		}
		if( uiPartsCheckButton != null )
		{
			uiPartsCheckButton[0].SetLabel( StringTableManager.GetString(UIText.EquipTypeWeapon) );
			uiPartsCheckButton[1].SetLabel( StringTableManager.GetString(UIText.EquipTypeArmor) );
			uiPartsCheckButton[2].SetLabel( StringTableManager.GetString(UIText.EquipTypeAcc) );
			uiPartsCheckButton[3].SetLabel( StringTableManager.GetString(UIText.BlockDisassembleSelectAll) );
		}
	}

	void OnEnable()
	{
		// Registers the close handler with the input controller's popup stack; OnDisable removes
		// it with RemoveAtPopupAction.
		InputController.instance.PushPopup( onClickCloseButton, false );
		AnimationUtil.PlayTweenWithChild(gameObject, true, (int)PopupAnimateIndex.Open);

		// Handlers added here are removed in OnDisable, so reopening the popup does not stack
		// duplicate subscriptions.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += onClickCloseButton;
		UIEventListener.Get(uiOkButton.gameObject).onClick += onClickOkButton;

		// Allocated only once, sized to the button arrays, and reused on later opens.
		if(qualityChecked == null && uiQualityCheckButton != null)
		{
			qualityChecked = new bool[uiQualityCheckButton.Length];
		}
		if(partsChecked == null && uiPartsCheckButton != null)
		{
			partsChecked = new bool[uiPartsCheckButton.Length];
		}

		// Every open resets the choices: all quality boxes off and all part boxes on, select-all
		// entries included, so earlier picks are not kept.
		if( uiQualityCheckButton != null )
		{
			for(int i=0; i<uiQualityCheckButton.Length; i++)
			{
				UIEventListener.Get(uiQualityCheckButton[i].gameObject).onClick += onClickCheckButton;

				uiQualityCheckButton[i].state = ButtonState.Off;
				qualityChecked[i] = false;
			}
		}

		if( uiPartsCheckButton != null )
		{
			for(int i=0; i<uiPartsCheckButton.Length; i++)
			{
				UIEventListener.Get(uiPartsCheckButton[i].gameObject).onClick += onClickCheckButton;

				uiPartsCheckButton[i].state = ButtonState.On;
				partsChecked[i] = true;
			}
		}
	}

	void OnDisable()
	{
		if( uiCloseButton != null )
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= onClickCloseButton;
		}
		if( uiOkButton != null )
		{
			UIEventListener.Get(uiOkButton.gameObject).onClick -= onClickOkButton;
		}
		if( uiQualityCheckButton != null )
		{
			for(int i=0; i<uiQualityCheckButton.Length; i++)
			{
				UIEventListener.Get(uiQualityCheckButton[i].gameObject).onClick -= onClickCheckButton;
			}
		}
		if( uiPartsCheckButton != null )
		{
			for(int i=0; i<uiPartsCheckButton.Length; i++)
			{
				UIEventListener.Get(uiPartsCheckButton[i].gameObject).onClick -= onClickCheckButton;
			}
		}

		if( InputController.instance != null )
			InputController.instance.RemoveAtPopupAction( onClickCloseButton );
	}

	/// <summary>
	/// Applies one click to the flags and button states of the chosen group, keeping the last
	/// (select-all) entry consistent with the others. The index must be within that group's arrays.
	/// </summary>
	void CheckButton(int index, bool isQualityCheck)
	{
		bool[] isChecked;
		SpriteOnOff[] checkButton;
		if(isQualityCheck)
		{
			isChecked		= qualityChecked;
			checkButton		= uiQualityCheckButton;
		}
		else
		{
			isChecked		= partsChecked;
			checkButton		= uiPartsCheckButton;
		}

		// Clicking select-all flips the whole row to the opposite of select-all's current state.
		// With four buttons all on, clicking index 3 turns all four off; if any was off, all four
		// turn on.
		if( index == checkButton.Length-1 )
		{
			if( isChecked[checkButton.Length-1] )
			{
				for(int i=0; i<checkButton.Length; i++)
				{
					isChecked[i] = false;
					checkButton[i].state = ButtonState.Off;
				}
			}
			else
			{
				for(int i=0; i<checkButton.Length; i++)
				{
					isChecked[i] = true;
					checkButton[i].state = ButtonState.On;
				}
			}
		}
		else
		{
			// A single box toggles, then select-all is recomputed from entries 0 to Length-2. For
			// example, with 0 and 2 on and 1 off, clicking 1 makes all three true, so entry 3 is
			// switched on; clicking 1 again switches entry 3 off.
			isChecked[index] = !isChecked[index];
			checkButton[index].state = isChecked[index] ? ButtonState.On : ButtonState.Off;

			bool isAllCheck = true;
			for(int i=0; i<isChecked.Length-1; i++ )
			{
				if(isChecked[i] == false)
				{
					isAllCheck = false;
				}
			}
			if(isAllCheck)
			{
				isChecked[isChecked.Length-1] = true;
				checkButton[isChecked.Length-1].state = ButtonState.On;
			}
			else
			{
				isChecked[isChecked.Length-1] = false;
				checkButton[isChecked.Length-1].state = ButtonState.Off;
			}
		}
	}

	private	void		onClickCloseButton( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		gameObject.SetActive(false);
	}

	private void		onClickOkButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Passes both flag arrays to the equipment menu window. Hiding the popup afterwards
		// triggers OnDisable, which unhooks the handlers.
		EquipmentMenuGUI gui = GUIManager.instance.GetWindow<EquipmentMenuGUI>(WindowType.EquipmentMenu);
		gui.BlockSelect( qualityChecked, partsChecked );
		
		gameObject.SetActive(false);
	}

	private	void		onClickCheckButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// One handler serves every check button, so both rows are scanned. The clicked GameObject
		// identifies the group and index.
		for( int i=0; i<uiQualityCheckButton.Length; ++i )
		{
			if(go == uiQualityCheckButton[i].gameObject)
			{
				CheckButton(i, true);
			}
		}
		for( int i=0; i<uiPartsCheckButton.Length; ++i )
		{
			if(go == uiPartsCheckButton[i].gameObject)
			{
				CheckButton(i, false);
			}
		}
	}
}
