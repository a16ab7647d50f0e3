/*
 * Component whose Unity lifecycle methods are all empty.
 */
using UnityEngine;

public class HeroFriendlyInfo : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}
}
