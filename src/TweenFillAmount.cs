/*
 * Sets a UISprite's fillAmount by linearly interpolating from `from` to `to` with the tween
 * factor, finding the sprite on first write and caching it.
 */
using UnityEngine;

/// <summary>
/// Tween the FillAmount of the UISprite.
/// </summary>

[AddComponentMenu("NGUI/Tween/FillAmount")]
public class TweenFillAmount : UITweener
{
	UISprite mSprite;

	public float from = 1f;
	public float to = 1f;


	public float value { get {
		// Reads 0 until a write has cached the sprite.
		return  mSprite != null ? mSprite.fillAmount : 0;
	} set {
		if( mSprite == null )
			mSprite = transform.GetComponent<UISprite>();
		mSprite.fillAmount = value;
	} }

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }


	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenFillAmount Begin (GameObject go, float duration)
	{
		TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}


	/// <summary>
	/// Writes the start value first so the sprite shows it before the run plays.
	/// </summary>
	public override void ResetToBeginning() { value = from; base.ResetToBeginning(); }
}
