// Stands in for NGUI's UICamera: sits on the camera that sends input to the interface, and keeps the last hit it found.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The hit of the latest touch or click on the interface.</summary>
	public static RaycastHit lastHit;
}
