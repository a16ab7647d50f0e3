using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the reward box: it lands, waits, opens on a click or automatically during repeat play,
/// raises the settle event and then the complete event, and finally destroys itself.
/// </summary>
public class CoocooBoxOpen : MonoBehaviour
{
    // 해당 델리게이트 함수가 실행 되면 오픈된 창을 띄우는 등의 기능을 수행하면 된다. 
	public delegate void OnCompleteHandler ();
	public delegate void OnIconSettleHandler ();

	[SerializeField] public UIButton	openButton;
	[SerializeField] public	GameObject	rewardIconParent;
	[SerializeField] public float		rewardIconSettleTimeOffset;


	// 렌더큐 매니지먼트 문제 떄문에 판넬을 꼭 만들어줬다. 

	private RewardIcon	_rewardIcon		= null;
	/// <summary>
	/// Every effect is drawn in this panel's render queue, offset by 110, so it appears above the
	/// box's own widgets.
	/// </summary>
	private UIPanel		_parentPanel	= null;

	// 각 애니메이션 딜레이
	private float	coocooEnterAniTime		= 0.0f;
	private float    coocooOpenAniTime		= 0.0f;

	// 오픈 가능 플래그
	private bool    isEnableOpen			= false;


	#region 이벤트 변수 

	public event OnIconSettleHandler	OnIconSettleEvent;		// 보상 아이콘 셋틀 이벤트 자리를 잡았을 떄
	public event OnCompleteHandler		OnCompleteEvent;		// 쿠쿠상자가 완전히 닫히고 이벤트 함수 들에게 후속 이벤트 완료를 명시 쿠쿠상자 삭제

	#endregion // 이벤트 변수 



    #region get/set

	public RewardIcon rewardIcon{
		get{
			return _rewardIcon;
		}
		set{
			_rewardIcon = value;
		}
	}


	public UIPanel parentPanel{
		get{
			return _parentPanel;
		}
		set{
			_parentPanel = value;
		}
	}


    #endregion // get/set


	#region initialize 

    private void Awake()
	{
		// The clip lengths are read once here and decide when the box can be opened and when the
		// reward icon is treated as settled.
		coocooEnterAniTime = animation.GetClip ("ETC_UI_CoocooBoxOpen_01_Start").length;
		coocooOpenAniTime = animation.GetClip ("ETC_UI_CoocooBoxOpen_01_Boom").length;

		// 버튼
		UIEventListener.Get (openButton.gameObject).onClick += OnClickOpenButton;
    }

	private void Start()
	{
		// Runs in Start, after Awake, so that rewardIcon and parentPanel can be set by the caller
		// in between.
		StartCoroutine(OnCompleteStartAnimation());
	}

	private void OnDestroy()
	{
		if (openButton != null)
		{
			UIEventListener.Get (openButton.gameObject).onClick -= OnClickOpenButton;
		}
	}

	#endregion // initialize


	#region 콜백 

	public void OnClickOpenButton( GameObject go )
	{
		// 쿠쿠상자 열 수 있는 애니메이션 상황
		if( isEnableOpen == false )
		{
			return;
		}
		// Cleared right away so that a second click or an automatic open cannot play the opening
		// twice.
		isEnableOpen = false;


		// 팔아닷 쿠쿠상자!
		rewardIconParent.gameObject.SetActive( true );
		animation.Play ("ETC_UI_CoocooBoxOpen_01_Boom");
		SoundManager.PlaySFX (UISoundType.CoocooBoxOpen, gameObject);

		// 당신의 참여상을 확인해 보세요
		GameObject effectObj = EffectManager.PlayUIEffect (EffectId.CoocooBoxBoom, gameObject, true, true);
		NGUISetRenderQueue renderQueue = effectObj.GetComponent<NGUISetRenderQueue> ();
		renderQueue.SetRenderQueueAllRenderer (_parentPanel, 110);


		StartCoroutine(OnCompleteOpenAnimation ());
	}

	#endregion // 콜백 처리
	

	private IEnumerator OnCompleteStartAnimation()
	{
		// 어디 보자~~어디보자구~
		Transform iconTransform = _rewardIcon.transform;
		// Needs rewardIcon to be set before Start. The icon is kept hidden with its parent until
		// the box opens.
		iconTransform.parent = rewardIconParent.transform; 	// 위치할 부모 Hierarchy에 등록
		iconTransform.localPosition = Vector3.zero;
		iconTransform.localScale = Vector3.one;


		// 보상 숨기기 
		rewardIconParent.gameObject.SetActive( false );


		// 안녕 쿠쿠상자
		GameObject effectObj = EffectManager.PlayUIEffect (EffectId.CoocooBoxLanding, gameObject, true, true);
		NGUISetRenderQueue renderQueue = effectObj.GetComponent<NGUISetRenderQueue> ();
		renderQueue.SetRenderQueueAllRenderer (_parentPanel, 110);


		// 착지 애니 끝나기 전에 나의 보상을 확인할 수 있다며?
		yield return new WaitForSeconds (coocooEnterAniTime);


		// 나의 보상을 어서 확인해 주세요!
		isEnableOpen = true;


		// 그런세상... 자동재생
		if( RepeatPlayManager.instance.isRepeating )
		{
			// A null argument is enough because the handler does not use go.
			OnClickOpenButton( null );
		}
		// 계속 기다릴 때는 대기모션
		else
		{
			animation.Play( "ETC_UI_CoocooBoxOpen_01_Idle" );
		}
	}

	private IEnumerator OnCompleteOpenAnimation()
	{
		// 확인할 시간이라며?
		yield return new WaitForSeconds( coocooOpenAniTime - rewardIconSettleTimeOffset );

		// 이제 아이콘이 제 자리에 위치해 있겠군
		if (OnIconSettleEvent != null)
		{
			OnIconSettleEvent ();
		}

		// 오픈은 열었는데 뭐 하나 바뀐게 없나?	아니 저거슨!
		GameObject effectObj = EffectManager.PlayUIEffect (EffectId.RewardIconEffectBig, rewardIcon.gameObject, true, true);
		NGUISetRenderQueue renderQueue = effectObj.GetComponent<NGUISetRenderQueue> ();
		renderQueue.SetRenderQueueAllRenderer (_parentPanel, 110);
		// Detached from the icon so that the flash stays in place and is not destroyed along with
		// the icon's hierarchy.
		effectObj.transform.parent = null;	// 움직이지 않도록 부모자식 관계 해체	


		// 쿠쿠상자! 화이팅!
		SoundManager.PlaySFX (UISoundType.CoocooBoxRewardIconPositioning, rewardIcon.gameObject);


		// 열렸으니까 확인해봐
		yield return new WaitForSeconds (rewardIconSettleTimeOffset);

		// 열었으니까 보상 어서 보여줘!
		if (OnCompleteEvent != null)
		{
			OnCompleteEvent ();
		}


		// 열었는데 보여줬으니까 날 잊지 말라고!
		UtilFunc.Destroy (gameObject);
	}


	
}
