/*
 * On Awake, points the UISprite on this object at the region-path atlas named atlasName and
 * selects spriteName. It does nothing if there is no UISprite.
 */
using UnityEngine;

public class SelfAtlasSpriteInRegionPath : MonoBehaviour
{
    [SerializeField]
    public string atlasName;
    [SerializeField]
    public string spriteName;

	void Awake ()
	{
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null)
            return;

        sprite.atlas = AtlasManager.GetAtlasSelfInRegion(atlasName);
        sprite.spriteName = spriteName;
	}

    void OnEnable()
    {
	}

    void OnDisable()
    {
	}
	
	void Start () 
    {
	}

    void OnDestroy()
    {
    }
}
