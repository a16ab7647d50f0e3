/*
 * One row of the grade list, showing a grade's icon, title and score requirement.
 */
using UnityEngine;

public class PVPGradeRewardListItem : cUIScrollListBase
{
    [SerializeField]
    UISprite uiGradeIcon;
    [SerializeField]
    UILabel uiGradeTitle;
    [SerializeField]
    UILabel uiScoreRequirement;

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
    
    /// <summary>
    /// Reads gradeGuide without a null check. PVPGradeRewardInfoPopup calls it only with a non-null
    /// guide.
    /// </summary>
    public void UpdateReward(PvPGradeGuide gradeGuide)
    {
        uiGradeIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(gradeGuide.gradeIcon, string.Empty);
        uiGradeIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(gradeGuide.gradeIcon, string.Empty);
        uiGradeTitle.text = gradeGuide.gradeTitle;
        uiScoreRequirement.text = gradeGuide.gradeRequirment;
    }
}
