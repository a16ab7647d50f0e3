/*
 * Its empty OnEnable and OnDisable overrides replace WindowGUI's, so this window adds no
 * behaviour.
 */
using UnityEngine;

public class InputBreakerGUI : WindowGUI
{
	protected override void OnEnable ()
	{
	
	}
	
	protected override void OnDisable ()
	{
	
	}
}
