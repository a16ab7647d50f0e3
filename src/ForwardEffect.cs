/*
 * A component with an empty Start; it adds no behaviour.
 */
using UnityEngine;

public class ForwardEffect : MonoBehaviour 
{
	void Start () 
	{	
	}	
}
