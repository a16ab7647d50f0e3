/*
 * Base for parameters that resolve a target GameObject and accept string setup data.
 */
using UnityEngine;

public abstract class ObjectParam : GameBehaviour
{
    public abstract GameObject selectedObject { get; protected set;  }

    protected ObjectParam()
        : base()
    {

    }

    public virtual void SelfSetupParamData(params string[] datas)
    {

    }
}
