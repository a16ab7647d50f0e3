/*
 * Inspector-driven test helper: ticking a bool field makes the next Update run one quest action
 * and clear that field again.
 */
using UnityEngine;
using System.Collections;

public class TestValue : MonoBehaviour
{
    static TestValue _instance;
    public int testValue;
    public int testValue2;
    public int code;
    public int codesub;
    public int state;
    public bool reset;
    public bool setCurrentQuest;
    public bool setState;
    public bool allClear;
 

    public static TestValue Instance { get {return _instance;} }

    /// <summary>
    /// The most recent Awake replaces the static instance.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (reset) {
            reset = false;
        }
        if (setCurrentQuest)
        {
            setCurrentQuest = false;
            SetCurrentQuest();
        }
        if (setState)
        {
            setState = false;
            NetworkManager.instance.SendGuideQuestSubClear(code, codesub, (short)state);
        }
        if (allClear)
        {
            allClear = false;
            StartCoroutine(CompleteAll());
        }
    }

    /// <summary>
    /// Sends a clear for each codesub below 120, then polls every 0.1s until the current sub-quest
    /// id changes before sending the next. For example, starting at 118 sends 118 and 119.
    /// </summary>
    IEnumerator CompleteAll()
    {
        while(codesub < 120) {
            Debug.LogError("NetworkManager.instance.SendGuideQuestSubClear " + codesub);
            int subId = GuideQuestManager.instance.CurruntQuestSub.questId;
            NetworkManager.instance.SendGuideQuestSubClear(1, codesub, 2);
            codesub++;

            while (subId == GuideQuestManager.instance.CurruntQuestSub.questId)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public void SetCurrentQuest()
    {
        GuideQuestManager.instance.SetCurrentQuest(code, codesub);
    }
    
}
