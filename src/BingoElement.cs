/*
 * One cell of a bingo board that switches its sprite between on and off, and can play a stamp
 * tween and sound when it is turned on.
 */
using UnityEngine;

public class BingoElement : cUIScrollListBase
{
    [SerializeField]
    public SpriteOnOff uiSetOnOff;

    [SerializeField]
    public TweenScale effectRing;

    public int index;

    void Awake()
    {

    }

    void OnEnable()
    {


    }

    void OnDisable()
    {
        
    }

    void Start()
    {

    }

    void OnDestroy()
    {

    }

    public void SetOnOff(bool on, bool playTween = false)
    {
        if (on)
        {
            uiSetOnOff.state = ButtonState.On;
        }
        else
        {
            uiSetOnOff.state = ButtonState.Off;
        }

        // Turning a cell off, or on without playTween, changes only the sprite. For example,
        // SetOnOff(true) shows the on state silently, while SetOnOff(true, true) also plays the
        // tweens and the stamp sound.
        if (on && playTween)
        {
            AnimationUtil.PlayTweenWithChildren(this.gameObject, true);
            SoundManager.PlaySFX(UISoundType.BingoCheckStamp, this.gameObject);
        }
    }
}
