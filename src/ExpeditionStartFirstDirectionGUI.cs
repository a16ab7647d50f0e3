/*
 * Plays the first stage of the expedition start animation. ShowStart fills in the region name and
 * required time, activates the object, and starts the fade-in and fade-out tween groups 1 and 2.
 * OnCompleteFadeOut hides the object and then raises OnDirectionFinish.
 */
using UnityEngine;

public class ExpeditionStartFirstDirectionGUI : MonoBehaviour 
{
	[SerializeField]
	private UILabel regionName;
	[SerializeField]
	private UILabel requiredTime;

	[SerializeField]
	private GameObject fadeInTween;

	[SerializeField]
	private GameObject fadeOutTween;
	
	public delegate void DelegateDirectionFinish();

	public event DelegateDirectionFinish OnDirectionFinish;
	
	public void ShowStart( byte expeditionIndex )
	{
		ExpeditionInfo expeditionInfo = ExpeditionManager.instance.GetExpeditionAtIndex( expeditionIndex );
		RegionData data = RegionDataManager.GetData(expeditionInfo.regionID);

		gameObject.SetActive( true );

		regionName.text = string.Format( "{0} {1}", data.regionName, StringTableManager.GetString(UIText.ExpeditionStart) );
		requiredTime.text = string.Format( "{0} {1}", StringTableManager.GetString(UIText.ExpeditionRequiredTime), GameRule.instance.GetRemainingTimeString(expeditionInfo.totalTime) );

		// 시작 ~ 중간까지 Tween
		AnimationUtil.PlayTweenWithChild(fadeInTween, true, 1);

		// 중간 ~ 끝 Tween
		AnimationUtil.PlayTweenWithChild(fadeOutTween, true, 2);
	}

	/// <summary>
	/// The object is hidden before OnDirectionFinish is raised, so listeners see the stage already
	/// closed.
	/// </summary>
	public void OnCompleteFadeOut()
	{
		TweenAlpha ta = GetComponent<TweenAlpha>();
		UITweener tweentOut = fadeOutTween.GetComponent<TweenAlpha>();

		tweentOut.OnCompleteEvent -= OnCompleteFadeOut;

		gameObject.SetActive( false );

		if(OnDirectionFinish!= null)
		{
			OnDirectionFinish();
		}
	}
}
