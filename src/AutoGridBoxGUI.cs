/*
 * Positions and sizes a highlight box for one of several screens. UpdateGridBox attaches the box
 * under the given parent and resets its scale. It then sets the touch-text visibility, sprite
 * size, local offset and panel depth for the requested AutoGridBoxType, and finally shows the
 * object.
 */
using UnityEngine;

public class AutoGridBoxGUI : MonoBehaviour {
	
	[SerializeField] GameObject touchTextGo;
	
	[SerializeField] UISprite uiSprite;
	
	public void UpdateGridBox(AutoGridBoxType type, Transform parentTrans)
	{
		this.transform.parent = parentTrans;
		// Assigning parent keeps the world transform, so local scale is reset to one here to make
		// the box follow the new parent's scaling.
		this.transform.localScale = Vector3.one;		
		
		// Only AutoPlay shows the touch text and uses panel depth 50; the other listed types hide
		// it and use 900. A type without a case keeps its previous size, position and depth.
		switch(type)
		{
		case AutoGridBoxType.AutoPlay:
			touchTextGo.SetActive(true);
			uiSprite.width = 130;
			uiSprite.height = 80;
			this.transform.localPosition = Vector3.zero;
			
			UIPanel panel = this.gameObject.GetComponent<UIPanel>();
			if(panel != null)
				panel.depth = 50;			
			break;
			
		case AutoGridBoxType.SpwnSelectGUI:
			touchTextGo.SetActive(false);
			uiSprite.width = 860;
			uiSprite.height = 200;
			this.transform.localPosition = new Vector3(-80f, -5.8f, 0f);
			
			UIPanel panel1 = this.gameObject.GetComponent<UIPanel>();
			if(panel1 != null)
				panel1.depth = 900;			
			break;
			
		case AutoGridBoxType.SoulGearDetailGUI:
			touchTextGo.SetActive(false);
			uiSprite.width = 695;
			uiSprite.height = 430;
			this.transform.localPosition = new Vector3(-12, 124f, 0f);
			
			UIPanel panel2 = this.gameObject.GetComponent<UIPanel>();
			if(panel2 != null)
				panel2.depth = 900;				
			break;
		case AutoGridBoxType.TranscendRightBox:
			touchTextGo.SetActive(false);
			uiSprite.width = 175;
			uiSprite.height = 175;
			this.transform.localPosition = Vector3.zero;
			
			UIPanel panel3 = this.gameObject.GetComponent<UIPanel>();
			if(panel3 != null)
				panel3.depth = 900;				
			break;
		case AutoGridBoxType.TranscendLeftUpperBox:
			touchTextGo.SetActive(false);			
			uiSprite.width = 80;
			uiSprite.height = 80;
			this.transform.localPosition = new Vector3(-37f, 34f, 0f);
			
			UIPanel panel4 = this.gameObject.GetComponent<UIPanel>();
			if(panel4 != null)
				panel4.depth = 900;				
			break;
		}		
		
		this.gameObject.SetActive(true);
	}
}
