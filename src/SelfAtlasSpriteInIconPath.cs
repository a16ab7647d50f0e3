/*
 * On Awake, points the UISprite on this object at the icon-path atlas named atlasName and selects
 * spriteName. It does nothing if there is no UISprite.
 */
using UnityEngine;

public class SelfAtlasSpriteInIconPath : MonoBehaviour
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

        sprite.atlas = AtlasManager.GetAtlasSelfInIcon(atlasName);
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
