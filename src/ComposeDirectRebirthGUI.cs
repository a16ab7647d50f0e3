/*
 * Plays the rebirth presentation. SetDirect spawns a UI effect, builds the old and new creature
 * models under a child of that effect, and lays out one star per previous grade plus a hidden new
 * star and a row of hidden star lights. Update waits 5.5 seconds of real time from Start, then
 * calls ChangeCreature once to swap the models and recenter the stars for the grade plus one. Two
 * coroutines follow. One plays the new model's appeal animation and a random voice, and the other
 * reveals the new star and lights in turn, then opens the result popup, whose close callback hands
 * control back to ComposeDirectGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComposeDirectRebirthGUI : MonoBehaviour
{
	/// <summary>
	/// Seconds of unscaled time between Start and the creature swap in Update.
	/// </summary>
	private const float	changeTime	= 5.5f;

    [SerializeField] private GameObject		directParent                = null;

    private GameObject          creatureParent              = null;
    
	[SerializeField] private GameObject		starParent                  = null;
    [SerializeField] private ComposeDirectGUI composeDirect;
    [SerializeField] private ComposeResultPopupRebirth  uiComposeResultRebirth;

	private GameObject 			originCreature	            	= null;
	private GameObject 			changeCreature		            = null;

	/// <summary>
	/// Offset between neighbouring stars in starParent's local space; each star sits one gap
	/// further along the row than the one before.
	/// </summary>
	private	Vector3				gapPosition	                	= new Vector3 (-7.33f, 2.76f, 0.87f);
	private	List<GameObject>	stars						    = new List<GameObject> ();
	private List<GameObject>	starLights				        = new List<GameObject> ();
	/// <summary>
	/// Looked up in SetDirect from the pre-rebirth ID and used later to pick the voice line.
	/// </summary>
	private int					currentCreatureNumbering	    = -1;
	/// <summary>
	/// Star count shown before the swap; ChangeCreature increments it so that it then includes the
	/// new star.
	/// </summary>
	private	int					beforeGrade					    = -1;

    private float               startTime                       = 0f;
    /// <summary>
    /// Guards Update so that ChangeCreature runs only once.
    /// </summary>
    private bool                isChange                        = false;

    //이펙트 
    GameObject                  rebirthDirect                   = null;
	
	void Start ()
	{
        startTime = Time.realtimeSinceStartup;
	}

	void Update () 
	{
        if (isChange == false)
        {
            // realtimeSinceStartup ignores Time.timeScale, so the swap delay holds even when the
            // game is slowed or paused.
            float currentTime = Time.realtimeSinceStartup - startTime;
            if (currentTime > changeTime)
            {
                isChange = true;
                ChangeCreature();
            }
        }
	}

    
	/// <summary>
	/// Releases the stars, star lights and rebirth effect this component spawned; the null checks
	/// skip entries that are already destroyed.
	/// </summary>
	void OnDestroy ()
	{
		if (stars != null)
		{
			for (int i = 0; i < stars.Count; i++)
			{
				if (stars [i] != null)
				{
					Destroy (stars [i]);
				}
			}
		}

		if (starLights != null)
		{
			for (int i = 0; i < starLights.Count; i++)
			{
				if (starLights [i] != null)
				{
					Destroy (starLights [i]);
				}
			}
		}
        
        if(rebirthDirect != null)
        {
            UtilFunc.Destroy(rebirthDirect.gameObject);
        }
	}

    public void SetDirect( long instanceID, int beforeID, int afterID )
	{
		SoundManager.PlaySFX (UISoundType.Rebirth, gameObject);

		//로컬라이제이션 된 캐릭터 넘버링이 있습니다.
		GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering (beforeID);
		currentCreatureNumbering = numberingInfo.numbering;

        rebirthDirect = EffectManager.PlayUIEffect(EffectId.ComposeRebirth, directParent, true, true);
        rebirthDirect.transform.localPosition = Vector3.zero;
        rebirthDirect.transform.localRotation = Quaternion.identity;
        rebirthDirect.transform.localScale = Vector3.one;
        
        // creatureParent must be set before CreateCreatures, because Create sizes each model
        // against its transform; if the effect has no child with this name, FindChild returns null
        // and the .gameObject access throws.
        creatureParent = rebirthDirect.transform.FindChild("Upgrade_Creature_Dummyani_01").gameObject;

		CreateCreatures (instanceID, beforeID, afterID);
		CreateStars (instanceID);

        // The result popup stays hidden here and is shown again only by OnResultPopup at the end
        // of the star sequence.
        uiComposeResultRebirth.CloseWindow();

        // If the object was inactive until now, activation runs Start, which stamps the time that
        // Update measures from.
        gameObject.SetActive(true);
	}
	
	private void CreateCreatures( long instanceID, int beforeID, int afterID )
	{
		// Both models are built up front; the new one stays hidden until ChangeCreature toggles
		// the two.
		originCreature = Create (instanceID, beforeID);
		changeCreature = Create (instanceID, afterID);

		originCreature.SetActive (true);
		originCreature.GetComponent<PrefabAnimationPlay> ().PlayIdleAnimaion ();
		changeCreature.SetActive (false);
        
	}
	
	private void CreateStars( long instanceID )
	{
		InventoryCreatureData invenCreature = InventoryCreatureManager.instance.GetItem (instanceID);
		// One less than the creature's current inventory grade and never below 1; for example,
		// grade 5 gives 4 stars.
		beforeGrade = Mathf.Max (1, invenCreature.grade - 1);

		Vector3 realGap = Vector3.zero;
		// Centering rule: an odd count puts the middle star at the origin, and an even count
		// splits the stars around it by half a gap. For 3 stars, star_c is 1 and realGap is -gap,
		// so the stars land at -gap, 0 and +gap. For 2 stars, realGap is -0.5 gap, giving -0.5 and
		// +0.5 gap.
		int	star_c = Mathf.Max (0, (int)beforeGrade / 2);
		realGap.x = beforeGrade % 2 == 0 ? -gapPosition.x * 0.5f - gapPosition.x * (star_c - 1) : -gapPosition.x * star_c;
		realGap.y = beforeGrade % 2 == 0 ? -gapPosition.y * 0.5f - gapPosition.y * (star_c - 1) : -gapPosition.y * star_c;
		realGap.z = beforeGrade % 2 == 0 ? -gapPosition.z * 0.5f - gapPosition.z * (star_c - 1) : -gapPosition.z * star_c;

		Vector3 originPos = Vector3.zero;


        // 스타 생성
		for (int i = 0; i < beforeGrade; i++)
        {
			GameObject objStar = EffectManager.CreateEffect (EffectId.RebirthStar, null, true);
			if( objStar == null ){
				continue;
			}

			stars.Add (objStar);
			stars [i].transform.parent = starParent.transform;

			// Position i is the centered start plus i gaps; with 3 stars the x values are 7.33, 0
			// and -7.33.
			originPos.x = realGap.x + (gapPosition.x * i);
			originPos.y = realGap.y + (gapPosition.y * i);
			originPos.z = realGap.z + (gapPosition.z * i);

			stars [i].transform.localPosition = originPos;
			stars [i].SetActive(true);
        }
		

        //뉴로 변경 될 스타 생성, 시작 숨김
        GameObject objNewStar = EffectManager.CreateEffect(EffectId.RebirthNewStart, null, true);
        if (objNewStar != null)
        {
            // The new star is appended after the regular stars, so it sits at index beforeGrade
            // and WaitAndPlayStar reaches it as the last element.
            stars.Add(objNewStar);
            stars[stars.Count - 1].transform.parent = starParent.transform;
            stars[stars.Count - 1].SetActive(false);
        }

		// One more light than regular stars, so that ChangeCreature has a light for each of the
		// grade+1 positions; all lights start hidden.
		for (int i = 0; i < beforeGrade + 1; i++){
			GameObject objStarLight = EffectManager.CreateEffect (EffectId.RebirthStarLight, null, true);
			if( objStarLight == null ){
				continue;
			}

			starLights.Add (objStarLight);
			starLights [i].transform.parent = starParent.transform;
			starLights [i].SetActive (false);
		}

	}

	#region 캐릭터 생성

	/// <summary>
	/// Builds a lobby creature prefab for dataID using the owned creature's inventory data and
	/// active soul gear, then sizes it, rotates it and hides its shadow.
	/// </summary>
	private GameObject Create( long instanceID, int dataID )
	{
		InventoryCreatureData invenCreature	= InventoryCreatureManager.instance.GetItem (instanceID);
		CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption (dataID);
		//주인공 캐릭터 때문입니다.
		GameObject objModel = ResourceManager.CreateCreaturePrefabInLobby (dataID, 
			true, false, 
			creatureOption.isShowSoulGear, 
			null, invenCreature,
			invenCreature.GetActiveSoulGearTables());
		
        Vector3 orgScale = GUIManager.instance.GetModelScale(objModel);

        // The factor passed is 1.35 over the model's current x scale; an x scale of 0.9 gives 1.5.
        GUIManager.instance.SetModelScale(objModel, creatureParent.transform, 1.35f / orgScale.x, 0);

		objModel.transform.localRotation = Quaternion.Euler (0.0f, 90.0f, 90.0f);

        //그림자 제거
        GameObject shadow = UtilFunc.FindChildWithName(objModel.transform, "Shadow_01");
        // Hiding the shadow is skipped when the prefab has no child with that name.
        if (shadow != null)
        {
            shadow.gameObject.SetActive(false);
        }

		return objModel;
	}

	#endregion // 캐릭터 생성

	#region 캐릭터 채인지 
	
	private void ChangeCreature()
	{
		//캐릭터 On/Off
        originCreature.SetActive(false);
        changeCreature.SetActive(true);

        


        //스타 표시
		beforeGrade++;

		// Same centering as CreateStars, now for the incremented count. With 4 stars, star_c is 2
		// and realGap.x is 3.665 + 7.33 = 10.995, so the x positions become 10.995, 3.665, -3.665
		// and -10.995.
		Vector3 realGap = Vector3.zero;
		int	star_c = Mathf.Max (0, (int)beforeGrade / 2);
		realGap.x = beforeGrade % 2 == 0 ? -gapPosition.x * 0.5f - gapPosition.x * (star_c - 1) : -gapPosition.x * star_c;
		realGap.y = beforeGrade % 2 == 0 ? -gapPosition.y * 0.5f - gapPosition.y * (star_c - 1) : -gapPosition.y * star_c;
		realGap.z = beforeGrade % 2 == 0 ? -gapPosition.z * 0.5f - gapPosition.z * (star_c - 1) : -gapPosition.z * star_c;

		Vector3 originPos = Vector3.zero;

		for (int i = 0; i < beforeGrade; i++)
        {
			originPos.x = realGap.x + (gapPosition.x * i);
			originPos.y = realGap.y + (gapPosition.y * i);
			originPos.z = realGap.z + (gapPosition.z * i);
                        
			// Index beforeGrade-1 is now the new star appended in CreateStars, so it takes the
			// last slot; each light is placed over its star.
			stars [i].transform.localPosition = originPos;
			starLights [i].transform.localPosition = originPos;
        }

		// The two coroutines run side by side: the star reveal paces the result popup, while the
		// appeal animation starts after 1 second.
		StartCoroutine (WaitAndPlayStar ());
        StartCoroutine(WaitAndPlayAppealChangeCreature(1f));
	}

    private IEnumerator WaitAndPlayAppealChangeCreature(float waitTime = 0.0f)
    {
        // WaitForSeconds counts scaled time, unlike the delay in Update.
        yield return new WaitForSeconds(waitTime);
        changeCreature.GetComponent<PrefabAnimationPlay>().PlayAnimation();
        // 랜덤 독백 뽑기
        string voice = SpeakManager.GetRandomVoiceAtCreature(currentCreatureNumbering);
        SoundManager.instance.PlayVoice(voice);
    }
	#endregion


	#region 스타 이펙트 함수들 

	private IEnumerator  WaitAndPlayStar ()
	{
		// The popup opens after 0.5 + 0.9 + 0.8 seconds, plus 0.15 per light and a final 0.15;
		// with 4 lights that is 2.95 seconds.
		yield return new WaitForSeconds (0.5f);
        

        //뉴 스타 표시
        stars[stars.Count - 1].SetActive(true);

        yield return new WaitForSeconds(0.9f);

        
		SoundManager.PlaySFX (UISoundType.RebirthNewStar, gameObject);

		yield return new WaitForSeconds (0.8f);

		//스타 바코드 이펙트, 마지막 -1은 New 레어 표시이기 때문입니다.
		for (int i = starLights.Count - 1; i >= 0; i--)
        {
			// Lights turn on from the last index back to the first, one every 0.15 seconds.
			starLights [i].SetActive (true);
			yield return new WaitForSeconds (0.15f);
		}

		yield return new WaitForSeconds (0.15f);

		OnResultPopup ();
	}

	#endregion

	#region 결과 팝업 이벤트 

	private void OnResultPopup()
	{
		SoundManager.PlayTouchSound (UITouchSoundType.Popup);

		// The handler is attached just before the popup is shown and removed in
		// OnCloseResultPopup, so each run of the sequence leaves no subscription behind.
		uiComposeResultRebirth.OnComoseResultCloseEevet += new ComposeResultPopupRebirth.OnComoseResultCloseHandler (OnCloseResultPopup);
		uiComposeResultRebirth.UpdateDisplay ();
	}

	private void OnCloseResultPopup()
    {
        uiComposeResultRebirth.OnComoseResultCloseEevet -= OnCloseResultPopup;

        // Once the popup closes, control passes to the ComposeDirectGUI timer set in the
        // inspector.
        composeDirect.OnDestoryTimer();
    }

	#endregion
}
