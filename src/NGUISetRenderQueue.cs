using UnityEngine;

/// <summary>
/// Draws an effect (particles, meshes) in the render order of an NGUI panel: the renderers get the
/// panel's starting render queue plus an offset, so the effect sits above or below the panel's
/// widgets. SetRenderQueue sets this object's own renderer; SetRenderQueueAllRenderer also every
/// renderer under it.
/// </summary>
public class NGUISetRenderQueue : MonoBehaviour
{
	private UIPanel _targetPanel = null;
	private int _offset = 0;
	private int _renderQueue = -1;

	public UIPanel targetPanel { get { return _targetPanel; } }

	/// <summary>
	/// The render queue given to the renderers, -1 until one is set.
	/// </summary>
	public int renderQueue { get { return _renderQueue; } }

	public void SetRenderQueue(UIPanel panel, int offset = 1)
	{
		if (SetTarget(panel, offset) == false)
			return;

		Renderer targetRenderer = GetComponent<Renderer>();
		if (targetRenderer != null)
			ApplyRenderQueue(targetRenderer);
	}

	public void SetRenderQueueAllRenderer(UIPanel panel, int offset = 1)
	{
		if (SetTarget(panel, offset) == false)
			return;

		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		if (renderers == null)
			return;

		foreach (Renderer targetRenderer in renderers)
		{
			ApplyRenderQueue(targetRenderer);
		}
	}

	private bool SetTarget(UIPanel panel, int offset)
	{
		if (panel == null)
			return false;

		_targetPanel = panel;
		_offset = offset;
		_renderQueue = panel.startingRenderQueue + _offset;
		return true;
	}

	private void ApplyRenderQueue(Renderer targetRenderer)
	{
		Material[] materials = targetRenderer.materials;
		if (materials == null)
			return;

		foreach (Material material in materials)
		{
			if (material != null)
				material.renderQueue = _renderQueue;
		}
	}
}
