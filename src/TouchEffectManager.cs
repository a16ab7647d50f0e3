/*
 * Spawns a touch effect at a world position and gives it a render queue tied to the UIPanel above
 * its owner. It then parents the effect under this object and makes sure the effect carries a
 * DestoryEffectTimer. RemoveAllEffect finds the effects still alive through that component and
 * destroys them.
 */
using UnityEngine;

// EffectId, EffectOwner, EffectPosition 을 넘겨줘 터치 이펙트를 생성해내고, 제거하는 클래스
public class TouchEffectManager : MonoBehaviour
{
    public void PlayEffect(EffectId effectId, GameObject effectOwner, Vector3 position)
    {
        PlayEffect_SetAndRegisterEffect(
            EffectManager.CreateEffect(effectId, effectOwner, true), 
            effectOwner,
            position);
    }

    private void PlayEffect_SetAndRegisterEffect(GameObject effect, GameObject effectOwner, Vector3 position)
    {
        // A null effect from CreateEffect is skipped, so nothing is placed or registered.
        if (effect == null)
        {
            return;
        }

        effect.transform.position = position;

        UIPanel targetPanel = NGUITools.FindInParents<UIPanel>(effectOwner);

        NGUISetRenderQueue effectQueue = effect.gameObject.AddComponent<NGUISetRenderQueue>();
        effectQueue.SetRenderQueue(targetPanel, 200);        

        RegisterEffect(effect);
    }

    private void RegisterEffect(GameObject effectGo)
    {
        effectGo.transform.parent = transform;

        // The timer is added only when missing, so an effect that already has one keeps a single
        // timer.
        if (effectGo.GetComponent<DestoryEffectTimer>() == null)
        {
            effectGo.AddComponent<DestoryEffectTimer>();
        }
    }

    public void RemoveAllEffect()
    {
        DestoryEffectTimer[] removeTargets = base.gameObject.GetComponentsInChildren<DestoryEffectTimer>();

        foreach (DestoryEffectTimer each in removeTargets)
        {
            UtilFunc.Destroy(each.gameObject);
        }
    }
}
