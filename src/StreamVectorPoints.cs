/*
 * Draws a white, 2-pixel Vectrosity line across the top of the screen with one point per pixel
 * column, and places the object through the line's transform matrix. Each frame that Space is
 * held, a point is inserted at the start of the line and the object is placed again.
 */
using UnityEngine;
using Vectrosity;

[AddComponentMenu("Vectrosity/StreamVectorPoints")]
public class StreamVectorPoints : MonoBehaviour {
	VectorLine line;
	Transform objectTransform;
	float relativeHeight;
	
	void Start ()
	{
		objectTransform = transform;
		// With a y scale of 0.4, the line sits 2 pixels below the top edge.
		relativeHeight = 5.0f * objectTransform.localScale.y;
		
		Vector2 topLeft = Camera.main.ViewportToScreenPoint( Vector3.up );
		int endX = (int)Camera.main.ViewportToScreenPoint( Vector3.right ).x;
		var pointArray = new Vector2[endX];
		for (int k=0;k<endX;k++) 
		{
			pointArray[k].Set (k, topLeft.y - relativeHeight);
		}
			
		line = new VectorLine("Line", pointArray, Color.white, null, 2.0f, LineType.Continuous);
		// The object needs a BoxCollider, because reading center fails without one.
		var lineCollider = objectTransform.GetComponent<BoxCollider>();
		var linePosition = new Vector3( objectTransform.localPosition.x, 0.5f - lineCollider.center.y, objectTransform.localPosition.y);
		objectTransform.position = line.transformMatrix.MultiplyPoint3x4(linePosition);
	}	

	void Update ()
	{
		if (Input.GetKey (KeyCode.Space))
		{
			Vector2 topLeft = Camera.main.ViewportToScreenPoint (Vector3.up);
			// The new point copies the first point's x and uses the same height as the rest.
			var point = new Vector2 (line.points2[0].x, topLeft.y - relativeHeight);
			line.points2.Insert (0, point);
			objectTransform.position = line.transformMatrix.MultiplyPoint3x4 (new Vector3 (objectTransform.localPosition.x, 0.5f - objectTransform.GetComponent<BoxCollider>().center.y, objectTransform.localPosition.y));
		}
		
		line.Draw();
	}
}
