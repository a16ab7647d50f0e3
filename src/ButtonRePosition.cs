/*
 * GapRect holds four serialized edge gaps. ButtonRePosition only carries one such value, settable
 * in the inspector, and has no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class GapRect
{
    public float left;
    public float right;
    public float top;
    public float bottom;

	public GapRect(float left, float right, float top, float bottom)
	{
		this.left	= left;
		this.right	= right;
		this.top	= top;
		this.bottom	= bottom;
	}
}

public class ButtonRePosition : MonoBehaviour 
{
    //버튼 리포지션은 해당 갭
    [SerializeField]
    public GapRect gapRectForRePosition = null;
}
