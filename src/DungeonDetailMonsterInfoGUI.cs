/*
 * Defines a monster entry with its count, a comparer for such entries, and a panel that draws
 * per-job-type sliders and counts for the current dungeon. The comparer orders by job type
 * ascending, then boss value ascending, then level descending. At each step, a null entry or null
 * data sorts first. The panel clears its sliders and labels, finds the largest per-job total, and
 * then adds each entry's share to its job's slider and count. Its detail button refreshes the
 * mission info popup, which is closed when the panel is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonMonsterRaceInfo
{
    public MonsterData monsterData;
    public int count;

    public CreatureData creatureData
    {
        get
        {
            return monsterData.creatureData;
        }
    }
}

public class DungeonMonsterRaceInfoCompare : IComparer<DungeonMonsterRaceInfo>
{
    public int Compare(DungeonMonsterRaceInfo left, DungeonMonsterRaceInfo right)
    {
        int result = 0;

        result = CompareJobType(left, right);

        if (result != 0)
        {
            return result;
        }

        result = CompareBoss(left, right);

        if (result != 0)
        {
            return result;
        }

        // Level is the last key; entries equal on all three keys return 0.
        result = CompareLevel(left, right);

        if (result != 0)
        {
            return result;
        }

        return result;
    }

    public int CompareBoss(DungeonMonsterRaceInfo left, DungeonMonsterRaceInfo right)
    {
        // A missing entry or monsterData counts as smaller, so it sorts before a present one; two
        // missing ones are equal.
        if (left == null || left.monsterData == null)
        {
            if (right == null || right.monsterData == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else if (right == null || right.monsterData == null)
        {
            return 1;
        }

        if (left.monsterData.boss < right.monsterData.boss)
        {
            return -1;
        }
        else if (left.monsterData.boss > right.monsterData.boss)
        {
            return 1;
        }

        return 0;
    }

    public int CompareJobType(DungeonMonsterRaceInfo left, DungeonMonsterRaceInfo right)
    {
        if (left == null || left.creatureData == null)
        {
            if (right == null || right.creatureData == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else if (right == null || right.creatureData == null)
        {
            return 1;
        }

        GameRule.CreatureNumberingInfo a = GameRule.GetCreatureNumbering(left.creatureData.creatureId);
        GameRule.CreatureNumberingInfo b = GameRule.GetCreatureNumbering(right.creatureData.creatureId);

        // Job types are compared by their byte value.
        if ((byte)a.jobType < (byte)b.jobType)
        {
            return -1;
        }
        else if ((byte)a.jobType > (byte)b.jobType)
        {
            return 1;
        }

        return 0;
    }

    public int CompareLevel(DungeonMonsterRaceInfo left, DungeonMonsterRaceInfo right)
    {
        if (left == null || left.monsterData == null)
        {
            if (right == null || right.monsterData == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else if (right == null || right.monsterData == null)
        {
            return 1;
        }

        // The signs are reversed so higher levels sort first, e.g. level 30 before level 10.
        if (left.monsterData.level < right.monsterData.level)
        {
            return 1;
        }
        else if (left.monsterData.level > right.monsterData.level)
        {
            return -1;
        }

        return 0;
    }
}

public class DungeonDetailMonsterInfoGUI : MonoBehaviour
{
    [SerializeField]    private UISlider    uiSliderRock;
    [SerializeField]    private UISlider    uiSliderScissors;
    [SerializeField]    private UISlider    uiSliderPaper;

    [SerializeField]    private UILabel     uiCountRock;
    [SerializeField]    private UILabel     uiCountScissors;
    [SerializeField]    private UILabel     uiCountPaper;

    [SerializeField]    private UIButton    uiDetailInfoButton;

    [SerializeField]    private DungeonDetailMissionInfoPopup       uiMonsterDetailInfoPopup;

    private List<DungeonMonsterRaceInfo> monsters;
    /// <summary>
    /// Largest per-job monster total; each slider value is a count divided by it, so the largest
    /// job fills its slider to 1.
    /// </summary>
    private int largeMonsterJobTypeCount = -1;

    private void Awake()
    {

    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {
        // Closing the popup here keeps it from staying open after the panel hides.
        if(uiMonsterDetailInfoPopup != null)
        {
            uiMonsterDetailInfoPopup.CloseWindow();
        }
    }

    private void Start()
    {
        UIEventListener.Get(uiDetailInfoButton.gameObject).onClick += OnDetailInfoButtonPressed;
    }

    private void OnDestroy()
    {
        if(uiDetailInfoButton != null)
        { 
            UIEventListener.Get(uiDetailInfoButton.gameObject).onClick -= OnDetailInfoButtonPressed;
        }
    }

    public void UpdateDisplay()
    {
        ClearDisplay();

        monsters = DungeonManager.instance.monsterList;

        // This must run before the loop, since AddMonsterAsJobType divides by its result.
        CalcuMonsterJobTypeLargeCount();

        foreach (DungeonMonsterRaceInfo info in monsters)
        {
            // The job type here is cast from creatureType directly, while the popup derives it
            // from the creature numbering.
            AddMonsterAsJobType((JobType)info.creatureData.creatureType, info.count);
        }
    }

    private void CalcuMonsterJobTypeLargeCount()
    {
        int rock = 0;
        int scissors = 0;
        int paper = 0;

        foreach (DungeonMonsterRaceInfo info in monsters)
        {
            switch ((JobType)info.creatureData.creatureType)
            {
                case JobType.Rock: rock += info.count; break;
                case JobType.Scissors: scissors += info.count; break;
                case JobType.Paper: paper += info.count; break;
            }
        }

        largeMonsterJobTypeCount = Mathf.Max(rock, scissors, paper);
    }

    private void AddMonsterAsJobType(JobType type, int count)
    {
        // Example: with a largest total of 8, an entry of 2 adds 0.25. Entries of the same job
        // accumulate in both the slider and the label, whose text is parsed back as a running
        // total, so ClearDisplay must reset the labels to 0 first.
        float value = ((float)count / (float)largeMonsterJobTypeCount);
        int countValue = count;

        switch (type)
        {
            case JobType.Rock:
                {
                    uiSliderRock.value += value;
                    countValue += int.Parse(uiCountRock.text);

                    uiCountRock.text = string.Format("{0}", countValue);
                }
                break;
            case JobType.Scissors:
                {
                    uiSliderScissors.value += value;
                    countValue += int.Parse(uiCountScissors.text);

                    uiCountScissors.text = string.Format("{0}", countValue);
                }
                break;
            case JobType.Paper:
                {
                    uiSliderPaper.value += value;
                    countValue += int.Parse(uiCountPaper.text);

                    uiCountPaper.text = string.Format("{0}", countValue);
                }
                break;
        }
    }

    public void ClearDisplay()
    {
        uiSliderRock.value = 0f;
        uiSliderScissors.value = 0f;
        uiSliderPaper.value = 0f;

        uiCountRock.text = string.Format("0");
        uiCountScissors.text = string.Format("0");
        uiCountPaper.text = string.Format("0");
    }

    private void OnDetailInfoButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // This refreshes the popup's contents but does not open it.
        uiMonsterDetailInfoPopup.UpdateDisplay();
    }
}
