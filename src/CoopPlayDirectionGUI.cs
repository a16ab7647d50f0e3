/*
 * Shows the cooperating characters of a battle as a vertical list of illustration slots in a
 * scroll view. Init clones a hidden template into a fixed pool of four slots, or five in guild
 * raid dungeons. StartDirection binds the given characters to the first slots and opens the
 * window, or closes it when there are none. currentCooperCount, set there and zeroed by StartTurn,
 * limits which slots the spawn, hit, battle and exit calls touch, and a Dropped tag event hides
 * every slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;

public class CoopPlayDirectionGUI : WindowGUI
{
    [SerializeField] private CoopPlayIllust _pfIllust = null;
    [SerializeField] private UIScrollView   uiScrollView;
    /// <summary>
    /// Only y is used: slot i is placed at -gapPosition.y * i.
    /// </summary>
    [SerializeField] private Vector2        gapPosition;
    [SerializeField] private EaseType entranceEaseType;
	[SerializeField] private float entranceIconTweenTime = 0.5f;

    private List<CoopPlayIllust>    uiCoopers       = new List<CoopPlayIllust>();
    /// <summary>
    /// Stays -1 until StartDirection runs; a value of 0 makes StartCoopAnimaition return at once.
    /// </summary>
    private int                     currentCooperCount  = -1;

    protected override void Awake()
    {
        _pfIllust.gameObject.SetActive(false);
        // The scroll bar is kept invisible; StartCoop scrolls the list by tweening its value.
        uiScrollView.verticalScrollBar.alpha = 0.0f;

        EventGenerator.instance.OnTagEvent += OnEveneUpdateTagInfo;
    }

    protected override void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnTagEvent -= OnEveneUpdateTagInfo;
        }

        DestoryIcons();
    }

    public void Init()
    {
        // Four slots, or five when the stage is a guild raid dungeon.
        int max = 4;
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            max = 5;
        }

        Vector3 pos = _pfIllust.transform.localPosition;
        for (int i = 0; i < max; i++)
        {
            CoopPlayIllust ui = Instantiate(_pfIllust) as CoopPlayIllust;
            UtilFunc.SetTransform(ui.gameObject, uiScrollView.transform, _pfIllust.transform);
            ui.gameObject.SetActive(false);
            ui.name = ui + i.ToString();

            // Slots keep the template's x and z, but y is replaced rather than offset; a y gap of
            // 100 puts slot 2 at -200.
            pos.y = -gapPosition.y * i;
            ui.transform.localPosition = pos;
            uiCoopers.Add(ui);
        }
    }

    public void StartDirection(List<Character> coopers)
    {
        if (coopers == null || coopers.Count == 0)
        {
            CloseWindow();
            currentCooperCount = 0;
            return;
        }

        SetCraracter(coopers);
        OpenWindow();
        // Resets the scroll bar value to 0, the point that StartCoop tweens away from.
        uiScrollView.verticalScrollBar.value = 0.0f;
    }

    private void SetCraracter(List<Character> coopers)
    {
        currentCooperCount = coopers.Count;
        for(int i=0; i<coopers.Count; ++i)
        {
            if (coopers.Count <= i) { break; }

            // Owned creatures carry InventoryCreatureData; a failed cast marks a guest, whose slot
            // is filled from the creature table by its id.
            InventoryCreatureData data = coopers[i].data as InventoryCreatureData;

            if (data == null)
            {
                // 게스트인 경우 
                int dataID = coopers[i].data.id;
                CreatureData cooper = CreatureDataManager.GetData(dataID);
                uiCoopers[i].Init(cooper);
            }
            else
            {
                uiCoopers[i].Init(data);
            }
        }

        // Slots past the current count are hidden, so a shorter list shows no characters left over
        // from before.
        for (int i = coopers.Count; i < uiCoopers.Count; i++)
        {
            uiCoopers[i].gameObject.SetActive(false);
        }
        
    }

    public void StartCoopAnimaition()
    {
        if (currentCooperCount == 0) { return; }

        // Unity will not start a coroutine on an inactive object, so the animation is skipped
        // while the window is hidden.
        if (gameObject.activeInHierarchy)
        { 
            StartCoroutine(StartCoop());
        }
    }

    private IEnumerator StartCoop()
    {
        uiScrollView.ResetPosition();
        for (int i = 0; i < currentCooperCount; ++i)
        {
            SoundManager.PlaySFX(UISoundType.CoopPlay, gameObject);
            uiCoopers[i].PlaySpwanTween();
            // The first four slots appear 0.1 seconds apart. From the fifth on, the list scrolls
            // by tweening the scroll bar value to 1 over entranceIconTweenTime, and the next slot
            // waits for that tween to finish.
            if (i < 4)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                uiScrollView.ResetPosition();
                HOTween.To(uiScrollView.verticalScrollBar, entranceIconTweenTime, new TweenParms().Prop("value", 1).Ease(entranceEaseType));
                yield return new WaitForSeconds(entranceIconTweenTime);
            }
        }
    }

    public void StartTurn()
    {
        for (int i = 0; i < uiCoopers.Count; ++i)
        {
            uiCoopers[i].gameObject.SetActive(false);
        }
        // A count of zero turns the per-slot calls and StartCoopAnimaition into no-ops until
        // StartDirection runs again.
        currentCooperCount = 0;
    }

    public void StartBattle()
    {
        for (int i = 0; i < currentCooperCount; ++i)
        {
            uiCoopers[i].StartBattle();
        }
    }

    private void DestoryIcons()
    {
        if (uiCoopers == null) { return; }
        if (uiCoopers.Count > 0)
        {
            foreach (CoopPlayIllust ui in uiCoopers)
            {
                if (ui != null)
                {
                    UtilFunc.Destroy(ui.gameObject);
                }
            }

            uiCoopers.Clear();
        }
    }

    public void PlayHitTween(int dataID, bool isCritical)
    {
        for (int i = 0; i < currentCooperCount; ++i)
        {
            uiCoopers[i].PlayHitTween(dataID, isCritical);
        }
    }

    public void PlayExitTween()
    {
        for (int i = 0; i < currentCooperCount; ++i)
        {
            // Exit is played only on slots that are visible.
            if (uiCoopers[i].gameObject.activeSelf)
            {
                uiCoopers[i].PlayExit();
            }
        }
    }

    private void OnEveneUpdateTagInfo(TagEventType tagEventType)
    {
        // Only the Dropped tag hides the slots; currentCooperCount is left as it was.
        if (tagEventType != TagEventType.Dropped)
        {
            return;
        }

        for (int i = 0; i < uiCoopers.Count; ++i)
        {
            uiCoopers[i].gameObject.SetActive(false);
        }
    }
}
