/*
 * Shows the reward for a completed achievement in a popup. OpenPopup resolves the reward through
 * AchieveDataManager.GetReward, opens the window only when there is a reward, and fills the icon
 * and count the same way the list row does. OpenWindow registers the OK handler with
 * InputController's popup stack and CloseWindow removes it. Pressing OK closes the popup, blocks
 * input with the InputBreaker window and plays the reward direction, whose completion handler
 * unblocks input.
 */
using UnityEngine;

public class AchievementRewardPopup : WindowGUI
{	
	[SerializeField]
	private UIButton uiOkButton;		//확인.

	[SerializeField]
	private UILabel uiGUITitle;			//타이틀

	[SerializeField]
	private UILabel uiRewardTitle;		//보상획득

	[SerializeField]
	private RewardIcon uiRewardIcon;	//보상 아이템
	
	[SerializeField]
	private UILabel uiRewardValue;		//보상 갯수
	
	[SerializeField] 
	private GameObject uiRewardBackground;

	public AchievementRewardPopup()
		: base()
	{
	}
	
	protected override void Awake()
	{
		LocalizeDisplayText();
	}
	
	protected override void OnEnable()
	{
		UIEventListener.Get(this.uiOkButton.gameObject).onClick += this.OnOkButtonPressed;			
	}
	
	protected override void OnDisable()
	{
		if(null != this.uiOkButton)
		{
			UIEventListener.Get(this.uiOkButton.gameObject).onClick -= this.OnOkButtonPressed;				
		}
	}

	protected override void OnDestroy()
	{
	}
	
	public override bool OpenWindow()
	{
		// Registered here and removed in CloseWindow, so the two overrides must stay paired.
		InputController.instance.PushPopup(this.OnOkButtonPressed);	
		
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{				
		InputController.instance.RemoveAtPopupAction(this.OnOkButtonPressed);
		return base.CloseWindow();
	}	
	
	private void LocalizeDisplayText()
	{			
		string text = StringTableManager.GetString(UIText.OK);
		this.uiOkButton.titleText = text;
		
		text = StringTableManager.GetString(UIText.AchievementRewardTitle);
		this.uiGUITitle.text = text;
	}
		
	public void OpenPopup(AchieveData data)
	{		
		this.uiRewardTitle.text = data.achieveName;			
		
		// 보상 아이콘 & 보상 갯수.
		RewardType rewardType = RewardType.None;
		int rewardIndex = 0; 
		int rewardValue = 0;
		AchieveDataManager.GetReward(data, out rewardType, out rewardIndex, out rewardValue);
		
		// With no reward the window is never opened, so nothing appears on screen.
		if(rewardType == RewardType.None)
		{
			this.uiRewardIcon.gameObject.SetActive(false);
			this.uiRewardValue.text = string.Empty;
			this.uiRewardValue.gameObject.SetActive(false);
			
			return;
		}
		
		OpenWindow();
		this.uiRewardIcon.gameObject.SetActive(true);
		this.uiRewardBackground.SetActive(true);
		this.uiRewardValue.text = string.Empty;
		this.uiRewardValue.gameObject.SetActive(false);
		switch(rewardType)
		{
		case RewardType.Equipment:		
			this.uiRewardIcon.ShowIconAsEquipment(rewardIndex, true);
			// Equipment icons are drawn without the background, unlike every other reward type.
			this.uiRewardBackground.SetActive(false);
			
			break;
			
		case RewardType.Monster:		this.uiRewardIcon.ShowIconAsMonster(rewardIndex, true, -1, rewardValue);break;
		case RewardType.Gene: 			this.uiRewardIcon.ShowIconAsGene(GeneDataManager.instance.GetGeneData(rewardIndex), rewardValue); break;
		case RewardType.Item:				
			this.uiRewardIcon.ShowIconAsItem(ItemManager.GetItem(rewardIndex), rewardValue);			
			break;			
		default:						
			this.uiRewardIcon.ShowIconAsCost(rewardType, rewardIndex); 
			// For cost types the index itself is the displayed amount.
			this.uiRewardValue.text = string.Format("{0}", rewardIndex); 
			this.uiRewardValue.gameObject.SetActive(true); 
			
			break;
		}			
		
		this.uiRewardIcon.ShowIconWithEffect(EffectId.RewardIconEffectBig);
		
		
		SoundManager.PlaySFX(UISoundType.Reward, base.gameObject);
	}
	
	private void OnOkButtonPressed(GameObject go)
	{		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();	
		
		//보상 연출.			
		GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		// OnCompleteRewardDirection removes this subscription and closes InputBreaker when the
		// direction finishes.
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent += OnCompleteRewardDirection;			
		GUIManager.instance.rewardManager.PlayDirection(false);
	}
	
	private void OnCompleteRewardDirection()
	{
		GUIManager.instance.rewardManager.OnCompleteRewardDirectEvent -= OnCompleteRewardDirection;
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
	}
}
