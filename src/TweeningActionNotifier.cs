/*
 * Relays a tweening completion to OnCompleteEvent subscribers, but only when the finished action
 * matches the assigned notifiee; otherwise it does nothing.
 */
using UnityEngine;

public class TweeningActionNotifier : MonoBehaviour
{
    public delegate void OnComplete(TweeningActionNotifier notifier);

    public TweeningAction notifiee { get; set; }
    public event OnComplete OnCompleteEvent;

    void OnCompleteTweening(TweeningAction action)
    {
        if(this.notifiee != null && notifiee.IsEqual(action))
        {
            if(OnCompleteEvent != null) OnCompleteEvent(this);
        }
    }
}
