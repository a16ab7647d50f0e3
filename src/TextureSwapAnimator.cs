/*
 * Flashes a renderer between its original texture and one swap texture chosen by DamageType. It
 * toggles every swapTime seconds for repeatCount toggles, and a negative count loops until
 * stopped. Awake records the original texture and stops the animation, so the component stays
 * disabled until StartAnimation.
 */
using UnityEngine;

public class TextureSwapAnimator : MonoBehaviour
{
    [SerializeField]
    int _repeatCount = -1;
    int repeatCount { get { return _repeatCount;} set { _repeatCount = value;} }

    [SerializeField]
    float _swapTime;
    float swapTime {get {return _swapTime;} set { _swapTime = value;}}

    [SerializeField]
    Texture[] _swapTextures = new Texture[7];
    Texture[] swapTextures { get {return _swapTextures;} set {_swapTextures = value;}}

    int actualRepeatCount;
    float accumTime = -1;

    Texture orgTexture;
    int curTextureIndex = 0;

    public void CopyFrom(TextureSwapAnimator rhs)
    {
        repeatCount = rhs.repeatCount;
        swapTime = rhs.swapTime;

        // Copies only indexes present in both arrays; any extra slots keep their old textures.
        for (int i = 0; i < _swapTextures.Length; ++i)
        {
            if (i >= rhs.swapTextures.Length)
                continue;
            swapTextures[i] = rhs.swapTextures[i];
        }
    }

    void Awake()
    {
        if (renderer != null)
        {
            orgTexture = renderer.material.mainTexture;
        }
        StopAnimation();
    }
    
    // Use this for initialization
	void Start () {
	}
    
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
    }
	
	// Update is called once per frame
	void Update () {
        if (renderer == null)
            return;

        // A zero count or a stopped timer (-1) leaves the texture as it is.
        if (actualRepeatCount == 0 || Global.IsInvalidValue(accumTime))
            return;

        accumTime += Time.deltaTime;
        if (accumTime >= swapTime)
        {
            // Each tick flips between the original texture and the slot picked by the damage type.
            renderer.material.mainTexture = renderer.material.mainTexture == orgTexture ? swapTextures[curTextureIndex] : orgTexture;
            accumTime = 0;
            // With repeatCount 4 the sequence is swap, original, swap, original, then stop. A
            // negative count never reaches zero.
            if (actualRepeatCount > 0)
            {
                actualRepeatCount--;
                if (actualRepeatCount == 0)
                    StopAnimation();
            }
        }
	}

    public void StartAnimation(DamageType damageType = DamageType.Normal)
    {
        enabled = true;
        // first count is orgTexture
        actualRepeatCount = repeatCount;
        // Starting the timer at swapTime makes the first Update swap immediately.
        accumTime = swapTime;
        // The DamageType value indexes swapTextures directly, so the array needs a slot for it.
        curTextureIndex = (byte)damageType;
    }

    public void StopAnimation()
    {
        enabled = false;
        actualRepeatCount = 0;
        accumTime = -1;
        if (renderer != null)
            renderer.material.mainTexture = orgTexture;
    }
}
