/*
 * Fills the loading screen's creature panel with a randomly chosen creature: its title, name,
 * combat type icon and illustration. It adds one random comment line and the facial expression
 * that comment names. UpdateDisplay is the public entry and draws a new pick each time it is
 * called. A creature is drawn again while GameRule.isLoadingHideCreature rejects it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingCreatureUI : MonoBehaviour {
    
    [SerializeField]
    private UISprite uiCreatureIllust;
    [SerializeField]
    private UISprite uiFace;
    [SerializeField]
    private UILabel uiSpeech;
    [SerializeField]
    private UILabel uiCreatureTitle;
    [SerializeField]
    private UILabel uiCreatureName;
    [SerializeField]
    private UISprite uiCreatureType;

    //------------------------------------------------------------------------------------
    //Unity base function
    //------------------------------------------------------------------------------------
    void Awake()
    {
    }
    // Use this for initialization
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    // Use this for initialization
    void Start()
    {

    }
    void OnDestroy()
    {
        // Drops atlas references on destroy; uiFace shares the illustration atlas whenever a face
        // is shown.
        uiCreatureIllust.atlas = null;
        uiFace.atlas = null;
    }
    //------------------------------------------------------------------------------------
    public void UpdateDisplay()
    {
        RandomCreatureIllust();        
    }
    private void RandomCreatureIllust()
    {
        int count = CreatureKindManager.instance.maxCount;
        int random = UtilFunc.RandomRange(0, count-1);
        CreatureKind object2D = CreatureKindManager.instance.GetCreatureKindAtIndex(random);

		while(GameRule.isLoadingHideCreature(object2D.creatureData.creatureId) == true) {
			random = UtilFunc.RandomRange(0, count-1);
			object2D = CreatureKindManager.instance.GetCreatureKindAtIndex(random);
		}

        uiCreatureTitle.text = object2D.creatureData.title;
        uiCreatureName.text = object2D.creatureData.name;
        // 코멘트와 일러스트
        string imagePath = object2D.creatureData.creatureIcon;
		imagePath = GameRule.GetCreatureIllustSpriteName(imagePath, 1);

        uiCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, imagePath);
        uiCreatureIllust.spriteName = imagePath;

        // 크리쳐 타입.
		uiCreatureType.spriteName = SpriteManager.GetCombatType((CombatType)object2D.creatureData.combatType);

        // 코멘트
        int adid = DataFunc.ConvertHexU32(object2D.numbering.ToString("X"));

        // Comments are looked up by an id built from the creature's numbering, written as
        // hexadecimal text and passed through DataFunc.ConvertHexU32.
        List<Comment> comment = CommentManager.GetDataListAdId(adid, 1);
        int commentIndex = UtilFunc.RandomRange(0, comment.Count - 1);
        int creatureFace = -1;
        
        if (comment.Count == 0)
        {
            // With no comments the index becomes -1 and creatureFace keeps its -1 start value, so
            // the speech falls back to BookNoneContent.
            commentIndex = -1;
        }
        else
        {
            try
            {
                creatureFace = comment[commentIndex].creatureFace;
            }
            catch (System.Exception)
            {
                // _.. 혹시 벌어질까 하여..
            }
        }

        // comment.Count == 0 is tested first, so the -1 index is never used to read the list.
        if (comment.Count == 0 || string.IsNullOrEmpty(comment[commentIndex].creatureComment))
        {
            uiSpeech.text = StringTableManager.GetString(UIText.BookNoneContent);
        }
        else
        {
            uiSpeech.text = comment[commentIndex].creatureComment;
        }
        comment.Clear();
        
        //********* 얼굴 표정 오브젝트화 
        if (Global.IsInvalidValue(creatureFace) || creatureFace == 0)
        {            
            // The face overlay stays hidden when creatureFace is 0 or Global.IsInvalidValue
            // rejects it.
            uiFace.gameObject.SetActive(false);
        }
        else
        {
            // Face data is keyed by the illustration sprite name set above, so this must run after
            // uiCreatureIllust.spriteName is assigned.
            FaceData faceTableData = FaceDataManager.instance.GetFaceData(uiCreatureIllust.spriteName);
            string sprieteName = FaceDataManager.instance.GetFaceName(faceTableData, creatureFace);
            if (Global.IsInvalidValue(sprieteName))
            {
                uiFace.gameObject.SetActive(false);
                return;
            }
            Vector3 position = FaceDataManager.instance.GetFacePosition(faceTableData, creatureFace);

            // The face sprite comes from the illustration's atlas, is snapped to its pixel size
            // and is placed at the offset stored for this expression.
            uiFace.atlas = uiCreatureIllust.atlas;
            uiFace.spriteName = sprieteName;
            uiFace.MakePixelPerfect();
            uiFace.transform.localPosition = position;
            uiFace.gameObject.SetActive(true);
        }
    }
}
