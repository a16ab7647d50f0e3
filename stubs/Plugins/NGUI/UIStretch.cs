// Stands in for NGUI's UIStretch: sizes an object to the screen. Screen layout is not computed.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
}
