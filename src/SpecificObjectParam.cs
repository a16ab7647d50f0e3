/*
 * Resolves a fixed stage-level object, chosen by SpecificObjectType, which is configured from the
 * first setup string. Both GameStage and GameCamera resolve to the GameCamera instance's
 * GameObject, and any other type resolves to null.
 */
using UnityEngine;

public class SpecificObjectParam : ObjectParam
{
    [SerializeField]
    SpecificObjectType _objectType;

    public SpecificObjectParam()
        : base()
    {

    }

    public SpecificObjectType objectType
    {
        get { return _objectType; }
    }

    public override GameObject selectedObject
    {
        get
        {
            switch( _objectType )
            {
                // GameStage falls through into the GameCamera case, so it also yields the camera's
                // GameObject, or null when no camera instance exists.
                case SpecificObjectType.GameStage :
                case SpecificObjectType.GameCamera :
                    {
                        if( GameCamera.instance == null )
                        {
                            return null;
                        }
                        else
                        {
                            return GameCamera.instance.gameObject;
                        }
                    }
                default :
                    return null;
            }
        }
        protected set
        {
        }
    }

    public override void SelfSetupParamData(params string[] datas)
    {
        // Empty data leaves the serialized type in place.
        if( datas.Length < 1 )
        {
            return;
        }

        _objectType = GameEventParser.GetSpecificObjectType(datas[0]);
    }
}
