/*
 * Holds an inspector-set extra delay for the camera turn and exposes it read-only.
 */
using UnityEngine;

public class CoocooBox : MonoBehaviour 
{
    [SerializeField] float _cameraTurnAdditionalDelayTime = 0.0f;

    #region getter setter 

    public float cameraTurnAdditionalDelayTime{
        get{
            return _cameraTurnAdditionalDelayTime;
        }
    }

    #endregion // getter setter 
}
