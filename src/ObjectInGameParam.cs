/*
 * Finds a stage character's GameObject from a serialized object type, data id and tag name. The
 * lookup goes through EventActionManager every time selectedObject is read, so nothing is cached.
 * SelfSetupParamData fills the three fields from parsed string data.
 */
using UnityEngine;

public class ObjectInGameParam : ObjectParam
{
    [SerializeField]
    StageObjectType objectType = StageObjectType.Monster;

    [SerializeField]
    int dataId = -1;

    [SerializeField]
    string tagName = string.Empty;

    public ObjectInGameParam()
        : base()
    {

    }

    #region Editor Properties

    public string editorTag
    {
        get { return tagName; }
        private set { tagName = value; }
    }

    public StageObjectType editorobjectType
    {
        get { return objectType; }
        private set { objectType = value; }
    }

    public int editordataId
    {
        get { return dataId; }
        private set { dataId = value; }
    }

    #endregion

    #region ObjectParam

    public override GameObject selectedObject
    {
        get
        {
            // With no id and no tag there is nothing to look up. When both are set, a non-empty
            // tag takes precedence over the data id.
            if( dataId == -1 && string.IsNullOrEmpty(tagName) ) return null;

            Character chr = null;

            if( string.IsNullOrEmpty(tagName) )
            {
                chr = EventActionManager.instance.GetStageObjectWithDataId(objectType, dataId);
            }
            else
            {
                chr = EventActionManager.instance.GetStageObjectWithTagname(objectType, tagName);
            }

            return ( chr ) ? chr.gameObject : null;
        }

        // Assignments are ignored, because the target is always worked out from the fields.
        protected set
        {
        }
    }

    public override void SelfSetupParamData(params string[] datas)
    {
        // Expects the type, id and tag in that order. With fewer than three entries the fields
        // stay unchanged, and int.Parse throws on an id that is not a number.
        if( datas.Length < 3 ) return;

        objectType = GameEventParser.GetStageObjectType(datas[0]);
        dataId = int.Parse(datas[1]);
        tagName = datas[2];
    }

    #endregion
}
