// Stands in for Cartoon FX's CFX_AutoDestructShuriken: removes its effect object once the particles have finished.
using System.Collections;
using UnityEngine;

public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void OnEnable()
	{
		StartCoroutine(CheckIfAlive());
	}

	IEnumerator CheckIfAlive()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			ParticleSystem particles = GetComponent<ParticleSystem>();
			if (particles == null || !particles.IsAlive())
			{
				Destroy(gameObject);
				yield break;
			}
		}
	}
}
