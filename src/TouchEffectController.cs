/*
 * Spawns a button-press effect at touch positions, throttled to one every 0.2s across all callers.
 * The instance is found in the scene or created under GameApp on first use.
 */
using UnityEngine;
using Holoville.HOTween;



public class TouchEffectController : MonoBehaviour
{
    static float preEffectTime;
    static float gapTime = 0.2f;

    private static TouchEffectController _instance;
    public static TouchEffectController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TouchEffectController)) as TouchEffectController;
                if (_instance == null)
                {
                    GameObject obj = new GameObject("TouchEffectController");
                    _instance = obj.AddComponent<TouchEffectController>();
                    obj.transform.parent = GameApp.instance.transform;
                }
            }
            return _instance;
        }
    }

    public static void HandleInput(Transform transform, Vector3 position)
    {
        // The timestamp updates before the UIButton check, so touches on non-buttons also start
        // the 0.2s wait.
        if (Time.time - preEffectTime > gapTime)
        {
            preEffectTime = Time.time;

            if (transform.GetComponent<UIButton>() != null)
            {
                instance.ButtonEffect(transform, position);
            }
        }
    }

    public void ButtonEffect(Transform transform, Vector3 position)
    {
        Vector3 enfOffsetpos = position;
        // Places the effect 0.5 units toward lower z from the button.
        enfOffsetpos.z = transform.position.z + -0.5f;

        if (GUIManager.instance != null)
        {
            GUIManager.instance.touchEffectManager.PlayEffect(EffectId.ButtonOk, transform.gameObject, enfOffsetpos);
        }

    }
}
