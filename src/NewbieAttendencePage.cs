/*
 * Fills the attendance page's labels and button caption from the string table and turns a press of
 * its check button into a new-user attendance request, then ignores further presses until the
 * attendance-button update event is raised.
 */
using UnityEngine;

public class NewbieAttendencePage : MonoBehaviour
{   
    #region Inspector
    [SerializeField]
    private UILabel titleLabel = null;

    [SerializeField]
    private UILabel explainLabel = null;

    [SerializeField]
    private UILabel explainLabel2 = null;

    [SerializeField]
    private UIButton checkButton = null;
    #endregion

    /// <summary>
    /// Set on the first press and cleared only by OnReleaseButton, so clicks made before that event
    /// arrives send nothing.
    /// </summary>
    private bool IsButtonPush = false;

    #region Unity Life Cycle
    private void Awake()
    {
        titleLabel.text = StringTableManager.GetString(UIText.NewbieAttendenceTitle);
        explainLabel.text = StringTableManager.GetString(UIText.NewbieAttendenceExplain);
        explainLabel2.text = StringTableManager.GetString(UIText.NewbieAttendenceExplain2);

        checkButton.titleText = StringTableManager.GetString(UIText.NewbieAttendenceCheck);
    }

    private void OnEnable()
    {
        UIEventListener.Get(checkButton.gameObject).onClick += OnClickCheck;
    }

    private void OnDisable()
    {
        if (checkButton != null)
        {
            UIEventListener.Get(checkButton.gameObject).onClick -= OnClickCheck;
        }
    }
    #endregion

    #region Event Handler
    private void OnClickCheck(GameObject go)
    {
        if (IsButtonPush == true)
        {
            return;
        }

        IsButtonPush = true;

        // LoadData's result is sent as the attendance type of the request.
        int type = ShortAttendPopupManager.LoadData();


        NetworkManager.instance.SendRequstNewUserAttendance(type, false);

        // Removing before adding keeps a single subscription even if this line runs more than
        // once.
        EventGenerator.instance.OnUpdateNewUserAttendanceButtonEvent -= OnReleaseButton;
        EventGenerator.instance.OnUpdateNewUserAttendanceButtonEvent += OnReleaseButton;
    }

    private void OnReleaseButton()
    {
        EventGenerator.instance.OnUpdateNewUserAttendanceButtonEvent -= OnReleaseButton;
        IsButtonPush = false;
    }
    #endregion
}
