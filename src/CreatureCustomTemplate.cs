using UnityEngine;

/// <summary>
/// Per-model display settings placed on a creature prefab: a scale applied on top of the model's
/// own scale in the lobby, and the angle the model shows in the costume and soul gear windows
/// (Vector3.one means none).
/// </summary>
public class CreatureCustomTemplate : MonoBehaviour
{
	[SerializeField]
	private Vector3 _lobbyOffsetScale = Vector3.one;
	[SerializeField]
	private Vector3 _costumeGUIAngle = Vector3.one;

	public Vector3 lobbyOffsetScale
	{
		get { return _lobbyOffsetScale; }
		set { _lobbyOffsetScale = value; }
	}

	public Vector3 costumeGUIAngle
	{
		get { return _costumeGUIAngle; }
		set { _costumeGUIAngle = value; }
	}
}
