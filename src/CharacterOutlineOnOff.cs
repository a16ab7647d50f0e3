using UnityEngine;

/// <summary>
/// Keeps a model's outline in step with the material set the model uses (lobby, dungeon hero or
/// dungeon lord): the outline is switched with GameRule.CharacterOutlineOnOff using that set.
/// </summary>
public class CharacterOutlineOnOff : MonoBehaviour
{
	private ResourceTemplate.MaterialMode _materialMode = ResourceTemplate.MaterialMode.lobby;
	private bool _isOn = false;

	public ResourceTemplate.MaterialMode materialMode
	{
		get { return _materialMode; }
		set { _materialMode = value; }
	}

	public bool isOn { get { return _isOn; } }

}
