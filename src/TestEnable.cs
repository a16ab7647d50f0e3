/*
 * Empty enable and disable hooks; this component has no behaviour.
 */
using UnityEngine;

public class TestEnable : MonoBehaviour
{
    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }
}
