/*
 * Base for tutorial event components: every lifecycle hook is an empty virtual, Start only calls
 * Setup, and SelfDestroyScript passes this component to UtilFunc.Destroy.
 */
using UnityEngine;

public class TutorialEventState : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Setup();
    }

    public virtual void Setup()
    {
    }

    protected virtual void OnEnable()
    {


    }

    protected virtual void OnDisable()
    {


    }

    protected virtual void OnDestroy()
    {


    }

    public virtual void SelfDestroyScript()
    {
        UtilFunc.Destroy(this);
    }

    public virtual void ResultData()
    {


    }
}
