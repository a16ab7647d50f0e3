/*
 * Scales an effect and its child particle sizes each time it is enabled, using the dungeon factor
 * when a GameStage exists and the default factor otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleScaleSwitcher : MonoBehaviour
{
	public enum Location
	{
		None = -1,
		Default = 0,
		Dungeon = 1,
	}
	
	#region Inspector properties

	[SerializeField] public float defaultParticleScaleFactor = 0.1f;
	[SerializeField] public float dungeonParticleScaleFactor = 19f;
	
	#endregion

	#region Public properties
	
	public Location location
	{
		get { return _location; }
	}
	
	#endregion
	
	#region Fields
	
	/// <summary>
	/// Stays None until the first OnEnable.
	/// </summary>
	private Location _location = Location.None;
	
	/// <summary>
	/// Original start sizes keyed by particle hash, captured once so repeated enables scale from
	/// the authored sizes instead of compounding. Example: startSize 2 with the default 0.1 becomes
	/// 0.2 on every enable, never 0.02.
	/// </summary>
	private Dictionary<int, float> originalStartSizeTable = new Dictionary<int, float>();
	
	#endregion
	
	#region Private Methods
	
	private void UpdateParticleScale()
	{
		float scale = 1f;
		if (GameStage.instance != null)
		{
			_location = Location.Dungeon;
			scale = dungeonParticleScaleFactor;
		}
		else
		{
			_location = Location.Default;
			scale = defaultParticleScaleFactor;
		}
		
		// The transform and the particle start sizes are both set to the same factor.
		transform.localScale = new Vector3(scale, scale, scale);
		
		ParticleSystem[] particles = this.GetComponentsInChildren<ParticleSystem>();
		if (particles != null)
		{
			if (originalStartSizeTable.Count == 0)
			{
				foreach (ParticleSystem particle in particles)
				{
					if (particle != null)
					{
						int hashCode = particle.GetHashCode();
						if (originalStartSizeTable.ContainsKey(hashCode) == false)
						{
							originalStartSizeTable.Add(hashCode, particle.startSize);
						}
					}
				}
			}


			foreach (ParticleSystem particle in particles)
			{
				if (particle != null)
				{
					int hashCode = particle.GetHashCode();
					particle.startSize = originalStartSizeTable[hashCode] * scale;
				}
			}
		}
	}
	
	private void OnEnable()
	{
		UpdateParticleScale();
	}
	
	#endregion
}
