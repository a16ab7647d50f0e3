/*
 * Draws one day slot of a short-term attendance board: a day label, a reward icon and text, and
 * the checked, off-day and flag states. SetReward fills the slot and calls SetChecked without the
 * today flag, so a slot first appears as a static checked or unchecked day. A caller can later
 * call SetChecked with isToday set to start the slot's tweens and its flag animation.
 */
using UnityEngine;

public class ShortTermAttendanceCheckElement : WindowGUI
{
    #region Inspector
    [SerializeField]
    private GameObject checkedDay = null;

    [SerializeField]
    private UILabel dayCount = null;

    [SerializeField]
    private UILabel checkDayCount = null;

    [SerializeField]
    private UILabel rewardText = null;

    [SerializeField]
    private UISprite rewardIcon;

    [SerializeField]
    public GameObject rootOfEffect = null;

    [SerializeField]
    private UISprite dayTable = null;

    [SerializeField]
    private GameObject offObject = null;

    [SerializeField]
    private GameObject flagCooCooGo = null;

    [SerializeField]
    private GameObject[] animationObjects = null;
    #endregion

    private RewardType rewardType;
    private int count;
    private int code;
    private int value;

    private readonly float iconScale = 1.0f;

    //---------------------------------------------------------------------------------------
    public void SetChecked(bool check, bool isLastMarkCheckDay, bool isOffday, bool isToday = false)
    {
        // When checked, tweens on the animation objects run only for today's slot; on the last
        // marked day, sprites named with Bg_Table become transparent, while on other days that are
        // not today Bg_Table sprites get 0.7 alpha and all other sprites full alpha, and today's
        // alphas are left as they are.
        if (check == true)
        {
            if (animationObjects != null)
            {
                for (int ii = 0; ii < animationObjects.Length; ++ii)
                {
                    if (animationObjects[ii] == null)
                    {
                        continue;
                    }

                    TweenScale tweenScale = animationObjects[ii].GetComponent<TweenScale>();
                    if (tweenScale != null)
                    {
                        tweenScale.enabled = isToday;
                    }

                    TweenAlpha tweenAlpha = animationObjects[ii].GetComponent<TweenAlpha>();
                    if (tweenAlpha != null)
                    {
                        tweenAlpha.enabled = isToday;
                    }

                    TweenHelper tweenHelper = animationObjects[ii].GetComponent<TweenHelper>();
                    if (tweenHelper != null)
                    {
                        tweenHelper.enabled = isToday;
                    }

                    UISprite uiSprite = animationObjects[ii].GetComponent<UISprite>();
                    if (uiSprite == null)
                    {
                        continue;
                    }

                    if (isLastMarkCheckDay == true)
                    {
                        if (animationObjects[ii].name.Contains("Bg_Table") == true)
                        {
                            uiSprite.alpha = 0.0f;
                        }
                    }
                    else if (isToday == false)
                    {
                        if (animationObjects[ii].name.Contains("Bg_Table") == true)
                        {
                            uiSprite.alpha = 0.7f;
                        }
                        else
                        {
                            uiSprite.alpha = 1.0f;
                        }
                    }

                }
            }

            // The last marked day gets a still flag at the tween's start position, and today's
            // slot restarts the flag tween from there; if both flags are set, the later call
            // leaves the tween running.
            if (isLastMarkCheckDay == true)
            {
                SetLastAttendanceMark(false);
            }

            if (isToday)
            {
                SetLastAttendanceMark(true);
            }

            checkedDay.SetActive(true);
            flagCooCooGo.SetActive(true);

            // offObject follows isOffday in both branches, so a slot shows as checked and off at
            // once if a caller passes both.
            offObject.SetActive(isOffday);
        }
        else
        {
            checkedDay.SetActive(false);

            flagCooCooGo.SetActive(false);

            offObject.SetActive(isOffday);
        }
    }

    //---------------------------------------------------------------------------------------
    private void SetLastAttendanceMark(bool isActiveTween)
    {
        // Moving the flag to tweenPosition.from first makes every call start from the same spot,
        // whether the tween is then enabled or not.
        TweenPosition tweenPosition = flagCooCooGo.GetComponent<TweenPosition>();
        if (tweenPosition != null)
        {
            flagCooCooGo.transform.localPosition = tweenPosition.from;
            tweenPosition.enabled = isActiveTween;
        }
    }

    //---------------------------------------------------------------------------------------
    private void SetCustomReward(int index, RewardType rewardType, string spriteName)
    {
        rewardIcon.gameObject.SetActive(true);
        rewardIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(spriteName, string.Empty);
        rewardIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(spriteName, string.Empty);
    }

    //---------------------------------------------------------------------------------------
    public void SetReward(int index, int attendanceCheck, RewardType rewardType, int desc, string displayname, int code, int value, bool check, bool isOffday)
    {
        SetCustomReward(index, rewardType, displayname);
        
        // index is zero-based, so index 0 shows "1" followed by the CommonDay string on both
        // labels.
        string dayString = string.Format("{0}{1}", index + 1, StringTableManager.GetString(UIText.CommonDay));

        checkDayCount.text = dayString;
        dayCount.text = dayString;

        // desc goes through DataFunc.ConverHexToDec before it is used as a string table id.
        rewardText.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(desc));

        // 완전 분홍색 일 때 
        if (index == 7)
        {
            dayTable.color = new Color(0.992f, 0.0f, 0.396f);
        }

        // attendanceCheck is the zero-based index of the latest check, so only the slot whose
        // index equals it is treated as the last marked day.
        bool isLastMarkCheckDay = (index == attendanceCheck);
        SetChecked(check, isLastMarkCheckDay, isOffday);
    }
}
