// Stands in for 2D Toolkit's tk2dCamera: a camera with a zoom factor.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	[SerializeField] float zoomFactor = 1f;

	public float ZoomFactor
	{
		get { return zoomFactor; }
		set { zoomFactor = value; }
	}
}
