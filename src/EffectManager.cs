/*
 * Spawns particle effect prefabs loaded from asset bundles, either by a table id (looked up in
 * ETCFXManager for the prefab and sound names) or by a prefab name. The public play and create
 * methods all lead to the private CreateEffect, which instantiates the prefab, attaches a
 * ParticleScaler and, when asked, a DestoryEffectTimer, and places the copy under its owner.
 * RegisterEffect then moves self-destroying effects under the lazily created singleton. The
 * singleton also keeps a list of effects drawn at UI depth and a list of callers currently asking
 * to hide them, so those effects stay hidden while any caller remains.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectManager : MonoBehaviour	
{
	/// <summary>
	/// Base folder passed to ResourceManager.GetAssetBundlePath for every effect bundle path built
	/// here.
	/// </summary>
	public static readonly string EffectPath = "/Resources/Effect";

	private static EffectManager _instance				= null;
	/// <summary>
	/// Callers are matched by reference, and each caller appears at most once because
	/// SetActiveAllUIDepthEffect checks for it before adding.
	/// </summary>
	private List<object> _deactiveEffectCallerList		= new List<object>();			// object참조형으로 호출자 리스트를 추가 제거 하면서 카운트를 계산(0보다 크면 효과를 비활성)
	/// <summary>
	/// Entries read as null once their objects are destroyed, and SetActiveAllUIDepthEffect prunes
	/// them.
	/// </summary>
	private List<GameObject> _uiDepthEffects			= new List<GameObject>();		// 현재 활성화된 ui depth 이펙트

	public static EffectManager instance
	{
		get
		{
			// Prefers an EffectManager already in the scene and otherwise creates one under
			// GameApp; if GameApp.instance is also null this returns null, which RegisterEffect
			// and EffectSwitch check for.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EffectManager)) as EffectManager;
				if (_instance == null && GameApp.instance != null)
				{
					GameObject go = new GameObject("EffectManager");
					_instance = go.AddComponent<EffectManager>();

					go.transform.parent = GameApp.instance.transform;
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Reattaches the manager under GameApp with zero local position and unit scale, which also
	/// moves every registered effect parented to it.
	/// </summary>
	public void ResetTransform()
	{
		transform.parent = GameApp.instance.transform;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
	}

	void Awake() { }
	void Start() {}
	void OnEnable() {}
	void OnDisable() { }
	void OnDestroy() {}

	#region ########## PUBLIC FUNCTION ########## 

	/// <summary>
	/// When wantToDestroy is true, RegisterEffect re-parents the copy under the manager, so it no
	/// longer follows the owner after spawning. The sound named in the ETCFX row plays on the
	/// owner, or on the effect itself when there is no owner; an empty sound name plays nothing.
	/// </summary>
	public static GameObject PlayEffect(EffectId effectId, GameObject effectOwner, bool wantToDestroy = true, bool isPlaySound = true)
	{
        GameObject effectInstance = CreateEffect(effectId, effectOwner, wantToDestroy);
		if (wantToDestroy)
			RegisterEffect(effectInstance);

		if (isPlaySound)
		{
			ETCFX data = ETCFXManager.GetDataAtIndex((int)effectId);
			if (data != null)
			{
				string audioItemName = data.sound;
				if (Global.IsValidValue(audioItemName) == true)
				{
					SoundManager.PlaySFXOfCreature(audioItemName, effectOwner != null ? effectOwner : effectInstance);
				}
			}
		}
		return effectInstance;
	}

	/// <summary>
	/// The name serves as the bundle asset name and, together with splitResourceName, as the input
	/// to the bundle path. A missing prefab yields null, which RegisterEffect ignores, and no sound
	/// is played here.
	/// </summary>
	public static GameObject PlayEffect(string effectName, GameObject effectOwner, bool splitResourceName = false, bool wantToDestroy = true, float rescaler = -1f)
	{
		if (Global.IsInvalidValue(effectName))
			return null;

        GameObject effectInstance = null;
        string fullPathEffectName = ResourceManager.GetAssetBundlePath(EffectPath, effectName, splitResourceName);
        GameObject effectPrefab = ResourceManager.LoadResourceFromAssetBundle<GameObject>(fullPathEffectName, effectName, true);
        if (effectPrefab != null)
        {
			effectInstance = CreateEffect(effectPrefab, effectOwner, wantToDestroy);
			ResourceManager.RestoreShader(effectInstance);
        }

        if (wantToDestroy == true)
		{
			RegisterEffect(effectInstance);
		}

        return effectInstance;
    }


	/// <summary>
	/// 카메라 연출이 필요한 이펙트인지
	/// </summary>
	public static bool HasCameraAction(string effectName, bool splitResourceName = false)
	{
		if (Global.IsInvalidValue(effectName))
			return false;

		string fullPathEffectName = ResourceManager.GetAssetBundlePath(EffectPath, effectName, splitResourceName);
		GameObject effectPrefab = ResourceManager.LoadResourceFromAssetBundle<GameObject>(fullPathEffectName, effectName, true);
		if (effectPrefab == null)
			return false;

		// Only the prefab root is checked for CameraActionBySkill, not its children.
		if (effectPrefab.GetComponent<CameraActionBySkill>() != null)
			return true;

		return false;
	}

	/// <summary>
	/// The effect gets no timer from this code and is not registered, so the caller owns its
	/// lifetime. Afterwards it can match the render queue of the owner's nearest UIPanel, play the
	/// table sound, and scale particle start sizes by the UI root scale.
	/// </summary>
	public static GameObject PlayUIEffect(EffectId effectID, GameObject effectOwner, bool isRenderQueue = true, bool isPlaySound = true)
	{
		GameObject effect = LoadEffect(effectID);
		if (effect == null)
		{
			return null;
		}

		GameObject effectInstance = CreateEffect(effect, effectOwner, false);
		if (effectInstance == null)
		{
			return null;
		}
		
		// Assigning a parent in CreateEffect keeps the world scale, which changes the local scale
		// under a scaled UI hierarchy; copying the prefab's local scale restores its authored
		// size.
		effectInstance.transform.localScale = effect.transform.localScale;
		effectInstance.gameObject.SetActive(true);

		if (isRenderQueue && effectInstance != null && effectOwner != null)
		{
			UIPanel uiPanel		= NGUITools.FindInParents<UIPanel>(effectOwner);
			// An NGUISetRenderQueue is added only when the prefab lacks one, and it is tied to the
			// panel found above the owner.
			NGUISetRenderQueue rq	= effectInstance.GetComponent<NGUISetRenderQueue>();
			if (rq == null)
			{
				rq = effectInstance.gameObject.AddComponent<NGUISetRenderQueue>();
			}
			rq.SetRenderQueue(uiPanel, 100);
		}

		if (isPlaySound)
		{
			ETCFX data = ETCFXManager.GetDataAtIndex((int)effectID);
			string audioItemName = data.sound;

			if (Global.IsValidValue(audioItemName) == true)
			{
				SoundManager.PlaySFXOfCreature(audioItemName, effectOwner != null ? effectOwner : effectInstance);
			}
		}

		// UI 이펙트를 위한 코드입니다. 해상도 달라지면 이펙트도 달라지는 문제 해결.
		GameObject rootGO		= GUIManager.instance.UIRootGameObject;
		// Ratio of the UI root's x scale to a fixed reference scale. A root scaled exactly at that
		// reference gives 1 and leaves sizes alone, and one twice as large doubles each start
		// size; without a UI root the factor is 1.
		float targetScale		= rootGO == null ? 1f : (rootGO.transform.localScale.x / 0.002502201f);
		ParticleSystem[] childs	= effectInstance.GetComponentsInChildren<ParticleSystem>();
		if (childs != null)
		{
			for (int i = 0; i < childs.Length; ++i)
			{
				if (childs[i] != null)
					childs[i].startSize *= targetScale;
			}
		}

		return effectInstance;
	}


	/// <summary>
	/// Looks up the ETCFX row at the enum's integer value and loads the prefab named by its prefab
	/// field; an unknown id or a missing asset returns null.
	/// </summary>
	public static GameObject LoadEffect(EffectId effectId)
	{
		ETCFX data = ETCFXManager.GetDataAtIndex((int)effectId);
		if (data == null)
			return null;

		string effectName = string.Empty;
		effectName = ResourceManager.GetAssetBundlePath(EffectPath, data.prefab);

        GameObject effectPrefab = ResourceManager.LoadPrefabFromAssetBundle(effectName, data.prefab, true);
		if (effectPrefab == null)
		{
			return null;
		}
		return effectPrefab;
	}

	/// <summary>
	/// Same as the id version but by prefab name; splitResourceName only affects how the bundle
	/// path is built.
	/// </summary>
	public static GameObject LoadEffect( string effectName, bool splitResourceName = false )
	{
		if (Global.IsInvalidValue(effectName))
			return null;

		string assetName	= ResourceManager.GetAssetBundlePath(EffectPath, effectName, splitResourceName);
		
        GameObject effectPrefab = ResourceManager.LoadPrefabFromAssetBundle(assetName, effectName, true);
        return effectPrefab;
    }


	/// <summary>
	/// Public id-based entry to the private overload. It does not register the effect, so with
	/// wantToDestroy the effect gets a timer but stays parented to its owner.
	/// </summary>
	public static GameObject CreateEffect(EffectId effectId, GameObject effectOwner, bool wantToDestroy = true)
	{
		GameObject effectObject = LoadEffect(effectId);
		if (effectObject == null)
		{
			return null;
		}

		GameObject effectInstance = CreateEffect(effectObject, effectOwner, wantToDestroy);
		if (effectInstance == null)
		{
			return null;
		}

		return effectInstance;
	}
	
	/// <summary>
	/// Instantiates at the owner's position, then parents to the owner and copies the prefab's
	/// local position and rotation. The final placement is therefore the prefab's offset relative
	/// to the owner, or world space when there is no owner.
	/// </summary>
	private static GameObject CreateEffect( GameObject effectPrefab, GameObject effectOwner, bool wantToDestroy = true, float rescaler = -1f )
	{
		if (effectPrefab == null) return null;
		
		GameObject	effectInstance = null;
		if (effectOwner == null)			effectInstance = Instantiate(effectPrefab) as GameObject;
		else								effectInstance = Instantiate(effectPrefab, effectOwner.transform.position, Quaternion.identity) as GameObject;
		if (effectInstance == null) return null;

		ParticleScaler particleScaler = effectInstance.GetComponent<ParticleScaler>();
		if (particleScaler == null)			particleScaler = effectInstance.AddComponent<ParticleScaler>();

		if (rescaler > 0)
		{
			// A positive rescaler is relative to the component's current particleScale: rescaler 2
			// with particleScale 0.5 sets scale 1. The default of -1 skips rescaling.
			rescaler *= particleScaler.particleScale;
			particleScaler.SetScale(rescaler);
		}

		// Prefabs whose names begin with ETC_ get no DestoryEffectTimer here, even when
		// wantToDestroy is true.
		if (wantToDestroy && effectPrefab.name.StartsWith("ETC_") == false)
		{
			DestoryEffectTimer destoryEffectTimer = effectInstance.GetComponent<DestoryEffectTimer >();
			if (destoryEffectTimer == null)		destoryEffectTimer = effectInstance.AddComponent<DestoryEffectTimer >();
		}

		// 배치
		Transform ins_transform = effectInstance.transform;
		Transform ori_transform = effectPrefab.transform;
		ins_transform.parent	= effectOwner != null ? effectOwner.transform : null;
		ins_transform.localPosition	= ori_transform.localPosition;
		ins_transform.localRotation	= ori_transform.localRotation;

		ResourceManager.RestoreShader(effectInstance);
		return effectInstance;
	}

	/// <summary>
	/// Moves the effect under the manager, where ReduceDestroyTimeEffect scans, and adds a
	/// DestoryEffectTimer whatever the prefab name. It does nothing if the effect is null or no
	/// manager can be obtained.
	/// </summary>
	private static void RegisterEffect(GameObject effectGo)
	{
		if (effectGo == null || instance == null)
		{
			return;
		}

		effectGo.transform.parent = instance.transform;
		if (effectGo.GetComponent<DestoryEffectTimer >() == null)
		{
			effectGo.AddComponent<DestoryEffectTimer>();
		}
	}


	/// <summary>
	/// Switches every material on every child renderer to Transparent/VertexLit and tweens alpha
	/// toward the target over tweeningTime. renderer.materials hands out per-renderer material
	/// copies, and one tween is started per material on the same GameObject.
	/// </summary>
	public static void SetAlpha(GameObject go, float alpha, float tweeningTime = 0.0f)
	{
		Renderer[] rendereres = go.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in rendereres)
		{
			foreach (Material material in renderer.materials)
			{
				if (material.shader.name != "Transparent/VertexLit")
				{
					material.shader = Shader.Find("Transparent/VertexLit");
				}

				LeanTween.alpha(renderer.gameObject, alpha, tweeningTime);
			}
		}
	}

	public static void PlayHeavyDamageEffect()
	{
		// 대미지가 강할 경우, 주인공 몸에 검은반점 이미지 보여주자.
		WidgetGUIPrefabs pf = GUIManager.instance.GetWindow ( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		// The overlay is placed under the in-game GUI with the prefab's transform through
		// UtilFunc.SetTransform and then explicitly activated.
		GameObject widget = GameObject.Instantiate( pf.criticalDamagedPrefab ) as GameObject;
		UtilFunc.SetTransform( widget , GUIManager.instance.uiGameGUI.transform , pf.criticalDamagedPrefab.transform );
		
		widget.SetActive( true );
	}

	/// <summary>
	/// Destroys the singleton's GameObject and component, then clears the static so the next
	/// instance access finds or creates a new manager.
	/// </summary>
	public static void Dispose()
	{
		if (_instance != null)
		{
			if (_instance.gameObject != null)
			{
				UtilFunc.Destroy(_instance.gameObject);
			}

			if (_instance != null)
			{
                Destroy( _instance );
			}

			_instance = null;
		}
	}

	/// <summary>
	/// Only direct children of the manager, meaning effects moved there by RegisterEffect, are
	/// checked. Matching is by substring, so a prefab name also matches its instantiated "(Clone)"
	/// copies; children without a timer are skipped.
	/// </summary>
	public void ReduceDestroyTimeEffect(string effectName)
	{
		for (int i=0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child == null)
				continue;

			if (child.name.Contains(effectName))
			{
				DestoryEffectTimer comp = child.GetComponent<DestoryEffectTimer>();
				if (comp == null)
					continue;

				comp.destoryTime = 0f;
			}
		}
	}

	/// <summary>
	/// ui depth를 사용하는 이펙트를 추가합니다.
	/// 화이트 블러우 효과가 화면에 있을시 대치되어지는 ui들을 비활성화 하지만
	/// 이펙트들은 화면에 노출됩니다 이것 때문에 리스트에 추가해 화이프 블러우 효과이전 비활성화 하게 합니다.
	/// 또한 화이트 블러우 효과가 비활성화 될 때 다시 활성화 하도록 합니다.
	/// </summary>
	public void AddUIDepthEffect(GameObject effect)
	{
		if (effect == null)
			return;

		// While any caller is hiding UI depth effects, a newly added effect starts hidden to match
		// the others.
		if (_deactiveEffectCallerList.Count > 0)
			effect.SetActive(false);

		// Duplicates are not checked; RemoveUIDepthEffect removes one occurrence per call.
		_uiDepthEffects.Add(effect);
	}

	/// <summary>
	/// ui depth를 사용하는 이팩트를 삭제합니다.
	/// </summary>
	public void RemoveUIDepthEffect(GameObject effect)
	{
		if (effect == null)
			return;

		_uiDepthEffects.Remove(effect);
	}

	/// <summary>
	/// 호출자 리스트에 이펙트를 숨기거나 활성화 합니다.
	/// 호출 횟수는 활성화 비활성화 조건이 맞지 않으면 활성화 하지 않고 리스트에 추가 하는 방식입니다.
	/// 또한 비할 성화일 경우 리스트에서 콜러 제거해 주어야 합니다.
	/// </summary>
	public void SetActiveAllUIDepthEffect(object caller, bool isActive)
	{
		if (isActive)
		{
			// Only this caller's entry is removed, and if other callers are still hiding, the
			// method returns without showing anything. Example: A and B hide; A shows, B remains
			// and nothing changes; B then shows, the list is empty and all effects appear.
			for (int i=0; i < _deactiveEffectCallerList.Count; i++)
			{
				if (_deactiveEffectCallerList[i] == caller)
				{
					_deactiveEffectCallerList.RemoveAt(i);
					break;
				}
			}

			if (_deactiveEffectCallerList.Count > 0)
				return;
		}
		else
		{
			bool isExist = false;
			for (int i=0; i < _deactiveEffectCallerList.Count; i++)
			{
				if (_deactiveEffectCallerList[i] == caller)
				{
					isExist = true;
					break;
				}
			}

			// Hiding is idempotent per caller, so a single show call from that caller undoes any
			// number of its hide calls.
			if (isExist == false)
				_deactiveEffectCallerList.Add(caller);
		}

		// Walks backwards so that RemoveAt on destroyed entries does not skip the next item.
		for (int i=_uiDepthEffects.Count - 1; i >= 0; i--)
		{
			if (_uiDepthEffects[i] == null)
			{
				_uiDepthEffects.RemoveAt(i);
				continue;
			}

			_uiDepthEffects[i].SetActive(isActive);
		}
	}
	#endregion


}
