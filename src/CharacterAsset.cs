using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The visible side of a battle character: the tile it stands on, its facing, tint, HUD and the
/// effects attached to it. Player and monster characters make one when they wake.
/// </summary>
public class CharacterAsset : ICharacterAsset
{
	/// <summary>
	/// Height above the character's feet where head effects and head attachments sit.
	/// </summary>
	public const float HeadHeight = 2.0f;

	private Character owner;
	private GameMapTile _tile = null;
	private Color _color = Color.white;
	private bool _isTextureSwapAnimation = false;
	private Dictionary<string, AttachedVFX> vfxs = new Dictionary<string, AttachedVFX>();

	public CharacterAsset(Character owner)
	{
		this.owner = owner;
	}

	#region ICharacterAsset

	/// <summary>
	/// Setting the tile also moves the character's mark from the old tile to the new one.
	/// </summary>
	public GameMapTile tile
	{
		get { return _tile; }
		set
		{
			if (_tile == value)
				return;

			if (_tile != null && _tile.character == owner)
				_tile.character = null;

			_tile = value;

			if (_tile != null)
				_tile.character = owner;
		}
	}

	public ResourceTemplate template
	{
		get { return (owner != null) ? owner.GetComponent<ResourceTemplate>() : null; }
	}

	public Color color
	{
		get { return _color; }
		set { ChangeTintColor(value); }
	}

	public void ChangeTintColor(Color tintColor)
	{
		_color = tintColor;
		if (owner == null)
			return;

		Renderer[] renderers = owner.GetComponentsInChildren<Renderer>(true);
		if (renderers == null)
			return;

		foreach (Renderer renderer in renderers)
		{
			foreach (Material material in renderer.materials)
			{
				if (material != null && material.HasProperty("_Color"))
					material.SetColor("_Color", tintColor);
			}
		}
	}

	public CharacterHUDGUI hud { get; set; }
	public EmoticonIcon emoticonGUI { get; set; }

	public float angle
	{
		get { return (owner != null) ? owner.transform.eulerAngles.y : 0f; }
	}

	/// <summary>
	/// The facing in eight steps of 45 degrees, Front at 0.
	/// </summary>
	public DirectionType direction
	{
		get
		{
			float normalized = Mathf.Repeat(angle + 22.5f, 360f);
			return (DirectionType)((int)(normalized / 45f) % 8);
		}
	}

	public void ResetPositionOnTile()
	{
		if (owner == null || _tile == null)
			return;

		owner.transform.position = _tile.transform.position;
		UpdateAllVFXs();
	}

	public void ResetRotationOnTile(DirectionType directionType)
	{
		if (owner == null)
			return;

		owner.transform.rotation = Quaternion.Euler(0f, (int)directionType * 45f, 0f);
	}

	public void LookAt(GameMapTile target)
	{
		if (owner == null || target == null)
			return;

		Vector3 delta = target.transform.position - owner.transform.position;
		if (Mathf.Abs(delta.x) < 0.0001f && Mathf.Abs(delta.z) < 0.0001f)
			return;

		float yaw = Mathf.Atan2(delta.x, delta.z) * Mathf.Rad2Deg;
		owner.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
	}

	public void FaceWith(Character target)
	{
		if (target == null || target.assets == null)
			return;

		LookAt(target.assets.tile);
	}

	public void CreateHud()
	{
		if (hud != null || owner == null)
			return;

		GameObject go = new GameObject(owner.name + "_HUD");
		hud = go.AddComponent<CharacterHUDGUI>();
		hud.Init(owner);
	}

	/// <summary>
	/// Carries another character along (as a child) or lets it go again.
	/// </summary>
	public void AttachCharacter(Character other, bool isAttatch)
	{
		if (owner == null || other == null)
			return;

		other.transform.parent = isAttatch ? owner.transform : owner.transform.parent;
	}

	public void AttatchToHead(Transform target, float offsetY, float offsetZ, bool isMove = false)
	{
		if (owner == null || target == null)
			return;

		target.parent = owner.transform;
		target.localPosition = new Vector3(0f, HeadHeight + offsetY, offsetZ);
	}

	public bool isTextureSwapAnimation { get { return _isTextureSwapAnimation; } }

	public void StartTextureSwapAnimation(DamageType damageType = default(DamageType))
	{
		_isTextureSwapAnimation = true;
	}

	public void StopTextureSwapAnimation()
	{
		_isTextureSwapAnimation = false;
	}

	public AttachedVFX GetRegisteredVFX(string name)
	{
		AttachedVFX vfx;
		return vfxs.TryGetValue(name, out vfx) ? vfx : null;
	}

	/// <summary>
	/// An effect registered again under the same name only counts up; it is removed when every
	/// registration is undone.
	/// </summary>
	public void RegisterVFX(AttachedVFX attachedVFX)
	{
		if (attachedVFX == null)
			return;

		AttachedVFX registered;
		if (vfxs.TryGetValue(attachedVFX.name, out registered))
		{
			registered.registeredCount++;
			return;
		}

		attachedVFX.registeredCount = 1;
		vfxs[attachedVFX.name] = attachedVFX;
		UpdateVFX(attachedVFX);
	}

	public void UnregisterVFX(string name)
	{
		AttachedVFX vfx;
		if (vfxs.TryGetValue(name, out vfx) == false)
			return;

		if (--vfx.registeredCount > 0)
			return;

		vfxs.Remove(name);
		vfx.Destroy();
	}

	public void UnregisterAllVFXs()
	{
		foreach (AttachedVFX vfx in vfxs.Values)
		{
			vfx.Destroy();
		}
		vfxs.Clear();
	}

	public void UpdateAllVFXs()
	{
		foreach (AttachedVFX vfx in vfxs.Values)
		{
			UpdateVFX(vfx);
		}
	}

	public void ShowAllVFXs(bool isShow)
	{
		foreach (AttachedVFX vfx in vfxs.Values)
		{
			vfx.Show(isShow);
		}
	}

	private void UpdateVFX(AttachedVFX vfx)
	{
		if (owner == null || vfx.gameObject == null)
			return;

		Vector3 position = owner.transform.position;
		if (vfx.isHeadVFX)
			position.y += HeadHeight;
		vfx.gameObject.transform.position = position;
	}
	#endregion

	#region IDataContainer

	public void StartGame()
	{
		CreateHud();
	}

	public void GameOver()
	{
		StopTextureSwapAnimation();
	}

	public void StartCampTurn()
	{
	}

	public void EndCampTurn()
	{
	}

	public void StartTurn()
	{
	}

	public void ClearTurn()
	{
	}

	public void EndTurn()
	{
	}

	public void StartSystemTurn()
	{
	}

	/// <summary>
	/// Attached effects follow the character every frame.
	/// </summary>
	public void Update()
	{
		UpdateAllVFXs();
	}

	public void ResumeGame()
	{
		ResetPositionOnTile();
	}
	#endregion
}
