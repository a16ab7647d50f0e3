/*
 * Plays the tweens on this object and its children. OnDestoryAtComplete raises the completion
 * event, if it has subscribers, and then destroys the object.
 */
using UnityEngine;

public class FullScreenAlphaAniGUI : MonoBehaviour {

    public delegate void OnFaedeinCompleteHandler();
    public event OnFaedeinCompleteHandler OnFaedeinCompleteEvent;

	void Start () {
	}

	void Update () {
	}

    public void OnAni() {
        AnimationUtil.PlayTweenWithChild(gameObject, true, 0);
    }

    public void OnDestoryAtComplete()
    {
        if (OnFaedeinCompleteEvent != null)
        {
            OnFaedeinCompleteEvent();
        }
        Object.Destroy(gameObject);
    }
}
