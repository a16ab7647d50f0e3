/*
 * Plays a touch "pop" on a character: it stops the Animation component, remembers the clip that
 * was playing, and scales the "movement" child along ResourceManager's touch curve. When the curve
 * ends, it restores unit scale, resumes the clip and disables itself.
 */
using UnityEngine;
using System.Collections;

public class TouchAnimationController : MonoBehaviour
{
    CharacterAsset charAsset;
    GameObject hudGo;
    Transform creatureBody;
    float endTime;
    Vector3 orgLocalScale = Vector3.zero;
    float accumTime = -1f;
    bool isActAnimation;
    string resumeAniName;

    void Awake()
    {
        charAsset = gameObject.GetComponent<Character>().assets as CharacterAsset;
        orgLocalScale = transform.localScale;
        var keyframes = ResourceManager.instance.characterTouchCurve.keys;
        // The curve's duration is the time of its last keyframe.
        endTime = keyframes[keyframes.Length - 1].time;
        hudGo = charAsset.hud.gameObject;
        creatureBody = transform.FindChild("movement");    
    }
    
    public void StartTouchAnimation()
    {
        // Touches during a running pop are ignored.
        if (isActAnimation)
            return;
        
        resumeAniName = null;
        foreach ( AnimationState state in animation )
        {
            if (state != null && animation.IsPlaying(state.name))
            {
                resumeAniName = state.name;
                break;
            }
        }
        
        accumTime = 0f;
        isActAnimation = true;
        animation.enabled = false;
        animation.Stop();
        StartCoroutine(IEStartCharacterAnimarion());
    }

    IEnumerator IEStartCharacterAnimarion()
    {
        // The step is fixed per frame and ignores deltaTime. A curve ending at 0.45 with timeScale
        // 1 takes 10 frames.
        float fixedSizeTime = 0.045f * GameConfig.instance.timeScale;// ResourceManager's animation time
        while (true)
        {
            accumTime += fixedSizeTime;
            
            float scaleRatio = ResourceManager.instance.characterTouchCurve.Evaluate(accumTime);
            if (creatureBody != null)
                creatureBody.localScale = Vector3.one * scaleRatio;
            
            if (accumTime >= endTime)
            {
                if (creatureBody != null)
                    creatureBody.localScale = Vector3.one;
                
                if (string.IsNullOrEmpty(resumeAniName))
                {
                    // With no clip recorded, Play() starts the default clip.
                    animation.Play();
                }
                else
                {
                    animation.Play(resumeAniName);
                }
                animation.enabled = true;
                isActAnimation = false;
                enabled = false;   
                break;
            }
            yield return null;
        }
    }
}
