// Stands in for NGUI's UIAnchor: keeps an object at a side of the screen. Screen layout is not computed.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
