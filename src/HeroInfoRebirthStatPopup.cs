/*
 * Shows a creature's stats as they would be after rebirth. UpdateDisplay builds a
 * CreatureDataContainer for the given creature id at the max level and grade for the given
 * rebirthCount, formats its stats into labels and spawns a lobby model under uiCreatureParent.
 * Tapping the model plays its animation, and dragging rotates it. The model is destroyed and
 * unused assets are unloaded before each new display, on disable and on destroy; disabling also
 * raises OnCloseEvent.
 */
using UnityEngine;
using System;

#region class HeroInfoRebirthStatPopup

public class HeroInfoRebirthStatPopup : WindowGUI 
{	
    #region UI : Inspector		
	
	[SerializeField] private UILabel uiName;
	[SerializeField] private UILabel maxLabel;
	[SerializeField] private UILabel uiLevel;
	[SerializeField] private GradesGroupGUI uiGrade;
	[SerializeField] private UILabel uiHP;
	[SerializeField] private UILabel uiMP;
	[SerializeField] private UILabel uiAP;
	[SerializeField] private UILabel uiDR;
    [SerializeField] private UILabel uiDGR;
    [SerializeField] private UILabel uiCR;
    [SerializeField] private UILabel uiMastery;
    [SerializeField] private UILabel uiCooper;
    [SerializeField] private UILabel uiMovePoint;
    [SerializeField] private UILabel uiGrowth;
	[SerializeField] private GameObject uiCreatureParent;
	[SerializeField] private GameObject uiCreatureTouch;
    [SerializeField] private UIButton uiCloseButton;

    /// <summary>
    /// Needs at least ten entries, since Start fills indexes 0..9 in fixed stat order.
    /// </summary>
    [SerializeField] private UILabel[] uiStatTitles;
	
	#endregion

    #region 델리게이트 
    
    public delegate void OnCloseHandler();

    /// <summary>
    /// Raised from OnDisable, so listeners hear about every deactivation, not only presses of the
    /// close button.
    /// </summary>
    public event OnCloseHandler OnCloseEvent;
	
	#endregion

	#region 변수

	/// <summary>
	/// The spawned creature model. This popup owns it and releases it through Destory.
	/// </summary>
	private GameObject uiCreature;

    #endregion

    #region Override : UI

    protected override void Awake()
    {
        maxLabel.text = StringTableManager.GetString(UIText.CommonMaxLevel);

		UIEventListener.Get(uiCreatureTouch.gameObject).onClick += OnTouchCreature;
		UIEventListener.Get(uiCreatureTouch.gameObject).onDrag += OnDragCreature;

        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonsPressed;
    }

	protected override void OnEnable()
    {
	}
	
	/// <summary>
	/// Any path that closes the window deactivates it, so listeners are told and the model is
	/// released here.
	/// </summary>
	protected override void OnDisable()
    {
		if(OnCloseEvent != null) {
			OnCloseEvent();
		}
		Destory();
	}	

    protected override void Start()
    {
        uiStatTitles[0].text = StringTableManager.GetString(UIText.CommonHp);
        uiStatTitles[1].text = StringTableManager.GetString(UIText.CommonMp);
        uiStatTitles[2].text = StringTableManager.GetString(UIText.CommonAp);
        uiStatTitles[3].text = StringTableManager.GetString(UIText.CommonDr);
        uiStatTitles[4].text = StringTableManager.GetString(UIText.CommonDgr);
        uiStatTitles[5].text = StringTableManager.GetString(UIText.CommonCr);
        uiStatTitles[6].text = StringTableManager.GetString(UIText.CommonMastery);
        uiStatTitles[7].text = StringTableManager.GetString(UIText.CommonCoopPower);
        uiStatTitles[8].text = StringTableManager.GetString(UIText.CommonMoveRange);
        uiStatTitles[9].text = StringTableManager.GetString(UIText.CommonGrowth);
    }

	protected override void OnDestroy()
	{
		if(uiCreatureTouch != null){
			UIEventListener.Get(uiCreatureTouch.gameObject).onClick -= OnTouchCreature;
			UIEventListener.Get(uiCreatureTouch.gameObject).onDrag -= OnDragCreature;
		}

        if(uiCloseButton != null) 
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonsPressed;
        }

		Destory();
    }

	/// <summary>
	/// Registers the close handler on InputController's popup stack when the window opens.
	/// CloseWindow removes it, after checking that the controller still exists.
	/// </summary>
	public override bool OpenWindow()
	{
		InputController.instance.PushPopup(OnCloseButtonsPressed, false);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		if(InputController.instance) {
			InputController.instance.RemoveAtPopupAction(OnCloseButtonsPressed);
		}
		return base.CloseWindow();
	}

    #endregion


    #region method : UI

    /// <summary>
    /// targetCreature is used only when creating the model; the stats come from
    /// rebirthCreaturenID's data at maxLevel and grade rebirthCount+1. Example: rebirthCount 1
    /// shows grade 2 and a level of maxLevel/maxLevel.
    /// </summary>
    public void UpdateDisplay(InventoryCreatureData targetCreature, int rebirthCreaturenID, int rebirthCount)
	{	
        int maxLevel=GameRule.GetMaxLevelAsRebirth(rebirthCount); 

		CreatureData cdata = CreatureDataManager.GetData(rebirthCreaturenID);
		CreatureDataContainer cdc = new CreatureDataContainer(null, cdata, LordType.Creature, null);
		cdc.level = (byte)maxLevel;
		cdc.grade = (byte)(rebirthCount+1);
		
		uiName.text = GameRule.GetCreatureFullName(cdata.title, cdata.name);		
		uiLevel.text = string.Format("{0}/{1}", maxLevel, maxLevel);
        uiGrade.UpdateDisplay(rebirthCount + 1);

        string hp = StatStringManager.MaxHPString(cdc);
        string mp = StatStringManager.MaxMPString(cdc);
        string ap = StatStringManager.MaxAPString(cdc);
        string dr = StatStringManager.MaxDRString(cdc,false);
        string dgr = StatStringManager.MaxDGRString(cdc,false);
        string cr = StatStringManager.MaxCRString(cdc,false);
        string mastery = StatStringManager.MaxMasteryString(cdc,false);

        // hp
        uiHP.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), hp));

        // mp
        uiMP.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), mp));

        // ap
        uiAP.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), ap));

        // dr
        uiDR.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), dr));

        // cr
        uiCR.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), cr));

        // dgr
        uiDGR.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), dgr));

        // mastery
        uiMastery.text = string.Format(string.Format(StringTableManager.GetString(UIText.StatInteger), mastery));

        // moving point
        uiMovePoint.text = string.Format("{0}", cdc.movingRange);

        // coop
        uiCooper.text = string.Format("{0}", System.Enum.GetName(typeof(ScoreGradeType), (int)ScoreGradeType.SS - cdc.coopPlayGrade));

        // growth
        uiGrowth.text = string.Format("{0}", StatStringManager.MaxGrowthString(cdc.data));

        // Removes the previous model before spawning a new one, so only one model exists at a
        // time.
        Destory();

        CreatureOption c = CreatureOptionManager.instance.GetCreatureOption(rebirthCreaturenID);
        uiCreature = ResourceManager.CreateCreaturePrefabInLobby(rebirthCreaturenID, true, true, c.isShowSoulGear, null, targetCreature, null);
		
		// The parent is reset to identity so the model is scaled and placed without inherited
		// rotation.
		uiCreatureParent.transform.localRotation = Quaternion.identity;

        GUIManager.instance.SetModelScale(uiCreature, uiCreatureParent.transform, GameDefs.modelScaleMultiInLobby);

		SpinWithMouse spinComponent = uiCreature.GetComponent<SpinWithMouse>();
		
		if(spinComponent == null) {
			spinComponent = uiCreature.AddComponent<SpinWithMouse>();
		}

		// The model is detached while the parent takes the spinner's rotation, then reattached.
		// This keeps the model's world orientation while later drags rotate the parent.
		Quaternion qua = spinComponent.GetRotation();

		uiCreature.transform.parent = null;
	
		uiCreatureParent.transform.localRotation = qua;

		uiCreature.transform.parent = uiCreatureParent.transform;
	}

	/// <summary>
	/// Can run any number of times: a null model is skipped and the field is cleared.
	/// UnloadUnusedAssets runs on every call, including the one at the start of each UpdateDisplay.
	/// </summary>
	public void Destory()
	{
		if(uiCreature != null)
		{
			GameObject.Destroy(uiCreature);
		}
		uiCreature = null;
		
		Resources.UnloadUnusedAssets();
	}

    #endregion

    #region event

	// 닫기 
	private void OnCloseButtonsPressed(GameObject go)
	{
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
    }

	private void OnTouchCreature(GameObject go)
	{
		// A tap replays the model's animation only when the model has a PrefabAnimationPlay
		// component.
		PrefabAnimationPlay changeAnimation = uiCreature.GetComponent<PrefabAnimationPlay>();
		
		if(changeAnimation != null) {
			changeAnimation.PlayAnimation();
		}
	}

	private void OnDragCreature(GameObject go, Vector2 delta)
	{
		// A horizontal drag turns the parent around its local Z axis by half a degree per unit of
		// delta.x, in the opposite direction; for example, delta.x 20 gives -10 degrees.
		float rotateY = -0.5f*delta.x;
		uiCreatureParent.transform.Rotate(new Vector3(0,0,1f), rotateY);
	}

    #endregion
}

#endregion
