using UnityEngine;

/// <summary>
/// Pause 맵 정보GUI 클래스.
/// </summary>	
public class PauseMapInfo : WindowGUI
{
	#region Enum
	#endregion

	#region Public, Protected Married Variable
	#endregion

	#region Public, Protected Default Variable
	#endregion

	#region Inspector
	[SerializeField]
	private UILabel					uiDesc;
	#endregion

	#region Private Variable
	#endregion

	#region Mono
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void OnEnable()
	{
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	protected override void OnDisable()
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start()
	{
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
	}
	#endregion	

	#region Public, Protected Do Function
	/// <summary>
	/// windows open
	/// </summary>
	public override bool OpenWindow()	{
		return base.OpenWindow();
	}

	/// <summary>
	/// windows close
	/// </summary>
	public override bool CloseWindow()	{
		return base.CloseWindow();
	}

	/// <summary>
	/// Writes the current dungeon's name and main description on two lines. It requires curDungeon
	/// to be set. It passes null where PauseMissionInfo passes curRegion.
	/// </summary>
	public void StartGame() {
		DungeonData dungeon = DungeonManager.instance.curDungeon;

		uiDesc.text = string.Format("{0}\n{1}", GameRule.instance.GetDungeonName(dungeon, null), dungeon.mainDesc);
	}
	#endregion
}
