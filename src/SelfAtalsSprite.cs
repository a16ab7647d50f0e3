/*
 * On Awake, assigns the configured sprite to a serialized UISprite. Region and emoticon atlases
 * are looked up by sprite name, and every other atlas kind by its type. The sprite is cleared when
 * the component is destroyed.
 */
using UnityEngine;

public class SelfAtalsSprite : MonoBehaviour
{
    [SerializeField]
    UISprite    uiSprite;
    [SerializeField]
    string      spriteName;
    [SerializeField]
    AtlasType   atlasType = AtlasType.Common;

    void Awake()
    {
        UIAtlas atlas = null;

        switch (atlasType)
        {
            case AtlasType.Region :
                atlas = AtlasManager.GetAtlasAsRegion(spriteName);
            break;

            case AtlasType.EmoticonIcon :
                atlas = AtlasManager.GetAtlasAsEmoticon(spriteName);
            break;

            default :
                atlas = AtlasManager.GetAtlasSelf(atlasType);
            break;
        }

        uiSprite.atlas      = atlas;
        uiSprite.spriteName = spriteName;
    }

    void OnDestroy()
    {
        uiSprite.Clear();
    }
}
