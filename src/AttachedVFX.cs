using UnityEngine;

/// <summary>
/// A skill effect VFX object attached to a character, at the head or at the feet. The character's
/// assets keep them registered by name and count how often each was registered.
/// </summary>
public class AttachedVFX
{
	public GameObject gameObject { get; private set; }
	public bool isHeadVFX { get; private set; }
	public int registeredCount { get; set; }
	
	public string name
	{
		get { return (gameObject != null) ? gameObject.name : string.Empty; }
	}
	
	public AttachedVFX(GameObject vfxObject, bool isHeadVFX)
	{
		this.gameObject = vfxObject;
		this.isHeadVFX = isHeadVFX;
		this.registeredCount = 0;
	}
	
	public void Show(bool show)
	{
		if (gameObject != null) gameObject.SetActive(show);
	}
	
	public void Destroy()
	{
		if (gameObject != null) Object.Destroy(gameObject);
		gameObject = null;
	}
}
