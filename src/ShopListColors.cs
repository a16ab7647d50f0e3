/*
 * Holds five public Inspector-set colour arrays, one for titles and four for sprites.
 */
using UnityEngine;

public class ShopListColors : MonoBehaviour 
{
	[SerializeField]	public Color[] titleColor;
	[SerializeField]	public Color[] spriteColor1;
	[SerializeField]	public Color[] spriteColor2;
	[SerializeField]	public Color[] spriteColor3;
	[SerializeField]	public Color[] spriteColor4;
}
