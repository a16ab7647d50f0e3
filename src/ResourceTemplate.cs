using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the root of a character model: the names of its animation clips, the effects of its
/// animations and skills, the HUD anchor, and the outline settings of its materials.
/// </summary>
public class ResourceTemplate : MonoBehaviour
{
	/// <summary>
	/// Where the model is shown; selects the outline width of MaterialInfo.
	/// </summary>
	public enum MaterialMode
	{
		lobby = 0,
		dungeonHero = 1,
		dungeonLord = 2,
		GUI = 3,
	}
	
	[System.Serializable]
	public class AnimationName
	{
		public AnimationType animationType;
		public string clipName;
	}
	
	[SerializeField]
	private AnimationName[] animationNames = new AnimationName[0];
	
	[SerializeField]
	private VfxInfo[] vfxInfos = new VfxInfo[0];
	
	[SerializeField]
	private MaterialInfo[] _materials = new MaterialInfo[0];
	
	[SerializeField]
	private float _outlineScale = 1f;
	
	[SerializeField]
	private GameObject _hudNode = null;
	
	[SerializeField]
	private GameObject eyeBlink = null;
	
	#region Property
	public MaterialInfo[] materials { get { return _materials; } }
	public float outlineScale { get { return (_outlineScale > 0f) ? _outlineScale : 1f; } }
	
	/// <summary>
	/// Where the HUD and marks over the character are placed; the model itself when not set.
	/// </summary>
	public GameObject hudNode { get { return (_hudNode != null) ? _hudNode : gameObject; } }
	
	public bool isAutoEyeBlink { get; private set; }
	
	/// <summary>
	/// Material mode waiting to be applied when the model starts.
	/// </summary>
	public MaterialMode reservedMaterialMode { get; private set; }
	public bool hasReservedMaterialMode { get; private set; }
	#endregion
	
	void Awake()
	{
		isAutoEyeBlink = true;
	}
	
	void Start()
	{
		if (hasReservedMaterialMode)
		{
			hasReservedMaterialMode = false;
			GameRule.CharacterOutlineOnOff(gameObject, true, reservedMaterialMode);
		}
	}
	
	#region Animation
	/// <summary>
	/// Clip name of the animation; the type's name where the model names no other clip.
	/// </summary>
	public string GetAnimationName(AnimationType animationType)
	{
		for (int i = 0; i < animationNames.Length; i++)
		{
			if (animationNames[i] != null && animationNames[i].animationType == animationType && !string.IsNullOrEmpty(animationNames[i].clipName))
			{
				return animationNames[i].clipName;
			}
		}
		return (animationType == AnimationType.None) ? string.Empty : animationType.ToString();
	}
	
	private AnimationState GetAnimationState(AnimationType animationType)
	{
		Animation animation = GetComponent<Animation>();
		if (animation == null) return null;
		
		string clipName = GetAnimationName(animationType);
		if (string.IsNullOrEmpty(clipName)) return null;
		
		return animation[clipName];
	}
	
	/// <summary>
	/// Length of the clip in seconds, 0 without one.
	/// </summary>
	public float GetTotalTimeOfAnimation(AnimationType animationType)
	{
		AnimationState state = GetAnimationState(animationType);
		return (state != null) ? state.length : 0f;
	}
	
	/// <summary>
	/// Seconds left until the clip ends; the whole length when it is not playing.
	/// </summary>
	public float GetRemainTimeOfAnimation(AnimationType animationType)
	{
		AnimationState state = GetAnimationState(animationType);
		if (state == null) return 0f;
		
		Animation animation = GetComponent<Animation>();
		if (animation == null || !animation.IsPlaying(state.name)) return state.length;
		
		return Mathf.Max(0f, state.length - state.time);
	}
	
	/// <summary>
	/// Turns the automatic eye blinking of the model on or off (off while it casts).
	/// </summary>
	public void AutoEyeBlink(bool enable)
	{
		isAutoEyeBlink = enable;
		if (eyeBlink != null) eyeBlink.SetActive(enable);
	}
	#endregion
	
	#region Vfx
	public VfxInfo GetVfxInfoWithAnimation(AnimationType animationType)
	{
		for (int i = 0; i < vfxInfos.Length; i++)
		{
			if (vfxInfos[i] != null && vfxInfos[i].animationType == animationType) return vfxInfos[i];
		}
		return null;
	}
	
	public VfxInfo GetVfxInfoWithSkillId(int skillId)
	{
		for (int i = 0; i < vfxInfos.Length; i++)
		{
			if (vfxInfos[i] != null && vfxInfos[i].skillId == skillId) return vfxInfos[i];
		}
		return null;
	}
	#endregion
	
	#region Material
	/// <summary>
	/// The outline for this mode is applied when the model starts.
	/// </summary>
	public void ReserveToApplyMaterialInfo(MaterialMode materialMode)
	{
		reservedMaterialMode = materialMode;
		hasReservedMaterialMode = true;
	}
	
	public void ApplyEquipMaterialOutLineWidth(Material material, float width)
	{
		if (material == null) return;
		material.SetFloat("_Outline", width);
	}
	
	public void ApplyEquipMaterialOutLineColor(Material material, Color color)
	{
		if (material == null) return;
		material.SetColor("_OutlineColor", color);
	}
	#endregion
}
