using UnityEngine;

/// <summary>
/// Empty page with no behaviour of its own.
/// </summary>
public class OptionPushTabPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		;
	}
	
	// Update is called once per frame
	void Update () {
		;
	}
}
