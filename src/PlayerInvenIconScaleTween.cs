using UnityEngine;

/// <summary>
/// Holds only empty Unity callbacks; attaching it adds no behaviour.
/// </summary>
public class PlayerInvenIconScaleTween : MonoBehaviour {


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
    }
}
