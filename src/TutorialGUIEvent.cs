using UnityEngine;

/// <summary>
/// 해당 스크립트는 우리가 작성한 로컬 에셋 번들(Local Assetbundle) 팹(prefab)에 추가된 스코립트 이다
/// TutorialEvent가 Active가 false 아이가 될 시 Localassetbundle 팹(prfab)의 TutorialEvent가 Active false 가 된다
/// UI튜토 리얼은 보통 그룹으로 관리가 되문에 한번 실행을 하면 튜토 리얼이 코루틴을 이용한다
/// 그러기 문에 el액션 이벤트는 본 스크립트를 추가하여 이벤트의 Animation이 재생한다
/// 그 시점에서 Active Flag false 아이로 맏들어 애니매이션 스콜립트에서 실행이 된다 
/// </summary>
public class TutorialGUIEvent : MonoBehaviour {	

	/// <summary>
	/// Called from an animation event at the end of the clip to hide this object.
	/// </summary>
	public void OnAniFrameEndInActive()
	{
		this.gameObject.SetActive(false);
	}
}
