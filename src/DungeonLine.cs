/*
 * Stretches and rotates a line sprite so it runs from one dungeon's local position toward the next
 * one's, drawing the route between dungeons on the map.
 */
using UnityEngine;

public class DungeonLine : MonoBehaviour
{
	[SerializeField]
	private UISprite _uiLine;

	#region PROPERTIES
	private UISprite uiLine{ get { return this._uiLine; } }
	#endregion

	#region METHDO
	#region MonoBehaviour Functions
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
	#endregion

	/// <summary>
	/// Scale x becomes the distance between the two points and the rotation their angle; the line
	/// object is placed at the first dungeon's position with z set to -1.
	/// </summary>
	public void UpdateLines(Transform beforeDungeon, Transform afterDungeon)
	{
		float lineRange = (beforeDungeon.localPosition - afterDungeon.localPosition).magnitude;
		float degree = GetDegreeObjectToObject(beforeDungeon, afterDungeon);
		Transform t = uiLine.transform;

		t.localScale = new Vector3(lineRange, t.localScale.y, t.localScale.z);
		t.localRotation = Quaternion.Euler(0, 0, degree);
		Vector3 lastLinePos = beforeDungeon.transform.localPosition;
		lastLinePos.z = -1;
		transform.localPosition = lastLinePos;
	}

	/// <summary>
	/// Acos of the dot with the +x axis yields only 0 to 180 degrees, so a target below the start
	/// is mirrored to 360 minus that; start (0,0) and end (0,-10) give 90, then 270.
	/// </summary>
	private float GetDegreeObjectToObject(Transform beforeTransfrom, Transform afterTranform)
	{
		Vector3 beforePos = beforeTransfrom.localPosition;
		Vector3 afterPos = afterTranform.localPosition;

		Vector3 lineVec = (afterPos - beforePos).normalized;
		Vector3 axisVec = (new Vector3(beforePos.x + 10.0f, beforePos.y, beforePos.z) - beforePos).normalized;

		float dotResult = lineVec.x * axisVec.x + lineVec.y * axisVec.y;
		float magnitude = lineVec.magnitude * axisVec.magnitude;
		float cosResult = (dotResult / magnitude);

		float radian = Mathf.Acos(cosResult);
		float degree = (radian * 180) / 3.1415927f;

		if(beforePos.y > afterPos.y)
		{
			degree = 360.0f - degree;
		}
		return degree;
	}
	#endregion
}
