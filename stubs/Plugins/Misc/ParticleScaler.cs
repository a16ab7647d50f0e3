// Stands in for the ParticleScaler script: scales the particle systems of an effect and remembers the scale applied.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
	/// <summary>The scale the particles have now, relative to the prefab.</summary>
	public float particleScale = 1f;

	/// <summary>Brings the particles to the given scale of the prefab's size.</summary>
	public void SetScale(float scale)
	{
		if (scale <= 0f || particleScale <= 0f) return;
		float factor = scale / particleScale;
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
		{
			particles.startSize *= factor;
			particles.startSpeed *= factor;
		}
		particleScale = scale;
	}
}
