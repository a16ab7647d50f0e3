/*
 * Image formats for gallery loads, with PNG at 0 and JPEG at 1.
 */
using UnityEngine;

public enum IOSGalleryLoadImageFormat
{
	PNG = 0,
	JPEG = 1,
}
