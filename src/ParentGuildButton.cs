/*
 * Forwards guild mark data to a small guild-flag portrait assigned in the Inspector; OffButtonMark
 * shows the mark GameRule parses from fixed values.
 */
using UnityEngine;

public class ParentGuildButton : MonoBehaviour
{
#region private variables
	[SerializeField]
	private PortraitIconAsGuildFlagSmall flag;
#endregion

#region private methods
	
#endregion

#region public methods
	public void UpdateGuildMark(string[] data)
	{
		flag.UpdateGuildMark(data);
	}
	
	public void OffButtonMark()
	{
		flag.UpdateGuildMark(GameRule.instance.ParsingGuildMark(65,65));
	}
	
#endregion

#region public properties
	
#endregion
}
